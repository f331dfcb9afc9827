/*
 * Defines the numbers shared with the IC: two small int constants, nine int constants that all
 * equal 0, the IC_PARAM_ID enum that numbers every parameter item, many small enums that encode
 * the settings and states those items carry, and three enums (IC_COMMAND, IC_PUMP_GRADIENT,
 * IC_PUMP) that reuse selected IC_PARAM_ID numbers under other names. Nothing here executes.
 * IC_PARAM_ID mostly counts up by one from the member above, broken by explicit initializers, so
 * most of its numbers depend on line position. The reusing enums copy those numbers through
 * compile-time casts, so they move with them. The small enums disagree on what 0 means (YES in
 * some, NO in others, ON in some, OFF in others), so values must be compared by member, not
 * treated as true or false.
 */
namespace Velvivel.IC.Control.Common
{
    /// <summary>
    /// Protocol identifiers shared by all instrument modules. The numbers are the ones the device
    /// protocol uses, so no existing value may be changed.
    /// </summary>
    internal static class ICid
    {
        /// <summary>
        /// CLEAR (3) and MEMORIZE (4) are plain int constants rather than enum members. They can be
        /// passed wherever an int is expected without a cast, and the compiler does not check them
        /// against any enum type.
        /// </summary>
        internal const int CLEAR = 3;
        internal const int MEMORIZE = 4;

        /// <summary>
        /// The nine *_SERVICEDATA_MEMORYPROTOCOL0 constants (pump ident, pump head, suppressor,
        /// injector, perpump, detector, analog out, CO2 suppressor, degasser) all equal 0. Because
        /// their values are identical, two of them cannot serve as case labels in one switch, which
        /// C# rejects as a duplicate case. Which module is meant has to come from something other
        /// than this number.
        /// </summary>
        internal const int PUMP_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int PUMP_HEAD_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int SUPPRESSOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int INJECTOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int PERPUMP_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int DETECTOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int ANALOGOUT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int CO2SUPPRESSOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int DEGASSER_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// Members without an initializer take the previous member's value plus one, so each value
        /// depends on the member above it. Inserting, removing or moving a line shifts every
        /// implicit value after it, up to the next explicit "= n". Explicit values restart the
        /// count, and the IDs do not rise with line order.
        /// </summary>
        internal enum IC_PARAM_ID : int
        {

            /// <summary>
            /// The count starts here. IDENT = 11000, IDENT_CLEARFLASHDATA = 11001, IDENT_VERSION =
            /// 11002, IDENT_LED = 11003, PUMP = 11004.
            /// </summary>
            IDENT = 11000,
            IDENT_CLEARFLASHDATA,
            IDENT_VERSION,
            IDENT_LED,

            PUMP,
            PUMP_IDX,

            /// <summary>
            /// PUMP_IDENT is 11006, and the pump ident group counts on to
            /// PUMP_IDENT_SCHALTZYKLEN_VALVEC at 11024. Adding a member anywhere from IDENT down to
            /// here shifts every implicit member after it, including the pump items that
            /// IC_PUMP_GRADIENT and IC_PUMP copy at the end of the class.
            /// </summary>
            PUMP_IDENT,
            PUMP_IDENT_TYPE,
            PUMP_IDENT_SERIAL,
            PUMP_IDENT_PCBSERIAL,
            PUMP_IDENT_BAUGRUPPENNR,
            PUMP_IDENT_OPERATIONTIME,
            PUMP_IDENT_STATE,
            PUMP_IDENT_VERSION,
            PUMP_IDENT_SERVICEDATA,
            PUMP_IDENT_MSB,
            PUMP_IDENT_MSB_PORT,
            PUMP_IDENT_MSB_POS,
            PUMP_IDENT_EXTENSIONMODUL,
            PUMP_IDENT_EXTENSIONMODUL_SERIAL,
            PUMP_IDENT_EXTENSIONMODUL_DEVICETYPE,
            PUMP_IDENT_SCHALTZYKLEN,
            PUMP_IDENT_SCHALTZYKLEN_VALVEA,
            PUMP_IDENT_SCHALTZYKLEN_VALVEB,
            PUMP_IDENT_SCHALTZYKLEN_VALVEC,

            /// <summary>
            /// PUMP_HEAD is 11025. The blank line after PUMP_HEAD_OPERATIONTIME (11032) does not
            /// pause the count, so PUMP_HEAD_ARTNUMBER is 11033. Blank lines and comments never
            /// affect enum values. The head group ends with PUMP_HEAD_USERSERVICE_ACTION at 11056.
            /// </summary>
            PUMP_HEAD,
            PUMP_HEAD_MODE,
            PUMP_HEAD_STATE,
            PUMP_HEAD_SERIAL,
            PUMP_HEAD_TYPE,
            PUMP_HEAD_MAXPRESSURE,
            PUMP_HEAD_CORRECTIONFACTOR,
            PUMP_HEAD_OPERATIONTIME,

            PUMP_HEAD_ARTNUMBER,
            PUMP_HEAD_FLOWFACTOR,
            PUMP_HEAD_DELAYC0,
            PUMP_HEAD_DELAYC1,
            PUMP_HEAD_DELAYC2,
            PUMP_HEAD_DELAYC3,
            PUMP_HEAD_FLOWKORRC0,
            PUMP_HEAD_FLOWKORRC1,
            PUMP_HEAD_FLOWKORRC2,
            PUMP_HEAD_FLOWKORRC3,
            PUMP_HEAD_FLOWMIN,
            PUMP_HEAD_FLOWMAX,
            PUMP_HEAD_VERSION,
            PUMP_HEAD_SERVICEDATA,
            PUMP_HEAD_USERSERVICE,
            PUMP_HEAD_USERSERVICE_MATERIAL,
            PUMP_HEAD_USERSERVICE_LASTDATE,
            PUMP_HEAD_USERSERVICE_LASTOPTIME,
            PUMP_HEAD_USERSERVICE_INTERVALLDAYS,
            PUMP_HEAD_USERSERVICE_INTERVALLOPTIME,
            PUMP_HEAD_USERSERVICE_DATE,
            PUMP_HEAD_USERSERVICE_OPTIME,
            PUMP_HEAD_USERSERVICE_BEEP,
            PUMP_HEAD_USERSERVICE_ACTION,


            /// <summary>
            /// PUMP_ADJUSTMENT is 11057 and PUMP_ADJUSTMENT_SLOPE is 11064. The two blank lines
            /// before this group change nothing.
            /// </summary>
            PUMP_ADJUSTMENT,
            PUMP_ADJUSTMENT_USER,
            PUMP_ADJUSTMENT_LASTADJUSTMENT,
            PUMP_ADJUSTMENT_STAMPCODE,
            PUMP_ADJUSTMENT_STATE,
            PUMP_ADJUSTMENT_PRESSURE,
            PUMP_ADJUSTMENT_PRESSUREOFFSET,
            PUMP_ADJUSTMENT_SLOPE,


            /// <summary>
            /// PUMP_CONTROL is 11065, so PUMP_CONTROL_FLOW is 11066, the number
            /// IC_PUMP_GRADIENT.ID_FLOW copies.
            /// </summary>
            PUMP_CONTROL,
            PUMP_CONTROL_FLOW,
            PUMP_CONTROL_PRESSURELIMITS,

            /// <summary>
            /// PUMP_CONTROL_PRESSLOW is 11068. That puts PRESSLOW_VALUE at 11070 and, three members
            /// on, PRESSUP_VALUE at 11073. IC_PUMP.ID_PRESSURE_MIN and ID_PRESSURE_MAX take exactly
            /// these two numbers, so inserting a member above either one moves the alias with it.
            /// </summary>
            PUMP_CONTROL_PRESSLOW,
            PUMP_CONTROL_PRESSLOW_MONITOR,
            PUMP_CONTROL_PRESSLOW_VALUE,
            PUMP_CONTROL_PRESSLOW_DELAY,

            PUMP_CONTROL_PRESSUP,
            PUMP_CONTROL_PRESSUP_VALUE,

            PUMP_CONTROL_MIXGRADIENT,
            PUMP_CONTROL_MIXGRADIENT_TON,
            PUMP_CONTROL_MIXGRADIENT_TOFF,

            /// <summary>
            /// PUMP_GRADIENTHIGH is 11077: TYPE 11078, VT 11079, REALVT 11080, FLOWPERCENT 11081,
            /// TIME 11082, K 11083 and FLOWKORR 11084. All of these except REALVT and K are copied
            /// into IC_PUMP_GRADIENT.
            /// </summary>
            PUMP_GRADIENTHIGH,
            PUMP_GRADIENTHIGH_TYPE,
            PUMP_GRADIENTHIGH_VT,
            PUMP_GRADIENTHIGH_REALVT,
            PUMP_GRADIENTHIGH_FLOWPERCENT,
            PUMP_GRADIENTHIGH_TIME,
            PUMP_GRADIENTHIGH_K,
            PUMP_GRADIENTHIGH_FLOWKORR,

            /// <summary>
            /// PUMP_GRADIENTLOW is 11085, TYPE 11086 and K 11087. START, END and INFO each take one
            /// number, followed by VAO, VBO and VCO: START runs 11088 to 11091, END 11092 to 11095
            /// and INFO 11096 to 11099. PUMP_GRADIENTLOW_INFO_TIME ends the group at 11100.
            /// </summary>
            PUMP_GRADIENTLOW,
            PUMP_GRADIENTLOW_TYPE,
            PUMP_GRADIENTLOW_K,
            PUMP_GRADIENTLOW_START,
            PUMP_GRADIENTLOW_START_VAO,
            PUMP_GRADIENTLOW_START_VBO,
            PUMP_GRADIENTLOW_START_VCO,
            PUMP_GRADIENTLOW_END,
            PUMP_GRADIENTLOW_END_VAO,
            PUMP_GRADIENTLOW_END_VBO,
            PUMP_GRADIENTLOW_END_VCO,
            PUMP_GRADIENTLOW_INFO,
            PUMP_GRADIENTLOW_INFO_VAO,
            PUMP_GRADIENTLOW_INFO_VBO,
            PUMP_GRADIENTLOW_INFO_VCO,
            PUMP_GRADIENTLOW_INFO_TIME,

