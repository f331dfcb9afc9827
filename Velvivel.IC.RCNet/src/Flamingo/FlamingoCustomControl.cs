using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    ///     Pairs a control with the error provider that shows its validation errors.
    /// </summary>
    public class FlamingoCustomControl
    {
        /// <summary>
        /// Stores both references as given; neither argument is checked for null.
        /// </summary>
        public FlamingoCustomControl(System.Windows.Forms.Control control, ErrorProvider erorProvider)
        {
            Control = control;
            ErrorProvider = erorProvider;
        }

        public System.Windows.Forms.Control Control { get; set; }

        public ErrorProvider ErrorProvider { get; set; }
    }
}
