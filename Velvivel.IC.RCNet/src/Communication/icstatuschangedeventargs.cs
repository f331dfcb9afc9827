/*
 * Two plain event-argument carriers, both keyed by index, device id and instrument id: one reports
 * a device's new DeviceState with free-text Info, and the other reports a single changed
 * DeviceProperty with its connection type, value type and boxed value.
 */
using System;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.RCNet.Communication
{
    public class IcStateChangedEventArgs:EventArgs
    {
        public int Index { get; set; }
        public int DeviceId { get; set; }
        public int InstrumentId { get; set; }
        public DeviceState State { get; set; }
        public string Info { get; set; }
    }

    public class IcStatusChangedEventArgs : EventArgs
    {
        public ConnectionType ConnectionType { get; set; }
        public int DeviceId { get; set; }
        public int Index { get; set; }
        public int InstrumentId { get; set; }
        public DeviceProperty ItemId { get; set; }
        public ItemValueType Type { get; set; }
        public object Value { get; set; }
    }
}
