/*
 * Builds the IDataPoint for a measurement type from a timestamp and a raw value, choosing the
 * concrete point class by type. Only conductivity readings are rescaled; every other supported
 * type keeps the value as given.
 */
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using System;

namespace Velvivel.IC.Control.Devices
{
    /// <summary>
    /// Data point factory provided to ideal channeldata.
    /// </summary>
    public static class DataPoint
    {
        #region - Public Methods -

        /// <summary>
        /// Creates a new data point of one preset type.
        /// </summary>
        /// <param name="measurementType"> Type of unit communicating. </param>

        public static IDataPoint CreateNew(MeasurementType measurementType, long time, float value)
        {
            switch (measurementType)
            {
                case MeasurementType.Conductivity:
                    // The raw value is divided by 2^31 and then multiplied by 10000. For example,
                    // a raw 1073741824 (2^30) gives 0.5 × 10000 = 5000. The division runs in
                    // double before the cast to float.
                    return new DataPointConductivity(){Time = time, Value = (float)(value / Math.Pow(2, 31)) * 10000f};
                case MeasurementType.Temperature:
                    return new DataPointTemperature(){Time = time, Value = value};
                case MeasurementType.Current:
                    return new DataPointCurrent(){Time = time, Value = value};
                case MeasurementType.Charge:
                    return new DataPointCharge() { Time = time, Value = value };
                case MeasurementType.Pressure:
                    return new DataPointPressure(){Time = time, Value = value};
                case MeasurementType.Potential:
                    return new DataPointPotential(){Time = time, Value = value};
                case MeasurementType.Absorbance:
                    return new DataPointAbsorbance(){Time = time, Value = value};
                default:
                    // Any type without a case here, including enum members added later, throws
                    // with the offending value attached instead of returning null.
                    throw new ArgumentOutOfRangeException("measurementType", measurementType, null);
            }
        }
        #endregion
    }
}
