/*
 * Holds the fixed numbers the detector measurement code works with: transfer sizing, message
 * kinds, positions and lengths of parameter fields, measurement type codes, value limits, and
 * resistor and sense factors for each range. Every member is a constant or a nested enum, and the
 * class is abstract with a protected constructor, so it cannot be created directly.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class UtilVaMeasConst
    {
        /*-----------------------------------------------------------------------*/
        /* Konstanten für Messablauf			 */
        /*-----------------------------------------------------------------------*/
        public const int NUM_VALUES_PER_TRANSFER = 7;
        public const int START_INDEX = 2;
        public const double MIN_LIVE_INTERVAL = 0.15;
        /// <summary>
        /// With no explicit values, STATUS, LIVEDATA and MEASDATA are 0, 1 and 2.
        /// </summary>
        public enum VaMsgType
        {
            STATUS,
            LIVEDATA,
            MEASDATA
        };

		/*-----------------------------------------------------------------------*/
		/* Konstanten für Parameter (Einstellungen vom VA Detektor)				 */
		/*-----------------------------------------------------------------------*/
        public const int PROTOCOL_INFO = 16;
        public const int PROTOCOL_INFO_LENGTH = 6;

        public const int PROTOCOL_SEQTYP = 22;
        public const int PROTOCOL_SEQTYP_LENGTH = 2;

        public const int PROTOCOL_TYP = 24;
        public const int PROTOCOL_TYP_LENGTH = 1;

        public const int PROTOCOL_TYP_2 = 31;
        public const int PROTOCOL_TYP_2_LENGTH = 1;

        public const int PROTOCOL_RANGE = 26;
        public const int PROTOCOL_RANGE_LENGTH = 5;

		/*-----------------------------------------------------------------------*/
		/* Messarten															 */
		/*-----------------------------------------------------------------------*/
        public const int TYPE_INVALID = -1;
        public const int TYPE_DRIP = 0;
        public const int TYPE_FG = 1;
        public const int TYPE_COND = 2;
        public const int TYPE_POT = 3;

		/// <summary>
		/// Protokoll für einen Livewert
		/// </summary>
        public const int PROTOCOL_LIVE_VALUE = 0;
        public const int PROTOCOL_LIVE_VALUE_LENGTH = 16;

		/// <summary>
		/// Protokoll für einen Messwert
		/// </summary>
        public const int PROTOCOL_MEAS_VALUE = 0;
        public const int PROTOCOL_MEAS_VALUE_LENGTH = 26;

        public const int COMMAND_INDEX_INVALID = -1;

        /// <summary>
        /// UtilVaRangeDetector.FillValues repeats this literal as the numerator of every range's
        /// calcFactor, so changing it here does not change it there.
        /// </summary>
        public const double ADC_VOLTAGE_FACTOR = 1.52587890625E-4;
        public const int VALUE_IS_INTERPOLATED = 29;
        public const int INVALID_VALUE_OVERFLOW = 30;
        public const int INVALID_VALUE_RANGE_CHANGED = 31;

        /// <summary>
        /// ADC and live limits are the signed 16-bit range. The measured-value limits are the
        /// signed 26-bit range, -2^25 to 2^25 - 1.
        /// </summary>
        public const int ADC_VALUE_MAX = 32767;
        public const int ADC_VALUE_MIN = -32768;
        public const int MEAS_VALUE_MAX = 33554431;
        public const int MEAS_VALUE_MIN = -33554432;
        public const int LIVE_VALUE_MAX = 32767;
        public const int LIVE_VALUE_MIN = -32768;

        /// <summary>
        /// The VAD values equal the factors of UtilVaRangeDetector.Resistor. The plain set has
        /// 163.96 instead of 178.6 for 20 mA and adds a 200 mA entry.
        /// </summary>
        public const double RANGE_RESISTOR_200MA_CALC = 17.7;
        public const double RANGE_RESISTOR_20MA_CALC = 163.96;
        public const double RANGE_RESISTOR_2MA_CALC = 2000.0;
        public const double RANGE_RESISTOR_200UA_CALC = 20000.0;
        public const double RANGE_RESISTOR_20UA_CALC = 200000.0;
        public const double RANGE_RESISTOR_2UA_CALC = 2000000.0;
        public const double RANGE_RESISTOR_200NA_CALC = 20000000.0;
        public const double RANGE_RESISTOR_VAD_20MA_CALC = 178.6;
        public const double RANGE_RESISTOR_VAD_2MA_CALC = 2000.0;
        public const double RANGE_RESISTOR_VAD_200UA_CALC = 20000.0;
        public const double RANGE_RESISTOR_VAD_20UA_CALC = 200000.0;
        public const double RANGE_RESISTOR_VAD_2UA_CALC = 2000000.0;
        public const double RANGE_RESISTOR_VAD_200NA_CALC = 20000000.0;

        /// <summary>
        /// The B values equal the Sense factors 1, 10, 100 and 1000 in UtilVaRangeDetector. The C
        /// values are negative.
        /// </summary>
        public const double RANGE_SENSE_B_1_CALC = 1.0;
        public const double RANGE_SENSE_B_10_CALC = 10.0;
        public const double RANGE_SENSE_B_100_CALC = 100.0;
        public const double RANGE_SENSE_B_1000_CALC = 1000.0;
        public const double RANGE_SENSE_C_1_CALC = -1.2404;
        public const double RANGE_SENSE_C_3_CALC = -3.9143;

		/*---------------------------------------------------------------------*/
		/* Konstruktoren													   */
		/*---------------------------------------------------------------------*/

			protected UtilVaMeasConst()
			{
			}
    }
}
