/*
 * Holds static lookup tables that translate the option enums of ELCDOutputParamOptionsIF into the
 * numeric codes or internal enum values that the detector code works with. Each table is a private
 * Dictionary subclass that fills itself in its constructor, so all entries exist once the class is
 * first used. The fields are readonly references only: the dictionaries themselves stay mutable.
 * The indexer throws KeyNotFoundException for any enum member that has no entry.
 */
using System.Collections.Generic;
using static Velvivel.IC.Control.VADetector.Components.ELCDOutputParamOptionsIF;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// A duplicate key in any helper constructor makes Add throw while the static fields are
    /// initialised, which shows up as a TypeInitializationException on first use of the class.
    /// </summary>
    public class VaCommandMapping
    {
        /// <summary>
        /// Maps the measuring mode to its text name; only CURRENT_CHARGE and VOLTAGE are covered.
        /// </summary>
        public static readonly Dictionary<MeasMode, string> MEASMODE = new HashMapMeasModeHelper();
        public static readonly Dictionary<OperationMode, int> OPERATIONMODE = new HashMapOperationModeHelper();
        /// <summary>
        /// Stored as byte because the step codes are small values from 0 to 3.
        /// </summary>
        public static readonly Dictionary<StepMeasMode, byte> STEPMODE = new HashMapStepMeasModeHelper();
        public static readonly Dictionary<FeedbackMode, int> FEEDBACKMODE = new HashMapFeedbackModeHelper();
        public static readonly Dictionary<MeasChanel, int> MEASCHANEL = new HashMapMeasChanelHelper();
        public static readonly Dictionary<TestElectrode, int> TESTELECTRODE = new HashMapTestElectrodeHelper();
        public static readonly Dictionary<TestMeas, int> TESTMEAS = new HashMapTestMeasHelper();
        public static readonly Dictionary<KonfigMode, int> KONFIGMODE = new HashMapKonfigModeHelper();
        /// <summary>
        /// The resistor, sense and wait-time tables map each public enum member one to one onto the
        /// member of the same name in the range classes.
        /// </summary>
        public static readonly Dictionary<RangeResistor, UtilVaRangeDetector.Resistor> RESISTOR= new HashMapRangeResistorHelper();
        public static readonly Dictionary<RangeSense, UtilVaRangeDetector.Sense> SENSE = new HashMapRangeSenseHelper();
        public static readonly Dictionary<RangeWaitTime, UtilVaRange.RangefinderWait> WAIT = new HashMapRangeWaitTimeHelper();
        public static readonly Dictionary<RangeWait, int> WAITSETTING = new HashMapRangeWaitHelper();
        /// <summary>
        /// The three filter tables share a key type but give different OFF codes (1, 2 and 32),
        /// while ON is 0 in all of them, so the caller must pick the table that matches the range.
        /// </summary>
        public static readonly Dictionary<FilterState, int> FILTER2UA = new HashMapFilterStateHelper();
        public static readonly Dictionary<FilterState, int> FILTER200NA = new HashMapFilterState200NAHelper();
        public static readonly Dictionary<FilterState, int> FILTER200NASPEZ = new HashMapFilterState200NASPEZHelper();

        private class HashMapMeasModeHelper : Dictionary<MeasMode, string>
        {
            public HashMapMeasModeHelper()
            {
                Add(MeasMode.CURRENT_CHARGE, "CURRENTCHARGE");
                Add(MeasMode.VOLTAGE, "VOLTAGE");
            }
        }

        private class HashMapOperationModeHelper : Dictionary<OperationMode, int>
        {
            public HashMapOperationModeHelper()
            {
                // OFF, POT and GAL map to 40, 32 and 8.
                Add(OperationMode.OFF, 40);
                Add(OperationMode.POT, 32);
                Add(OperationMode.GAL, 8);
            }
        }

        private class HashMapStepMeasModeHelper : Dictionary<StepMeasMode, byte>
        {
            public HashMapStepMeasModeHelper()
            {
                Add(StepMeasMode.MEAS_ADD, 1);
                Add(StepMeasMode.MEAS_SUB, 2);
                Add(StepMeasMode.PREPARE_SHIFT, 0);
                Add(StepMeasMode.PREPARE_NO_SHIFT, 3);
             }
        }

        private class HashMapFeedbackModeHelper : Dictionary<FeedbackMode, int>
        {
            public HashMapFeedbackModeHelper()
            {
                Add(FeedbackMode.V_2, 0);
                // INF maps to 64 and V_2 to 0.
                Add(FeedbackMode.INF, 64);
            }
        }

        private class HashMapMeasChanelHelper : Dictionary<MeasChanel, int>
        {
            public HashMapMeasChanelHelper()
            {
                // The eight channel codes are distinct multiples of 4 from 0 to 28.
                Add(MeasChanel.TEMADC, 0);
                Add(MeasChanel.GROB, 4);
                Add(MeasChanel.FEIN, 8);
                Add(MeasChanel.TP_AC, 28);
                Add(MeasChanel.TP_UPOT, 16);
                Add(MeasChanel.TP_AC_SH, 24);
                Add(MeasChanel.TP_UFI, 20);
                Add(MeasChanel._0V, 12);
             }
        }

        private class HashMapTestElectrodeHelper : Dictionary<TestElectrode, int>
        {
            public HashMapTestElectrodeHelper()
            {
                // OFF maps to 3 and ALL to 0, with the single electrode choices between them.
                Add(TestElectrode.OFF, 3);
                Add(TestElectrode.WE, 2);
                Add(TestElectrode.RE_AE, 1);
                Add(TestElectrode.ALL, 0);
            }
        }

        private class HashMapTestMeasHelper : Dictionary<TestMeas, int>
        {
            public HashMapTestMeasHelper()
            {
                // OFF's 2080 equals the sum of MEAS's 2048 and NOISE's 32.
                Add(TestMeas.OFF, 2080);
                Add(TestMeas.MEAS, 2048);
                Add(TestMeas.NOISE, 32);
            }
        }

        private class HashMapKonfigModeHelper : Dictionary<KonfigMode, int>
        {
            public HashMapKonfigModeHelper()
            {
                // Each value is a sum of powers of two: 1600 = 1024 + 512 + 64, 1536 = 1024 + 512,
                // 1088 = 1024 + 64, 576 = 512 + 64.
                Add(KonfigMode.MODE_OFF, 1600);
                Add(KonfigMode.MODE_CC, 1536);
                Add(KonfigMode.MODE_CV, 1088);
                Add(KonfigMode.MODE_0V, 576);
             }
        }

        private class HashMapRangeResistorHelper : Dictionary<RangeResistor, UtilVaRangeDetector.Resistor>
        {
            public HashMapRangeResistorHelper()
            {
                Add(RangeResistor.R_20MA, UtilVaRangeDetector.Resistor.R_20MA);
                Add(RangeResistor.R_2MA, UtilVaRangeDetector.Resistor.R_2MA);
                Add(RangeResistor.R_200UA, UtilVaRangeDetector.Resistor.R_200UA);
                Add(RangeResistor.R_20UA, UtilVaRangeDetector.Resistor.R_20UA);
                Add(RangeResistor.R_2UA, UtilVaRangeDetector.Resistor.R_2UA);
                Add(RangeResistor.R_200NA, UtilVaRangeDetector.Resistor.R_200NA);
             }
        }

        private class HashMapRangeSenseHelper : Dictionary<RangeSense, UtilVaRangeDetector.Sense>
        {
            public HashMapRangeSenseHelper()
            {
                Add(RangeSense.V_1, UtilVaRangeDetector.Sense.V_1);
                Add(RangeSense.V_10, UtilVaRangeDetector.Sense.V_10);
                Add(RangeSense.V_100, UtilVaRangeDetector.Sense.V_100);
                Add(RangeSense.V_1000, UtilVaRangeDetector.Sense.V_1000);
            }
        }

        private class HashMapRangeWaitTimeHelper : Dictionary<RangeWaitTime, UtilVaRange.RangefinderWait>
        {
            public HashMapRangeWaitTimeHelper()
            {
                Add(RangeWaitTime.W_0us, UtilVaRange.RangefinderWait.W_0us);
                Add(RangeWaitTime.W_50us, UtilVaRange.RangefinderWait.W_50us);
                Add(RangeWaitTime.W_500us, UtilVaRange.RangefinderWait.W_500us);
                Add(RangeWaitTime.W_2560us, UtilVaRange.RangefinderWait.W_2560us);
            }
        }

        private class HashMapRangeWaitHelper : Dictionary<RangeWait, int>
        {
            public HashMapRangeWaitHelper()
            {
                // WAIT gives 0 and NO_WAIT gives 1.
                Add(RangeWait.WAIT, 0);
                Add(RangeWait.NO_WAIT, 1);
            }
        }

        private class HashMapFilterStateHelper : Dictionary<FilterState, int>
        {
            public HashMapFilterStateHelper()
            {
                Add(FilterState.OFF, 1);
                Add(FilterState.ON, 0);
             }
        }

        private class HashMapFilterState200NAHelper : Dictionary<FilterState, int>
        {
            public HashMapFilterState200NAHelper()
            {
                Add(FilterState.OFF, 2);
                Add(FilterState.ON, 0);
            }
        }

        private class HashMapFilterState200NASPEZHelper : Dictionary<FilterState, int>
        {
            public HashMapFilterState200NASPEZHelper()
            {
                Add(FilterState.OFF, 32);
                Add(FilterState.ON, 0);
           }
        }
    }
}
