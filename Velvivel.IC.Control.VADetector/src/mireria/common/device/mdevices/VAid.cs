/*
 * Defines a flat table of integer IDs for functions, parameters and diagnostic registers of a
 * target device, along with small codes that go with some of those IDs. One static class holds
 * only public const int fields, so there is no state, no method and no call order to keep. Callers
 * read the values as VAid.NAME, and since they are constants they can also serve as switch labels.
 * Most names extend the name of a group ID declared above them, as in PARAM, PARAM_PERI and
 * PARAM_PERI_VALVE, and that naming is the only thing that expresses the tree. Most IDs are
 * decimal values from 100000 to 100380, a few are written in hex, and the codes under an ID start
 * again at 0 in each group.
 */
namespace Velvivel.IC.Control.VADetector.mireria.common.device.mdevices
{
    /*
     Achtung!!!
	 Die Informationen dieser Konstanten-Datei ist die Erkenntnis zum Projektbeginn.
	 Die Datei enthält aber keine haltbare Informationen zur Zuordnung von "ID" zu
	 einer physikalischen Adresse im Target. Diese Zuordnung dient nur zur Analyse
	 eines Protocol-Dumps. Die Anwendung bezieht sich auf die jeweiligen "Controls"
	 bzw. die eigenständigen Logiken der Module. Eine einmal definierte ID wird auch nicht
     mehr verändert.
	 Diese ID ist daher systembezogen und für weitere Funktionen oder Geräteanbindungen
     gültig - jedoch nicht mit dem Anwender-Port oder Device-ID verwechseln. Es können wie hier
	 typisch hardwarenahe ADCs oder eigenständige Module (Rangefinder, Valve-Logic etc.) gelten.
	 Zusätzlich kann noch eine Angabe der Targetversion - ID = 14 für den Systemstatus - aufgeführt

	 Note!!!
	 The informations in this file are actually from the project start. The file is no
	 safe resource for the exact address mapping of every "ID" to a physical address in the target.
	 The mapping is only valid for an analysis of a protocol dump.
	 The application use the "ID" for addressing an unic function in the target. Every control/logic
	 has an own single ID - This ID is never chanced. This ID is also valid for other devices in the system.
	 For example the hardware based ADC access or the logic for a module. In addition the target version
	 ID = 14 for the system state can be used.
	 */
       