            /// <summary>
            /// PUMP_INFO is 11101, and the group runs to PUMP_INFO_VALVE at 11116. Several enums
            /// below (IC_PUMP_INFO_STATE, _MONITOR, _OVERPRESSURE, _UNDERPRESSURE, _PULSLOSS,
            /// _HEAD, _VALVE) share these member names.
            /// </summary>
            PUMP_INFO,
            PUMP_INFO_MONITOR,
            PUMP_INFO_FLOW,
            PUMP_INFO_REALFLOW,
            PUMP_INFO_FLOWTIME,
            PUMP_INFO_STATE,
            PUMP_INFO_PRESSURE,
            PUMP_INFO_CONTPRESSURE,
            PUMP_INFO_PRESSURETIME,
            PUMP_INFO_LASTPRESSURE,
            PUMP_INFO_BUSY,
            PUMP_INFO_OVERPRESSURE,
            PUMP_INFO_UNDERPRESSURE,
            PUMP_INFO_PULSLOSS,
            PUMP_INFO_HEAD,
            PUMP_INFO_VALVE,

            /// <summary>
            /// PUMP_ASSEMBLY is 11117. The trailing comments on SC_VREF (11121) and PC_VOLT (11122)
            /// do not affect numbering. CLEARERROR lands at 11124, and the group ends with
            /// PUMP_ASSEMBLY_FLOWKORR_FIFOLEN at 11136.
            /// </summary>
            PUMP_ASSEMBLY,
            PUMP_ASSEMBLY_MICROSTEP,
            PUMP_ASSEMBLY_DELAY,
            PUMP_ASSEMBLY_MARKER,
            PUMP_ASSEMBLY_SC_VREF,   // PP Vref (SenseControl) 
            PUMP_ASSEMBLY_PC_VOLT,   // PP Vout (PistonControl)                      
            PUMP_ASSEMBLY_STEPS,
            PUMP_ASSEMBLY_CLEARERROR,
            PUMP_ASSEMBLY_NRES,
            PUMP_ASSEMBLY_STARTINCR,
            PUMP_ASSEMBLY_STARTINCR_TIME,
            PUMP_ASSEMBLY_STARTINCR_FLOW,
            PUMP_ASSEMBLY_PRESSDELAY,
            PUMP_ASSEMBLY_PRESSDELAY_PERCENT,
            PUMP_ASSEMBLY_PRESSDELAY_ABSOLUTE,
            PUMP_ASSEMBLY_PRESSDELAY_FIFOLEN,
            PUMP_ASSEMBLY_FLOWKORR,
            PUMP_ASSEMBLY_FLOWKORR_PERCENT,
            PUMP_ASSEMBLY_FLOWKORR_ABSOLUTE,
            PUMP_ASSEMBLY_FLOWKORR_FIFOLEN,

            /// <summary>
            /// PUMP_GRADIENT is 11137. PUMP_GRADIENT_CONTROL_PUMPLIST (11145) and
            /// PUMP_GRADIENT_INFO_BUSY (11150) are the numbers behind
            /// IC_PUMP_GRADIENT.ID_PumpControlList and ID_ON_OFF.
            /// </summary>
            PUMP_GRADIENT,
            PUMP_GRADIENT_DIFF1,
            PUMP_GRADIENT_DIFF2,
            PUMP_GRADIENT_TIMEINCRMIN,
            PUMP_GRADIENT_IDX,
            PUMP_GRADIENT_CONTROL,
            PUMP_GRADIENT_CONTROL_TT,
            PUMP_GRADIENT_CONTROL_TIMEINCR,
            PUMP_GRADIENT_CONTROL_PUMPLIST,
            PUMP_GRADIENT_INFO,
            PUMP_GRADIENT_INFO_STATE,
            PUMP_GRADIENT_INFO_FLOW,
            PUMP_GRADIENT_INFO_FLOWTIME,
            PUMP_GRADIENT_INFO_BUSY,

            /// <summary>
            /// SUPPRESSOR is 11151, directly after PUMP_GRADIENT_INFO_BUSY. No member from IDENT
            /// down to here has an explicit value, so any edit in the pump section also moves every
            /// suppressor member down to SUPPRESSOR_CONTROL_TIMESTAMP.
            /// </summary>
            SUPPRESSOR,
            SUPPRESSOR_IDX,

            SUPPRESSOR_IDENT,
            SUPPRESSOR_IDENT_MODE,
            SUPPRESSOR_IDENT_STATE,
            SUPPRESSOR_IDENT_SERIAL,
            SUPPRESSOR_IDENT_PCBSERIAL,
            SUPPRESSOR_IDENT_BAUGRUPPENNR,
            SUPPRESSOR_IDENT_SCHALTZYKLEN,

            SUPPRESSOR_IDENT_VERSION,
            SUPPRESSOR_IDENT_SERVICEDATA,
            SUPPRESSOR_IDENT_MSB,
            SUPPRESSOR_IDENT_MSB_PORT,
            SUPPRESSOR_IDENT_MSB_POS,
            SUPPRESSOR_IDENT_EXTENSIONMODUL,
            SUPPRESSOR_IDENT_EXTENSIONMODUL_SERIAL,
            SUPPRESSOR_IDENT_EXTENSIONMODUL_DEVICETYPE,

            /// <summary>
            /// SUPPRESSOR_CONTROL is 11168, SWITCH 11169 and TIMESTAMP 11170. That leaves 11171 for
            /// SUPPRESSOR_INFO, which is pinned there explicitly.
            /// </summary>
            SUPPRESSOR_CONTROL,
            SUPPRESSOR_CONTROL_SWITCH,
            SUPPRESSOR_CONTROL_TIMESTAMP,

            // for virgo (at least)                                                                                                                                                         
            SUPPRESSOR_CONTROL_AUTOSTEP = 11533,
            /// <summary>
            /// The explicit 11534 on STEPTIME is the value the count would give after AUTOSTEP
            /// (11533), so it pins the number rather than changing it. Without the explicit 11171,
            /// SUPPRESSOR_INFO would be 11535, the number SUPPRESSOR_INFO_LASTSTEP now holds.
            /// </summary>
            SUPPRESSOR_CONTROL_STEPTIME = 11534,

            /// <summary>
            /// Setting the value explicitly returns the count to the SUPPRESSOR block. INFO_STATE =
            /// 11172, INFO_POSITION = 11173, INFO_POSVALID = 11174, and INJECTOR (11175) follows
            /// directly.
            /// </summary>
            SUPPRESSOR_INFO = 11171,
            SUPPRESSOR_INFO_STATE,
            SUPPRESSOR_INFO_POSITION,
            SUPPRESSOR_INFO_POSVALID,

            // for virgo (at least)                          
            SUPPRESSOR_INFO_LASTSTEP = 11535,

            /// <summary>
            /// INJECTOR must stay explicit. Counting on from SUPPRESSOR_INFO_LASTSTEP (11535) would
            /// make it 11536, the value of DETECTOR_IDENT_PCBSERIAL. From 11175 the injector block
            /// counts through INJECTOR_INFO_POSVALID at 11200, and PERPUMP's explicit 11201
            /// continues from there.
            /// </summary>
            INJECTOR = 11175,
            INJECTOR_IDX,
            INJECTOR_IDENT,
            INJECTOR_IDENT_MODE,
            INJECTOR_IDENT_STATE,
            INJECTOR_IDENT_SERIAL,
            INJECTOR_IDENT_PCBSERIAL,
            INJECTOR_IDENT_BAUGRUPPENNR,
            INJECTOR_IDENT_SCHALTZYKLEN,
            INJECTOR_IDENT_VERSION,
            INJECTOR_IDENT_SERVICEDATA,
            INJECTOR_IDENT_MSB,
            INJECTOR_IDENT_MSB_PORT,
            INJECTOR_IDENT_MSB_POS,
            INJECTOR_IDENT_EXTENSIONMODUL,
            INJECTOR_IDENT_EXTENSIONMODUL_SERIAL,
            INJECTOR_IDENT_EXTENSIONMODUL_DEVICETYPE,
            INJECTOR_CONTROL,
            INJECTOR_CONTROL_POSITION,
            INJECTOR_CONTROL_INIT,
            INJECTOR_CONTROL_RESET,
            INJECTOR_CONTROL_DAUERTEST,
            INJECTOR_INFO,
            INJECTOR_INFO_STATE,
            INJECTOR_INFO_POSITION,
            INJECTOR_INFO_POSVALID,

            // nur für virgo                                                     
            MULTIPORT = 11501,
            /// <summary>
            /// MULTIPORT is pinned at 11501; counting would give 11201, the number PERPUMP holds.
            /// So IDX is 11502, IDENT 11503 and SCHALTZYKLEN 11509. The 115xx members spread over
            /// several sections form one chain: multiport 11501 to 11532, suppressor AUTOSTEP and
            /// STEPTIME 11533 and 11534, LASTSTEP 11535, detector PCBSERIAL and BAUGRUPPENNR 11536
            /// and 11537, and COLUMNID_IDENT_LASTSAVEDATE 11538. A new explicit value in this range
            /// has to be checked against all of them.
            /// </summary>
            MULTIPORT_IDX,
            MULTIPORT_IDENT,
            MULTIPORT_IDENT_MODE,
            MULTIPORT_IDENT_STATE,
            MULTIPORT_IDENT_SERIAL,
            MULTIPORT_IDENT_PCBSERIAL,
            MULTIPORT_IDENT_BAUGRUPPENNR,
            MULTIPORT_IDENT_SCHALTZYKLEN,
            /// <summary>
            /// This jumps to 11529, so INITPOSITION = 11530, STEPSPERSWITCH = 11531 and FORWARD =
            /// 11532. The members that follow go back to 11510 because their value is explicit.
            /// </summary>
            MULTIPORT_IDENT_MAXPOSITIONS = 11529,
            MULTIPORT_IDENT_INITPOSITION,
            MULTIPORT_IDENT_STEPSPERSWITCH,
            MULTIPORT_IDENT_FORWARD,

            /// <summary>
            /// The count resumes at 11510, after SCHALTZYKLEN. From here, CONTROL = 11518, INFO =
            /// 11523, INFO_STATE = 11524 and INFO_POSITION = 11525.
            /// </summary>
            MULTIPORT_IDENT_VERSION = 11510,
            MULTIPORT_IDENT_SERVICEDATA,
            MULTIPORT_IDENT_MSB,
            MULTIPORT_IDENT_MSB_PORT,
            MULTIPORT_IDENT_MSB_POS,
            MULTIPORT_IDENT_EXTENSIONMODUL,
            MULTIPORT_IDENT_EXTENSIONMODUL_SERIAL,
            MULTIPORT_IDENT_EXTENSIONMODUL_DEVICETYPE,

