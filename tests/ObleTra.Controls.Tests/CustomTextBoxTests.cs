/*
 * Types keys into a CustomTextBox on a shown form and checks the text it keeps for each DataType,
 * for a MaxValue limit and for IsMayusculas. Each case shows the form and focuses the box first,
 * because Keyboard sends its messages to whichever control holds the focus.
 */
using System.Globalization;
using System.Windows.Forms;
using ObleTra.Controls.TextBox;
using ObleTra.Controls.Types;
using Xunit;

namespace ObleTra.Controls.Tests
{
    public class CustomTextBoxTests
    {
        // '.' in the rows stands for the current culture's decimal separator.
        [Theory]
        [InlineData(DataType.Alfanumerico, 0, "a1-b 2", "a1b2")]
        [InlineData(DataType.Enteros, 0, "12a.3\b4", "124")]
        [InlineData(DataType.Decimales, 0, "1.2.345", "1.23")]
        [InlineData(DataType.SoloTexto, 0, "ab c1!", "ab c")]
        [InlineData(DataType.Default, 0, "a1-.!", "a1-.!")]
        [InlineData(DataType.Enteros, 100, "1234", "12")]
        public void TypedKeysFollowDataType(DataType dataType, int maxValue, string typed, string expected)
        {
            // Read at run time so the rows work under any culture: with a comma separator,
            // "1.2.345" is typed as "1,2,345" and "1.23" is expected as "1,23".
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            using (Form form = new Form())
            {
                // NumberDecimals = 2 matters only to the Decimales row, which expects the second
                // separator and any digit after two decimals to be refused. In the first Enteros
                // row "\b" deletes the accepted 3, and with MaxValue 100 the last row expects "12"
                // because 123 and 124 would exceed it.
                CustomTextBox box = new CustomTextBox { DataType = dataType, MaxValue = maxValue, NumberDecimals = 2 };
                form.Controls.Add(box);
                form.Show();
                box.Focus();
                Keyboard.Type(form, typed.Replace(".", separator));
                Assert.Equal(expected.Replace(".", separator), box.Text);
            }
        }

        [Fact]
        public void IsMayusculasUpperCasesTypedLetters()
        {
            using (Form form = new Form())
            {
                // SoloTexto keeps the space, so only the letters change case.
                CustomTextBox box = new CustomTextBox { DataType = DataType.SoloTexto, IsMayusculas = true };
                form.Controls.Add(box);
                form.Show();
                box.Focus();
                Keyboard.Type(form, "papel Bond");
                Assert.Equal("PAPEL BOND", box.Text);
            }
        }
    }
}