    public static class VAid
    {
        /// <summary>
        /// ROOT is 0, the same value as the first code in most groups (for example
        /// PARAM_PERI_VALVE_MAIN_OFF or PARAM_MEAS_SEQ_TYPE_NONE), so a bare 0 can only be read
        /// correctly if the caller also knows which ID it belongs to. C# compiles each const into
        /// the code that uses it, so a changed value reaches other assemblies only after they are
        /// rebuilt.
        /// </summary>
        public const int ROOT = 0x0000;
        /// <summary>
        /// REPORT, REPORT_BINSTRING and PARAM take the first three decimal values, 100000 to
        /// 100002, while DIAG further down is 100072. Fields are not declared in numeric order, so
        /// finding the name for a number means searching the whole class, not scanning a range.
        /// </summary>
        public const int REPORT = 100000;
        public const int REPORT_BINSTRING = 100001;
        /// <summary>
        /// IDENT is written in hex. 0x2AF8 is 11000 in decimal, so this group ID lies below the
        /// 100000 block while its children IDENT_TYPE to IDENT_SERVICEDATA are the consecutive
        /// values 100325 to 100329. A child's value here is nowhere near its parent's.
        /// </summary>
        public const int IDENT = 0x00002AF8;
        public const int IDENT_TYPE = 100325;
        public const int IDENT_SERIAL = 100326;
        public const int IDENT_PCBSERIAL = 100327;
        public const int IDENT_BAUGRUPPENNR = 100328;
        public const int IDENT_SERVICEDATA = 100329;
        /// <summary>
        /// The value 0 is shared with ROOT and with the first code of most groups. The same
        /// _MEMORYPROTOCOL0 = 0 entry recurs under PARAM_GENI_VECTOR_DATA, DIAG_ADJUST_CORRECTION,
        /// DIAG_ADJUST_REPORT and DIAG_ACTSTATUS_DATA, and each is tied to its parent only by its
        /// name.
        /// </summary>
        public const int IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;
        public const int PARAM = 100002;
        /// <summary>
        /// PARAM_DEVICE is 100331 and PARAM_DEVICE_TARGET is 100333. Among the three codes after
        /// it, the device is 0 and the detectors count from 1, so detector n is code n + 1; for
        /// example PARAM_DEVICE_TARGET_DETECTOR_1 is 1 + 1 = 2.
        /// </summary>
        public const int PARAM_DEVICE = 100331;
        public const int PARAM_DEVICE_TARGET = 100333;
        public const int PARAM_DEVICE_TARGET_DEVICE = 0;
        public const int PARAM_DEVICE_TARGET_DETECTOR_0 = 1;
        public const int PARAM_DEVICE_TARGET_DETECTOR_1 = 2;
        /// <summary>
        /// PARAM_BASE_FINE (100196) comes before PARAM_BASE_COARSE (100197) in ID order. The sweep
        /// channel codes further down put COARSE at 0 and FINE at 1. The two orders are unrelated
        /// and cannot be mapped onto each other by value.
        /// </summary>
        public const int PARAM_BASE = 100195;
        public const int PARAM_BASE_FINE = 100196;
        public const int PARAM_BASE_COARSE = 100197;
        /// <summary>
        /// PARAM_RANGEFINDER_SET is 100199 but PARAM_RANGEFINDER_PARK is 100292, so members of one
        /// group can be far apart in value.
        /// </summary>
        public const int PARAM_RANGEFINDER = 100198;
        public const int PARAM_RANGEFINDER_SET = 100199;
        public const int PARAM_RANGEFINDER_PARK = 100292;
        /// <summary>
        /// Each of the three index blocks has the same layout: the block ID, then START, MIN and
        /// MAX at +1, +2 and +3. For I_DC that is 100337 followed by 100338, 100339 and 100340, and
        /// I_AC and U_DC repeat the pattern from 100342 and 100346.
        /// </summary>
        public const int PARAM_RANGEFINDER_I_DC_INDEX = 100337;
        public const int PARAM_RANGEFINDER_I_DC_INDEX_START = 100338;
        public const int PARAM_RANGEFINDER_I_DC_INDEX_MIN = 100339;
        public const int PARAM_RANGEFINDER_I_DC_INDEX_MAX = 100340;
        public const int PARAM_RANGEFINDER_I_AC_INDEX = 100342;
        public const int PARAM_RANGEFINDER_I_AC_INDEX_START = 100343;
        public const int PARAM_RANGEFINDER_I_AC_INDEX_MIN = 100344;
        public const int PARAM_RANGEFINDER_I_AC_INDEX_MAX = 100345;
        /// <summary>
        /// SENSEMAX is declared in the I_AC block but its value, 100350, is the one after
        /// U_DC_INDEX_MAX (100349). It lies outside the +1 to +3 layout of its own block.
        /// </summary>
        public const int PARAM_RANGEFINDER_I_AC_INDEX_SENSEMAX = 100350;
        public const int PARAM_RANGEFINDER_U_DC_INDEX = 100346;
        public const int PARAM_RANGEFINDER_U_DC_INDEX_START = 100347;
        public const int PARAM_RANGEFINDER_U_DC_INDEX_MIN = 100348;
        public const int PARAM_RANGEFINDER_U_DC_INDEX_MAX = 100349;
        /// <summary>
        /// The eight IR and MUX over/under IDs run from 100281 to 100288 in declaration order. The
        /// offset from 100281 gives each one's place in the list; for example MUX_OVER_A is 100281
        /// + 4 = 100285.
        /// </summary>
        public const int PARAM_RANGEFINDER_IR_OVER_A = 100281;
        public const int PARAM_RANGEFINDER_IR_OVER_B = 100282;
        public const int PARAM_RANGEFINDER_IR_UNDER_C = 100283;
        public const int PARAM_RANGEFINDER_IR_UNDER_D = 100284;
        public const int PARAM_RANGEFINDER_MUX_OVER_A = 100285;
        public const int PARAM_RANGEFINDER_MUX_OVER_B = 100286;
        public const int PARAM_RANGEFINDER_MUX_UNDER_C = 100287;
        public const int PARAM_RANGEFINDER_MUX_UNDER_D = 100288;
        /// <summary>
        /// The RF_TAB children are not in value order: IDX is 100256, RANGE and SENSE are 100254
        /// and 100255, and WAIT is 100291.
        /// </summary>
        public const int PARAM_RF_TAB = 100247;
        public const int PARAM_RF_TAB_IDX = 100256;
        public const int PARAM_RF_TAB_RANGE = 100254;
        public const int PARAM_RF_TAB_SENSE = 100255;
        public const int PARAM_RF_TAB_WAIT = 100291;
        /// <summary>
        /// Most children of the PARAM_GENI group lie just above it: PARAM 100004, CONFIG 100005,
        /// FREQ 100007, and START to LOW at 100008 to 100012. PARAMA and PARAMB, however, are
        /// 100203 and 100204.
        /// </summary>
        public const int PARAM_GENI = 100003;
        public const int PARAM_GENI_PARAM = 100004;
        public const int PARAM_GENI_PARAM_CONFIG = 100005;
        public const int PARAM_GENI_PARAM_PARAMA = 100203;
        public const int PARAM_GENI_PARAM_PARAMB = 100204;
        public const int PARAM_GENI_PARAM_FREQ = 100007;
        /// <summary>
        /// The frequency codes run from 0 to 12, and each name is half the one before it, starting
        /// at 100K, so code n is named after about 100K / 2^n. For example, code 3 is 12K5, that is
        /// 100000 / 8 = 12500, and code 12 is named 24. A larger code means a lower rate by name.
        /// </summary>
        public const int PARAM_GENI_PARAM_FREQ_100K = 0;
        public const int PARAM_GENI_PARAM_FREQ_50K = 1;
        public const int PARAM_GENI_PARAM_FREQ_25K = 2;
        public const int PARAM_GENI_PARAM_FREQ_12K5 = 3;
        public const int PARAM_GENI_PARAM_FREQ_6K25 = 4;
        public const int PARAM_GENI_PARAM_FREQ_3K125 = 5;
        public const int PARAM_GENI_PARAM_FREQ_1563 = 6;
        public const int PARAM_GENI_PARAM_FREQ_781 = 7;
        public const int PARAM_GENI_PARAM_FREQ_392 = 8;
        public const int PARAM_GENI_PARAM_FREQ_195 = 9;
        public const int PARAM_GENI_PARAM_FREQ_98 = 10;
        public const int PARAM_GENI_PARAM_FREQ_49 = 11;
        public const int PARAM_GENI_PARAM_FREQ_24 = 12;
        /// <summary>
        /// START, END, CYCLES, STRETCH and LOW are the consecutive IDs 100008 to 100012, directly
        /// after FREQ at 100007.
        /// </summary>
        public const int PARAM_GENI_PARAM_START = 100008;
        public const int PARAM_GENI_PARAM_END = 100009;
        public const int PARAM_GENI_PARAM_CYCLES = 100010;
        public const int PARAM_GENI_PARAM_STRETCH = 100011;
        public const int PARAM_GENI_PARAM_LOW = 100012;
        /// <summary>
        /// PARAM_GENI_VECTOR is 100013 but its DATA child is 100205, the same kind of split seen in
        /// several other groups here.
        /// </summary>
        public const int PARAM_GENI_VECTOR = 100013;
        public const int PARAM_GENI_VECTOR_DATA = 100205;
        public const int PARAM_GENI_VECTOR_DATA_MEMORYPROTOCOL0 = 0;
        public const int PARAM_MEAS = 100015;
        /// <summary>
        /// The controller centre ID (100206) belongs to PARAM_MEAS (100015) by name only. The next
        /// group, PARAM_MEAS_SWEEPCONTROL, is 100016.
        /// </summary>
        public const int PARAM_MEAS_CONTROLLER_CENTRE = 100206;
        public const int PARAM_MEAS_SWEEPCONTROL = 100016;
        public const int PARAM_MEAS_SWEEPCONTROL_CHANNEL = 100208;
        /// <summary>
        /// The channel codes are COARSE 0 and FINE 1. An int left at its default therefore selects
        /// COARSE.
        /// </summary>
        public const int PARAM_MEAS_SWEEPCONTROL_CHANNEL_COARSE = 0;
        public const int PARAM_MEAS_SWEEPCONTROL_CHANNEL_FINE = 1;
        public const int PARAM_MEAS_SWEEPCONTROL_START = 100209;
        public const int PARAM_MEAS_SWEEPCONTROL_INCDEC = 100210;
        public const int PARAM_MEAS_SWEEPCONTROL_DIR = 100211;
        /// <summary>
        /// DOWN is 0 and UP is 1, so a direction left at the default 0 means DOWN.
        /// </summary>
        public const int PARAM_MEAS_SWEEPCONTROL_DIR_DOWN = 0;
        public const int PARAM_MEAS_SWEEPCONTROL_DIR_UP = 1;
        /// <summary>
        /// RAMP1 to RAMP3 are the consecutive IDs 100250 to 100252, far from their parent
        /// SWEEPCONTROL at 100016.
        /// </summary>
        public const int PARAM_MEAS_SWEEPCONTROL_RAMP1 = 100250;
        public const int PARAM_MEAS_SWEEPCONTROL_RAMP2 = 100251;
        public const int PARAM_MEAS_SWEEPCONTROL_RAMP3 = 100252;
        /// <summary>
        /// PARAM_MEAS_SEQDIRECT_SEQ and PARAM_MEAS_SEQ further down have children with the same
        /// names: TYPE, NETSYNC, REPEAT, PARAM, CYCLE, COUNT, MODULATION, TIME, INCDEC, STIRRER,
        /// RANGE and INFO. Their codes are identical but their IDs differ. Code serving both groups
        /// must take the ID from the right group, while the codes work for either; for example TYPE
        /// is 100215 here and 100030 there, but POT is 4 in both.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT = 100212;
        public const int PARAM_MEAS_SEQDIRECT_SEQ = 100213;
        /// <summary>
        /// From ADDR (100214) to INFO (100225) the SEQDIRECT_SEQ children are consecutive in
        /// declaration order. The only exception is NETSYNC, which is 100335.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT_SEQ_ADDR = 100214;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE = 100215;
        /// <summary>
        /// The type codes run from 0 to 4 with NONE at 0, so an unset int reads as NONE.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE_NONE = 0;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE_DRIP = 1;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE_FG = 2;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE_COND = 3;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TYPE_POT = 4;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_REPEAT = 100216;
        /// <summary>
        /// The repeat codes are STANDARD 0, LABEL 1, GOTOLABEL 2 and REPEAT 3.
        /// PARAM_MEAS_SEQ_REPEAT further down uses the same four values.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_STANDARD = 0;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_LABEL = 1;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_GOTOLABEL = 2;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_REPEAT = 3;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC = 100335;
        /// <summary>
        /// NETSYNC has just two codes, NONE 0 and SYNCHRON 1. Its ID, 100335, is one below the
        /// matching PARAM_MEAS_SEQ_NETSYNC at 100336.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC_NONE = 0;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC_SYNCHRON = 1;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_PARAM = 100217;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_CYCLE = 100218;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_COUNT = 100219;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_MODULATION = 100220;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_TIME = 100221;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_INCDEC = 100222;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_STIRRER = 100223;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_RANGE = 100224;
        public const int PARAM_MEAS_SEQDIRECT_SEQ_INFO = 100225;
        /// <summary>
        /// TRANSFERALL (100226) is one above SEQ_INFO, but by name it is a child of SEQDIRECT, not
        /// of SEQDIRECT_SEQ.
        /// </summary>
        public const int PARAM_MEAS_SEQDIRECT_TRANSFERALL = 100226;

        /// <summary>
        /// The SEQCONTROL children are scattered: INFO is 100334, CLEAR is 100027 and CYCLES is
        /// 100229, around a group ID of 100025.
        /// </summary>
        public const int PARAM_MEAS_SEQCONTROL = 100025;
        public const int PARAM_MEAS_SEQCONTROL_INFO = 100334;

        public const int PARAM_MEAS_SEQCONTROL_CLEAR = 100027;
        public const int PARAM_MEAS_SEQCONTROL_CYCLES = 100229;

