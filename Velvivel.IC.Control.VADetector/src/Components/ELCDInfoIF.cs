using System;
using System.Collections.Generic;
using log4net.Plugin;
using Velvivel.IC.Control.VADetector.Components.CommunicationPlugIn;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    ///  Interface to ELCD configuration parameters of different modes
    /// </summary>
    public abstract class ELCDInfoIF : ELCDInfoHelper
    {
        // kann nicht von außen erzeugt werden
        protected ELCDInfoIF()
        { }

        /// <summary>
        /// Each call returns a new helper instance, so callers never share state through it.
        /// </summary>
        public static DCMode getDC()
        {
            return new DCModeHelper();
        }

        private class DCModeHelper : DCMode, GenericMode
        {

            /// <summary>
            /// DC mode uses a fixed cycle time of 100.
            /// </summary>
            public int getCycleTime()
            {
                return 100;
            }

            /// <summary>
            /// The ranges a DC method can select: auto and 2 nA up to 2 mA.
            /// </summary>
            public List<Range> getRanges()
            {
                return new List<Range> { Range.RANGE_AUTO, Range.RANGE_2nA, Range.RANGE_20nA, Range.RANGE_200nA, Range.RANGE_2uA, Range.RANGE_20uA, Range.RANGE_200uA, Range.RANGE_2mA };
            }

            public Range getDefaultRange()
            {
                // The default range for DC mode is automatic ranging, built fresh on each call.
                return new Range("RANGE_AUTO", Range.InnerEnum.RANGE_AUTO, TID.getID("DGEN_P_AUTO"), 0);
            }
        }

        /// <summary>
        /// Each call returns a new PAD helper carrying the fixed pulsed-mode limits.
        /// </summary>
        public static PADMode getPAD()
        {
            return new PADModeHelper();
        }

        private class PADModeHelper : PADMode, GenericMode
        {

            /// <summary>
            /// The ranges a PAD method can select: 200 nA up to 2 mA.
            /// </summary>
            public List<Range> getRanges()
            {
                List<Range> validRanges = new List<Range> { Range.RANGE_200nA, Range.RANGE_2uA, Range.RANGE_20uA, Range.RANGE_200uA, Range.RANGE_2mA };
                return validRanges;
            }

            public Range getDefaultRange()
            {
                return Range.RANGE_200uA;
            }

            /// <summary>
            /// A PAD waveform is limited to 40 steps and a cycle time of 2000.
            /// </summary>
            public int getMaxSteps()
            {
                return 40;
            }

            public int getMaxCycleTime()
            {
                return 2000;
            }

            public int getMeasDelayTime()
            {
                // PAD mode has a fixed measurement delay of 50; IPAD mode defines no such value.
                return 50;
            }
        }

        /// <summary>
        /// The validator reads its step and cycle time limits from this helper.
        /// </summary>
        public static IPADMode getIPAD()
        {
            return new IPADModeHelper();
        }

        public class IPADModeHelper : IPADMode, GenericMode
        {

            /// <summary>
            /// The ranges an IPAD method can select: 20 µA up to 2 mA.
            /// </summary>
            public List<Range> getRanges()
            {
                return new List<Range> { Range.RANGE_20uA, Range.RANGE_200uA, Range.RANGE_2mA };
            }

            public Range getDefaultRange()
            {
                // IPAD defaults to the 2mA range, while PAD defaults to 200uA.
                return Range.RANGE_2mA;
            }

            public int getMaxSteps()
            {
                return 40;
            }

            public int getMaxCycleTime()
            {
                return 2000;
            }
        }
    }
}
