/*
 * Holds one signal sample: a timestamp, a float value, its measurement type and a flag that marks
 * the sample taken at injection. The copy constructor takes only the three IDataPoint members,
 * while Clone also carries StartInjection.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using Velvivel.IC.Method;
    using Velvivel.IC.Method.ChannelData;

    public class DataPoint : IDataPoint
    {
        /// <summary>
        /// Volatile, so a flag written on one thread is seen by a reader on another without
        /// locking.
        /// </summary>
        private volatile bool startInjection;

        public DataPoint()
        {
            this.Value = 0;
            this.Time = 0;
            this.MeasurementType = MeasurementType.Unknown;
        }

        /// <summary>
        /// Only Value, Time and MeasurementType come from the source, so StartInjection starts
        /// false here.
        /// </summary>
        public DataPoint(IDataPoint dataPoint)
        {
            this.Value = dataPoint.Value;
            this.Time = dataPoint.Time;
            this.MeasurementType = dataPoint.MeasurementType;
        }

        public long Time { get; set; }

        public float Value { get; set; }

        public MeasurementType MeasurementType { get; set; }

        public bool StartInjection
        {
            get { return this.startInjection; }
            set { this.startInjection = value; }
        }

        /// <summary>
        /// Unlike the copy constructor, this copies StartInjection as well.
        /// </summary>
        public DataPoint Clone()
        {
            return new DataPoint
                       {
                           MeasurementType = this.MeasurementType,
                           StartInjection = this.StartInjection,
                           Time = this.Time,
                           Value = this.Value
                       };
        }
    }
}
