using System.ComponentModel;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// TALLALOR specific extension of standard .NET Winforms ErrorProvider control.
    /// Extension consists of initialization of icon, used to display errors, to default
    /// icon used in TALLALOR.
    /// </summary>
    public class TallalorErrorProvider : ErrorProvider
    {
        /// <summary>
        /// Create empty instance of TallalorErrorProvider.
        /// </summary>
        public TallalorErrorProvider()
        {
            // Each constructor sets the icon itself because the base constructors keep the
            // standard ErrorProvider icon. Any new constructor must do the same so errors show
            // with this icon.
            base.Icon = UIControlsResources.ErrorIcon16x16;
        }

        /// <summary>
        /// Create empty instance of TallalorErrorProvider.
        /// </summary>
        /// <remarks>Necessary constructor to support designer.</remarks>
        public TallalorErrorProvider(IContainer container): base(container)
        {
            base.Icon = UIControlsResources.ErrorIcon16x16;
        }

        /// <summary>
        /// Create empty instance of TallalorErrorProvider.
        /// </summary>
        /// <param name="parentControl">Control, to which error icon will be appended.</param>
        public TallalorErrorProvider(ContainerControl parentControl): base(parentControl)
        {
            base.Icon = UIControlsResources.ErrorIcon16x16;
        }
    }
}