        public const int PARAM_MEAS_IDX = 100028;

        /// <summary>
        /// The PARAM_MEAS_SEQ children are 100030 and 100031, then 100034 to 100037, then 100039 to
        /// 100043. No fixed offset takes one child to another.
        /// </summary>
        public const int PARAM_MEAS_SEQ = 100029;
        public const int PARAM_MEAS_SEQ_TYPE = 100030;
        public const int PARAM_MEAS_SEQ_TYPE_NONE = 0;
        public const int PARAM_MEAS_SEQ_TYPE_DRIP = 1;
        public const int PARAM_MEAS_SEQ_TYPE_FG = 2;
        public const int PARAM_MEAS_SEQ_TYPE_COND = 3;
        public const int PARAM_MEAS_SEQ_TYPE_POT = 4;
        public const int PARAM_MEAS_SEQ_NETSYNC = 100336;
        public const int PARAM_MEAS_SEQ_NETSYNC_NONE = 0;
        public const int PARAM_MEAS_SEQ_NETSYNC_SYNCHRON = 1;
        public const int PARAM_MEAS_SEQ_REPEAT = 100031;
        public const int PARAM_MEAS_SEQ_REPEAT_STANDARD = 0;
        public const int PARAM_MEAS_SEQ_REPEAT_LABEL = 1;
        public const int PARAM_MEAS_SEQ_REPEAT_GOTOLABEL = 2;
        public const int PARAM_MEAS_SEQ_REPEAT_REPEAT = 3;
        public const int PARAM_MEAS_SEQ_PARAM = 100034;
        public const int PARAM_MEAS_SEQ_CYCLE = 100035;
        public const int PARAM_MEAS_SEQ_COUNT = 100036;
        public const int PARAM_MEAS_SEQ_MODULATION = 100037;
        public const int PARAM_MEAS_SEQ_TIME = 100039;
        public const int PARAM_MEAS_SEQ_INCDEC = 100040;
        public const int PARAM_MEAS_SEQ_STIRRER = 100041;
        public const int PARAM_MEAS_SEQ_RANGE = 100042;
        public const int PARAM_MEAS_SEQ_INFO = 100043;
        public const int PARAM_PERI = 100044;
        /// <summary>
        /// The four valves MAIN, PURGE, NEEDLE and TAPPER (IDs 100056 to 100059) share the same
        /// codes: OFF 0, LOW 1, HIGH 2 and ON 3. The ID picks the valve and the code picks the
        /// state, so one translation of states covers every valve.
        /// </summary>
        public const int PARAM_PERI_VALVE = 100055;
        public const int PARAM_PERI_VALVE_MAIN = 100056;
        public const int PARAM_PERI_VALVE_MAIN_OFF = 0;
        public const int PARAM_PERI_VALVE_MAIN_LOW = 1;
        public const int PARAM_PERI_VALVE_MAIN_HIGH = 2;
        public const int PARAM_PERI_VALVE_MAIN_ON = 3;
        public const int PARAM_PERI_VALVE_PURGE = 100057;
        public const int PARAM_PERI_VALVE_PURGE_OFF = 0;
        public const int PARAM_PERI_VALVE_PURGE_LOW = 1;
        public const int PARAM_PERI_VALVE_PURGE_HIGH = 2;
        public const int PARAM_PERI_VALVE_PURGE_ON = 3;
        public const int PARAM_PERI_VALVE_NEEDLE = 100058;
        public const int PARAM_PERI_VALVE_NEEDLE_OFF = 0;
        public const int PARAM_PERI_VALVE_NEEDLE_LOW = 1;
        public const int PARAM_PERI_VALVE_NEEDLE_HIGH = 2;
        public const int PARAM_PERI_VALVE_NEEDLE_ON = 3;
        public const int PARAM_PERI_VALVE_TAPPER = 100059;
        public const int PARAM_PERI_VALVE_TAPPER_OFF = 0;
        public const int PARAM_PERI_VALVE_TAPPER_LOW = 1;
        public const int PARAM_PERI_VALVE_TAPPER_HIGH = 2;
        public const int PARAM_PERI_VALVE_TAPPER_ON = 3;
        public const int PARAM_PERI_STIRRER = 100060;
        /// <summary>
        /// The switcher codes are OFF 0 and ON 1. SPEED and STATE are the consecutive IDs 100062
        /// and 100063 right after SWITCHER.
        /// </summary>
        public const int PARAM_PERI_STIRRER_SWITCHER = 100061;
        public const int PARAM_PERI_STIRRER_SWITCHER_OFF = 0;
        public const int PARAM_PERI_STIRRER_SWITCHER_ON = 1;
        public const int PARAM_PERI_STIRRER_SPEED = 100062;
        public const int PARAM_PERI_STIRRER_STATE = 100063;
        public const int PARAM_PERI_STIRRER_STATE_ = 0;
        /// <summary>
        /// OVERLOAD is state code 1. Code 0 is the entry named PARAM_PERI_STIRRER_STATE_, which
        /// must be referenced by that exact name.
        /// </summary>
        public const int PARAM_PERI_STIRRER_STATE_OVERLOAD = 1;
        public const int PARAM_PERI_FAN = 100064;
        /// <summary>
        /// The FAN_MODE codes 0 to 2 have the same values as the FAN_STATE codes OFF, HALF and
        /// FULL. MODE adds AUTO = 3, which STATE has no code for, so a mode value cannot always be
        /// passed on as a state value.
        /// </summary>
        public const int PARAM_PERI_FAN_MODE = 100323;
        public const int PARAM_PERI_FAN_MODE_OFF = 0;
        public const int PARAM_PERI_FAN_MODE_HALF = 1;
        public const int PARAM_PERI_FAN_MODE_FULL = 2;
        public const int PARAM_PERI_FAN_MODE_AUTO = 3;
        /// <summary>
        /// FULLTEMP (100321) and HALFTEMP (100322) come before MODE (100323) and STATE (100324) in
        /// value, and the four fan IDs are consecutive.
        /// </summary>
        public const int PARAM_PERI_FAN_FULLTEMP = 100321;
        public const int PARAM_PERI_FAN_HALFTEMP = 100322;
        public const int PARAM_PERI_FAN_STATE = 100324;
        public const int PARAM_PERI_FAN_STATE_OFF = 0;
        public const int PARAM_PERI_FAN_STATE_HALF = 1;
        public const int PARAM_PERI_FAN_STATE_FULL = 2;
        public const int PARAM_PERI_EICHNORMAL = 100066;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR = 100067;
        /// <summary>
        /// OFF is 0. Codes 1 to 7 run from SEL18 to SEL18M, each name ten times the one before,
        /// followed by NWCADJUST 8 and ALL 9. So code n, for n from 1 to 7, is named after 18 ×
        /// 10^(n−1); for example code 4 is SEL18K.
        /// </summary>
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_OFF = 0;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL18 = 1;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL180 = 2;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL1K8 = 3;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL18K = 4;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL180K = 5;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL1M8 = 6;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_SEL18M = 7;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_NWCADJUST = 8;
        public const int PARAM_PERI_EICHNORMAL_RESISTOR_ALL = 9;
        public const int PARAM_PERI_EICHNORMAL_CHANNEL = 100068;
        /// <summary>
        /// The order here differs from most groups: CHANNEL_ALL is 0 and CHANNEL_OFF is 3, so a
        /// channel value of zero selects ALL, not OFF.
        /// </summary>
        public const int PARAM_PERI_EICHNORMAL_CHANNEL_ALL = 0;
        public const int PARAM_PERI_EICHNORMAL_CHANNEL_SELURM = 1;
        public const int PARAM_PERI_EICHNORMAL_CHANNEL_SELRE = 2;
        public const int PARAM_PERI_EICHNORMAL_CHANNEL_OFF = 3;
        public const int PARAM_PERI_EICHNORMAL_MEM_READ = 100296;
        /// <summary>
        /// The codes U4 = 0 and U5 = 1 go with MEM_READ_SELECT (100356), not with MEM_READ itself
        /// (100296).
        /// </summary>
        public const int PARAM_PERI_EICHNORMAL_MEM_READ_SELECT = 100356;
        public const int PARAM_PERI_EICHNORMAL_MEM_READ_SELECT_U4 = 0;
        public const int PARAM_PERI_EICHNORMAL_MEM_READ_SELECT_U5 = 1;
        /// <summary>
        /// The STATE, STATE_CODE, ACTIVATE and ACTIVATE_DATUM IDs (100361, 100366, 100357, 100358)
        /// lie far above the resistor and channel IDs (100067, 100068) of the same group.
        /// DIAG_ACTIVATE_TEST (100359, 100360) sits between them.
        /// </summary>
        public const int PARAM_PERI_EICHNORMAL_STATE = 100361;
        public const int PARAM_PERI_EICHNORMAL_STATE_CODE = 100366;
        public const int PARAM_PERI_EICHNORMAL_ACTIVATE = 100357;
        public const int PARAM_PERI_EICHNORMAL_ACTIVATE_DATUM = 100358;
        public const int PARAM_PERI_ICELL = 100230;
        /// <summary>
        /// The ICELL IDs run from 100231 to 100234 (SELECT, ADR, DATAOUT, DATAIN). SELECT uses
        /// WRITE = 0 and READ = 1, the same order as the EEPROM action codes below, and
        /// DIAG_IIC_MAIN_SEL likewise puts SET at 0 and GET at 1.
        /// </summary>
        public const int PARAM_PERI_ICELL_SELECT = 100231;
        public const int PARAM_PERI_ICELL_SELECT_WRITE = 0;
        public const int PARAM_PERI_ICELL_SELECT_READ = 1;
        public const int PARAM_PERI_ICELL_ADR = 100232;
        public const int PARAM_PERI_ICELL_DATAOUT = 100233;
        public const int PARAM_PERI_ICELL_DATAIN = 100234;
        /// <summary>
        /// The EEPROM IDs are declared in a different order from their values: SELECT 100304,
        /// DATAOUT 100306, DATAIN 100307, ACTION 100308, ADDRESS 100309. ACTION adds CLEAR = 2
        /// after WRITE 0 and READ 1, and SELECT chooses between 0 and 1.
        /// </summary>
        public const int PARAM_PERI_EEPROM = 100303;
        public const int PARAM_PERI_EEPROM_SELECT = 100304;
        public const int PARAM_PERI_EEPROM_SELECT_0 = 0;
        public const int PARAM_PERI_EEPROM_SELECT_1 = 1;
        public const int PARAM_PERI_EEPROM_ACTION = 100308;
        public const int PARAM_PERI_EEPROM_ACTION_WRITE = 0;
        public const int PARAM_PERI_EEPROM_ACTION_READ = 1;
        public const int PARAM_PERI_EEPROM_ACTION_CLEAR = 2;
        public const int PARAM_PERI_EEPROM_ADDRESS = 100309;
        public const int PARAM_PERI_EEPROM_DATAOUT = 100306;
        public const int PARAM_PERI_EEPROM_DATAIN = 100307;
        /// <summary>
        /// PARAM_CONTROLS, SM and GK nest three levels deep with the consecutive IDs 100069, 100070
        /// and 100071, and GK takes OFF 0 and ON 1.
        /// </summary>
        public const int PARAM_CONTROLS = 100069;
        public const int PARAM_CONTROLS_SM = 100070;
        public const int PARAM_CONTROLS_SM_GK = 100071;
        public const int PARAM_CONTROLS_SM_GK_OFF = 0;
        public const int PARAM_CONTROLS_SM_GK_ON = 1;
        /// <summary>
        /// DIAG opens the largest group. Its children range from DIAG_NRESET (100073) to
        /// DIAG_DAUERTEST_LOGTEMP (100380) and are not sorted in the class.
        /// </summary>
        public const int DIAG = 100072;
        public const int DIAG_STATUS = 100311;
        public const int DIAG_NRESET = 100073;
        public const int DIAG_VA_INIT = 100261;
        public const int DIAG_INIT_BOARD = 100260;
        public const int DIAG_DB_RESET = 100074;
        /// <summary>
        /// DAUERTEST (100378), its MODE with codes OFF 0 and ON 1 (100379), and LOGTEMP (100380)
        /// are consecutive and are the highest decimal IDs in the class.
        /// </summary>
        public const int DIAG_DAUERTEST = 100378;
        public const int DIAG_DAUERTEST_MODE = 100379;
        public const int DIAG_DAUERTEST_MODE_OFF = 0;
        public const int DIAG_DAUERTEST_MODE_ON = 1;
        public const int DIAG_DAUERTEST_LOGTEMP = 100380;
        /// <summary>
        /// DB_CONFIG is 100353, with DEPTH at 100354 and SINGLE at 100355, and SINGLE takes OFF 0
        /// and ON 1.
        /// </summary>
        public const int DIAG_DB_CONFIG = 100353;
        public const int DIAG_DB_CONFIG_DEPTH = 100354;
        public const int DIAG_DB_CONFIG_SINGLE = 100355;
        public const int DIAG_DB_CONFIG_SINGLE_OFF = 0;
        public const int DIAG_DB_CONFIG_SINGLE_ON = 1;
        public const int DIAG_TESTER = 100075;
        public const int DIAG_TESTER_TEST = 100076;
        /// <summary>
        /// The tester codes run without gaps from STATE1 = 0 to IIC7 = 121, 122 codes in
        /// declaration order, so each test's code equals its position in this list counting from 0;
        /// for example KOMPA is the 51st entry and has code 50. Numbered suffixes are not in order
        /// among themselves: SPI1 is 18, SPI2 is 20 and SPI3 is 100.
        /// </summary>
        public const int DIAG_TESTER_TEST_STATE1 = 0;
        public const int DIAG_TESTER_TEST_TESTOUT1 = 1;
        public const int DIAG_TESTER_TEST_SEQ1 = 2;
        public const int DIAG_TESTER_TEST_SEQ2 = 3;
        public const int DIAG_TESTER_TEST_FG1 = 4;
        public const int DIAG_TESTER_TEST_COND1 = 5;
        public const int DIAG_TESTER_TEST_POT1 = 6;
        public const int DIAG_TESTER_TEST_MODU = 7;
        public const int DIAG_TESTER_TEST_ADC1 = 8;
        public const int DIAG_TESTER_TEST_NIRQ1 = 9;
        public const int DIAG_TESTER_TEST_DAISY = 10;
        public const int DIAG_TESTER_TEST_SPIDC = 11;
        public const int DIAG_TESTER_TEST_CMD1 = 12;
        public const int DIAG_TESTER_TEST_FREQ1 = 13;
        public const int DIAG_TESTER_TEST_CONTROL = 14;
        public const int DIAG_TESTER_TEST_DB1 = 15;
        public const int DIAG_TESTER_TEST_MEAN1 = 16;
        public const int DIAG_TESTER_TEST_DB2 = 17;
        public const int DIAG_TESTER_TEST_SPI1 = 18;
        public const int DIAG_TESTER_TEST_NIRQ2 = 19;
        public const int DIAG_TESTER_TEST_SPI2 = 20;
        public const int DIAG_TESTER_TEST_SPI_SEL = 21;
        public const int DIAG_TESTER_TEST_ADC2 = 22;
        public const int DIAG_TESTER_TEST_STIR1 = 23;
        public const int DIAG_TESTER_TEST_VALVE = 24;
        public const int DIAG_TESTER_TEST_IIC1 = 25;
        public const int DIAG_TESTER_TEST_MODU2 = 26;
        public const int DIAG_TESTER_TEST_FREQ2 = 27;
        public const int DIAG_TESTER_TEST_CMD2 = 28;
        public const int DIAG_TESTER_TEST_CMD3 = 29;
        public const int DIAG_TESTER_TEST_RV1 = 30;
        public const int DIAG_TESTER_TEST_SM1 = 31;
        public const int DIAG_TESTER_TEST_COND2 = 32;
        public const int DIAG_TESTER_TEST_DACSL = 33;
        public const int DIAG_TESTER_TEST_DACSH = 34;
        public const int DIAG_TESTER_TEST_DACML = 35;
        public const int DIAG_TESTER_TEST_DACMH = 36;
        public const int DIAG_TESTER_TEST_VECT = 37;
        public const int DIAG_TESTER_TEST_DB3 = 38;
        public const int DIAG_TESTER_TEST_MEAN2 = 39;
        public const int DIAG_TESTER_TEST_MUX1 = 40;
        public const int DIAG_TESTER_TEST_MUX2 = 41;
        public const int DIAG_TESTER_TEST_POT2 = 42;
        public const int DIAG_TESTER_TEST_FGC = 43;
        public const int DIAG_TESTER_TEST_STIR2 = 44;
        public const int DIAG_TESTER_TEST_DB4 = 45;
        public const int DIAG_TESTER_TEST_CMD4 = 46;
        public const int DIAG_TESTER_TEST_RF1 = 47;
        public const int DIAG_TESTER_TEST_RF2 = 48;
        public const int DIAG_TESTER_TEST_RF3 = 49;
        public const int DIAG_TESTER_TEST_KOMPA = 50;
        public const int DIAG_TESTER_TEST_ADC3 = 51;
        public const int DIAG_TESTER_TEST_MEAN3 = 52;
        public const int DIAG_TESTER_TEST_OD1 = 53;
        public const int DIAG_TESTER_TEST_FG2 = 54;
        public const int DIAG_TESTER_TEST_DB5 = 55;
        public const int DIAG_TESTER_TEST_DB6 = 56;
        public const int DIAG_TESTER_TEST_DB7 = 57;
        public const int DIAG_TESTER_TEST_DB8 = 58;
        public const int DIAG_TESTER_TEST_NIRQ3 = 59;
        public const int DIAG_TESTER_TEST_DB9 = 60;
        public const int DIAG_TESTER_TEST_IIC2 = 61;
        public const int DIAG_TESTER_TEST_DB10 = 62;
        public const int DIAG_TESTER_TEST_DB11 = 63;
        public const int DIAG_TESTER_TEST_ADD1 = 64;
        public const int DIAG_TESTER_TEST_FG3 = 65;
        public const int DIAG_TESTER_TEST_FGSL = 66;
        public const int DIAG_TESTER_TEST_FGSH = 67;
        public const int DIAG_TESTER_TEST_FGML = 68;
        public const int DIAG_TESTER_TEST_FGMH = 69;
        public const int DIAG_TESTER_TEST_DB12 = 70;
        public const int DIAG_TESTER_TEST_POT3 = 71;
        public const int DIAG_TESTER_TEST_SEQ3 = 72;
        public const int DIAG_TESTER_TEST_DRIP = 73;
        public const int DIAG_TESTER_TEST_STATE2 = 74;
        public const int DIAG_TESTER_TEST_FREQ3 = 75;
        /// <summary>
        /// ADC7610 is tester code 76. It is a test selection value, unrelated to the DIAG_AD7610 ID
        /// (100317) further down.
        /// </summary>
        public const int DIAG_TESTER_TEST_ADC7610 = 76;
        public const int DIAG_TESTER_TEST_EXT1 = 77;
        public const int DIAG_TESTER_TEST_ADC4 = 78;
        public const int DIAG_TESTER_TEST_SEQL1 = 79;
        public const int DIAG_TESTER_TEST_SEQL2 = 80;
        public const int DIAG_TESTER_TEST_SEQL3 = 81;
        public const int DIAG_TESTER_TEST_SEQL4 = 82;
        public const int DIAG_TESTER_TEST_SEQL5 = 83;
        public const int DIAG_TESTER_TEST_SEQL6 = 84;
        public const int DIAG_TESTER_TEST_CNTR1 = 85;
        public const int DIAG_TESTER_TEST_FG4 = 86;
        public const int DIAG_TESTER_TEST_WADL = 87;
        public const int DIAG_TESTER_TEST_RADL = 88;
        public const int DIAG_TESTER_TEST_RAML = 89;
        public const int DIAG_TESTER_TEST_FG5 = 90;
        public const int DIAG_TESTER_TEST_RF4 = 91;
        public const int DIAG_TESTER_TEST_RF5 = 92;
        public const int DIAG_TESTER_TEST_MEAN4 = 93;
        public const int DIAG_TESTER_TEST_MEAN5 = 94;
        public const int DIAG_TESTER_TEST_TESTOUT2 = 95;
        public const int DIAG_TESTER_TEST_RF6 = 96;
        public const int DIAG_TESTER_TEST_RF7 = 97;
        public const int DIAG_TESTER_TEST_RF8 = 98;
        public const int DIAG_TESTER_TEST_FAULT = 99;
        /// <summary>
        /// Tester codes reach 100 and beyond here. They are still selection codes within
        /// DIAG_TESTER_TEST, not IDs, even though REPORT and the other IDs start at 100000.
        /// </summary>
        public const int DIAG_TESTER_TEST_SPI3 = 100;
        public const int DIAG_TESTER_TEST_SPI4 = 101;
        public const int DIAG_TESTER_TEST_CHAN = 102;
        public const int DIAG_TESTER_TEST_IIC3 = 103;
        public const int DIAG_TESTER_TEST_SWEEP = 104;
        public const int DIAG_TESTER_TEST_RF9 = 105;
        public const int DIAG_TESTER_TEST_DB13 = 106;
        public const int DIAG_TESTER_TEST_IIC4 = 107;
        public const int DIAG_TESTER_TEST_CNTR2 = 108;
        public const int DIAG_TESTER_TEST_CNTR3 = 109;
        public const int DIAG_TESTER_TEST_NET1 = 110;
        public const int DIAG_TESTER_TEST_AC1 = 111;
        public const int DIAG_TESTER_TEST_AC2 = 112;
        public const int DIAG_TESTER_TEST_RF10 = 113;
        public const int DIAG_TESTER_TEST_RF11 = 114;
        public const int DIAG_TESTER_TEST_DB14 = 115;
        public const int DIAG_TESTER_TEST_DB15 = 116;
        public const int DIAG_TESTER_TEST_IIC5 = 117;
        public const int DIAG_TESTER_TEST_DB16 = 118;
        public const int DIAG_TESTER_TEST_DB17 = 119;
        public const int DIAG_TESTER_TEST_IIC6 = 120;
        public const int DIAG_TESTER_TEST_IIC7 = 121;
        public const int DIAG_DATACONTROL = 100082;
        /// <summary>
        /// The data-control mode is MAIN 0 or DIRECT 1. The interrupt codes after it run from 0 to
        /// 4, with code 3 named DIAG_DATACONTROL_INTERRUPT_.
        /// </summary>
        public const int DIAG_DATACONTROL_MODE = 100083;
        public const int DIAG_DATACONTROL_MODE_MAIN = 0;
        public const int DIAG_DATACONTROL_MODE_DIRECT = 1;
        public const int DIAG_DATACONTROL_INTERRUPT = 100084;
        public const int DIAG_DATACONTROL_INTERRUPT_NIRQ_DATA = 0;
        public const int DIAG_DATACONTROL_INTERRUPT_NIRQ_ADC = 1;
        public const int DIAG_DATACONTROL_INTERRUPT_NIRQ_EXT = 2;
        public const int DIAG_DATACONTROL_INTERRUPT_ = 3;
        public const int DIAG_DATACONTROL_INTERRUPT_NIRQ_DB_DIRECT = 4;
        public const int DIAG_GET = 100085;
        public const int DIAG_SETBYTE = 100086;
        /// <summary>
        /// The SETBYTE select codes 0 to 32 pick a register by number. For codes 0 to 8 the names
        /// follow the same order as the DIAG_REGS_RAW IDs 100098 to 100106 (CONTROL to TEST1), but
        /// nothing in the class links the two. From code 9 on the orders differ; for example TEST2
        /// is select 9 while DIAG_REGS_RAW_TEST2 is 100143.
        /// </summary>
        public const int DIAG_SETBYTE_SELECT = 100087;
        public const int DIAG_SETBYTE_SELECT_CONTROL = 0;
        public const int DIAG_SETBYTE_SELECT_RV = 1;
        public const int DIAG_SETBYTE_SELECT_SM = 2;
        public const int DIAG_SETBYTE_SELECT_MUX1 = 3;
        public const int DIAG_SETBYTE_SELECT_MUX2 = 4;
        public const int DIAG_SETBYTE_SELECT_SPIOUT = 5;
        public const int DIAG_SETBYTE_SELECT_VALVE = 6;
        public const int DIAG_SETBYTE_SELECT_STIRRERFAN = 7;
        public const int DIAG_SETBYTE_SELECT_TEST1 = 8;
        public const int DIAG_SETBYTE_SELECT_TEST2 = 9;
        public const int DIAG_SETBYTE_SELECT_DATA_PARAM1 = 10;
        public const int DIAG_SETBYTE_SELECT_DATA_PARAM2 = 11;
        public const int DIAG_SETBYTE_SELECT_FG_PARAM1 = 12;
        public const int DIAG_SETBYTE_SELECT_FG_PARAM2 = 13;
        public const int DIAG_SETBYTE_SELECT_FG_START1 = 14;
        public const int DIAG_SETBYTE_SELECT_FG_START2 = 15;
        public const int DIAG_SETBYTE_SELECT_FG_END1 = 16;
        public const int DIAG_SETBYTE_SELECT_FG_END2 = 17;
        public const int DIAG_SETBYTE_SELECT_FG_FREQ = 18;
        public const int DIAG_SETBYTE_SELECT_FG_CYCLE = 19;
        public const int DIAG_SETBYTE_SELECT_FG_LOW = 20;
        public const int DIAG_SETBYTE_SELECT_SEQ_MOD1 = 21;
        public const int DIAG_SETBYTE_SELECT_SEQ_MOD2 = 22;
        /// <summary>
        /// SEQ_TIME2 is 23 and SEQ_TIME1 is 24, the reverse of the 1-before-2 order of the other
        /// pairs such as FG_PARAM1 12 and FG_PARAM2 13. Take the value from the name, not from a
        /// pattern.
        /// </summary>
        public const int DIAG_SETBYTE_SELECT_SEQ_TIME2 = 23;
        public const int DIAG_SETBYTE_SELECT_SEQ_TIME1 = 24;
        public const int DIAG_SETBYTE_SELECT_SEQ_CYCLE = 25;
        public const int DIAG_SETBYTE_SELECT_SEQ_INCDEC = 26;
        public const int DIAG_SETBYTE_SELECT_SEQ_COUNT = 27;
        public const int DIAG_SETBYTE_SELECT_SEQ_TYPE = 28;
        public const int DIAG_SETBYTE_SELECT_CHANNELSEL1 = 29;
        public const int DIAG_SETBYTE_SELECT_CHANNELSEL2 = 30;
        public const int DIAG_SETBYTE_SELECT_FG_VECTOR = 31;
        public const int DIAG_SETBYTE_SELECT_FG_STRETCH = 32;
        /// <summary>
        /// SETBYTE has DATAOUT (100088) and GETBYTE has DATAIN (100091). GETBYTE's select codes are
        /// STATUS 0, NIRQ_STATE 1 and DB1 2.
        /// </summary>
        public const int DIAG_SETBYTE_DATAOUT = 100088;
        public const int DIAG_GETBYTE = 100089;
        public const int DIAG_GETBYTE_SELECT = 100090;
        public const int DIAG_GETBYTE_SELECT_STATUS = 0;
        public const int DIAG_GETBYTE_SELECT_NIRQ_STATE = 1;
        public const int DIAG_GETBYTE_SELECT_DB1 = 2;
        public const int DIAG_GETBYTE_DATAIN = 100091;
        /// <summary>
        /// BYTE2 and its children are the consecutive IDs 100092 to 100095. Its select codes are
        /// START 0, END 1 and VECTOR 2.
        /// </summary>
        public const int DIAG_BYTE2 = 100092;
        public const int DIAG_BYTE2_SELECT = 100093;
        public const int DIAG_BYTE2_SELECT_START = 0;
        public const int DIAG_BYTE2_SELECT_END = 1;
        public const int DIAG_BYTE2_SELECT_VECTOR = 2;
        public const int DIAG_BYTE2_DATAOUT = 100094;
        public const int DIAG_BYTE2_DATAIN = 100095;
        /// <summary>
        /// DIAG_REGS holds RAW (100097) and DIRECT (100145). The RAW registers mostly rise from
        /// 100098 to 100144 in declaration order, but FGPARAMA (100235), SEQADDR (100236),
        /// CHANNELSEL1/2 (100263/100264) and FGPARAMB (100237) fall outside that run, and SEQMOD
        /// (100120) is followed by SEQTIME at 100122.
        /// </summary>
        public const int DIAG_REGS = 100096;
        public const int DIAG_REGS_RAW = 100097;
        public const int DIAG_REGS_RAW_CONTROL = 100098;
        public const int DIAG_REGS_RAW_RV = 100099;
        public const int DIAG_REGS_RAW_SM = 100100;
        public const int DIAG_REGS_RAW_MUX1 = 100101;
        public const int DIAG_REGS_RAW_MUX2 = 100102;
        public const int DIAG_REGS_RAW_SPIOUT = 100103;
        public const int DIAG_REGS_RAW_VALVE = 100104;
        public const int DIAG_REGS_RAW_STIRRERFAN = 100105;
        public const int DIAG_REGS_RAW_TEST1 = 100106;
        public const int DIAG_REGS_RAW_ADCPARAM1 = 100107;
        public const int DIAG_REGS_RAW_ADCPARAM2 = 100108;
        public const int DIAG_REGS_RAW_FGPARAMA = 100235;
        public const int DIAG_REGS_RAW_FGVECTOR = 100110;
        public const int DIAG_REGS_RAW_FGSTART1 = 100111;
        public const int DIAG_REGS_RAW_FGSTART2 = 100112;
        public const int DIAG_REGS_RAW_FGEND1 = 100113;
        public const int DIAG_REGS_RAW_FGEND2 = 100114;
        public const int DIAG_REGS_RAW_FGCONFIG = 100115;
        public const int DIAG_REGS_RAW_FGFREQ = 100116;
        public const int DIAG_REGS_RAW_FGCYCLE = 100117;
        public const int DIAG_REGS_RAW_FGLOW = 100118;
        public const int DIAG_REGS_RAW_FGSTRETCH = 100119;
        public const int DIAG_REGS_RAW_SEQMOD = 100120;
        public const int DIAG_REGS_RAW_SEQTIME = 100122;
        public const int DIAG_REGS_RAW_SEQCYCLE = 100123;
        public const int DIAG_REGS_RAW_SEQINCDEC = 100124;
        public const int DIAG_REGS_RAW_SEQCOUNT = 100125;
        public const int DIAG_REGS_RAW_SEQSTIRRER = 100126;
        public const int DIAG_REGS_RAW_SEQRANGE = 100127;
        public const int DIAG_REGS_RAW_SEQTYPE = 100128;
        public const int DIAG_REGS_RAW_SEQADDR = 100236;
        public const int DIAG_REGS_RAW_CHANNELSEL1 = 100263;
        public const int DIAG_REGS_RAW_CHANNELSEL2 = 100264;
        public const int DIAG_REGS_RAW_TESTSELECT = 100133;
        public const int DIAG_REGS_RAW_IIC1 = 100134;
        public const int DIAG_REGS_RAW_IIC2 = 100135;
        public const int DIAG_REGS_RAW_IIC3 = 100136;
        public const int DIAG_REGS_RAW_IIC4 = 100137;
        public const int DIAG_REGS_RAW_IIC_CONTROL = 100138;
        public const int DIAG_REGS_RAW_OVERDRIVE = 100139;
        public const int DIAG_REGS_RAW_OVERMOD = 100140;
        public const int DIAG_REGS_RAW_OVERSWEEP = 100141;
        public const int DIAG_REGS_RAW_NIRQ_STATE = 100142;
        public const int DIAG_REGS_RAW_TEST2 = 100143;
        public const int DIAG_REGS_RAW_FGPARAMB = 100237;
        public const int DIAG_REGS_RAW_DATENBUFFER = 100144;
        public const int DIAG_REGS_DIRECT = 100145;
        public const int DIAG_REGS_DIRECT_MODE = 100146;
        /// <summary>
        /// The direct mode codes are POT 0, GAL 1 and REFT1 2. RFINDER is FIX 0 or AUTO 1, so a
        /// zero value leaves it fixed.
        /// </summary>
        public const int DIAG_REGS_DIRECT_MODE_POT = 0;
        public const int DIAG_REGS_DIRECT_MODE_GAL = 1;
        public const int DIAG_REGS_DIRECT_MODE_REFT1 = 2;
        public const int DIAG_REGS_DIRECT_RANGE = 100147;
        /// <summary>
        /// The RANGE codes rise from 0 to 6, with the range names growing up to 200MA at code 6.
        /// Code 4 is 2MA and code 5 is 20MA.
        /// </summary>
        public const int DIAG_REGS_DIRECT_RANGE_00002MA0 = 0;
        public const int DIAG_REGS_DIRECT_RANGE_0002MA1 = 1;
        public const int DIAG_REGS_DIRECT_RANGE_002MA2 = 2;
        public const int DIAG_REGS_DIRECT_RANGE_02MA3 = 3;
        public const int DIAG_REGS_DIRECT_RANGE_2MA = 4;
        public const int DIAG_REGS_DIRECT_RANGE_20MA = 5;
        public const int DIAG_REGS_DIRECT_RANGE_200MA = 6;
        public const int DIAG_REGS_DIRECT_RFINDER = 100148;
        public const int DIAG_REGS_DIRECT_RFINDER_FIX = 0;
        public const int DIAG_REGS_DIRECT_RFINDER_AUTO = 1;
        public const int DIAG_REGS_DIRECT_PHASE = 100149;
        /// <summary>
        /// PHASE Pn is code n − 1; for example P3 is 2.
        /// </summary>
        public const int DIAG_REGS_DIRECT_PHASE_P1 = 0;
        public const int DIAG_REGS_DIRECT_PHASE_P2 = 1;
        public const int DIAG_REGS_DIRECT_PHASE_P3 = 2;
        public const int DIAG_REGS_DIRECT_VF = 100150;
        public const int DIAG_REGS_DIRECT_VF_OFF = 0;
        public const int DIAG_REGS_DIRECT_VF_ON = 1;
        public const int DIAG_REGS_DIRECT_GKSWITCH = 100151;
        /// <summary>
        /// GKSWITCH is OPEN at 0 and CLOSED at 1, so a default zero means open. The VF codes
        /// likewise put OFF at 0.
        /// </summary>
        public const int DIAG_REGS_DIRECT_GKSWITCH_OPEN = 0;
        public const int DIAG_REGS_DIRECT_GKSWITCH_CLOSED = 1;
        public const int DIAG_REGS_DIRECT_MUX = 100152;
        /// <summary>
        /// The MUX codes 0 to 12 each select one input. 0V (4) and 0VMEAS (10) are separate codes,
        /// as are FEIN (3) and GROB (5).
        /// </summary>
        public const int DIAG_REGS_DIRECT_MUX_TEMDAC = 0;
        public const int DIAG_REGS_DIRECT_MUX_VTREF = 1;
        public const int DIAG_REGS_DIRECT_MUX_GK = 2;
        public const int DIAG_REGS_DIRECT_MUX_FEIN = 3;
        public const int DIAG_REGS_DIRECT_MUX_0V = 4;
        public const int DIAG_REGS_DIRECT_MUX_GROB = 5;
        public const int DIAG_REGS_DIRECT_MUX_VREF25 = 6;
        public const int DIAG_REGS_DIRECT_MUX_UFIDC = 7;
        public const int DIAG_REGS_DIRECT_MUX_UFIAC = 8;
        public const int DIAG_REGS_DIRECT_MUX_REFA_KOMP = 9;
        public const int DIAG_REGS_DIRECT_MUX_0VMEAS = 10;
        public const int DIAG_REGS_DIRECT_MUX_URM = 11;
        public const int DIAG_REGS_DIRECT_MUX_PT1000 = 12;
        public const int DIAG_REGS_DIRECT_SENSE = 100153;
        /// <summary>
        /// The SENSE codes 0 to 7 step through 1, 3, 10, 30, 100, 300, 1000 and 3000 by name. An
        /// even code 2k is named 10^k and an odd code 2k + 1 is named 3 × 10^k; for example code 5
        /// is 300.
        /// </summary>
        public const int DIAG_REGS_DIRECT_SENSE_1 = 0;
        public const int DIAG_REGS_DIRECT_SENSE_3 = 1;
        public const int DIAG_REGS_DIRECT_SENSE_10 = 2;
        public const int DIAG_REGS_DIRECT_SENSE_30 = 3;
        public const int DIAG_REGS_DIRECT_SENSE_100 = 4;
        public const int DIAG_REGS_DIRECT_SENSE_300 = 5;
        public const int DIAG_REGS_DIRECT_SENSE_1000 = 6;
        public const int DIAG_REGS_DIRECT_SENSE_3000 = 7;
        public const int DIAG_ADCP = 100154;

