using System.Windows.Forms;

namespace Velvivel.IC.RCNet.EluentPM
{
    /// <summary>
    /// Combines the control and its error provider in one class.
    /// </summary>
    public class EluentPMCustomControl
    {
        /// <summary>
        /// Groups a control with the ErrorProvider that shows its validation errors. Neither
        /// argument is checked for null.
        /// </summary>
        public EluentPMCustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
        {
            Control = control;
            ErrorProvider = errorProvider;
        }

        public System.Windows.Forms.Control Control { get; set; }
        public ErrorProvider ErrorProvider { get; set; }
    }
}
