/*
 * Simulates the keyboard for the control tests. It finds the focused control under a root, hands
 * that control key-down, character and key-up messages directly, then pumps the message queue.
 * Press sends only key-down and key-up, for keys such as F2, Enter or Escape. Type also sends the
 * character, which is what the text boxes filter on.
 */
using System;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleTra.Controls.Tests
{
    /// <summary>
    /// Key strokes delivered as the window messages a keyboard sends (key down, character, key
    /// up) to the control holding the focus, so the controls' own handlers do the work.
    /// </summary>
    internal static class Keyboard
    {
        /// <summary>
        /// Win32 message numbers for key down, key up and a typed character.
        /// </summary>
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102;

        public static Control Focused(Control root)
        {
            // The search is depth first: the root itself wins, then each child's subtree in
            // Controls order. It returns null when nothing under root has the focus.
            if (root.Focused) return root;
            foreach (Control child in root.Controls)
            {
                Control found = Focused(child);
                if (found != null) return found;
            }
            return null;
        }

        public static void Press(Control root, Keys key)
        {
            // Press and Type assert a focused control, so callers must show the form and focus a
            // control first.
            Control target = Focused(root);
            Assert.NotNull(target);
            Send(target, WM_KEYDOWN, (int)key);
            Send(target, WM_KEYUP, (int)key);
            Application.DoEvents();
        }

        public static void Type(Control root, string text)
        {
            // The target is found once, so every character goes to that control even if a
            // keystroke moves the focus.
            Control target = Focused(root);
            Assert.NotNull(target);
            foreach (char c in text)
            {
                // Virtual-key codes for A–Z and 0–9 equal the upper-case character codes, and
                // Space is 32, so 'a' gives key 65 with character 97. Backspace maps to Keys.Back.
                // Any other character, such as '.', gets key 0 and relies on the character message
                // alone.
                int key = c == '\b' ? (int)Keys.Back : char.IsLetterOrDigit(c) || c == ' ' ? char.ToUpperInvariant(c) : 0;
                Send(target, WM_KEYDOWN, key);
                Send(target, WM_CHAR, c);
                Send(target, WM_KEYUP, key);
            }
            Application.DoEvents();
        }

        private static void Send(Control target, int msg, int wParam)
        {
            Message m = Message.Create(target.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            // OnMessage runs the control's window procedure at once, so its handlers finish before
            // Send returns instead of waiting in the message queue.
            target.WindowTarget.OnMessage(ref m);
        }
    }
}
