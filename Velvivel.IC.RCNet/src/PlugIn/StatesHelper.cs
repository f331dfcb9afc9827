/*
 * Pairs one state-info object with one state object behind the status dashboard interface. Each is
 * exposed both through the interface and through internal typed getters.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class StatesHelper : IRCStatusDashboardPlugInProviderBasicStates
    {
        private readonly StateInfoHelper stateInfoHelper = new StateInfoHelper();

        private readonly StateHelper stateHelper = new StateHelper();

        /// <summary>
        /// A handler added here is attached to both inner events, so it fires on changes in either
        /// object. Removing it detaches it from both.
        /// </summary>
        public event EventHandler<EventArgs> StatusChangedEvent
        {
            add
            {
                stateInfoHelper.StatusChangedEvent += value;
                stateHelper.StatusChangedEvent += value;
            }
            remove
            {
                stateInfoHelper.StatusChangedEvent -= value;
                stateHelper.StatusChangedEvent -= value;
            }
        }

        public IRCBasicStateInfos BasicStateInfos => StateInfoHelper;
        public IRCBasicStates BasicStates => StateHelper;

        internal StateInfoHelper StateInfoHelper => stateInfoHelper;
        internal StateHelper StateHelper => stateHelper;
    }
}
