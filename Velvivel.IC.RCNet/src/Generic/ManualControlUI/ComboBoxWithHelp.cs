using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
    public class ComboBoxWithHelp : ComboBox
    {
        public ComboBoxWithHelp()
        {
            PreviewKeyDown += TextBoxPreviewKeyDown;
        }
        public void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.F1)
            {
                return;
            }

            var textBox = sender as ComboBox;
            if (textBox == null) { return; }

            // The user control's full type name is the key passed to the help provider.
            var userName = GetUserControlName(textBox);

            if (!string.IsNullOrEmpty(userName))
            {
                HelpProvider.ShowHelp(userName);
            }
        }
        private string GetUserControlName(object sender)
        {
            string userName = string.Empty;

            // Assumes the combo box sits exactly four parents below the user control; an
            // intermediate element that is not a FrameworkElement, or a null parent before the
            // last step, yields null.
            var depObj = ((((sender as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent;

            if (depObj != null) { userName = depObj.GetType().FullName; }

            return userName;
        }
    }
}