        public const int DIAG_ADCP_FREQ = 100155;
        /// <summary>
        /// The ADC frequency codes are not sorted by rate: 100K is 0, 10K is 1, 1K is 2 and 200K is
        /// 3. Comparing codes therefore does not compare frequencies.
        /// </summary>
        public const int DIAG_ADCP_FREQ_100K = 0;
        public const int DIAG_ADCP_FREQ_10K = 1;
        public const int DIAG_ADCP_FREQ_1K = 2;
        public const int DIAG_ADCP_FREQ_200K = 3;
        public const int DIAG_ADCP_FORMAT = 100238;
        /// <summary>
        /// FORMAT is N2C 0 or OB 1, with code 2 named DIAG_ADCP_FORMAT_. INPUT_RANGE runs 0TO5,
        /// 0TO10, PM5, PM10 as 0 to 3, and code 4 is named DIAG_ADCP_INPUT_RANGE_.
        /// </summary>
        public const int DIAG_ADCP_FORMAT_N2C = 0;
        public const int DIAG_ADCP_FORMAT_OB = 1;
        public const int DIAG_ADCP_FORMAT_ = 2;
        public const int DIAG_ADCP_INPUT_RANGE = 100239;
        public const int DIAG_ADCP_INPUT_RANGE_0TO5 = 0;
        public const int DIAG_ADCP_INPUT_RANGE_0TO10 = 1;
        public const int DIAG_ADCP_INPUT_RANGE_PM5 = 2;
        public const int DIAG_ADCP_INPUT_RANGE_PM10 = 3;
        public const int DIAG_ADCP_INPUT_RANGE_ = 4;
        public const int DIAG_ADCP_SPI_DIR = 100156;
        public const int DIAG_ADCP_SPI_DIR_SPI_DIR = 0;
        public const int DIAG_ADCP_SPI_DIR_SPI_MAIN = 1;
        /// <summary>
        /// SPI_DIR, ADC_EN and SPI_DOUT_SEL each take the codes 0 and 1. ADC_DIS is 0, so a zero
        /// value disables the ADC. CLEAR (100159) is declared before DEPTH (100158).
        /// </summary>
        public const int DIAG_ADCP_ADC_EN = 100157;
        public const int DIAG_ADCP_ADC_EN_ADC_DIS = 0;
        public const int DIAG_ADCP_ADC_EN_ADC_EN = 1;
        public const int DIAG_ADCP_CLEAR = 100159;
        public const int DIAG_ADCP_SPI_DOUT_SEL = 100160;
        public const int DIAG_ADCP_SPI_DOUT_SEL_SPI_DOUT = 0;
        public const int DIAG_ADCP_SPI_DOUT_SEL_TEST_SPI = 1;
        public const int DIAG_ADCP_DEPTH = 100158;
        public const int DIAG_ADCP_DEPTH_SET = 100275;
        /// <summary>
        /// DEPTH_SET code 0 is DEF_32, a separate code from SET_32 at 6. From 1 to 13, code n is
        /// named 2^(n−1); for example code 7 is 64 = 2^6 and code 13 is 4096 = 2^12.
        /// </summary>
        public const int DIAG_ADCP_DEPTH_SET_DEF_32 = 0;
        public const int DIAG_ADCP_DEPTH_SET_1 = 1;
        public const int DIAG_ADCP_DEPTH_SET_2 = 2;
        public const int DIAG_ADCP_DEPTH_SET_4 = 3;
        public const int DIAG_ADCP_DEPTH_SET_8 = 4;
        public const int DIAG_ADCP_DEPTH_SET_16 = 5;
        public const int DIAG_ADCP_DEPTH_SET_32 = 6;
        public const int DIAG_ADCP_DEPTH_SET_64 = 7;
        public const int DIAG_ADCP_DEPTH_SET_128 = 8;
        public const int DIAG_ADCP_DEPTH_SET_256 = 9;
        public const int DIAG_ADCP_DEPTH_SET_512 = 10;
        public const int DIAG_ADCP_DEPTH_SET_1024 = 11;
        public const int DIAG_ADCP_DEPTH_SET_2048 = 12;
        public const int DIAG_ADCP_DEPTH_SET_4096 = 13;
        public const int DIAG_ADJUST = 100161;
        /// <summary>
        /// MEAS, RE and PT1000 each have a TIME child, and the three TIME IDs are consecutive:
        /// 100372, 100373 and 100374. MEAS also has MAIN (100273) and SUB (100274).
        /// </summary>
        public const int DIAG_ADJUST_MEAS = 100272;
        public const int DIAG_ADJUST_MEAS_TIME = 100372;
        public const int DIAG_ADJUST_MEAS_MAIN = 100273;
        public const int DIAG_ADJUST_MEAS_SUB = 100274;
        public const int DIAG_ADJUST_RE = 100248;
        public const int DIAG_ADJUST_RE_TIME = 100373;
        public const int DIAG_ADJUST_PT1000 = 100249;
        public const int DIAG_ADJUST_PT1000_TIME = 100374;
        /// <summary>
        /// ADJUST_INFO holds one status ID for each adjustment, MEAS 100363, RE 100364 and PT1000
        /// 100365. Each takes VALID 0, INVALID 1 and a third code 2, and because VALID is 0, a zero
        /// or default value reads as valid.
        /// </summary>
        public const int DIAG_ADJUST_INFO = 100362;
        public const int DIAG_ADJUST_INFO_MEAS = 100363;
        public const int DIAG_ADJUST_INFO_MEAS_VALID = 0;
        public const int DIAG_ADJUST_INFO_MEAS_INVALID = 1;
        public const int DIAG_ADJUST_INFO_MEAS_ = 2;
        public const int DIAG_ADJUST_INFO_RE = 100364;
        public const int DIAG_ADJUST_INFO_RE_VALID = 0;
        public const int DIAG_ADJUST_INFO_RE_INVALID = 1;
        public const int DIAG_ADJUST_INFO_RE_ = 2;
        public const int DIAG_ADJUST_INFO_PT1000 = 100365;
        public const int DIAG_ADJUST_INFO_PT1000_VALID = 0;
        public const int DIAG_ADJUST_INFO_PT1000_INVALID = 1;
        public const int DIAG_ADJUST_INFO_PT1000_ = 2;
        /// <summary>
        /// CORRECTION (100270) and REPORT (100271) are consecutive and each has a _MEMORYPROTOCOL0
        /// entry of 0. They sit just below DIAG_ADJUST_MEAS at 100272.
        /// </summary>
        public const int DIAG_ADJUST_CORRECTION = 100270;
        public const int DIAG_ADJUST_CORRECTION_MEMORYPROTOCOL0 = 0;
        public const int DIAG_ADJUST_REPORT = 100271;
        public const int DIAG_ADJUST_REPORT_MEMORYPROTOCOL0 = 0;
        public const int DIAG_AD7610 = 100317;
        /// <summary>
        /// The AD7610 mode is OFF 0 or REP 1. MODE is 100318 and VALUE is 100320 under the group ID
        /// 100317.
        /// </summary>
        public const int DIAG_AD7610_MODE = 100318;
        public const int DIAG_AD7610_MODE_OFF = 0;
        public const int DIAG_AD7610_MODE_REP = 1;
        public const int DIAG_AD7610_VALUE = 100320;
        public const int DIAG_OFFSET = 100167;
        public const int DIAG_OFFSET_SV = 100168;
        public const int DIAG_DAC5764 = 100169;
        /// <summary>
        /// The DAC5764 REGS codes 0 to 5 select a register kind. The ADR codes 0 to 3 select DACA
        /// to DACD, so the letter's index (A = 0) is its code, and 4 selects ALL.
        /// </summary>
        public const int DIAG_DAC5764_REGS = 100170;
        public const int DIAG_DAC5764_REGS_FUNC = 0;
        public const int DIAG_DAC5764_REGS_NONE = 1;
        public const int DIAG_DAC5764_REGS_DATA = 2;
        public const int DIAG_DAC5764_REGS_COARSE = 3;
        public const int DIAG_DAC5764_REGS_FINE = 4;
        public const int DIAG_DAC5764_REGS_OFFSET = 5;
        public const int DIAG_DAC5764_ADR = 100171;
        public const int DIAG_DAC5764_ADR_DACA = 0;
        public const int DIAG_DAC5764_ADR_DACB = 1;
        public const int DIAG_DAC5764_ADR_DACC = 2;
        public const int DIAG_DAC5764_ADR_DACD = 3;
        public const int DIAG_DAC5764_ADR_ALL = 4;
        public const int DIAG_DAC5764_DATA = 100172;
        /// <summary>
        /// The LM75 group ID is 100314 and its CELSIUS child is 100316.
        /// </summary>
        public const int DIAG_LM75 = 100314;
        public const int DIAG_LM75_CELSIUS = 100316;
        /// <summary>
        /// START, STOP, INC and TIME are the consecutive IDs 100174 to 100177, right after the
        /// group ID 100173.
        /// </summary>
        public const int DIAG_SWEEP = 100173;
        public const int DIAG_SWEEP_START = 100174;
        public const int DIAG_SWEEP_STOP = 100175;
        public const int DIAG_SWEEP_INC = 100176;
        public const int DIAG_SWEEP_TIME = 100177;
        public const int DIAG_IIC_MAIN = 100178;
        /// <summary>
        /// The SEL codes are SET 0 and GET 1. HWADR, MEMADR, SEND and ANSWER are the consecutive
        /// IDs 100180 to 100183.
        /// </summary>
        public const int DIAG_IIC_MAIN_SEL = 100179;
        public const int DIAG_IIC_MAIN_SEL_SET = 0;
        public const int DIAG_IIC_MAIN_SEL_GET = 1;
        public const int DIAG_IIC_MAIN_HWADR = 100180;
        public const int DIAG_IIC_MAIN_MEMADR = 100181;
        public const int DIAG_IIC_MAIN_SEND = 100182;
        public const int DIAG_IIC_MAIN_ANSWER = 100183;
        public const int DIAG_ACTSTATUS = 100351;
        public const int DIAG_ACTSTATUS_DATA = 100352;
        public const int DIAG_ACTSTATUS_DATA_MEMORYPROTOCOL0 = 0;
        /// <summary>
        /// The IDs 100240 to 100246 run without gaps across three groups: INFO and VALUE, EXT with
        /// ADR and DATA, and the FPGA version pair. DIAG_FPGA itself is 100184.
        /// </summary>
        public const int DIAG_INFO = 100240;
        public const int DIAG_INFO_VALUE = 100241;
        public const int DIAG_EXT = 100242;
        public const int DIAG_EXT_ADR = 100243;
        public const int DIAG_EXT_DATA = 100244;
        /// <summary>
        /// ACTIVATE_TEST (100359) and its CODE (100360) lie between the EICHNORMAL activate IDs
        /// (100357, 100358) and the EICHNORMAL state ID (100361), so two groups share one run of
        /// values.
        /// </summary>
        public const int DIAG_ACTIVATE_TEST = 100359;
        public const int DIAG_ACTIVATE_TEST_CODE = 100360;
        public const int DIAG_FPGA = 100184;
        public const int DIAG_FPGA_VERSION = 100245;
        public const int DIAG_FPGA_VERSION_VALUE = 100246;
        /// <summary>
        /// INFO is written in hex like ROOT and IDENT, and like them it lies below the 100000
        /// block.
        /// </summary>
        public const int INFO = 0x000E;
        /// <summary>
        /// INFO_STATUS (0x00300000 = 3145728) and INFO_ERROR (0x00100000 = 1048576) use a separate
        /// hex numbering far above the highest decimal ID here (100380), so they cannot clash with
        /// the 100000 block. The three error fields follow INFO_ERROR at +1, +2 and +3; for example
        /// INFO_ERROR_TIME is 0x00100003 = 1048579.
        /// </summary>
        public const int INFO_STATUS = 0x00300000;
        public const int INFO_ERROR = 0x00100000;
        public const int INFO_ERROR_IDX = 0x00100001;
        public const int INFO_ERROR_CODE = 0x00100002;
        public const int INFO_ERROR_TIME = 0x00100003;
      
    }
}