            MULTIPORT_CONTROL,
            /// <summary>
            /// MULTIPORT_CONTROL_INIT is 11519, POSITION 11520, BLOCKEDPOSITIONS 11521 and
            /// DIRECTION 11522.
            /// </summary>
            MULTIPORT_CONTROL_INIT,
            MULTIPORT_CONTROL_POSITION,
            MULTIPORT_CONTROL_BLOCKEDPOSITIONS,
            MULTIPORT_CONTROL_DIRECTION,

            MULTIPORT_INFO,
            MULTIPORT_INFO_STATE,
            MULTIPORT_INFO_POSITION,
            /// <summary>
            /// POSITION0 is 11528 and POSVALID is 11526, so INFO_DIRECTION = 11527. These values do
            /// not follow line order.
            /// </summary>
            MULTIPORT_INFO_POSITION0 = 11528,
            MULTIPORT_INFO_POSVALID = 11526,
            MULTIPORT_INFO_DIRECTION,

            /// <summary>
            /// PERPUMP's explicit 11201 resumes right after INJECTOR_INFO_POSVALID (11200). Without
            /// it, the count would continue from MULTIPORT_INFO_DIRECTION (11527) and give 11528,
            /// the value of MULTIPORT_INFO_POSITION0. The perpump block runs to PERPUMP_INFO_RATE
            /// at 11231.
            /// </summary>
            PERPUMP = 11201,
            PERPUMP_IDX,
            PERPUMP_IDENT,
            PERPUMP_IDENT_MODE,
            PERPUMP_IDENT_STATE,
            PERPUMP_IDENT_SERIAL,
            PERPUMP_IDENT_PCBSERIAL,
            PERPUMP_IDENT_BAUGRUPPENNR,
            PERPUMP_IDENT_OPERATIONTIME,

            PERPUMP_IDENT_VERSION,
            PERPUMP_IDENT_SERVICEDATA,
            PERPUMP_IDENT_MSB,
            PERPUMP_IDENT_MSB_PORT,
            PERPUMP_IDENT_MSB_POS,
            PERPUMP_IDENT_EXTENSIONMODUL,
            PERPUMP_IDENT_EXTENSIONMODUL_SERIAL,
            PERPUMP_IDENT_EXTENSIONMODUL_DEVICETYPE,

            /// <summary>
            /// PERPUMP_CONTROL is 11218, with SWITCH 11219 through SCVREF 11224. PARAMETER,
            /// DIRECTION and RATE follow at 11225 to 11227, and INFO with its three members takes
            /// 11228 to 11231.
            /// </summary>
            PERPUMP_CONTROL,
            PERPUMP_CONTROL_SWITCH,
            PERPUMP_CONTROL_USTEP,
            PERPUMP_CONTROL_PCSLOW,
            PERPUMP_CONTROL_PCCW,
            PERPUMP_CONTROL_DC,
            PERPUMP_CONTROL_SCVREF,

            PERPUMP_PARAMETER,
            PERPUMP_PARAMETER_DIRECTION,
            PERPUMP_PARAMETER_RATE,

            PERPUMP_INFO,
            PERPUMP_INFO_STATE,
            PERPUMP_INFO_DIRECTION,
            PERPUMP_INFO_RATE,

            /// <summary>
            /// DETECTOR counts on from PERPUMP_INFO_RATE to 11232, so adding a member anywhere from
            /// PERPUMP down moves it. In this block VERSION (11233) comes before IDX (11234),
            /// followed by IDENT 11235, IDENT_TYPE 11236 and IDENT_SERIAL 11237.
            /// </summary>
            DETECTOR,
            DETECTOR_VERSION,
            DETECTOR_IDX,
            DETECTOR_IDENT,
            DETECTOR_IDENT_TYPE,
            DETECTOR_IDENT_SERIAL,

            // nur für virgo                                    
            DETECTOR_IDENT_PCBSERIAL = 11536,
            /// <summary>
            /// BAUGRUPPENNR follows the explicit PCBSERIAL (11536) as 11537.
            /// </summary>
            DETECTOR_IDENT_BAUGRUPPENNR,

            /// <summary>
            /// The explicit 11238 on SERVICEDATA puts it right after IDENT_SERIAL (11237), so the
            /// two 115xx members above leave no gap in the 112xx numbers. Counting on from
            /// BAUGRUPPENNR would give 11538, the value of COLUMNID_IDENT_LASTSAVEDATE.
            /// </summary>
            DETECTOR_IDENT_SERVICEDATA = 11238,
            /// <summary>
            /// DETECTOR_PARAMETER is 11239 and MODE is 11240. CELLCONST, the last counted
            /// parameter, is 11246.
            /// </summary>
            DETECTOR_PARAMETER,
            DETECTOR_PARAMETER_MODE,
            DETECTOR_PARAMETER_VOLTAGE,
            DETECTOR_PARAMETER_FREQUENCY,
            DETECTOR_PARAMETER_INTERVAL,
            DETECTOR_PARAMETER_TKCOMP,
            DETECTOR_PARAMETER_HEATER,
            DETECTOR_PARAMETER_CELLCONST,
            /// <summary>
            /// RANGE is 11500. The count for DETECTOR_CONTROL restarts explicitly at 11247.
            /// </summary>
            DETECTOR_PARAMETER_RANGE = 11500,

            /// <summary>
            /// DETECTOR_CONTROL resumes at 11247, after CELLCONST (11246). Counting on from RANGE
            /// would give 11501, the MULTIPORT value. RANGE itself (11500) sits between
            /// PCRREACTORPLATE_BYTES (11499) and MULTIPORT (11501).
            /// </summary>
            DETECTOR_CONTROL = 11247,
            DETECTOR_CONTROL_ACTION,
            /// <summary>
            /// From CONTROL the count runs without a break: ACTION 11248, ERROR 11249, ERROR_VALUE
            /// 11250, INFO 11251, STATE2 11254, ASSEMBLY 11258, LEN 11264 and BLOCKNR 11268.
            /// </summary>
            DETECTOR_ERROR,
            DETECTOR_ERROR_VALUE,
            DETECTOR_INFO,
            DETECTOR_INFO_PROGNR,
            DETECTOR_INFO_STATE1,
            DETECTOR_INFO_STATE2,
            DETECTOR_INFO_RAWMEAS,
            DETECTOR_INFO_TEMP,
            DETECTOR_INFO_TIME,
            DETECTOR_ASSEMBLY,
            DETECTOR_ASSEMBLY_RESET,
            DETECTOR_ASSEMBLY_BOOT,
            DETECTOR_ASSEMBLY_READDATA,
            DETECTOR_ASSEMBLY_WRITEDATA,
            DETECTOR_ASSEMBLY_REGNR,
            DETECTOR_ASSEMBLY_LEN,
            DETECTOR_ASSEMBLY_DATA,
            DETECTOR_ASSEMBLY_STRING,
            DETECTOR_ASSEMBLY_REG60,
            DETECTOR_ASSEMBLY_BLOCKNR,
            /// <summary>
            /// LEAKDETECTOR is 11269, MONITOR 11270, AVAILABLE 11271 and STATE 11272. The
            /// IC_LEAKDETECTOR_* enums further down carry matching names.
            /// </summary>
            LEAKDETECTOR,
            LEAKDETECTOR_MONITOR,
            LEAKDETECTOR_AVAILABLE,
            LEAKDETECTOR_STATE,
            /// <summary>
            /// COLUMNID is 11273, BYTES 11274 and IDX 11275. The VERSION group takes 11276 to
            /// 11278, and the IDENT group runs from 11279 to COMMENT at 11287.
            /// </summary>
            COLUMNID,
            COLUMNID_BYTES,
            COLUMNID_IDX,

            COLUMNID_VERSION,
            COLUMNID_VERSION_CHIP,
            COLUMNID_VERSION_SOFTWARE,

            COLUMNID_IDENT,
            COLUMNID_IDENT_NAME,
            COLUMNID_IDENT_TYPE,
            COLUMNID_IDENT_CATNO,
            COLUMNID_IDENT_SERIAL,
            COLUMNID_IDENT_BATCHNO,
            COLUMNID_IDENT_INITDATE,
            COLUMNID_IDENT_TESTDATE,
            COLUMNID_IDENT_COMMENT,

            // nur für virgo                                                     
            COLUMNID_IDENT_LASTSAVEDATE = 11538,

            /// <summary>
            /// MAXIMUM is pinned at 11288, right after COLUMNID_IDENT_COMMENT (11287); left to
            /// count, it would follow LASTSAVEDATE as 11539. MAXIMUM_FLOW is 11289, and the
            /// STANDARD group runs 11291 to 11295.
            /// </summary>
            COLUMNID_MAXIMUM = 11288,
            COLUMNID_MAXIMUM_FLOW,
            COLUMNID_MAXIMUM_PRESSURE,
            COLUMNID_STANDARD,
            COLUMNID_STANDARD_FLOW,
            COLUMNID_STANDARD_INJECTVOL,
            COLUMNID_STANDARD_ELUENT,
            COLUMNID_STANDARD_TEMPERATURE,

            // nur für virgo                                                    
            COLUMNID_STANDARD_STARTUPTIME = 11606,

