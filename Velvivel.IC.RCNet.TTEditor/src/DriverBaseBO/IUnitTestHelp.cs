using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Business Objects that support help use this interface to provide the helper
    /// object that contains the HelpProvider objects.
    /// </summary>
    /// <remarks> Created 2011-09-06 </remarks>
    public interface IUnitTestHelp
    {
        /// <summary>
        /// The object to contain the HelpProvider objects.
        /// </summary>
        /// <remarks> Created 2011-09-06 </remarks>
        IUnitTestHelpHelper HelpHelper { get; }
    }

    /// <summary>
    /// Controls that support help use this interface to provide the HelpProvider.
    /// </summary>
    /// <remarks> Created 2011-09-06 </remarks>
    public interface IUnitTestHelpHelper
    {
        /// <summary>
        /// The HelpProvider used for a control.
        /// </summary>
        /// <remarks> Created 2011-09-06 </remarks>
        HelpProvider HelpProvider { get; }
    }
}
