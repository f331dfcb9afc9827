/*
 * Does for BasicStateInfos what StateHelper does for BasicState: each property-changed
 * notification is followed by one StatusChangedEvent, raised after the base notification.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class StateInfoHelper : BasicStateInfos
    {
        public event EventHandler<EventArgs> StatusChangedEvent = (c, d) => { };

        protected override void RaisePropertyChanged(System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.RaisePropertyChanged(propertyChangedEventArgs);
            StatusChangedEvent(this, EventArgs.Empty);
        }
    }
}