            /// <summary>
            /// The 11296 on TECHDATA follows STANDARD_TEMPERATURE (11295); counting from
            /// STARTUPTIME would give 11607. From here the column section counts on unbroken:
            /// MONITORING 11302, GLP 11311, INFO 11318 and PRECOLUMN 11322, with PRECOLUMN_USAGE
            /// ending at 11336.
            /// </summary>
            COLUMNID_TECHDATA = 11296,
            COLUMNID_TECHDATA_INNENDM,
            COLUMNID_TECHDATA_LENGTH,
            COLUMNID_TECHDATA_PARTICEL,
            COLUMNID_TECHDATA_PHLOW,
            COLUMNID_TECHDATA_PHHIGH,
            COLUMNID_MONITORING,
            COLUMNID_MONITORING_INJECT,
            COLUMNID_MONITORING_INJECTCOUNT,
            COLUMNID_MONITORING_MAXINJECTCOUNT,
            COLUMNID_MONITORING_TIME,
            COLUMNID_MONITORING_OPERATIONTIME,
            COLUMNID_MONITORING_MAXOPERATIONTIME,
            COLUMNID_MONITORING_BEEP,
            COLUMNID_MONITORING_ACTION,
            COLUMNID_GLP,
            COLUMNID_GLP_MONITORING,
            COLUMNID_GLP_BEEP,
            COLUMNID_GLP_ACTION,
            COLUMNID_GLP_LASTTEST,
            COLUMNID_GLP_NEXTTEST,
            COLUMNID_GLP_INTERVALL,
            COLUMNID_INFO,
            COLUMNID_INFO_STATE,
            COLUMNID_INFO_MAXFLOW,
            COLUMNID_INFO_MAXPRESSURE,
            COLUMNID_PRECOLUMN,
            COLUMNID_PRECOLUMN_TYPE,
            COLUMNID_PRECOLUMN_CATNO,
            COLUMNID_PRECOLUMN_SERIAL,
            COLUMNID_PRECOLUMN_BATCHNO,
            COLUMNID_PRECOLUMN_INITDATE,
            COLUMNID_PRECOLUMN_INNENDM,
            COLUMNID_PRECOLUMN_LENGTH,
            COLUMNID_PRECOLUMN_INJECT,
            COLUMNID_PRECOLUMN_INJECTCOUNT,
            COLUMNID_PRECOLUMN_MAXINJECTCOUNT,
            COLUMNID_PRECOLUMN_TIME,
            COLUMNID_PRECOLUMN_OPERATIONTIME,
            COLUMNID_PRECOLUMN_MAXOPERATIONTIME,
            COLUMNID_PRECOLUMN_USAGE,

            /// <summary>
            /// COLUMNHEATER counts on to 11337. Its groups are PARAMETER 11338, CONTROL 11343 and
            /// INFO 11350, ending with INFO_TIME at 11358. POWERSUPPLY's explicit 11359 continues
            /// from that last number, so adding a member here would make INFO_TIME equal
            /// POWERSUPPLY.
            /// </summary>
            COLUMNHEATER,
            COLUMNHEATER_PARAMETER,
            COLUMNHEATER_PARAMETER_KR,
            COLUMNHEATER_PARAMETER_TN,
            COLUMNHEATER_PARAMETER_TV,
            COLUMNHEATER_PARAMETER_LIMIT,
            COLUMNHEATER_CONTROL,
            COLUMNHEATER_CONTROL_CONTROLLER,
            COLUMNHEATER_CONTROL_ACTUATOR,
            COLUMNHEATER_CONTROL_VENTILATOR,
            COLUMNHEATER_CONTROL_DIGIT,
            COLUMNHEATER_CONTROL_TEMP,
            COLUMNHEATER_CONTROL_TEMPIST,
            COLUMNHEATER_INFO,
            COLUMNHEATER_INFO_STATE,
            COLUMNHEATER_INFO_ERRORINPUT,
            COLUMNHEATER_INFO_ERROROUTPUT,
            COLUMNHEATER_INFO_ERRORCONTROLBITS,
            COLUMNHEATER_INFO_TEMP,
            COLUMNHEATER_INFO_FUSE,
            COLUMNHEATER_INFO_TOLERANCE,
            COLUMNHEATER_INFO_TIME,

            // folgendes nur für virgo                                                               
            PCRREACTORPLATE = 11469,
            /// <summary>
            /// The three PCRREACTORPLATE values each stand apart: 11469, 11499 and 11583. Left to
            /// count, BYTES would be 11470 (PCRHEATER_INFO_TEMP) and PLATE would be 11500
            /// (DETECTOR_PARAMETER_RANGE).
            /// </summary>
            PCRREACTORPLATE_BYTES = 11499,
            PCRREACTORPLATE_PLATE = 11583,

            /// <summary>
            /// From PLATE (11583, one past ANALOGOUT_INFO_AUXOUTPUT_VALUE) the count runs unbroken:
            /// PLATE_NAME 11584, IDX 11588, REACTOR 11589, REACTOR_COMMENT 11595, INFO 11596,
            /// INFO_STATE 11597, CHIPAPPLICATION 11598 and CHIPAPPLICATION_TYPE 11599.
            /// </summary>
            PCRREACTORPLATE_PLATE_NAME,
            PCRREACTORPLATE_PLATE_INITDATE,
            PCRREACTORPLATE_PLATE_LASTSAVEDATE,
            PCRREACTORPLATE_PLATE_COMMENT,
            PCRREACTORPLATE_IDX,
            PCRREACTORPLATE_REACTOR,
            PCRREACTORPLATE_REACTOR_ASSEMBLED,
            PCRREACTORPLATE_REACTOR_PARTNO,
            PCRREACTORPLATE_REACTOR_MATERIAL,
            PCRREACTORPLATE_REACTOR_LENGTH,
            PCRREACTORPLATE_REACTOR_INNERDIAM,
            PCRREACTORPLATE_REACTOR_COMMENT,
            PCRREACTORPLATE_INFO,
            PCRREACTORPLATE_INFO_STATE,
            PCRREACTORPLATE_CHIPAPPLICATION,
            PCRREACTORPLATE_CHIPAPPLICATION_TYPE,

            /// <summary>
            /// The PCRHEATER values are pinned so that INFO_TEMP does not land on 11469, which is
            /// PCRREACTORPLATE. PARAMETER_TV = 11458, CONTROL = 11460, CONTROL_TEMP = 11463,
            /// INFO_ERROROUTPUT = 11468 and INFO_TIME = 11472. ANALOGOUT (11473) follows directly.
            /// </summary>
            PCRHEATER = 11448,
            /// <summary>
            /// PCRHEATER_IDENT is 11449 and BAUGRUPPENNR is 11454. PARAMETER follows at 11455, KR
            /// at 11456 and TN at 11457.
            /// </summary>
            PCRHEATER_IDENT,
            PCRHEATER_IDENT_MODE,
            PCRHEATER_IDENT_STATE,
            PCRHEATER_IDENT_SERIAL,
            PCRHEATER_IDENT_PCBSERIAL,
            PCRHEATER_IDENT_BAUGRUPPENNR,
            PCRHEATER_PARAMETER,
            PCRHEATER_PARAMETER_KR,
            PCRHEATER_PARAMETER_TN,
            PCRHEATER_PARAMETER_TV,
            /// <summary>
            /// Counting would give 11459 here. The explicit 11460 passes over that number, just as
            /// PCRHEATER_INFO = 11465 below passes over 11464, so neither number belongs to the
            /// PCRHEATER block.
            /// </summary>
            PCRHEATER_CONTROL = 11460,
            PCRHEATER_CONTROL_CONTROLLER,
            PCRHEATER_CONTROL_DIGIT,
            PCRHEATER_CONTROL_TEMP,
            PCRHEATER_INFO = 11465,
            PCRHEATER_INFO_STATE,
            PCRHEATER_INFO_ERRORINPUT,
            PCRHEATER_INFO_ERROROUTPUT,
            PCRHEATER_INFO_TEMP = 11470,
            PCRHEATER_INFO_TOLERANCE,
            PCRHEATER_INFO_TIME,
            // folgendes nur für virgo                                                               

            ANALOGOUT = 11473,
            /// <summary>
            /// The explicit 11473 on ANALOGOUT equals the count after PCRHEATER_INFO_TIME (11472).
            /// The ident members take 11474 to 11481, followed by MAINOUTPUT 11482, IDX 11483,
            /// CHANNEL 11484, INDEX 11485, FULLSCALE 11486 and POLARITY 11487.
            /// </summary>
            ANALOGOUT_IDENT,
            ANALOGOUT_IDENT_MODE,
            ANALOGOUT_IDENT_STATE,
            ANALOGOUT_IDENT_SERIAL,
            ANALOGOUT_IDENT_PCBSERIAL,
            ANALOGOUT_IDENT_BAUGRUPPENNR,
            ANALOGOUT_IDENT_VERSION,
            ANALOGOUT_IDENT_SERVICEDATA,
            ANALOGOUT_MAINOUTPUT,
            ANALOGOUT_MAINOUTPUT_IDX,                // index
            ANALOGOUT_MAINOUTPUT_CHANNEL,
            ANALOGOUT_MAINOUTPUT_INDEX,
            ANALOGOUT_MAINOUTPUT_FULLSCALE,
            ANALOGOUT_MAINOUTPUT_POLARITY,
            /// <summary>
            /// Counting on from POLARITY (11487) gives MAINOUTPUT_OFFSET 11488, so AUXOUTPUT at
            /// 11489 follows it with no gap.
            /// </summary>
            ANALOGOUT_MAINOUTPUT_OFFSET,
            /// <summary>
            /// UOFFSET is placed at 11563. MAINOUTPUT_OFFSET is 11487, so AUXOUTPUT has to be set
            /// explicitly (11489) instead of continuing the count.
            /// </summary>
            ANALOGOUT_MAINOUTPUT_UOFFSET = 11563,
            /// <summary>
            /// Without the explicit 11489, AUXOUTPUT would follow MAINOUTPUT_UOFFSET as 11564, the
            /// AUXOUTPUT_UOFFSET value. The aux members mirror the main ones: IDX 11490, CHANNEL
            /// 11491, INDEX 11492, FULLSCALE 11493, POLARITY 11494 and OFFSET 11495.
            /// </summary>
            ANALOGOUT_AUXOUTPUT = 11489,
            ANALOGOUT_AUXOUTPUT_IDX,
            ANALOGOUT_AUXOUTPUT_CHANNEL,
            ANALOGOUT_AUXOUTPUT_INDEX,
            ANALOGOUT_AUXOUTPUT_FULLSCALE,
            ANALOGOUT_AUXOUTPUT_POLARITY,
            ANALOGOUT_AUXOUTPUT_OFFSET,
            /// <summary>
            /// This is 11564. The explicit ANALOGOUT_INFO = 11496 keeps STATE at 11497 and ERRORNR
            /// at 11498, just below PCRREACTORPLATE_BYTES (11499).
            /// </summary>
            ANALOGOUT_AUXOUTPUT_UOFFSET = 11564,
            ANALOGOUT_INFO = 11496,
            /// <summary>
            /// Left to count, ANALOGOUT_INFO would be 11565, the value of
            /// VADETECTOR_HEATER_PARAMETER_TN.
            /// </summary>
            ANALOGOUT_INFO_STATE,
            ANALOGOUT_INFO_ERRORNR,
            /// <summary>
            /// The members run 11577 through 11581. The explicit 11582 on AUXOUTPUT_VALUE equals
            /// the value the count would give anyway.
            /// </summary>
            ANALOGOUT_INFO_MAINOUTPUT = 11577,
            ANALOGOUT_INFO_MAINOUTPUT_IDX,
            ANALOGOUT_INFO_MAINOUTPUT_VALUE,
            ANALOGOUT_INFO_AUXOUTPUT,
            ANALOGOUT_INFO_AUXOUTPUT_IDX,
            ANALOGOUT_INFO_AUXOUTPUT_VALUE = 11582,

