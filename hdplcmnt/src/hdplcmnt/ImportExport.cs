/*
 * Two-button control that moves tabular data between a CSV file and a caller. Notify supplies the
 * default file name, the accepted field counts and two delegates. The Import button reads the
 * chosen file into split rows, keeps those whose field count (ignoring trailing empty fields) is
 * accepted, and passes them to the import delegate. The Export button asks the export delegate for
 * text and writes it to the chosen file. DataGridViewExport builds such text from a grid, and the
 * whole control is disabled while either button's work runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace hdplcmnt
{
    /// <summary>
    /// Import、Export処理を共通化
    /// </summary>
    public class ImportExport : UserControl
    {
        /// <summary>
        /// Receives the kept rows, each still holding its trailing empty fields, and the chosen
        /// path; this control does not use the returned bool.
        /// </summary>
        public delegate bool CsvImport(List<string[]> exlist, string filename);   //外部公開必須

        /// <summary>
        /// Gets the chosen save path and returns the full text to write; it is called after that
        /// file has already been opened for writing.
        /// </summary>
        public delegate string CsvExport(string filename);        //外部公開必須

        private string CsvFilename;         //CSV上のファイル名
        private CsvImport ImportFunc;       //外部用インポートする際の処理関数
        private CsvExport ExportFunc;       //外部用エクスポートする際の処理関数
        /// <summary>
        /// Field counts a row may have, after trailing empty fields are dropped, for it to be kept
        /// on import.
        /// </summary>
        private List<int> CsvExpectedColumn;  //インポートする際の意図したCSVの行数

        private IContainer components;
        private Button buttonImport;
        private Button buttonExport;

        /// <summary>
        /// ImportボタンのEnabledを指定
        /// </summary>
        public bool ImportButtonEnabled
        {
            get
            {
                return buttonImport.Enabled;
            }
            set
            {
                // Visibility follows the enabled state, so disabling the button also hides it;
                // ButtonEnabled, by contrast, changes only Enabled.
                buttonImport.Enabled = value;
                buttonImport.Visible = value;
            }
        }

        /// <summary>
        /// ExportボタンのEnabledを設定
        /// </summary>
        public bool ExportButtonEnabled
        {
            get
            {
                return buttonExport.Enabled;
            }
            set
            {
                buttonExport.Enabled = value;
                buttonExport.Visible = value;
            }
        }

        /// <summary>
        /// ImportとExportの両方を同時設定
        /// </summary>
        public bool ButtonEnabled
        {
            get
            {
                // True only when both buttons are enabled.
                return buttonImport.Enabled & buttonExport.Enabled;
            }
            set
            {
                buttonImport.Enabled = value;
                buttonExport.Enabled = value;
            }
        }

        /// <summary>
        /// 各種設定
        /// </summary>
        /// <param name="fname">CSVのファイル名</param>
        /// <param name="ec">読み込むCSVの行数</param>
        /// <param name="ifunc">インポート処理用の関数ポインタ</param>
        /// <param name="efunc">エクスポート処理用の関数ポインタ</param>
        public void Notify(string fname, List<int> ec, CsvImport ifunc, CsvExport efunc)
        {
            // Notify must run before either button is clicked, because the click handlers use
            // these fields without checking them for null.
            CsvFilename = fname;
            CsvExpectedColumn = ec;
            ImportFunc = ifunc;
            ExportFunc = efunc;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImportExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataGridView内のデータをCSVに変換。
        /// </summary>
        /// <param name="datagrid">DataGridViewオブジェクト</param>
        /// <returns></returns>
        public string DataGridViewExport(DataGridView datagrid)
        {
            // Each header or cell value is followed by a comma, so every line ends with one and
            // lines end with "\n". Headers A, B with one row x, y give "A,B,\nx,y,\n". Import
            // drops that trailing empty field when counting, so such a line counts as 2 fields.
            string retData = "";

            //見出しの行
            foreach (DataGridViewColumn column in datagrid.Columns)
            {
                retData += column.HeaderCell.Value;
                retData += ",";
            }
            retData += "\n";

            //// 1行ずつ書き込む（2007/04/09） 
            foreach(DataGridViewRow row in datagrid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    retData += (String)cell.Value;
                    retData += ",";
                }
                retData += "\n";
            }

            return retData;
        }

        /// <summary>
        /// Importボタンを押したときのイベント
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            List<string[]> exlist = new List<string[]>();        //戻り値用

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.FileName = CsvFilename;
            ofd.Filter = "CVS file(*.csv)|*.csv|all files(*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.CheckFileExists = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string line;

                // Disables the whole control, both buttons included, until the finally block
                // re-enables it.
                Enabled = false;

                StreamReader srIn = null;
                bool imported = false;
                try
                {
                    string[] sArray;
                    int max;

                    // FileShare.ReadWrite lets the file be read while another process still has it
                    // open for writing.
                    srIn = new StreamReader(new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));

                    while ((line = srIn.ReadLine()) != null)
                    {
                        // Reading stops at the first empty line, so later lines are never looked
                        // at.
                        if (line.Length <= 0)
                        {
                            break;
                        }
                        sArray = line.Split(',');
                        max = sArray.Length;

                        // Counts fields back from the end until a non-empty one is found. "a,b,,"
                        // splits into 4 parts and gives max 2, and "," gives 0. The kept row is
                        // the untrimmed array.
                        for (int i = 0; i < sArray.Length; i++)
                        {
                            if (sArray[max - 1] != "")
                            {
                                break;
                            }
                            max--;
                        }

                        if(CsvExpectedColumn.Contains(max) == true)
                        {
                            exlist.Add(sArray);
                        }
                    }
                    // Set before the delegate call, so that if the delegate or Close throws, the
                    // catch block does not call it a second time.
                    imported = true;
                    ImportFunc(exlist, ofd.FileName);
	                srIn.Close();
                }
                catch
                {
                    // A read failure after at least one accepted row still hands the partial rows
                    // to the import delegate. The error message appears only when no row was read
                    // and the delegate was never called. Exceptions thrown inside this block are
                    // not caught here, though finally still runs.
                    if (imported || exlist.Count > 0)
                    {
                        if (!imported)
                        {
                            ImportFunc(exlist, ofd.FileName);
                        }
                        srIn.Close();
                    }
                    else
                    {
                        MessageBox.Show("ファイルオープンに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                finally
                {
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Exportボタンを押したときのイベント
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.FileName = CsvFilename;
            sfd.Filter = "CVS file(*.csv)|*.csv|all files(*.*)|*.*";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Enabled = false;

                try
                {
                    // The file is created or overwritten here, before ExportFunc runs, and an
                    // exception from either step shows the same message.
                    StreamWriter swOut = new StreamWriter(sfd.FileName);
                    string data = ExportFunc(sfd.FileName);

                    swOut.Write(data);
                    swOut.Close();
                }
                catch
                {
                    MessageBox.Show("同名のファイルが使用中のため、エクスポートできませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// デザイナで利用する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナで利用する
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonImport
            // 
            this.buttonImport.BackColor = System.Drawing.SystemColors.Control;
            this.buttonImport.Location = new System.Drawing.Point(0, 0);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(0);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "インポート";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.BackColor = System.Drawing.SystemColors.Control;
            this.buttonExport.Location = new System.Drawing.Point(85, 0);
            this.buttonExport.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "エクスポート";
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // ImportExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonImport);
            this.Name = "ImportExport";
            this.Size = new System.Drawing.Size(160, 23);
            this.ResumeLayout(false);
        }
    }
}
