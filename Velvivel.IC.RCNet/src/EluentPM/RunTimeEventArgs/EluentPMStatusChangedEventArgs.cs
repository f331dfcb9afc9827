/*
 * Holds one device status change as plain settable properties. These identify the device and
 * instrument, an index, the changed property, its new value and that value's type, plus the
 * connection type and production mode. No property checks its input, so Value may be any object or
 * null.
 */
using System;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control.Interfaces;
using static Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor;

namespace Velvivel.IC.RCNet.EluentPM.RunTimeEventArgs
{
    public class EluentPMStatusChangedEventArgs
    {
        public int DeviceId
        {
            set;
            get;
        }

        public int InstrumentId
        {
            set;
            get;
        }

        public int Index
        {
            set;
            get;
        }

        public DeviceProperty ItemId
        {
            set;
            get;
        }

        public object Value
        {
            set;
            get;
        }

        public ItemValueType Type
        {
            set;
            get;
        }

        public ConnectionType ConnectionType
        {
            set;
            get;
        }

        public ProductionMode ProductionMode
        {
            set;
            get;
        }

    }
}