            /// <summary>
            /// This value is set explicitly. POWERSUPPLY_INFO_TEMP = 11365, and CO2SUPPRESSOR
            /// restarts at 11366.
            /// </summary>
            POWERSUPPLY = 11359,
            /// <summary>
            /// The 11359 on POWERSUPPLY resumes after COLUMNHEATER_INFO_TIME (11358); counting
            /// would have given 11583, the PCRREACTORPLATE_PLATE value. CONTROL is 11360, TEMPFANON
            /// 11361, TEMPFANOFF 11362, INFO 11363 and INFO_STATE 11364.
            /// </summary>
            POWERSUPPLY_CONTROL,
            POWERSUPPLY_CONTROL_TEMPFANON,
            POWERSUPPLY_CONTROL_TEMPFANOFF,
            POWERSUPPLY_INFO,
            POWERSUPPLY_INFO_STATE,
            POWERSUPPLY_INFO_TEMP,
            /// <summary>
            /// The explicit 11366 on CO2SUPPRESSOR equals the count after POWERSUPPLY_INFO_TEMP
            /// (11365). It changes nothing now but keeps the block fixed if a member is added
            /// above. The block ends with CO2SUPPRESSOR_INFO_RATE at 11396.
            /// </summary>
            CO2SUPPRESSOR = 11366,
            CO2SUPPRESSOR_IDX,
            CO2SUPPRESSOR_IDENT,
            CO2SUPPRESSOR_IDENT_MODE,
            CO2SUPPRESSOR_IDENT_STATE,
            CO2SUPPRESSOR_IDENT_SERIAL,
            CO2SUPPRESSOR_IDENT_PCBSERIAL,
            CO2SUPPRESSOR_IDENT_BAUGRUPPENNR,
            CO2SUPPRESSOR_IDENT_OPERATIONTIME,
            CO2SUPPRESSOR_IDENT_VERSION,
            CO2SUPPRESSOR_IDENT_SERVICEDATA,
            CO2SUPPRESSOR_IDENT_MSB,
            CO2SUPPRESSOR_IDENT_MSB_PORT,
            CO2SUPPRESSOR_IDENT_MSB_POS,
            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL,
            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL_SERIAL,
            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL_DEVICETYPE,
            CO2SUPPRESSOR_CONTROL,
            CO2SUPPRESSOR_CONTROL_SWITCH,
            CO2SUPPRESSOR_CONTROL_USTEP,
            CO2SUPPRESSOR_CONTROL_PCSLOW,
            CO2SUPPRESSOR_CONTROL_PCCW,
            CO2SUPPRESSOR_CONTROL_DC,
            CO2SUPPRESSOR_CONTROL_SCVREF,
            CO2SUPPRESSOR_PARAMETER,
            CO2SUPPRESSOR_PARAMETER_RATE,
            CO2SUPPRESSOR_INFO,
            CO2SUPPRESSOR_INFO_MONITOR,
            CO2SUPPRESSOR_INFO_STATE,
            CO2SUPPRESSOR_INFO_VAKKUUM,
            CO2SUPPRESSOR_INFO_RATE,
            /// <summary>
            /// Counting from 11397, DEBUG = 11428 and DEBUG_FPGA_REGS_VALUE = 11439. INFO_INIT's
            /// explicit 11440 therefore continues that sequence.
            /// </summary>
            DEGASSER = 11397,
            /// <summary>
            /// The 11397 on DEGASSER is likewise CO2SUPPRESSOR_INFO_RATE + 1. IDX is 11398 and
            /// IDENT is 11399, and the ident group ends with EXTENSIONMODUL_DEVICETYPE at 11413.
            /// </summary>
            DEGASSER_IDX,
            DEGASSER_IDENT,
            DEGASSER_IDENT_MODE,
            DEGASSER_IDENT_STATE,
            DEGASSER_IDENT_SERIAL,
            DEGASSER_IDENT_PCBSERIAL,
            DEGASSER_IDENT_BAUGRUPPENNR,
            DEGASSER_IDENT_OPERATIONTIME,

            DEGASSER_IDENT_VERSION,
            DEGASSER_IDENT_SERVICEDATA,
            DEGASSER_IDENT_MSB,
            DEGASSER_IDENT_MSB_PORT,
            DEGASSER_IDENT_MSB_POS,
            DEGASSER_IDENT_EXTENSIONMODUL,
            DEGASSER_IDENT_EXTENSIONMODUL_SERIAL,
            DEGASSER_IDENT_EXTENSIONMODUL_DEVICETYPE,


            /// <summary>
            /// DEGASSER_CONTROL is 11414, SCVREF 11420, PARAMETER 11421, RATE 11422, INFO 11423 and
            /// INFO_RATE 11427.
            /// </summary>
            DEGASSER_CONTROL,
            DEGASSER_CONTROL_SWITCH,
            DEGASSER_CONTROL_USTEP,
            DEGASSER_CONTROL_PCSLOW,
            DEGASSER_CONTROL_PCCW,
            DEGASSER_CONTROL_DC,
            DEGASSER_CONTROL_SCVREF,
            DEGASSER_PARAMETER,
            DEGASSER_PARAMETER_RATE,
            DEGASSER_INFO,
            DEGASSER_INFO_MONITOR,
            DEGASSER_INFO_STATE,
            DEGASSER_INFO_VAKKUUM,
            DEGASSER_INFO_RATE,
            /// <summary>
            /// DEBUG has no initializer, so its run from 11428 to 11439 depends on every member
            /// from DEGASSER down. The explicit 11440 on INFO_INIT only continues it while that run
            /// keeps its length.
            /// </summary>
            DEBUG,
            DEBUG_XMLDATE,
            DEBUG_FACTOR,
            DEBUG_OFFSET,
            DEBUG_FPGA,
            DEBUG_FPGA_PORT,
            DEBUG_FPGA_POS,
            DEBUG_FPGA_CMD,
            DEBUG_FPGA_CMD10,
            DEBUG_FPGA_REGS,
            DEBUG_FPGA_REGS_INDEX,
            DEBUG_FPGA_REGS_VALUE,
            /// <summary>
            /// INFO is 14, far outside the 11xxx range used everywhere else. INFO_INIT must stay
            /// explicit, or the members after it would count up from 15.
            /// </summary>
            INFO = 14,
            /// <summary>
            /// INFO_TASKSTACKS = 11441, INFO_XMLDATE = 11442, MSB = 11443 and MSB_POS = 11447.
            /// PCRHEATER (11448) follows directly.
            /// </summary>
            INFO_INIT = 11440,
            /// <summary>
            /// STATE, at the end of this enum, is defined as INFO_INIT, so both names are 11440.
            /// .NET does not promise which of two equal names Enum.ToString or Enum.GetName returns
            /// for that value, so logs and string lookups may show either one.
            /// </summary>
            INFO_TASKSTACKS,
            INFO_XMLDATE,
            /// <summary>
            /// MSB is 11443, MSB_IDX 11444, MSB_TYPE 11445 and MSB_PORT 11446. The IC_MSB_TYPE
            /// codes (0 to 8) are a separate numbering from these item IDs.
            /// </summary>
            MSB,
            MSB_IDX,
            MSB_TYPE,
            MSB_PORT,
            MSB_POS,
            //folgendes nur für virgo
            VADETECTOR_IDX = 11540,
            /// <summary>
            /// Counting from here, SERIAL = 11543, PCBSERIAL = 11544, BAUGRUPPENNR = 11545 and
            /// SERVICEDATA = 11546.
            /// </summary>
            VADETECTOR_IDENT_TYPE = 11542,
            VADETECTOR_IDENT_SERIAL,
            VADETECTOR_IDENT_PCBSERIAL,
            VADETECTOR_IDENT_BAUGRUPPENNR,
            VADETECTOR_IDENT_SERVICEDATA,
            /// <summary>
            /// TYPE = 11549 and NUM = 11550.
            /// </summary>
            VADETECTOR_PARAMETER_TEMP = 11548,
            VADETECTOR_PARAMETER_TYPE,
            VADETECTOR_PARAMETER_NUM,
            /// <summary>
            /// From here on, most VADETECTOR members carry their own value, and line order says
            /// nothing about numeric order: 11666, 11620, 11621 (counted), 11675, 11624 and so on.
            /// To find a free number, scan every value in the enum rather than the last line.
            /// </summary>
            VADETECTOR_PARAMETER_INTERVALTIME = 11666,
            VADETECTOR_PARAMETER_INTERPOLDEFORMATION = 11620,
            VADETECTOR_PARAMETER_INTERPOLRANGECHANGE,
            /// <summary>
            /// At 11675, ADJUSTDATA_TIME holds the largest value in IC_PARAM_ID. The other
            /// ADJUSTDATA members take 11624, 11625, 11626 and 11628.
            /// </summary>
            VADETECTOR_ADJUSTDATA_TIME = 11675,
            VADETECTOR_ADJUSTDATA_STATE = 11624,
            VADETECTOR_ADJUSTDATA_VREF_5V0 = 11625,
            VADETECTOR_ADJUSTDATA_OPUPOTOFFS = 11626,
            VADETECTOR_ADJUSTDATA_POTGROBSLOPE = 11628,
            /// <summary>
            /// ERROR_VALUE must keep its explicit 11553, because counting on from POTGROBSLOPE
            /// (11628) would give 11629, the INFO_POTENTIAL value. INFO_RAW (11555) and INFO_STATE
            /// (11557) are pinned too, while SEQSTATE jumps to 11619 before INFO_ERROR returns to
            /// 11558.
            /// </summary>
            VADETECTOR_ERROR_VALUE = 11553,
            VADETECTOR_INFO_RAW = 11555,
            VADETECTOR_INFO_STATE = 11557,
            VADETECTOR_INFO_SEQSTATE = 11619,
            /// <summary>
            /// ERROR = 11558, PROGNR = 11559, TEMP = 11560 and TIME = 11561.
            /// </summary>
            VADETECTOR_INFO_ERROR = 11558,
            VADETECTOR_INFO_PROGNR,
            VADETECTOR_INFO_TEMP,
            VADETECTOR_INFO_TIME,
            /// <summary>
            /// POTENTIAL (11629) sits between ADJUSTDATA_POTGROBSLOPE (11628) and CELLID_IDENT_TYPE
            /// (11630). CURRENT, CHARGE and TESTPOTENTIAL take 11667 to 11669, between
            /// PARAMETER_INTERVALTIME (11666) and MONITORING_TIMEWE (11671).
            /// </summary>
            VADETECTOR_INFO_POTENTIAL = 11629,
            VADETECTOR_INFO_CURRENT = 11667,
            VADETECTOR_INFO_CHARGE = 11668,
            VADETECTOR_INFO_TESTPOTENTIAL = 11669,
            VADETECTOR_CELLID_IDENT_NAME = 11612,
            /// <summary>
            /// Counting up to LASTSAVEDATE gives 11635. NAME is set apart at 11612.
            /// </summary>
            VADETECTOR_CELLID_IDENT_TYPE = 11630,
            VADETECTOR_CELLID_IDENT_CATNO,
            VADETECTOR_CELLID_IDENT_SERIAL,
            VADETECTOR_CELLID_IDENT_INITDATE,
            VADETECTOR_CELLID_IDENT_COMMENT,
            VADETECTOR_CELLID_IDENT_LASTSAVEDATE,
            /// <summary>
            /// Each cell part is pinned at its own TYPE and counts on from there: WORKINGELECTRODE
            /// 11637 to 11641, REFERENCEELECTRODE 11643 to 11647, and SPACER 11649 and 11650. One
            /// number lies between consecutive groups (11642, 11648). One field added to a group
            /// would take it, and a second would reach the next group's TYPE.
            /// </summary>
            VADETECTOR_CELLID_WORKINGELECTRODE_TYPE = 11637,
            VADETECTOR_CELLID_WORKINGELECTRODE_CATNO,
            VADETECTOR_CELLID_WORKINGELECTRODE_SERIAL,
            VADETECTOR_CELLID_WORKINGELECTRODE_INITDATE,
            VADETECTOR_CELLID_WORKINGELECTRODE_COMMENT,
            VADETECTOR_CELLID_REFERENCEELECTRODE_TYPE = 11643,
            VADETECTOR_CELLID_REFERENCEELECTRODE_CATNO,
            VADETECTOR_CELLID_REFERENCEELECTRODE_SERIAL,
            VADETECTOR_CELLID_REFERENCEELECTRODE_INITDATE,
            VADETECTOR_CELLID_REFERENCEELECTRODE_COMMENT,
            VADETECTOR_CELLID_SPACER_TYPE = 11649,
            VADETECTOR_CELLID_SPACER_CATNO,
            /// <summary>
            /// In each of the WE and RE groups, TIME is placed far from the OPERATIONTIME and
            /// MAXOPERATIONTIME pair (11653/11654 and 11655/11656). BEEP = 11657 and ACTION = 11658
            /// follow from the RE pair.
            /// </summary>
            VADETECTOR_CELLID_MONITORING_TIMEWE = 11671,
            VADETECTOR_CELLID_MONITORING_OPERATIONTIMEWE = 11653,
            VADETECTOR_CELLID_MONITORING_MAXOPERATIONTIMEWE,
            VADETECTOR_CELLID_MONITORING_TIMERE = 11673,
            VADETECTOR_CELLID_MONITORING_OPERATIONTIMERE = 11655,
            VADETECTOR_CELLID_MONITORING_MAXOPERATIONTIMERE,
            VADETECTOR_CELLID_MONITORING_BEEP,
            VADETECTOR_CELLID_MONITORING_ACTION,
            /// <summary>
            /// These values run 11660 through 11665.
            /// </summary>
            VADETECTOR_CELLID_GLP_MONITORING = 11660,
            VADETECTOR_CELLID_GLP_BEEP,
            VADETECTOR_CELLID_GLP_ACTION,
            VADETECTOR_CELLID_GLP_LASTTEST,
            VADETECTOR_CELLID_GLP_NEXTTEST,
            VADETECTOR_CELLID_GLP_INTERVALL,
            /// <summary>
            /// INFO_STATE must stay explicit, because counting on from GLP_INTERVALL (11665) would
            /// give 11666, the PARAMETER_INTERVALTIME value.
            /// </summary>
            VADETECTOR_CELLID_INFO_STATE = 11614,
            /// <summary>
            /// The heater values interleave with other ranges. TN (11565) comes right after
            /// ANALOGOUT_AUXOUTPUT_UOFFSET (11564), and TV counts to 11566. KR (11604) and ACTUATOR
            /// (11605) sit just below COLUMNID_STANDARD_STARTUPTIME (11606). CONTROLLER 11569,
            /// DIGIT 11570, INFO_STATE 11572 and TOLERANCE 11573 lie among the low ones, and
            /// ERRORINPUT is at 11622.
            /// </summary>
            VADETECTOR_HEATER_PARAMETER_KR = 11604,
            VADETECTOR_HEATER_PARAMETER_TN = 11565,
            VADETECTOR_HEATER_PARAMETER_TV,
            VADETECTOR_HEATER_CONTROL_CONTROLLER = 11569,
            VADETECTOR_HEATER_CONTROL_ACTUATOR = 11605,
            VADETECTOR_HEATER_CONTROL_DIGIT = 11570,
            VADETECTOR_HEATER_INFO_STATE = 11572,
            VADETECTOR_HEATER_INFO_ERRORINPUT = 11622,
            VADETECTOR_HEATER_INFO_TOLERANCE = 11573,

