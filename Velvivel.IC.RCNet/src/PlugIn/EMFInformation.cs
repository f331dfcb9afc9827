/*
 * Implements the dashboard's maintenance-information interface with constant answers; neither
 * property reads any state.
 */
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class EMFInformation : IRCEMFInformation
    {
        #region Public properties
        public EMFStateEnum EMFState
        {
            get
            {
                // default gives the enum value whose underlying number is zero, whether or not a
                // named member has that value.
                return default(EMFStateEnum);
            }
        }
        public string Description
        {
            get
            {
                return @"No maintenance required";
            }
        }
        #endregion

    }
}
