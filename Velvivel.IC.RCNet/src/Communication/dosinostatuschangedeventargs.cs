/*
 * Carries one changed Dosino property to event handlers: the device and instrument it belongs to,
 * how it is connected, which property changed, its value type and the boxed value.
 */
using System;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.RCNet.Communication
{
    public class DosinoStatusChangedEventArgs : EventArgs
    {
        public ConnectionType ConnectionType
    {get;set;
        }
        public int DeviceId
        {get;set;
        }
        public int Index
        {get;set;
        }
        public int InstrumentId
        {get;set;
        }
        public DosinoPropertyEnum ItemId
        {get;set;
        }
        public ItemValueType Type
        {get;set;
        }
        public object Value { get; set; }
    }
}
