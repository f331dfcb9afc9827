using System;
using System.Windows.Forms;

namespace Velvivel.IC.Control.Utility
{
    static class Extensions
    {
        /// <summary>
        /// The posted delegate runs later and the caller does not wait, so exceptions in it surface
        /// on the UI thread, not to the caller.
        /// </summary>
        internal static void UIThread(this System.Windows.Forms.Control control, Action code)
        {
            // Prevent cross thread exception
            if (control.InvokeRequired)
            {
                control.BeginInvoke(code);
            }
            else
            {
                code.Invoke();
            }
        }

        // Calling an Invoke when the call back is locked up will also lock up the GUI thread.
        internal static void UIThreadInvoke(this System.Windows.Forms.Control control, Action code)
        {
            // Prevent cross thread exception
            if (control.InvokeRequired)
            {
                control.Invoke(code);
            }
            else
            {
                code.Invoke();
            }
        }
    }
}
