using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;


namespace IC.SampleCenter
{
    /// <summary>Represents a data point from a temperature.</summary>
    public class DataPointSCTemperature : IDataPoint
    {
        #region Constructors

        /// <summary>
        /// Constructor. (used by the serializer)
        /// </summary>
        public DataPointSCTemperature()
        {
            // Fixed at construction so a point built by the serializer is still tagged as a
            // temperature before its fields are filled.
            this.MeasurementType = MeasurementType.Temperature;
        }

        #endregion  Constructors


        #region Properties

        /// <summary>
        /// The measurement type
        /// </summary>
        public MeasurementType MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets the time represented by this data point.
        /// </summary>
        /// <value>The time.</value>
        public long Time { get; set; }

        /// <summary>
        /// The value
        /// </summary>
        public float Value { get; set; }

        #endregion

    }
}
