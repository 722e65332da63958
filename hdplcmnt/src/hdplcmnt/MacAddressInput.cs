/*
 * Masked text box for entering a MAC address as six colon-separated pairs, exposing the parsed
 * result as MacAddress. Key presses are filtered to hex digits, colons, spaces and control keys.
 * On validation, any character that is not a colon or hex digit is replaced with 0. The box then
 * converts the text into the MacAddress type and sets the property to the result. The property
 * becomes null when parsing fails or input is rejected.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace hdplcmnt
{
    public class MacAddressInput : MaskedTextBox
    {
        public MacAddress MacAddress { get; private set; }

        public MacAddressInput()
        {
            // The mask character 'A' accepts any letter or digit, so the KeyPress handler is what
            // limits entry to hex.
            this.Mask = "AA:AA:AA:AA:AA:AA";
            this.PromptChar = '_';
            // Prompt and literal characters stay in Text, so the Validating handler sees '_' in
            // unfilled places.
            this.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            this.CutCopyMaskFormat = MaskFormat.IncludePromptAndLiterals;
            this.InsertKeyMode = InsertKeyMode.Overwrite;

            // MaskedTextBox parses the text into this type on validation and reports the outcome
            // through TypeValidationCompleted.
            this.ValidatingType = typeof(MacAddress);

            this.MaskInputRejected += new MaskInputRejectedEventHandler((object sender, MaskInputRejectedEventArgs e) =>
            {
                MacAddress = null;
            });
            this.KeyPress += new KeyPressEventHandler(MacAddressInput_KeyPress);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.MacAddressInput_Validating);
            this.TypeValidationCompleted += this.MacAddressInput_TypeValidationCompleted;
        }

        /// <summary>
        /// Setting Handled and clearing KeyChar drops the key; a space passes through and later
        /// becomes 0 in the Validating handler.
        /// </summary>
        protected void MacAddressInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) ||
                ':' == e.KeyChar || ' ' == e.KeyChar ||
                ('a' <= e.KeyChar && 'f' >= e.KeyChar || 'A' <= e.KeyChar && 'F' >= e.KeyChar))
            {
                return;
            }
            e.Handled = true;
            e.KeyChar = '\0';
        }

		/// <summary>
		/// Every character other than a colon or hex digit becomes 0, so "1A:2_:__:__:__:__" turns
		/// into "1A:20:00:00:00:00".
		/// </summary>
		protected void MacAddressInput_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Text = System.Text.RegularExpressions.Regex.Replace(this.Text, "[^:0-9a-fA-F]", "0");
		}
		
        protected void MacAddressInput_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
            if (e.IsValidInput)
            {
                MacAddress = (MacAddress)(e.ReturnValue);
            }
            else
            {
                MacAddress = null;
            }
        }
    }
}
