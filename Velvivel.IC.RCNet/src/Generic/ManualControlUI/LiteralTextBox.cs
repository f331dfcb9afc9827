/*
 * A text box that blocks typed input unless it is exactly one character, and opens help on F1. The
 * constructor subscribes both preview handlers. On F1, GetUserControlName climbs four parents and
 * returns that ancestor's full type name, which is passed to HelpProvider.ShowHelp.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
    public class LiteralTextBox : TextBox
    {
        public LiteralTextBox()
        {
            PreviewTextInput += TextBoxPreviewTextInput;
            PreviewKeyDown += TextBoxPreviewKeyDown;
        }

        public void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.F1)
            {
                return;
            }

            var textBox = sender as TextBox;
            if (textBox == null) { return; }

            var userName = GetUserControlName(textBox);

            // An empty name means no ancestor was found at that depth, so F1 does nothing.
            if (!string.IsNullOrEmpty(userName))
            {
                HelpProvider.ShowHelp(userName);
            }
        }

        public void TextBoxPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (sender != null && sender is TextBox)
            {
                // Only single-character input passes. Empty text, or a two-character composition
                // such as "ab" (length 2), is marked handled so it never reaches the box.
                if (string.IsNullOrEmpty(e.Text))
                {
                    e.Handled = true;
                    return;
                }

                if (e.Text.Length > 1)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        private string GetUserControlName(object sender)
        {
            string userName = string.Empty;

            // Walks four parents up to the hosting user control; if the layout is shallower or has
            // an element that is not a FrameworkElement, this yields null.
            var depObj = ((((sender as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent;

            // The ancestor's full type name, namespace included, becomes the help key.
            if (depObj != null) { userName = depObj.GetType().FullName; }

            return userName;
        }
    }
}
