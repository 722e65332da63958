/*
 * Base form for help dialogs. The constructor stacks the given images top-down in a scrolling,
 * non-wrapping panel, then appends a wrapped text label if text is given; either argument may be
 * null. The close button is also the CancelButton, so Esc closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// ヘルプ画面の共通部分。説明画像を上から順に並べてスクロール表示し、画像の無いヘルプは
    /// 説明文を表示する。
    /// </summary>
    public class FormImageHelp : Form
    {
        private FlowLayoutPanel panelHelp;
        private Panel panelButton;
        private Button buttonClose;

        /// <summary>
        /// Protected, so only subclasses create it, passing their own title, images and text.
        /// </summary>
        protected FormImageHelp(string title, Image[] images, string text)
        {
            this.InitializeComponent();
            this.Text = title;
            if (images != null)
            {
                foreach (Image image in images)
                {
                    PictureBox pbox = new PictureBox();
                    pbox.SizeMode = PictureBoxSizeMode.AutoSize;
                    pbox.Image = image;
                    this.panelHelp.Controls.Add(pbox);
                }
            }
            if (text != null)
            {
                Label label = new Label();
                label.AutoSize = true;
                // Width is capped at the panel width minus 20 so the text wraps instead of
                // scrolling sideways; a height of 0 leaves the height unlimited.
                label.MaximumSize = new Size(this.panelHelp.ClientSize.Width - 20, 0);
                label.Padding = new Padding(8);
                label.Text = text;
                this.panelHelp.Controls.Add(label);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.panelHelp = new System.Windows.Forms.FlowLayoutPanel();
            this.panelButton = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHelp
            // 
            this.panelHelp.AutoScroll = true;
            this.panelHelp.BackColor = System.Drawing.SystemColors.Window;
            this.panelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHelp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelHelp.Location = new System.Drawing.Point(0, 0);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Size = new System.Drawing.Size(640, 440);
            this.panelHelp.TabIndex = 0;
            this.panelHelp.WrapContents = false;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonClose);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButton.Location = new System.Drawing.Point(0, 440);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(640, 40);
            this.panelButton.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(553, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 28);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormImageHelp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.panelHelp);
            this.Controls.Add(this.panelButton);
            this.MinimizeBox = false;
            this.Name = "FormImageHelp";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panelButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
