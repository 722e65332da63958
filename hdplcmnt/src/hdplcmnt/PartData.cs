/*
 * Treats four NumericUpDownEx controls as one dotted four-part value, such as an address.
 * SetTextBox must register them first. Until then the Enabled and Visible setters do nothing, and
 * Text reads as "" and ignores writes. Only the first slot is checked to decide whether
 * registration has happened.
 */
using System;
using System.Windows.Forms;

namespace hdplcmnt
{
    /// <summary>
    /// IPアドレス等を配列で入力（入力ＢＯＸを4つ単位で扱う）
    /// </summary>
	public class PartData
	{
		//テキストエリアを保存しておく
		protected NumericUpDownEx[] TextData = new NumericUpDownEx[4];

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PartData()
        {
        }

        /// <summary>
        /// テキストボックスを登録
        /// </summary>
        /// <param name="obj01"></param>
        /// <param name="obj02"></param>
        /// <param name="obj03"></param>
        /// <param name="obj04"></param>
        public void SetTextBox(NumericUpDownEx obj01, NumericUpDownEx obj02, NumericUpDownEx obj03, NumericUpDownEx obj04)
        {
           // Slots 0 to 3 hold the parts from left to right, the order in which Text joins and
           // splits them.
           TextData[0] = obj01;
           TextData[1] = obj02;
           TextData[2] = obj03;
           TextData[3] = obj04;
        }

        /// <summary>
        /// 登録しているテキストボックスの使用・不使用を指定
        /// </summary>
        public bool Enabled
        {
            set
            {
                if (TextData[0] == null)
                {
                    return;
                }
                for (int i = 0; i < 4; i++)
                {
                    TextData[i].Enabled = value; 
                }
            }
        }

        /// <summary>
        /// テキストボックスボックスの表示・非表示
        /// </summary>
        public bool Visible             //V2.8.4変更
        {
            set
            {
                if (TextData[0] == null)
                {
                    return;
                }
                for (int i = 0; i < 4; i++)
                {
                    TextData[i].Visible = value;   
                }
            }
        }

        /// <summary>
        /// 文字が登録されている
        /// </summary>
        public string Text
        {
            get
            {
                if (TextData[0] == null)
                {
                    return "";
                }
                return TextData[0].Text + "." + TextData[1].Text + "." + TextData[2].Text + "." + TextData[3].Text;
            }
            set
            {
                if (TextData[0] == null)
                {
                    return;
                }
                string[] splittext;

                // Spaces are removed before splitting, so "10 . 0.0.1" fills the boxes with 10, 0,
                // 0, 1.
                value = value.Replace(" ", "");
                splittext = value.Split('.');
                // Fewer than four parts resets every box to "0", so "1.2.3" gives 0.0.0.0. Parts
                // beyond the fourth are ignored.
                if(splittext.Length < TextData.Length)
                {
                    for(int i = 0; i < TextData.Length; i++)
                    {
                        TextData[i].Text = "0";
                    }
                    return;
                }
                for (int i = 0; i < TextData.Length; i++)
                {
                    TextData[i].Text = splittext[i];
                }
            }
        }
    }
}