            /// <summary>
            /// The IC state MainComm polls after a reset (Info.Init): READY (1) ends the wait.
            /// </summary>
            STATE = INFO_INIT,
        }
        /// <summary>
        /// Here YES is 0 and NO is 1, the reverse of most YES/NO enums in this class. Compare the
        /// values, never treat 0 as "no".
        /// </summary>
        internal enum IC_LEAKDETECTOR_AVAILABLE_ : int
        {

            YES = 0,
            NO = 1,
        }

        internal enum IC_LEAKDETECTOR_STATE : int
        {

            /// <summary>
            /// LEAK is 0, so default(IC_LEAKDETECTOR_STATE), as held by a field never assigned,
            /// reads as LEAK; of the two members, only 1 means OK. In IC_LEAKDETECTOR_AVAILABLE_,
            /// by contrast, 0 is YES.
            /// </summary>
            LEAK = 0,
            OK = 1,
        }

        internal enum IC_LEAKDETECTOR_MONITOR : int
        {

            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// Here YES is 1. IC_MULTIPORT_INFO_POSVALID uses the opposite encoding (YES = 0).
        /// </summary>
        internal enum IC_INJECTOR_INFO_POSVALID : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_INJECTOR_INFO_POSITION : int
        {

            /// <summary>
            /// IC_INJECTOR_INFO_POSITION and IC_INJECTOR_CONTROL_POSITION use the same codes (FILL
            /// 0, INJECT 1). A requested position and a reported one therefore hold equal ints for
            /// the same position, though the two types still need a cast to be compared.
            /// </summary>
            FILL = 0,
            INJECT = 1,
        }

        internal enum IC_INJECTOR_INFO_STATE : int
        {

            /// <summary>
            /// READY is 0, so an unassigned IC_INJECTOR_INFO_STATE reads as READY. The same four
            /// codes appear in the multiport, analog out, CO2 suppressor, degasser and suppressor
            /// INFO_STATE enums, but not in IC_PUMP_INFO_STATE or IC_PERPUMP_INFO_STATE.
            /// </summary>
            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        internal enum IC_INJECTOR_CONTROL_DAUERTEST : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_INJECTOR_CONTROL_POSITION : int
        {

            FILL = 0,
            INJECT = 1,
        }

        internal enum IC_INJECTOR_IDENT_STATE : int
        {

            /// <summary>
            /// ERROR is 0, OK 1 and BUSY 2, as in every IC_*_IDENT_STATE enum here and in
            /// IC_PUMP_ADJUSTMENT_STATE and IC_PUMP_HEAD_STATE. An unassigned value reads as ERROR.
            /// </summary>
            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_INJECTOR_IDENT_MODE : int
        {

            /// <summary>
            /// READ is 0 and WRITE 1, the same in every *_IDENT_MODE enum here and in
            /// IC_PUMP_HEAD_MODE.
            /// </summary>
            READ = 0,
            WRITE = 1,
        }

        // virgo
        internal enum IC_MULTIPORT_INFO_STATE : int
        {

            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        internal enum IC_MULTIPORT_INFO_DIRECTION : int
        {

            FORWARD = 0,
            BACKWARD = 1,
        }

        // virgo
        internal enum IC_MULTIPORT_INFO_POSITION0 : int
        {

            /// <summary>
            /// POSITION0 uses the same reversed encoding as IC_MULTIPORT_INFO_POSVALID: YES is 0.
            /// </summary>
            YES = 0,
            NO = 1,
        }

        /// <summary>
        /// YES = 0, NO = 1. This is the opposite of the injector and suppressor POSVALID enums.
        /// </summary>
        internal enum IC_MULTIPORT_INFO_POSVALID : int
        {

            YES = 0,
            NO = 1,
        }

        // virgo
        internal enum IC_MULTIPORT_CONTROL_DIRECTION : int
        {

            /// <summary>
            /// CONTROL_DIRECTION adds AUTO (2) to the FORWARD 0 / BACKWARD 1 of
            /// IC_MULTIPORT_INFO_DIRECTION. Casting 2 to the INFO type gives a value with no named
            /// member, for which Enum.IsDefined returns false.
            /// </summary>
            FORWARD = 0,
            BACKWARD = 1,
            AUTO = 2,
        }

        internal enum IC_MULTIPORT_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_MULTIPORT_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }
        // virgo
        internal enum IC_MULTIPORT_IDENT_FORWARD : int
        {

            /// <summary>
            /// CCW is 0 and CW is 1, so an unassigned IC_MULTIPORT_IDENT_FORWARD reads as CCW.
            /// </summary>
            CCW = 0,
            CW = 1,
        }

        internal enum IC_PUMP_INFO_STATE : int
        {

            /// <summary>
            /// NOTAVAILABLE is 0, so an unassigned pump state reads as not available, unlike the
            /// injector state, where 0 is READY. RAMP is 3 here but 1 in
            /// IC_PUMP_GRADIENT_INFO_STATE.
            /// </summary>
            NOTAVAILABLE = 0,
            STOP = 1,
            GO = 2,
            RAMP = 3,
            FLOWKORR = 4,
            SETDELAY = 5
        }

