    /*
     * Holds one charge reading (time and value) as an IDataPoint. The constructor presets the type
     * to Charge, and DataPoint.CreateNew depends on that because it sets only Time and Value.
     */
    using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;

namespace Velvivel.IC.Control.Devices
{
    /// <summary>
    /// Charge data point
    /// 
    /// </summary>
    class DataPointCharge : IDataPoint
    {
        #region - Constructors -

        /// <summary>
        /// Constructor
        /// </summary>
        public DataPointCharge() : base()
        {
            this.MeasurementType = MeasurementType.Charge;
        }
        #endregion

        #region - Properties -

        #region - IDataPoint Members -
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }

        #endregion
        #endregion
    }
}
