/*
 * Splits a 32-bit device report code into four packed fields and uses them to classify or print
 * the code. From the top bit down, the code holds a 4-bit type, a 4-bit group, an 8-bit index and
 * a 16-bit detail. Each private Get method masks and shifts out one field, and HasIndex, the Is
 * checks and ToString build on those. The class keeps no state, so every result depends only on
 * the code passed in.
 */
using System;

namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// error code constants and helpers to decode the parts of a device error code
    /// </summary>
    internal static class ErrorAccess
    {
        #region Fields

        /// <summary>
        /// Numbers repeat across these constants: ERROR, CHECK_ADC and PHOTO are all 1, and SYSTEM
        /// and SP_NONE are both 0. A value therefore means something only together with the field
        /// it is read from. Of the whole block, the methods here use just the masks, the shifts,
        /// ERROR, WARNING and MESSAGE.
        /// </summary>
        internal const int ADC_LOCKED = 2;
        internal const int ALREADY_LOCKED = 0;
        internal const int CHECK_ADC = 1;
        internal const int CHECK_ADJUST_DATA = 8;
        internal const int CHECK_DRIVE_UNIT = 2;
        internal const int CHECK_EXCHANGE_UNIT = 1;
        internal const int CHECK_REMOTE_BOX = 1;
        internal const int CHECK_STIRRER = 1;
        internal const int CHECK_TEMP_SENSOR = 3;
        /// <summary>
        /// The low 16 bits hold the detail number, 0..65535, which GetDetail returns without any
        /// shift.
        /// </summary>
        internal const int DETAIL_MASK = 0xFFFF;
        internal const int DOS_CHECK_DOSIMAT = 1;
        internal const int DOS_COCK_BLOCKED = 6;
        internal const int DOS_DOSIMAT_LOCKED = 2;
        internal const int DOS_DOSRATE_ADJUSTED = 7;
        internal const int DOS_FILLRATE_ADJUSTED = 8;
        internal const int DOS_MULTIPLE = 14;
        internal const int DOS_NO_DOSINO = 4;
        internal const int DOS_NO_EXCHANGE_UNIT = 3;
        internal const int DOS_NREADY = 0xB;
        internal const int DOS_OVERLOAD = 5;
        internal const int DOS_TANDEM_INTERRUPT = 0x17;
        internal const int DOSING = 5;
        internal const int ERRNOSAMPLE = 5;
        /// <summary>
        /// ERROR, WARNING and MESSAGE are the type values that IsError, IsWarning and IsMessage
        /// compare the result of GetType against.
        /// </summary>
        internal const int ERROR = 1;
        internal const int ERRORADCONV = 1;
        internal const int ERRORNOEP = 7;
        internal const int ERRORTITRDOS = 3;
        internal const int ERRORWRSMPL = 6;
        internal const int ERTXERRADCTEMPSENS = 3;
        internal const int ERTXERRARITHERRORSINDATA = 8;
        internal const int EVAL = 14;
        internal const int FATAL = 13;
        internal const int GENERAL = 12;
        internal const int GENERATOR_DEFEKT = 10;
        internal const int GENERATOR_HIGH_IMPEDANZ = 11;
        internal const int GENERATOR_OPEN = 9;
        /// <summary>
        /// Bits 24..27 hold the group; shifting right by 0x18 (24) brings it down to 0..15.
        /// </summary>
        internal const int GROUP_MASK = 0xF000000;
        internal const int GROUP_SHIFT = 0x18;
        internal const int HEATER = 13;
        internal const int HEATER_ADJUSTDATA_ERROR = 8;
        internal const int HEATER_COMM_ERROR = 1;
        internal const int HEATER_CTRLSTART_ERROR = 12;
        internal const int HEATER_CTRLSTOP_ERROR = 13;
        internal const int HEATER_FLOWRATE_ERROR = 4;
        internal const int HEATER_FORMAT_ERROR = 2;
        internal const int HEATER_INITADC_ERROR = 5;
        internal const int HEATER_MAXTEMP_ERROR = 6;
        internal const int HEATER_MEASTEMP_ERROR = 9;
        internal const int HEATER_NOTEMPSENSOR_ERROR = 7;
        internal const int HEATER_OVERTEMP_ERROR = 10;
        internal const int HEATER_SETPGEN_ERROR = 11;
        internal const int HEATER_TEST_TIMEOUT_ = 3;
        internal const int HIGH_TEMP = 7;
        internal const int IC = 8;
        internal const int IC_COLUMN_ID_ERROR = 2;
        internal const int IC_DETECTOR_ERROR = 3;
        internal const int IC_MAX_CO2_SUPPRESSOR = 8;
        internal const int IC_MAX_DEGASSER = 9;
        internal const int IC_MAX_ELEMENT_MSBPORT = 11;
        internal const int IC_MAX_IC_PUMP = 4;
        internal const int IC_MAX_INJECTOR = 6;
        internal const int IC_MAX_MULTIPORT = 7;
        internal const int IC_MAX_PER_PUMP = 10;
        internal const int IC_MAX_SUPPRESSOR = 5;
        internal const int IC_PUMP_ERROR = 1;
        internal const int IC_VALVE_ERROR = 0;
        /// <summary>
        /// Bits 16..23 hold the index; after the 0x10 (16) shift the raw value lies in 0..255.
        /// </summary>
        internal const int INDEX_MASK = 0xFF0000;
        internal const int INDEX_SHIFT = 0x10;
        internal const int MANUALSTOP = 1;
        internal const int MEAS = 4;
        internal const int MESSAGE = 3;
        internal const int MININCR_ADJUSTED = 9;
        internal const int MORETHANONEEP = 1;
        internal const int MSB_INKOMPATIBLE = 15;
        internal const int MSB_MORE_THAN_ONE_REMBOX = 4;
        internal const int MSB_MORE_THAN_ONE_STIRRER = 2;
        internal const int MSB_PORTCHANGE = 3;
        internal const int NOT_LOCKED = 1;
        internal const int OVERFLOWMW = 2;
        internal const int PERIPHERAL = 10;
        internal const int PHOTO = 1;
        internal const int PHOTO_ANINPCOMM_ERROR = 6;
        internal const int PHOTO_BADSENDLED_ERROR = 10;
        internal const int PHOTO_CALIPROC_ERROR = 9;
        internal const int PHOTO_DRIVERNOTREADY_ERROR = 1;
        internal const int PHOTO_FETCHEDTOLATE_ERROR = 3;
        internal const int PHOTO_INJECTION_ERROR = 0;
        internal const int PHOTO_LOSTMEAS_ERROR = 5;
        internal const int PHOTO_LOSTSYSTEM_ERROR = 4;
        internal const int PHOTO_MEAS_ERROR = 7;
        internal const int PHOTO_NOTREADYFORPROC_ERROR = 8;
        internal const int PHOTO_WRONGPERIOD_ERROR = 2;
        internal const int POLARIZER_BREAK_OF_ELECTRODE = 7;
        internal const int POLARIZER_SHORT_CIRCUIT_OF_ELECTRODE = 6;
        internal const int PROCESS_NOT_DELETED = 15;
        internal const int REMBOX_LOCKED = 2;
        internal const int SAMPLE_PROC = 6;
        internal const int SP_BEAKER_TOO_SMALL = 5;
        internal const int SP_CHANGER_NOT_READY = 6;
        internal const int SP_CHANGER_OVERLOAD = 4;
        internal const int SP_COMMAND_NOT_EXECUTABLE = 7;
        internal const int SP_INVALID_POSITION = 3;
        internal const int SP_INVALID_RACKCODE = 9;
        internal const int SP_MAX = 11;
        internal const int SP_MISSING_BEAKER = 2;
        internal const int SP_NONE = 0;
        internal const int SP_OPERATING_TIME = 8;
        internal const int SP_RACKDATA_MISSING = 1;
        internal const int STIRRER = 7;
        internal const int STIRRER_LOCKED = 2;
        internal const int STOPDRIFTREACHED = 6;
        internal const int STOPEPREACHED = 3;
        internal const int STOPPOTREACHED = 4;
        internal const int STOPTIMEREACHED = 5;
        internal const int STOPVREACHED = 2;
        internal const int SYSTEM = 0;
        internal const int SYSTEM_ALREADY_LOCKED = 0;
        internal const int SYSTEM_CRC = 0x17;
        internal const int SYSTEM_DELETE_PROC = 15;
        internal const int SYSTEM_EEPROM_READ = 0x11;
        internal const int SYSTEM_EEPROM_READX_ERROR = 0x1C;
        internal const int SYSTEM_EEPROM_WRITE = 0x10;
        internal const int SYSTEM_EEPROM_WRITEX_ERROR = 0x1B;
        internal const int SYSTEM_FATAL = 13;
        internal const int SYSTEM_FLASH_READ = 0x13;
        internal const int SYSTEM_FLASH_WRITE = 0x12;
        internal const int SYSTEM_I2C = 20;
        internal const int SYSTEM_I2C_BUS_CONTROLLER = 0x16;
        internal const int SYSTEM_I2C_WRITE = 0x15;
        internal const int SYSTEM_SENSOR_READ_ERROR = 0x19;
        internal const int SYSTEM_SENSOR_WRITE_ERROR = 0x18;
        internal const int SYSTEM_TEMP_WARNING = 7;
        internal const int SYSTEM_TRIGGER = 14;
        internal const int TOMUCHEP = 3;
        internal const int TRIGGER_NOT_ALLOWED = 14;
        /// <summary>
        /// Bits 28..31 hold the type. The mask is a long because 0xF0000000 is larger than
        /// int.MaxValue, and GetType shifts by 0x1C (28).
        /// </summary>
        internal const long TYPE_MASK = 0xF0000000L;
        internal const int TYPE_SHIFT = 0x1C;
        internal const int WARNING = 2;

        #endregion

        /// <summary>
        /// GetIndex adds 1 to a raw field of 0..255, so the result is 0x100 only when the raw index
        /// is 0xFF. That value is treated as "no index".
        /// </summary>
        internal static bool HasIndex(int code)
        {
            // Example: code 0x12FF0045 has raw index 0xFF, so GetIndex returns 0x100 and HasIndex
            // is false; with raw index 0x03, GetIndex returns 4 and HasIndex is true.
            return (GetIndex(code) != 0x100);
        }

        internal static bool IsError(int code)
        {
            // The type is the top nibble, so code 0x12030045 has type 1 and counts as an error.
            // Codes with the top bit set get a negative type from GetType and match none of the
            // three checks.
            return GetType(code) == ERROR;
        }

        internal static bool IsMessage(int code)
        {
            return GetType(code) == MESSAGE;
        }

        internal static bool IsWarning(int code)
        {
            return GetType(code) == WARNING;
        }

        internal static string ToString(int code)
        {
            string retVal = string.Empty;
            // Codes of zero or below give an empty string; only positive codes are formatted.
            if (0 < code)
            {
                int intType = GetType(code);
                int iGroup = GetGroup(code);
                int iIndex = GetIndex(code);
                int iDetail = GetDetail(code);
                // Fields are printed as group-detail-type-index, with group and detail padded to
                // at least three digits. For example, 0x12030045 has type 1, group 2, raw index 3
                // (printed as 4) and detail 0x45 = 69, giving 002-069-1-4.
                retVal = String.Format("{0:000}", iGroup) + "-" + String.Format("{0:000}", iDetail) + "-" + intType.ToString() + "-" + iIndex.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// reports the detail number of an error
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static int GetDetail(int code)
        {
            return code & DETAIL_MASK;
        }

        /// <summary>
        /// reports the process of which an error originates
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static int GetGroup(int code)
        {
            return (code & GROUP_MASK) >> GROUP_SHIFT;
        }

        /// <summary>
        /// reports the service of which an error originates
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static int GetIndex(int code)
        {
            // Because one is added, a raw index of 0 comes out as 1, so the index that ToString
            // prints is one-based and runs 1..256.
            return ((code & INDEX_MASK) >> INDEX_SHIFT) + 1;
        }

        /// <summary>
        /// reports of what type report is (error, warning, message...)
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static int GetType(int code)
        {
            // The cast binds before the shift, so the masked long is narrowed to int first and the
            // arithmetic shift keeps the sign. Type nibbles 8..15 therefore come out as -8..-1:
            // for example, 0x80000000 gives -8 and 0xF0000000 gives -1.
            return (int)(code & TYPE_MASK) >> TYPE_SHIFT;
        }

    }
}