        internal enum IC_PUMP_INFO_MONITOR : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_PUMP_INFO : int
        {

            /// <summary>
            /// IC_PUMP_INFO, IC_PUMP_GRADIENT_INFO and the pump flag enums that follow
            /// (OVERPRESSURE, HEAD, VALVE, PULSLOSS, UNDERPRESSURE) all use NO 0 / YES 1.
            /// </summary>
            NO = 0,
            YES = 1,
        }

        internal enum IC_PUMP_INFO_OVERPRESSURE : int
        {

            NO = 0,
            YES = 1
        }

        internal enum IC_PUMP_INFO_HEAD : int
        {

            NO = 0,
            YES = 1
        }

        internal enum IC_PUMP_INFO_VALVE : int
        {

            NO = 0,
            YES = 1
        }

        internal enum IC_PUMP_CONTROL_PRESSURELIMITS : int
        {

            OFF = 0,
            ON = 1
        }

        internal enum IC_PUMP_CONTROL_PRESSLOW_MONITOR : int
        {

            OFF = 0,
            ON = 1
        }

        internal enum IC_PUMP_ASSEMBLY_CLEARERROR : int
        {

            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// ON is 0 and OFF is 1, the reverse of the other ON/OFF enums in the pump section.
        /// </summary>
        internal enum IC_PUMP_GRADIENTHIGH_FLOWKORR : int
        {

            ON = 0,
            OFF = 1
        }

        internal enum IC_PUMP_GRADIENTHIGH_TYPE : int
        {

            /// <summary>
            /// GRADIENTHIGH_TYPE and GRADIENTLOW_TYPE carry identical codes (OFF 0, KONVEX 1,
            /// KONKAV 2) but are separate types. IC_PUMP_GRADIENT.ID_TYPE points at the
            /// GRADIENTHIGH_TYPE item.
            /// </summary>
            OFF = 0,
            KONVEX = 1,
            KONKAV = 2,
        }

        internal enum IC_PUMP_GRADIENTLOW_TYPE : int
        {

            OFF = 0,
            KONVEX = 1,
            KONKAV = 2,
        }

        internal enum IC_PUMP_GRADIENT_INFO_STATE : int
        {

            /// <summary>
            /// This enum has only READY (0) and RAMP (1); no error or busy code is defined.
            /// </summary>
            READY = 0,
            RAMP = 1,
        }

        internal enum IC_PUMP_GRADIENT_INFO : int
        {

            NO = 0,
            YES = 1
        }

        internal enum IC_PUMP_INFO_PULSLOSS : int
        {

            NO = 0,
            YES = 1
        }

        internal enum IC_PUMP_INFO_UNDERPRESSURE : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_PUMP_ADJUSTMENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_PUMP_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_DATE : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_OPTIME : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_BEEP : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_ACTION : int
        {

            /// <summary>
            /// DOC is 0, SHOW 1 and STOP 2, matching IC_COLUMNID_MONITORING_ACTION and
            /// IC_COLUMNID_GLP_ACTION. An unassigned value means DOC.
            /// </summary>
            DOC = 0,
            SHOW = 1,
            STOP = 2,
        }

        internal enum IC_PUMP_HEAD_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_PUMP_HEAD_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        /// <summary>
        /// The member names give the length, and the values are the codes for it. For example,
        /// sending 3 selects LEN_10, not a length of 3.
        /// </summary>
        internal enum IC_DETECTOR_ASSEMBLY_LEN : int
        {

            LEN_1 = 0,
            LEN_2 = 1,
            LEN_4 = 2,
            /// <summary>
            /// LEN_10 = 3 is the highest code, and any value above 3 has no member. For example, a
            /// length of 4 is sent as 2.
            /// </summary>
            LEN_10 = 3,
        }

        internal enum IC_DETECTOR_INFO_STATE2 : int
        {

            /// <summary>
            /// READY is 2 here, while IC_INFO_INIT, IC_COLUMNHEATER_INFO_STATE and
            /// IC_PCRHEATER_INFO_STATE use 1 for READY. A 0 here means NOTAVAILABLE.
            /// </summary>
            NOTAVAILABLE = 0,
            POWERUP = 1,
            READY = 2,
            BUSY = 3,
            DOWNLOAD = 4,
            ERROR = 5,
        }

        internal enum IC_DETECTOR_CONTROL_ACTION : int
        {

            /// <summary>
            /// DOWNLOAD is 0, so an unassigned action value selects DOWNLOAD rather than START or
            /// STOP.
            /// </summary>
            DOWNLOAD = 0,
            START = 1,
            STOP = 2,
        }

        /// <summary>
        /// The values count up from 0 with no initializers, so order defines the codes. SaveCurve1
        /// = 17, WriteSerialNumberToFlash = 23 and WriteServiceDataToFlash = 24. Insert new members
        /// only at the end.
        /// </summary>
        internal enum DetectorParameterMode : int
        {
            MeasurementStop = 0,
            MeasurementStart,
            MainProgramStart,
            BootLoaderStart,
            WriteAdjustDataToFlash,
            TestAnalogMeasurementCircuit,
            InitDefaultData,
            MeasureInternalResistor_1M,
            MeasureInternalResistor20_5K,
            MeasureOpenContact,
            MeasureExternalResistor,
            /// <summary>
            /// GetSavedCurve1 to 6 take 11 to 16, and SaveCurve1 to 6 take 17 to 22. Curve n is
            /// therefore read with 10 + n and saved with 16 + n; SaveCurve4, for example, is 20.
            /// </summary>
            GetSavedCurve1,
            GetSavedCurve2,
            GetSavedCurve3,
            GetSavedCurve4,
            GetSavedCurve5,
            GetSavedCurve6,
            SaveCurve1,
            SaveCurve2,
            SaveCurve3,
            SaveCurve4,
            SaveCurve5,
            SaveCurve6,
            WriteSerialNumberToFlash,
            WriteServiceDataToFlash,

            // not used in virgo                                    
            WriteCellConstantToFlash,
            /// <summary>
            /// WriteCellConstantToFlash is 25 and WriteHeatingToFlash is 26. The comment line
            /// before them does not pause the count.
            /// </summary>
            WriteHeatingToFlash,
        }

        internal enum IC_COLUMNID_INFO_STATE : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_MONITORING_TIME : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_MONITORING_INJECT : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_MONITORING_BEEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_MONITORING_ACTION : int
        {

            DOC = 0,
            SHOW = 1,
            STOP = 2,
        }
        internal enum IC_COLUMNID_GLP_MONITORING : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_GLP_BEEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_GLP_ACTION : int
        {

            DOC = 0,
            SHOW = 1,
            STOP = 2,
        }

        internal enum IC_COLUMNID_PRECOLUMN_INJECT : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_PRECOLUMN_TIME : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNID_PRECOLUMN_USAGE : int
        {

            NO = 0,
            YES = 1,
        }

        internal enum IC_COLUMNHEATER_CONTROL_ACTUATOR : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNHEATER_CONTROL_VENTILATOR : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_COLUMNHEATER_CONTROL_CONTROLLER : int
        {

            OFF = 0,
            ON = 1,
        }

        /// <summary>
        /// The I2CERROR state is 0 and READY is 1. A value of 0 here means an error, not "ready".
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_STATE : int
        {

            I2CERROR = 0,
            READY = 1,
            BUSY = 2,
        }

        internal enum IC_COLUMNHEATER_INFO_ERRORCONTROLBITS : int
        {

            /// <summary>
            /// In the four column-heater error enums (ERRORCONTROLBITS, ERROROUTPUT, ERRORINPUT,
            /// FUSE), 0 means OK and 1 means ERROR. This is the opposite of INFO_STATE, where 0 is
            /// the error case.
            /// </summary>
            OK = 0,
            ERROR = 1,
        }

        internal enum IC_COLUMNHEATER_INFO_ERROROUTPUT : int
        {

            OK = 0,
            ERROR = 1,
        }

        internal enum IC_COLUMNHEATER_INFO_ERRORINPUT : int
        {

            OK = 0,
            ERROR = 1,
        }

        internal enum IC_COLUMNHEATER_INFO_FUSE : int
        {

            OK = 0,
            ERROR = 1,
        }

        internal enum IC_COLUMNHEATER_INFO_TOLERANCE : int
        {

            /// <summary>
            /// INSTABLE is 0, so an unassigned tolerance reads as not yet stable.
            /// IC_PCRHEATER_INFO_TOLERANCE uses the same codes.
            /// </summary>
            INSTABLE = 0,
            STABLE = 1,
        }

        internal enum IC_INFO_INIT : int
        {

            /// <summary>
            /// ERROR (2) is a value of its own next to BUSY (0) and READY (1). A check for READY
            /// alone therefore does not tell an initialization still running from one that failed.
            /// </summary>
            BUSY = 0,
            READY = 1,
            ERROR = 2,
        }
        //nur virgo
        internal enum IC_PCRREACTORPLATE_INFO_STATE : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_PCRREACTORPLATE_CHIPAPPLICATION_TYPE : int
        {

            /// <summary>
            /// COLUMN is 0 and REACTOR is 1, so an unassigned
            /// IC_PCRREACTORPLATE_CHIPAPPLICATION_TYPE means COLUMN.
            /// </summary>
            COLUMN = 0,
            REACTOR = 1,
        }

        internal enum IC_PCRREACTORPLATE_REACTOR_ASSEMBLED : int
        {

            NO = 0,
            YES = 1,
        }
        internal enum IC_PCRHEATER_CONTROL_CONTROLLER : int
        {

            /// <summary>
            /// The PCRHEATER enums repeat the column-heater codes: controller OFF 0 / ON 1,
            /// tolerance INSTABLE 0 / STABLE 1, and errors OK 0 / ERROR 1.
            /// </summary>
            OFF = 0,
            ON = 1,
        }

        internal enum IC_PCRHEATER_INFO_TOLERANCE : int
        {

            INSTABLE = 0,
            STABLE = 1,
        }

        internal enum IC_PCRHEATER_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_PCRHEATER_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        /// <summary>
        /// The encoding matches IC_COLUMNHEATER_INFO_STATE: 0 means I2CERROR.
        /// </summary>
        internal enum IC_PCRHEATER_INFO_STATE : int
        {

            I2CERROR = 0,
            READY = 1,
            BUSY = 2,
        }

        internal enum IC_PCRHEATER_INFO_ERROROUTPUT : int
        {

            OK = 0,
            ERROR = 1,
        }

        internal enum IC_PCRHEATER_INFO_ERRORINPUT : int
        {

