using System.Linq;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Gets details about the states and error return type. Refer to the BURS programers' manual 
    /// for further information.
    /// </summary>
    internal static class ErrorAccess
    {
        // ReSharper disable NotAccessedField.Compiler
        // ReSharper disable UnusedMember.Global
        // ReSharper disable InconsistentNaming

        internal
        const int ADC_LOCKED = 2;
        //nRetVal == ERROR && uiDetail == REMBOX_LOCKED

        internal
        const int ALREADY_LOCKED = 0;
        //nRetVal == ERROR && uiDetail == ALREADY_LOCKED

        internal
        const int CHECK_ADC = 1;       //ERROR + SYSTEM

        internal
        const int CHECK_ADJUST_DATA = 8;        //ERROR + PERIPHERAL

        internal
        const int CHECK_DRIVE_UNIT = 2;        //ERROR + SYSTEM

        internal
        const int CHECK_EXCHANGE_UNIT = 1;        //ERROR + SYSTEM

        internal
        const int CHECK_REMOTE_BOX = 1;		//ERROR + PERIPHERAL
        internal
        const int CHECK_STIRRER = 1;		//ERROR + PERIPHERAL

        internal
        const int CHECK_TEMP_SENSOR = 3;		//ERROR + PERIPHERAL
        /// <summary>
        /// The detail field is the low 16 bits, narrower than StateAccess.DETAIL_MASK; codes and
        /// states are split differently.
        /// </summary>
        internal
        const int DETAIL_MASK = 0X0000FFFF;

        internal
        const int DOS_CHECK_DOSIMAT = 1;        //ERROR+DOSING

        internal
        const int DOS_COCK_BLOCKED = 6;         //ERROR+DOSING

        internal
        const int DOS_DOSIMAT_LOCKED = 2;        //DOSING

        internal
        const int DOS_DOSRATE_ADJUSTED = 7;
        //ERROR+DOSING --> die aktuelle Dosierrate wurde verändert da sie außerhalb des Bereiches war. 

        internal
        const int DOS_FILLRATE_ADJUSTED = 8; // die Dosierrate wurde verändert da Füllrate < 110%

        internal
        const int DOS_MULTIPLE = 14;        //ERROR+DOSING

        internal
        const int DOS_NO_DOSINO = 4;         //ERROR+DOSING

        internal
        const int DOS_NO_EXCHANGE_UNIT = 3;         //ERROR+DOSING

        internal
        const int DOS_NREADY = 11;        //ERROR+DOSING

        internal
        const int DOS_OVERLOAD = 5;          //ERROR+DOSING
        internal
        const int DOS_TANDEM_INTERRUPT = 23;
        internal
        const int DOSING = 5;            //dosing

        internal
        const int ERRNOSAMPLE = 5;
        internal
        const int ERROR = 1;

        internal
        const int ERRORADCONV = 1;  //Error: Sample: Emdofrequency: ADW killt sich

        internal
        const int ERRORNOEP = 7;   //glob Error und sCode Core1 No_End_P

        internal
        const int ERRORTITRDOS = 3;    //Only used for DET, RISE,maybe Titration determination

        internal
        const int ERRORWRSMPL = 6;

        internal
        const int ERTXERRADCTEMPSENS = 3;

        internal
        const int ERTXERRARITHERRORSINDATA = 8;

        internal
        const int EVAL = 14;

        internal
        const int FATAL = 13;
        internal
        const int GENERAL = 12;

        internal
        const int GENERATOR_DEFEKT = 10;            //ERROR+MEAS

        internal
        const int GENERATOR_HIGH_IMPEDANZ = 11;

        internal
        const int GENERATOR_OPEN = 9;            //ERROR+MEAS
        /// <summary>
        /// A code is laid out as type in bits 28 to 31, group in 24 to 27, index in 16 to 23 and
        /// detail in 0 to 15.
        /// </summary>
        internal
        const int GROUP_MASK = 0x0F000000;
        internal
        const int GROUP_SHIFT = 24;
        /// <summary>
        /// Group values must fit in four bits, so 15 is the largest group number.
        /// </summary>
        internal
        const int HEATER = 13;            //SharedState not more than four bits !

        internal
        const int HEATER_ADJUSTDATA_ERROR = 8;

        internal
        const int HEATER_COMM_ERROR = 1;

        internal
        const int HEATER_CTRLSTART_ERROR = 12;

        internal
        const int HEATER_CTRLSTOP_ERROR = 13;

        internal
        const int HEATER_FLOWRATE_ERROR = 4;

        internal
        const int HEATER_FORMAT_ERROR = 2;

        internal
        const int HEATER_INITADC_ERROR = 5;

        internal
        const int HEATER_MAXTEMP_ERROR = 6;

        internal
        const int HEATER_MEASTEMP_ERROR = 9;

        internal
        const int HEATER_NOTEMPSENSOR_ERROR = 7;

        internal
        const int HEATER_OVERTEMP_ERROR = 10;

        internal
        const int HEATER_SETPGEN_ERROR = 11;

        internal
        const int HEATER_TEST_TIMEOUT_ = 3;

        internal
        const int HIGH_TEMP = 7;
        internal
        const int IC = 8;

        internal
        const int IC_COLUMN_ID_ERROR = 2;

        internal
        const int IC_DETECTOR_ERROR = 3;

        internal
        const int IC_MAX_CO2_SUPPRESSOR = 8;

        internal
        const int IC_MAX_DEGASSER = 9;

        internal
        const int IC_MAX_ELEMENT_MSBPORT = 11;

        internal
        const int IC_MAX_IC_PUMP = 4;

        internal
        const int IC_MAX_INJECTOR = 6;

        internal
        const int IC_MAX_MULTIPORT = 7;

        internal
        const int IC_MAX_PER_PUMP = 10;

        internal
        const int IC_MAX_SUPPRESSOR = 5;

        internal
        const int IC_PUMP_ERROR = 1;

        internal
        const int IC_VALVE_ERROR = 0;

        /// <summary>
        /// GetIndex adds 1 to this eight-bit field, so the decoded index ranges from 1 to 256.
        /// </summary>
        internal
        const int INDEX_MASK = 0x00ff0000;
        internal
        const int INDEX_SHIFT = 16;
        internal
        const int MANUALSTOP = 1;
        internal
        const int MEAS = 4;
        internal
        const int MESSAGE = 3;

        internal
        const int MININCR_ADJUSTED = 9;		// change at mindos (after end criterion) because of to ....

        internal
        const int MORETHANONEEP = 1;

        internal
        const int MSB_INKOMPATIBLE = 15;

        internal
        const int MSB_MORE_THAN_ONE_REMBOX = 4;

        internal
        const int MSB_MORE_THAN_ONE_STIRRER = 2;

        internal
        const int MSB_PORTCHANGE = 3;

        internal
        const int NOT_LOCKED = 1;
        //nRetVal == ERROR && uiDetail == NOT_LOCKED --> ist dann beim Aufruf über die Core nicht möglich, aber beim SS. 

        internal
        const int OVERFLOWMW = 2;

        internal
        const int PERIPHERAL = 10;
        internal
        const int PHOTO = 1;
        internal
        const int PHOTO_ANINPCOMM_ERROR = 6;

        internal
        const int PHOTO_BADSENDLED_ERROR = 10;

        internal
        const int PHOTO_CALIPROC_ERROR = 9;

        internal
        const int PHOTO_DRIVERNOTREADY_ERROR = 1;

        internal
        const int PHOTO_FETCHEDTOLATE_ERROR = 3;

        internal
        const int PHOTO_INJECTION_ERROR = 0;

        internal
        const int PHOTO_LOSTMEAS_ERROR = 5;

        internal
        const int PHOTO_LOSTSYSTEM_ERROR = 4;

        internal
        const int PHOTO_MEAS_ERROR = 7;

        internal
        const int PHOTO_NOTREADYFORPROC_ERROR = 8;

        internal
        const int PHOTO_WRONGPERIOD_ERROR = 2;

        internal
        const int POLARIZER_BREAK_OF_ELECTRODE = 7;

        internal
        const int POLARIZER_SHORT_CIRCUIT_OF_ELECTRODE = 6;

        internal
        const int PROCESS_NOT_DELETED = 15;
        internal
        const int REMBOX_LOCKED = 2;
        internal
        const int SAMPLE_PROC = 6;

        internal
        const int SP_BEAKER_TOO_SMALL = 5;

        internal
        const int SP_CHANGER_NOT_READY = 6;

        internal
        const int SP_CHANGER_OVERLOAD = 4;

        internal
        const int SP_COMMAND_NOT_EXECUTABLE = 7;

        internal
        const int SP_INVALID_POSITION = 3;

        internal
        const int SP_INVALID_RACKCODE = 9;

        internal
        const int SP_MAX = 11;

        internal
        const int SP_MISSING_BEAKER = 2;

        internal
        const int SP_NONE = 0;

        internal
        const int SP_OPERATING_TIME = 8;

        internal
        const int SP_RACKDATA_MISSING = 1;
        internal
        const int STIRRER = 7;

        internal
        const int STIRRER_LOCKED = 2;
        //nRetVal == ERROR && uiDetail == REMBOX_LOCKED

        internal
        const int STOPDRIFTREACHED = 6;

        internal
        const int STOPEPREACHED = 3;

        internal
        const int STOPPOTREACHED = 4;

        internal
        const int STOPTIMEREACHED = 5;

        internal
        const int STOPVREACHED = 2;
        internal
        const int SYSTEM = 0;

        internal
        const int SYSTEM_ALREADY_LOCKED = 0;
        //not possible if tryLock or similar used in ERROR-Code; but necessary in SharedState!!!

        internal
        const int SYSTEM_CRC = 23;

        internal
        const int SYSTEM_DELETE_PROC = 15;        // deleting of a process not possible

        internal
        const int SYSTEM_EEPROM_READ = 17;

        internal
        const int SYSTEM_EEPROM_READX_ERROR = 28;        //Fehler beim Eeprom-Lesen

        internal
        const int SYSTEM_EEPROM_WRITE = 16;

        internal
        const int SYSTEM_EEPROM_WRITEX_ERROR = 27;        //Fehler beim Eeprom-Schreiben

        internal
        const int SYSTEM_FATAL = 13;

        internal
        const int SYSTEM_FLASH_READ = 19;

        internal
        const int SYSTEM_FLASH_WRITE = 18;

        internal
        const int SYSTEM_I2C = 20;

        internal
        const int SYSTEM_I2C_BUS_CONTROLLER = 22;

        internal
        const int SYSTEM_I2C_WRITE = 21;

        internal
        const int SYSTEM_SENSOR_READ_ERROR = 25;

        internal
        const int SYSTEM_SENSOR_WRITE_ERROR = 24;

        internal
        const int SYSTEM_TEMP_WARNING = 7;

        internal
        const int SYSTEM_TRIGGER = 14;

        internal
        const int TOMUCHEP = 3;

        internal
        const int TRIGGER_NOT_ALLOWED = 14;

        /// <summary>
        /// Declared long so that the mask stays positive; GetType casts the masked result back to
        /// int.
        /// </summary>
        internal
        const long TYPE_MASK = 0xF0000000;
        internal
        const int TYPE_SHIFT = 28;
        internal
        const int WARNING = 2;


        /// <summary>
        /// Gets a value indicating whether a code has a valid INDEX value.
        /// </summary>
        /// <param name="code">Error or processing code from the BURS driver.</param>
        /// <returns>True when INDEX trait in the state / error code indicates a valid value.</returns>
        internal static bool HasIndex(int code)
        {
            // Because GetIndex adds 1, a raw index byte of 0xFF (no index) decodes to 256.
            return (GetIndex(code) != 0xFF + 1);
        }

        /// <summary>
        /// Check the ERROR message container to see an error is stored.
        /// </summary>
        /// <returns>True when an error is stored within the BURS driver.</returns>
        internal static bool IsError(int code)
        {
            // The type is read from the top four bits, so a code with bit 31 set is negative as an
            // int.
            return (GetType(code) == ERROR);
        }

        /// <summary>
        /// Checks whether the code is of type message.
        /// </summary>
        /// <returns>True when the code describes a message.</returns>
        internal static bool IsMessage(int code)
        {
            return (GetType(code) == MESSAGE);
        }

        /// <summary>
        /// Checks whether the code is of type warning.
        /// </summary>
        /// <returns>True when the code describes a warning.</returns>
        internal static bool IsWarning(int code)
        {
            return (GetType(code) == WARNING);
        }


        internal static string ToString(int code)
        {
            var result = string.Empty;

            // Zero and negative codes give an empty string, so any code with type 8 or above in
            // the top nibble is never formatted.
            if (code > 0)
            {
                var type = GetType(code);
                var group = GetGroup(code);
                var index = GetIndex(code);
                var detail = GetDetail(code);

                // Group and detail are padded to three digits, while type and index are not; for
                // example 0x1A020005 gives "010-005-1-3".
                result = string.Format("{0:000}", group) + "-" + string.Format("{0:000}", detail) + "-" + type + "-" + index;
            }

            return result;
        }


        private static int GetDetail(int code)
        {
            return code & DETAIL_MASK;
        }

        private static int GetGroup(int code)
        {
            return (code & GROUP_MASK) >> GROUP_SHIFT;
        }

        private static int GetIndex(int code)
        {
            // The raw index is shifted to 0 to 255 and then made one-based.
            return ((code & INDEX_MASK) >> INDEX_SHIFT) + 1;
        }

        private static int GetType(int code)
        {
            // The long mask keeps the high bits; after the cast the value is shifted as an int,
            // and for a positive code the result is 0 to 7.
            return (int)(code & TYPE_MASK) >> TYPE_SHIFT;
        }
    }
}
// ReSharper restore NotAccessedField.Compiler
// ReSharper restore UnusedMember.Global
// ReSharper restore InconsistentNaming
