using System;

namespace Velvivel.IC.Method.ChannelData
{
    /// <summary>
    /// A new data point of the module at DeviceId/Index of instrument InstrumentId.
    /// </summary>
    public class ChannelDataChangedEventArgs : EventArgs
    {
        public IDataPoint DataPoint { get; set; }

        public int DeviceId { get; set; }

        public int Index { get; set; }

        public int InstrumentId { get; set; }
    }
}
