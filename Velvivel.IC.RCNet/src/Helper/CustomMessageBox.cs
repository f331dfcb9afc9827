using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Shows the method UIs' validation results: the caption, the collected messages (one per
    /// line) and the icon that tells error from warning.
    /// </summary>
    public class CustomMessageBox
    {
        public DialogResult Show(string caption, string message, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
        }
    }
}
