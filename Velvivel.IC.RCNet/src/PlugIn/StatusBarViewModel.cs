/*
 * Presents device status for a status bar. UpdateStatus copies connection, error, ready and run
 * states from a StatusDataObject into the inner StateHelper, and each resulting property change is
 * relayed outward as this object's StatusChangedEvent. State-info objects, the extra text, a fixed
 * tooltip and a fixed acquisition flag are exposed through the platform interface.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class StatusBarViewModel : IRCDeviceStatusBarInformation
    {
        public StatesHelper StatesHelper { get; } = new StatesHelper();

        public event EventHandler<EventArgs> StatusChangedEvent = (c, d) => { };

        public StatusBarViewModel()
        {
            // The relay replaces the inner sender with this view model, so subscribers never see
            // the helper objects as sender.
            StatesHelper.StatusChangedEvent += (s, e) => { StatusChangedEvent(this, e); };
            // A get-only auto-property can be assigned only during construction, so EMFInformation
            // stays null for the object's lifetime.
            EMFInformation = null;
        }

        public IRCBasicStateInfos DeviceStateInfos => StatesHelper.StateInfoHelper;

        public IRCBasicStates DeviceStates => StatesHelper.StateHelper;

        /// <summary>
        /// Setting AdditionalText raises no event by itself. Listeners see a new text only when a
        /// following state change raises StatusChangedEvent.
        /// </summary>
        public string AdditionalText { get; set; }

        public string AdditionalTextToolTip => "";

        public IRCEMFInformation EMFInformation { get; }

        public bool IsAcquisitionJobExecuting => false;

        /// <summary>
        /// Each assignment can raise its own StatusChangedEvent, so one update may fire up to four
        /// events, in connection, error, ready, run order. The extra text is set first, so
        /// listeners read the text of the new state.
        /// </summary>
        public void UpdateStatus(StatusDataObject statusData)
        {
            // Only Connecting produces text; every other connection state, including values not
            // listed, clears it.
            switch (statusData.ConnectionState)
            {
                case Agilent.RapidControl.Types.EDeviceConnectionStates.Connecting:
                    AdditionalText = "Connecting...";
                    break;
                case Agilent.RapidControl.Types.EDeviceConnectionStates.Connected:
                    AdditionalText = "";
                    break;
                case Agilent.RapidControl.Types.EDeviceConnectionStates.Disconnecting:
                    AdditionalText = "";
                    break;
                case Agilent.RapidControl.Types.EDeviceConnectionStates.Disconnected:
                    AdditionalText = "";
                    break;
                default:
                    AdditionalText = "";
                    break;
            }

            StatesHelper.StateHelper.ConnectionState = statusData.ConnectionState;
            StatesHelper.StateHelper.ErrorState = statusData.DeviceErrorState;
            StatesHelper.StateHelper.ReadyState = statusData.DeviceReadyState;
            StatesHelper.StateHelper.RunState = statusData.DeviceRunState;
        }
    }
}
