/*
 * Defines six data point classes, one per measurement kind, each implementing IDataPoint with a
 * long Time and a float Value. They differ only in the MeasurementType their constructor assigns,
 * so code that builds a reading picks the class for the channel instead of setting the type
 * itself.
 */
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;

namespace Velvivel.IC.Control.Devices
{
    internal class DataPointConductivity : IDataPoint
    {
        /// <summary>
        /// The constructor sets the type, but the property keeps a public setter, so an object
        /// initializer or a later assignment can replace it and the value then no longer matches
        /// the class.
        /// </summary>
        public DataPointConductivity()
        {
            MeasurementType = MeasurementType.Conductivity;
        }
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }

    internal class DataPointCurrent : IDataPoint
    {
        public DataPointCurrent()
        {
            MeasurementType = MeasurementType.Current;
        }
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }

    internal class DataPointPotential : IDataPoint
    {
        public DataPointPotential()
        {
            MeasurementType = MeasurementType.Potential;
        }
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }

    internal class DataPointAbsorbance : IDataPoint
    {
        public DataPointAbsorbance()
        {
            MeasurementType = MeasurementType.Absorbance;
        }
        /// <summary>
        /// Written as Method.MeasurementType, but it plays the same role as MeasurementType in the
        /// sibling classes.
        /// </summary>
        public Method.MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }

    internal class DataPointPressure : IDataPoint
    {
        public DataPointPressure()
        {
            MeasurementType = MeasurementType.Pressure;
        }
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }

    internal class DataPointTemperature : IDataPoint
    {
        public DataPointTemperature()
        {
            MeasurementType = MeasurementType.Temperature;
        }
        public MeasurementType MeasurementType { get; set; }
        public long Time { get; set; }
        public float Value { get; set; }
    }
}
