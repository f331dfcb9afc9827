/*
 * Extends the platform BasicState so that every property-changed notification it raises is also
 * reported through StatusChangedEvent, after the base has notified its own listeners.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class StateHelper : BasicState
    {
        public static IEnumerable<EnumDisplayHelper<EDeviceRunStates>> RunStateDisplayHelper => EnumDisplayHelper<EDeviceRunStates>.CreateAllEntries();


        /// <summary>
        /// Starts with a no-op handler, so the event can be invoked without a null check.
        /// </summary>
        public event EventHandler<EventArgs> StatusChangedEvent = (c, d) => { };

        protected override void RaisePropertyChanged(System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.RaisePropertyChanged(propertyChangedEventArgs);
            StatusChangedEvent(this, EventArgs.Empty);
        }
    }
}