            OK = 0,
            ERROR = 1,
        }

        // virgo
        internal enum IC_ANALOGOUT_MAINOUTPUT_POLARITY : int
        {

            /// <summary>
            /// MAINOUTPUT and AUXOUTPUT have identical POLARITY codes (POS 0, NEG 1) and identical
            /// CHANNEL codes. As separate types, a value moves between them only through a cast.
            /// </summary>
            POS = 0,
            NEG = 1,
        }

        internal enum IC_ANALOGOUT_MAINOUTPUT_CHANNEL : int
        {

            /// <summary>
            /// There are nine channels, coded 0 to 8. OFF is 0, so an unassigned channel is
            /// switched off, and PCRTEMP (8) is the highest code.
            /// </summary>
            OFF = 0,
            COND = 1,
            PRESSURE = 2,
            FLOW = 3,
            GRADIENTFLOW = 4,
            ELUENTHIGH = 5,
            ELUENTLOW = 6,
            COLUMNTEMP = 7,
            PCRTEMP = 8,
        }

        // virgo
        internal enum IC_ANALOGOUT_AUXOUTPUT_POLARITY : int
        {

            POS = 0,
            NEG = 1,
        }

        // virgo
        internal enum IC_ANALOGOUT_AUXOUTPUT_CHANNEL : int
        {

            OFF = 0,
            COND = 1,
            PRESSURE = 2,
            FLOW = 3,
            GRADIENTFLOW = 4,
            ELUENTHIGH = 5,
            ELUENTLOW = 6,
            COLUMNTEMP = 7,
            PCRTEMP = 8,
        }

        // virgo
        internal enum IC_ANALOGOUT_INFO_STATE : int
        {

            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        // virgo, nicht falsch, es ist so in der header datei definiert
        internal enum IC_ANALOGOUT_IDENT_STATE_ERROR : int
        {

            /// <summary>
            /// The codes match the other IDENT_STATE enums (ERROR 0, OK 1, BUSY 2), even though
            /// this type name ends in _ERROR.
            /// </summary>
            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_ANALOGOUT_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        internal enum IC_CO2SUPPRESSOR_INFO_STATE : int
        {

            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        /// <summary>
        /// ON = 0 and OFF = 1, the reverse of IC_PUMP_INFO_MONITOR.
        /// </summary>
        internal enum IC_CO2SUPPRESSOR_INFO_MONITOR : int
        {

            ON = 0,
            OFF = 1,
        }

        internal enum IC_CO2SUPPRESSOR_CONTROL_PCCW : int
        {

            /// <summary>
            /// The CO2 suppressor CONTROL flags PCCW, PCSLOW and USTEP use OFF 0 / ON 1, unlike the
            /// monitor enum above, where ON is 0. The degasser enums follow the same split.
            /// </summary>
            OFF = 0,
            ON = 1,
        }

        internal enum IC_CO2SUPPRESSOR_CONTROL_PCSLOW : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_CO2SUPPRESSOR_CONTROL_USTEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_CO2SUPPRESSOR_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_CO2SUPPRESSOR_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        internal enum IC_DEGASSER_INFO_STATE : int
        {

            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        /// <summary>
        /// ON = 0 and OFF = 1, the same as the CO2 suppressor monitor.
        /// </summary>
        internal enum IC_DEGASSER_INFO_MONITOR : int
        {

            ON = 0,
            OFF = 1,
        }

        internal enum IC_DEGASSER_CONTROL_PCCW : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_DEGASSER_CONTROL_PCSLOW : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_DEGASSER_CONTROL_USTEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_DEGASSER_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_DEGASSER_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        internal enum IC_SUPPRESSOR_INFO_STATE : int
        {

            READY = 0,
            BUSY = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        internal enum IC_SUPPRESSOR_INFO_POSITION : int
        {

            /// <summary>
            /// Each name's number is one more than its code: POSITION_1 is 0 and POSITION_3 is 2,
            /// so a raw value of 2 is the third position.
            /// </summary>
            POSITION_1 = 0,
            POSITION_2 = 1,
            POSITION_3 = 2,
        }

        internal enum IC_SUPPRESSOR_INFO_POSVALID : int
        {

            /// <summary>
            /// NO is 0 and YES is 1, as in IC_INJECTOR_INFO_POSVALID.
            /// </summary>
            NO = 0,
            YES = 1,
        }

        internal enum IC_SUPPRESSOR_CONTROL_AUTOSTEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_SUPPRESSOR_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_SUPPRESSOR_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        /// <summary>
        /// Here 0 is STOP. Pump, injector and other INFO_STATE enums give 0 a different meaning, so
        /// they cannot be used interchangeably.
        /// </summary>
        internal enum IC_PERPUMP_INFO_STATE : int
        {

            STOP = 0,
            START = 1,
            ERROR = 2,
            NOTAVAILABLE = 3,
        }

        internal enum IC_PERPUMP_CONTROL_PCCW : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_PERPUMP_CONTROL_PCSLOW : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_PERPUMP_CONTROL_USTEP : int
        {

            OFF = 0,
            ON = 1,
        }

        internal enum IC_PERPUMP_IDENT_STATE : int
        {

            ERROR = 0,
            OK = 1,
            BUSY = 2,
        }

        internal enum IC_PERPUMP_IDENT_MODE : int
        {

            READ = 0,
            WRITE = 1,
        }

        /// <summary>
        /// BACKWARD = 0. In the multiport direction enums, 0 is FORWARD instead.
        /// </summary>
        internal enum IC_PERPUMP_INFO_DIRECTION : int
        {

            BACKWARD = 0,
            FORWARD = 1,
        }

        internal enum IC_PERPUMP_PARAMETER_DIRECTION : int
        {

            /// <summary>
            /// This enum has the same codes as IC_PERPUMP_INFO_DIRECTION: BACKWARD 0 and FORWARD 1.
            /// </summary>
            BACKWARD = 0,
            FORWARD = 1,
        }

        // virgo                    
        internal enum IC_POWERSUPPLY_INFO_STATE : int
        {

            /// <summary>
            /// There are only I2CERROR (0) and READY (1). BUSY, which is 2 in the heater state
            /// enums, has no member here.
            /// </summary>
            I2CERROR = 0,
            READY = 1,
        }

        // virgo
        internal enum IC_MSB_TYPE : int
        {

            /// <summary>
            /// These are short module codes, not item numbers: INJECTOR is 3 here but 11175 in
            /// IC_PARAM_ID. NOTHING (0) is the value of an unassigned field.
            /// </summary>
            NOTHING = 0,
            UNKNOWN = 1,
            HIGHPUMP = 2,
            INJECTOR = 3,
            SUPPRESSOR = 4,
            PERPUMP = 5,
            CO2SUPPRESSOR = 6,
            DEGASSER = 7,
            MULTIPORT = 8,
        }

        /// <summary>
        /// BLINK is 0, so a 0 value here does not mean off.
        /// </summary>
        internal enum IC_IDENT_LED : int
        {
            BLINK = 0,
            ON = 1,
            OFF = 2,

        }

        /// <summary>
        /// IC items addressed as commands by MainComm.
        /// </summary>
        internal enum IC_COMMAND : int
        {
            /// <summary>
            /// The IC's LED item (Ident.Led); MainComm writes IC_IDENT_LED.ON (1) to it.
            /// </summary>
            CONTROL_LED = (int)IC_PARAM_ID.IDENT_LED,
            /// <summary>
            /// Operation mode of the method execution, which is never started or stopped as a
            /// process control item. No number for it stands in IC_PARAM_ID; 11676 is the first
            /// one after that list.
            /// </summary>
            METHOD_EXECUTION_OPERATIONMODE = 11676,
        }

        /// <summary>
        /// Items of a gradient pump that GradientControl sets and traces.
        /// </summary>
        internal enum IC_PUMP_GRADIENT : int
        {
            /// <summary>Greater than 0 while the gradient runs, 0 once it is stopped.</summary>
            ID_ON_OFF = (int)IC_PARAM_ID.PUMP_GRADIENT_INFO_BUSY,
            /// <summary>The pump's share of the total flow.</summary>
            ID_TOTAL_FLOW = (int)IC_PARAM_ID.PUMP_GRADIENTHIGH_FLOWPERCENT,
            /// <summary>
            /// ID_VT is 11079 and ID_TOTAL_FLOW is 11081. REALVT (11080), which lies between them,
            /// has no alias here.
            /// </summary>
            ID_VT = (int)IC_PARAM_ID.PUMP_GRADIENTHIGH_VT,
            /// <summary>The pump's plain flow (ml/min).</summary>
            ID_FLOW = (int)IC_PARAM_ID.PUMP_CONTROL_FLOW,
            /// <summary>
            /// The casts are evaluated at compile time, so each member holds a fixed number:
            /// ID_PumpControlList 11145, ID_TYPE 11078, ID_FLOW_KORR 11084 and ID_TIME_DELTA 11082.
            /// Because IC_PUMP_GRADIENT is a separate type, it needs a cast to be compared with
            /// IC_PARAM_ID.
            /// </summary>
            ID_PumpControlList = (int)IC_PARAM_ID.PUMP_GRADIENT_CONTROL_PUMPLIST,
            ID_TYPE = (int)IC_PARAM_ID.PUMP_GRADIENTHIGH_TYPE,
            /// <summary>
            /// The item behind ID_FLOW_KORR shares its name with IC_PUMP_GRADIENTHIGH_FLOWKORR, in
            /// which ON is 0 and OFF is 1.
            /// </summary>
            ID_FLOW_KORR = (int)IC_PARAM_ID.PUMP_GRADIENTHIGH_FLOWKORR,
            ID_TIME_DELTA = (int)IC_PARAM_ID.PUMP_GRADIENTHIGH_TIME,
        }

        /// <summary>
        /// Pressure limits of a pump (Control.PressLow/PressUp values).
        /// </summary>
        internal enum IC_PUMP : int
        {
            /// <summary>
            /// ID_PRESSURE_MAX is 11073 and ID_PRESSURE_MIN is 11070. Both move if any pump member
            /// above PUMP_CONTROL_PRESSLOW_VALUE is added or removed.
            /// </summary>
            ID_PRESSURE_MAX = (int)IC_PARAM_ID.PUMP_CONTROL_PRESSUP_VALUE,
            ID_PRESSURE_MIN = (int)IC_PARAM_ID.PUMP_CONTROL_PRESSLOW_VALUE,
        }
    }
}
