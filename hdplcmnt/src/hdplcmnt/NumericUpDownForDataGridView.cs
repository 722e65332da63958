/*
 * Serves as the control DataGridView creates to edit a NumericUpDownCell, adding the
 * IDataGridViewEditingControl members to StrictNumericUpDown. The grid copies the cell style onto
 * it with ApplyCellStyleToEditingControl and exchanges its value as text through
 * EditingControlFormattedValue. OnValueChanged marks the cell dirty, so the grid later commits the
 * edit through the cell's ParseFormattedValue.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace hdplcmnt
{
    class NumericUpDownForDataGridView : StrictNumericUpDown, IDataGridViewEditingControl
    {
        // セルのスタイルに基づいてホストするコントロールの外観を変更する。
        public void ApplyCellStyleToEditingControl(
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        // この編集コントロールを含んでいるDataGridViewを返す
        public DataGridView EditingControlDataGridView
        {
            get;
            set;
        }

        // 値を格納するプロパティを返す
        public object EditingControlFormattedValue
        {
            get
            {
                // The value is handed out as decimal text, even in hex mode.
                // NumericUpDownCell.ParseFormattedValue reads the control itself rather than this
                // string.
                return Value.ToString();
            }
            set
            {
                string num = value as string;
                // Input that is not a string is ignored. Text that is not valid for the current
                // mode makes Convert.ToInt64 or decimal.Parse throw.
                if (num != null)
                {
                    // In hex mode the grid passes the cell's hex formatted text, such as "FF".
                    this.Value = this.Hexadecimal ? Convert.ToInt64(num, 16) : decimal.Parse(num);
                }
            }
        }

        // この編集コントロールがホストされている行のインデックス
        // を格納するプロパティを返す
        public int EditingControlRowIndex
        {
            get;
            set;
        }

        // セルの編集中にコントロールのValueChanegdイベントの通知を
        // DataGridViewに送るのに使われるプロパティを返す
        public bool EditingControlValueChanged
        {
            get;
            set;
        }

        // 指定したキー入力を、編集コントロールが処理するか
        // アプリケーションが処理するかを表す値を返す
        public bool EditingControlWantsInputKey(
            Keys keyData, bool dataGridViewWantsInputKey)
        {
            // キーがカーソルキー（左、上、右、下）の場合には、trueを返す
            Keys key = (keyData & Keys.KeyCode);
            // Arrow keys stay with the control, so Up and Down step the value and Left and Right
            // move the caret instead of changing the current cell. All other keys are left to the
            // grid.
            if (key == Keys.Left || key == Keys.Up ||
                key == Keys.Right || key == Keys.Down)
            {
                return true;
            }

            return false;
        }

        // カスタマイズした編集コントロールで使用するカーソル
        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }

        // 編集中のコントロールに表示されている値を返す。
        public object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        // 編集コントロールがフォーカスされたときに呼ばれる
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // 特に何もする必要なし
        }

        // EditingControlの位置変更を許可するかを表す値を返す
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        // セルの値が変更されたときに発生するイベントを発生させる
        protected override void OnValueChanged(EventArgs e)
        {
            // EditingControlValueChangedプロパティにtrueをセットして、
            // セルデータが変更されたことを通知する
            EditingControlValueChanged = true;
            // This dereferences EditingControlDataGridView, so the property must already hold the
            // hosting grid whenever the value changes.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

            // The base call comes last, so other ValueChanged handlers run only after the grid
            // knows the cell is dirty.
            base.OnValueChanged(e);
        }
    }
}
