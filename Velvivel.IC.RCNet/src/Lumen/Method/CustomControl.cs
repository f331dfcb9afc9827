/*
 * Pairs a Windows Forms control with the ErrorProvider that shows its validation error; both
 * references can be replaced after construction.
 */
namespace Velvivel.IC.RCNet.Lumen.Method
{
    using System.Windows.Forms;

    public class CustomControl
    {
        public CustomControl(Control control, ErrorProvider errorProvider)
        {
            this.Control = control;
            this.ErrorProvider = errorProvider;
        }

        public Control Control { get; set; }

        public ErrorProvider ErrorProvider { get; set; }
    }
}
