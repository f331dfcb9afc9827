using System;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.StatusPanel;

namespace IC.SampleCenter
{
    /// <summary>
    /// A status value of the sample center: Type says how the boxed Value is to be read.
    /// </summary>
    public class ScStatusChangedEventArgs : EventArgs
    {
        public int InstrumentID { get; set; }

        public int DeviceID { get; set; }

        public int Index { get; set; }

        public SCStatusProperty Property { get; set; }

        public ItemValueType Type { get; set; }

        public object Value { get; set; }
    }
}
