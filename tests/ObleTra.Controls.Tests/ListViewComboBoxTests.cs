/*
 * Checks that a ListViewComboBox selects the matching item both through SetValue and through the
 * search box in its drop-down, and leaves the selection alone when nothing matches. Open fills
 * three items in two groups, each item's Tag holding an id. It shows the form and drops the list
 * down once before any check.
 */
using System.Windows.Forms;
using ObleTra.Controls.ComboBox;
using Xunit;

namespace ObleTra.Controls.Tests
{
    public class ListViewComboBoxTests
    {
        /// <summary>A program's subclass reaching the list, whose drop-down holds the search box</summary>
        private class Productos : ListViewComboBox
        {
            public ToolStripTextBox SearchBox
            {
                // The search box is reached through the inner list's parent. That parent must be a
                // ToolStrip whose first item is the ToolStripTextBox, otherwise a cast throws
                // InvalidCastException.
                get { return (ToolStripTextBox)((ToolStrip)InnerControl.Parent).Items[0]; }
            }
        }

        private static Productos Open(Form form)
        {
            Productos combo = new Productos();
            ListViewGroup oficina = combo.Groups.Add("Oficina", "Oficina");
            ListViewGroup limpieza = combo.Groups.Add("Limpieza", "Limpieza");
            // Tags 1 to 3 are the ids the combo copies into its own Tag on selection, as the
            // SetValue test expects with 2 for "Lapicero".
            combo.Items.Add(new ListViewItem("Papel bond", oficina) { Tag = 1 });
            combo.Items.Add(new ListViewItem("Lapicero", oficina) { Tag = 2 });
            combo.Items.Add(new ListViewItem("Detergente", limpieza) { Tag = 3 });
            form.Controls.Add(combo);
            form.Show();
            // Mono fills SelectedItems only once the list has a window, made when it first drops down.
            combo.ShowDropDown();
            Application.DoEvents();
            return combo;
        }

        [Fact]
        public void SetValueSelectsTheMatchingItem()
        {
            using (Form form = new Form())
            {
                Productos combo = Open(form);
                combo.HideDropDown();
                // "Lap" matches only Lapicero, whose Tag 2 becomes the combo's Tag and whose text
                // fills both SelectedText and Text.
                combo.SetValue("Lap");
                Assert.Equal("Lapicero", combo.SelectedText);
                Assert.Equal("Lapicero", combo.Text);
                Assert.Equal(2, combo.Tag);

                // No match: selection, text and Tag stay.
                combo.SetValue("Tinta");
                Assert.Equal("Lapicero", combo.SelectedText);
                Assert.Equal(2, combo.Tag);
            }
        }

        [Fact]
        public void SearchBoxSelectsTheMatchingItem()
        {
            using (Form form = new Form())
            {
                Productos combo = Open(form);
                // Focus makes the search box's hosted control the focused one that Keyboard looks
                // for; the text is typed into that control directly.
                combo.SearchBox.Focus();
                Assert.Equal("", combo.SearchBox.Text);
                Keyboard.Type(combo.SearchBox.Control, "Det");
                Assert.Equal("Detergente", combo.SelectedText);
                // The selected item is the list's own third item, not a copy.
                Assert.Same(combo.Items[2], combo.SelectedItem);

                // No match leaves the selection.
                Keyboard.Type(combo.SearchBox.Control, "x");
                Assert.Equal("Detergente", combo.SelectedText);
            }
        }
    }
}
