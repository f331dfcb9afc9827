/*
 * Holds the types that describe detector measurement results: VadData carries one measuring
 * point's validity, ADC voltage, message and range. evalEventType maps an integer code straight
 * onto VaMeasEventType, and the two other helpers return fixed values.
 */
using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Control.VADetector.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class UtilVaMeas
    {
        public struct VadData
        {
            /// <summary>
            /// Validity of a measuring point as the detector reports it.
            /// </summary>
            public enum Info
            {
                VALID,
                VALID_INTERPOLATED,
                VALUE_IS_INTERPOLATED,
                INVALID_RANGE_INDEX,
                INVALID_VALUE_RANGE_CHANGED,
                INVALID_VALUE_OVERFLOW
            }

            public VadData.Info info { get; set; }
            public double adcVoltageValue { get; set; }
            public string message { get; set; }
            public Range range { get; set; }
        }


        /// <summary>
        /// An enum cast never checks its range, so an unknown code such as 99 becomes
        /// (VaMeasEventType)99 rather than an error.
        /// </summary>
        public static VaMeasEventType evalEventType(int value)
        {
            return (VaMeasEventType)value;
        }

        /// <summary>
        /// Returns a default VadData regardless of its arguments.
        /// </summary>
        public static UtilVaMeas.VadData evalVadData(int index, double ranges, List<UtilVaRange> getRanges)
        {
            UtilVaMeas.VadData vadp = new VadData();

            return vadp;
        }

        public static int evalInfoNumber(int status)
        {
            // Always returns 0 whatever the status.
            return 0;
        }
    }
}
