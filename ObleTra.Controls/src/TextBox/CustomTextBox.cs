/*
 * A TextBox whose key presses are checked against a rule chosen by DataType (digits, decimals,
 * letters, or letters and digits) and against an optional numeric ceiling. It also swaps between
 * an Enter colour pair and a Leave colour pair as focus comes and goes. OnKeyPress sends every
 * printable key to IsAccepted, which builds the text as it would look after the key. A rejected
 * key is blocked by marking the event handled. MaxValue is checked for every DataType, Default
 * included.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObleTra.Controls.Types;

namespace ObleTra.Controls.TextBox
{
    /// <summary>
    /// TextBox that filters typed characters by DataType and shows its own colours while it has
    /// the focus. Only key presses are filtered; Text set from code is taken as given.
    /// </summary>
    public class CustomTextBox : System.Windows.Forms.TextBox
    {
        #region Constructor

        /// <summary>
        /// Both colour pairs start as the system window colours, so gaining or losing focus changes
        /// nothing visible until a caller sets them. Two decimals is the default limit.
        /// </summary>
        public CustomTextBox()
        {
            backColorEnter = SystemColors.Window;
            foreColorEnter = SystemColors.WindowText;
            backColorLeave = SystemColors.Window;
            foreColorLeave = SystemColors.WindowText;
            dataType = DataType.Default;
            numberDecimals = 2;
        }

        #endregion

        #region Properties

        private Color backColorEnter;
        public Color BackColorEnter
        {
            get { return backColorEnter; }
            set { backColorEnter = value; }
        }

        private Color foreColorEnter;
        public Color ForeColorEnter
        {
            get { return foreColorEnter; }
            set { foreColorEnter = value; }
        }

        private Color backColorLeave;
        public Color BackColorLeave
        {
            get { return backColorLeave; }
            set { backColorLeave = value; }
        }

        private Color foreColorLeave;
        public Color ForeColorLeave
        {
            get { return foreColorLeave; }
            set { foreColorLeave = value; }
        }

        private DataType dataType;
        public DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// True turns typed letters to upper case.
        /// </summary>
        private bool isMayusculas;
        public bool IsMayusculas
        {
            get { return isMayusculas; }
            set
            {
                isMayusculas = value;
                // The setter drives CharacterCasing too, so a later direct change to
                // CharacterCasing is not reflected back in IsMayusculas.
                CharacterCasing = value ? CharacterCasing.Upper : CharacterCasing.Normal;
            }
        }

        /// <summary>
        /// Largest number the text may hold; 0 or less means no limit.
        /// </summary>
        private int maxValue;
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Most digits accepted after the decimal separator when DataType is Decimales.
        /// </summary>
        private int numberDecimals;
        public int NumberDecimals
        {
            get { return numberDecimals; }
            set { numberDecimals = value; }
        }

        #endregion

        #region Overrides

        protected override void OnEnter(System.EventArgs e)
        {
            BackColor = backColorEnter;
            ForeColor = foreColorEnter;
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            BackColor = backColorLeave;
            ForeColor = foreColorLeave;
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Editing keys (backspace, Enter, Ctrl+C/V/X) always pass.
            if (!char.IsControl(e.KeyChar) && !IsAccepted(e.KeyChar)) e.Handled = true;
            // This runs even when the key was rejected, so KeyPress subscribers still receive it,
            // with Handled already true.
            base.OnKeyPress(e);
        }

        #endregion

        #region Private members

        private bool IsAccepted(char key)
        {
            // The separator is read from the current culture on every key, so under a culture that
            // uses a comma the comma is the separator accepted here.
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // The text as it would be once the key replaces the selection.
            string text = Text.Substring(0, SelectionStart) + key + Text.Substring(SelectionStart + SelectionLength);
            switch (dataType)
            {
                case DataType.Alfanumerico:
                    if (!char.IsLetterOrDigit(key)) return false;
                    break;
                case DataType.Enteros:
                    if (!char.IsDigit(key)) return false;
                    break;
                case DataType.Decimales:
                    if (key.ToString() == separator)
                    {
                        // Only one separator.
                        if (Text.Remove(SelectionStart, SelectionLength).Contains(separator)) return false;
                    }
                    else if (!char.IsDigit(key)) return false;
                    int position = text.IndexOf(separator, StringComparison.Ordinal);
                    // Counts the digits after the separator in the would-be text. With
                    // NumberDecimals 2 and Text "12.3", typing 4 at the end gives "12.34": 5 - 2 -
                    // 1 = 2 decimals, accepted. Typing 5 next gives "12.345": 3 decimals,
                    // rejected.
                    if (position >= 0 && text.Length - position - separator.Length > numberDecimals) return false;
                    break;
                case DataType.SoloTexto:
                    if (!char.IsLetter(key) && key != ' ') return false;
                    break;
            }
            decimal value;
            // Applies only when MaxValue is positive and the would-be text parses as a number.
            // With MaxValue 100 and Text "10", typing 1 gives 101 and is rejected. Text that does
            // not parse, such as "1a", skips this check.
            if (maxValue > 0 && decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value > maxValue) return false;
            return true;
        }

        #endregion
    }
}
