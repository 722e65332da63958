/*
 * Shows one adapter's stored record as name/value rows. Shown looks up the MAC given to the
 * constructor; if the manager has nothing, it shows a message and closes. Otherwise each public
 * instance field declared on SQLiteDataItemPLCTerminal becomes one row, found by reflection.
 * ConvertValue formats each value, passing a few named fields to the grid's converters.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SQLITE_ACCESS;

namespace hdplcmnt
{
    /// <summary>
    /// Read-only view of every stored field of one adapter, opened from the grid's Detail button.
    /// Both Notify calls must come before ShowDialog, because Shown reads them.
    /// </summary>
    public class FormDetailInfo : Form
    {
        protected string Mac;
        protected DrawGridView ObjDrawGridView = null;
        protected HDPLC_MANAGER.HDPLCManager ObjHDPLCManager = null;

        public FormDetailInfo(string mac)
        {
            this.Mac = mac;
            // Mac is assigned first because InitializeComponent puts it into the window title.
            InitializeComponent();
        }

        public void NotifyDrawGridView(DrawGridView gridobj)
        {
            this.ObjDrawGridView = gridobj;
        }

        public void NotifyHDPLCManager(HDPLC_MANAGER.HDPLCManager manageobj)
        {
            this.ObjHDPLCManager = manageobj;
        }

        /// <summary>
        /// Lists the record's fields in declaration order. Mode, group ID and speeds are shown the
        /// way the grid shows them; arrays are shown as their elements separated by spaces.
        /// </summary>
        protected void DrawTerminalInfo(SQLiteDataItemPLCTerminal term)
        {
            listViewInfo.BeginUpdate();
            listViewInfo.Items.Clear();
            // DeclaredOnly lists only the fields that SQLiteDataItemPLCTerminal itself declares,
            // in the order reflection returns them.
            foreach (FieldInfo f in typeof(SQLiteDataItemPLCTerminal).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                listViewInfo.Items.Add(new ListViewItem(new string[] { f.Name, ConvertValue(f.Name, f.GetValue(term)) }));
            }
            listViewInfo.EndUpdate();
        }

        protected string ConvertValue(string name, object value)
        {
            // A null field shows as an empty cell instead of throwing.
            if (value == null) return "";
            // Fields are matched by name as strings, so renaming one silently drops its special
            // formatting.
            switch (name)
            {
                case "Mode":
                    // The unboxing casts need the field to be exactly an int (or a float for the
                    // speeds), otherwise InvalidCastException is thrown.
                    return ObjDrawGridView.ConvertMode((int)value);
                case "GroupID":
                    return ObjDrawGridView.ConvertGroupID((int)value);
                case "TxSpeed":
                case "RxSpeed":
                    return ObjDrawGridView.ConvertTxRxSpeed((float)value);
            }
            Array array = value as Array;
            if (array != null)
            {
                // Example: an array holding 1, 2 and 3 shows as "1 2 3".
                return string.Join(" ", array.Cast<object>());
            }
            return value.ToString();
        }

        private void FormDetailInfo_Shown(object sender, EventArgs e)
        {
            HDPLC_MANAGER.HDPLCMngPLCTerminal term = ObjHDPLCManager.GetTerminalInfo(Mac);
            // The form closes at once when the MAC is no longer known to the manager.
            if (term == null)
            {
                MessageBox.Show("端末情報がありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Close();
                return;
            }
            DrawTerminalInfo(term);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listViewInfo = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnValue = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewInfo
            // 
            this.listViewInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnValue});
            this.listViewInfo.FullRowSelect = true;
            this.listViewInfo.GridLines = true;
            this.listViewInfo.Location = new System.Drawing.Point(12, 12);
            this.listViewInfo.Name = "listViewInfo";
            this.listViewInfo.Size = new System.Drawing.Size(460, 500);
            this.listViewInfo.TabIndex = 0;
            this.listViewInfo.UseCompatibleStateImageBehavior = false;
            this.listViewInfo.View = System.Windows.Forms.View.Details;
            // 
            // columnName
            // 
            this.columnName.Text = "項目";
            this.columnName.Width = 180;
            // 
            // columnValue
            // 
            this.columnValue.Text = "値";
            this.columnValue.Width = 255;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(397, 522);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormDetailInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(484, 557);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listViewInfo);
            this.MinimizeBox = false;
            this.Name = "FormDetailInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "詳細情報 " + this.Mac;
            this.Shown += new System.EventHandler(this.FormDetailInfo_Shown);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView listViewInfo;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnValue;
        private System.Windows.Forms.Button buttonClose;
        private IContainer components = null;
    }
}
