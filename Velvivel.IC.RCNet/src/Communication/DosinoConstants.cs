/*
 * Two plain data holders: one pairs a numeric property ID with a string value and an integer type
 * code, the other carries a device status reading with its connection, identifiers, property and
 * untyped value.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Communication
{
    class DosinoProperty
    {
        public int PropertyID { get; set; }
        public String Value { get; set; }
        public int ValueType { get; set; }
    }

    /// <summary>
    /// Deriving from EventArgs lets instances be passed as event arguments to standard handlers.
    /// </summary>
    class DosinoStatus : EventArgs
    {
        public Configuration.Dictionary.Configuration.ConnectionType ConnectionType { get; set; }
        public Int32 DeviceID { get; set; }
        public int Index { get; set; }
        public Int32 InstrumentID { get; set; }
        public DosinoPropertyEnum Property { get; set; }
        public Control.Interfaces.ItemValueType Type { get; set; }
        public object Value { get; set; }
    }
}
