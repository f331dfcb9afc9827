using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.PlugInProvider
{
    /// <summary>
    /// The dashboard's combined basic states: the status bar states of every panel of every device,
    /// merged so the least favourable state wins (an error over no error, not ready over ready,
    /// offline over online, an active run state over idle), and all their infos listed together.
    /// </summary>
    internal class AggregatedStatusInformation
    {
        private readonly StatesHelper statesHelper = new StatesHelper();

        /// <summary>
        /// The latest status bar information of each device's panels, by device id.
        /// </summary>
        private readonly Dictionary<int, List<IRCDeviceStatusBarInformation>> statusBars =
            new Dictionary<int, List<IRCDeviceStatusBarInformation>>();

        internal IRCStatusDashboardPlugInProviderBasicStates BasicStates => statesHelper;

        /// <summary>
        /// Takes the current status bars of one device's panels and recomputes the combined states.
        /// </summary>
        internal void Update(List<PlugInWrapper> plugInWrappers)
        {
            foreach (var device in plugInWrappers.GroupBy(wrapper => wrapper.DeviceId))
            {
                statusBars[device.Key] = device
                    .Select(wrapper => ((IRCStatusDashboardPlugIn)wrapper.Plugin).StatusBarInformation)
                    .Where(statusBar => statusBar != null)
                    .ToList();
            }

            var all = statusBars.Values.SelectMany(list => list).ToList();
            var states = all.Select(statusBar => statusBar.DeviceStates).Where(s => s != null).ToList();

            var stateHelper = statesHelper.StateHelper;
            stateHelper.ConnectionState = Worst(states.Select(s => s.ConnectionState),
                EDeviceConnectionStates.eNoDeviceDetected, EDeviceConnectionStates.eOffline,
                EDeviceConnectionStates.eAttemptingToConnect, EDeviceConnectionStates.eNotInitialized,
                EDeviceConnectionStates.eUsedOutsideSequence, EDeviceConnectionStates.eMonitor,
                EDeviceConnectionStates.eDeviceOnline, EDeviceConnectionStates.eOnline);
            stateHelper.ErrorState = Worst(states.Select(s => s.ErrorState),
                EDeviceErrorStates.eError, EDeviceErrorStates.eUnknown,
                EDeviceErrorStates.eNoError, EDeviceErrorStates.eNoErrors);
            stateHelper.ReadyState = Worst(states.Select(s => s.ReadyState),
                EDeviceReadyStates.eNotReady, EDeviceReadyStates.eNotReadyExceptInjectionIsPossible,
                EDeviceReadyStates.eUnknown, EDeviceReadyStates.eReady);
            stateHelper.RunState = Worst(states.Select(s => s.RunState),
                EDeviceRunStates.eRRunning, EDeviceRunStates.eRRun, EDeviceRunStates.eRInjecting,
                EDeviceRunStates.eRStarting, EDeviceRunStates.eRPrerun, EDeviceRunStates.eRPreparing,
                EDeviceRunStates.eRPostrun, EDeviceRunStates.eRPostRun, EDeviceRunStates.eTuneWithData,
                EDeviceRunStates.eTune, EDeviceRunStates.eRIdleSetup, EDeviceRunStates.eRIdle,
                EDeviceRunStates.eRStandby, EDeviceRunStates.eUnknown);

            var stateInfoHelper = statesHelper.StateInfoHelper;
            stateInfoHelper.Reset();
            foreach (var infos in all.Select(statusBar => statusBar.DeviceStateInfos).Where(i => i != null))
            {
                foreach (var info in infos.ErrorInfo ?? new string[0])
                    stateInfoHelper.AddErrorInfo(info);
                foreach (var info in infos.NotReadyInfo ?? new string[0])
                    stateInfoHelper.AddNotReadyInfo(info);
                foreach (var info in infos.OfflineInfo ?? new string[0])
                    stateInfoHelper.AddOfflineInfo(info);
            }
        }

        /// <summary>
        /// The first state of the ranking that any panel has; the default (unknown) without panels.
        /// </summary>
        private static T Worst<T>(IEnumerable<T> present, params T[] ranking)
        {
            var set = new HashSet<T>(present);
            return ranking.FirstOrDefault(set.Contains);
        }
    }
}
