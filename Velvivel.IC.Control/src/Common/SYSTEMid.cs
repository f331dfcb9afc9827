// -> SYSTEMid.cs --------------------------------------------------

namespace Velvivel.IC.Control.Common
{
	using System;

	/// <summary>
	/// Holds the system service's item numbers in SYSTEM_PARAM_ID and, in nested enums named after
	/// single items, the values those items take. SYSTEMid.SETUP_WETPARTS_COCK_MOVE is the value
	/// enum while SYSTEMid.SYSTEM_PARAM_ID.SETUP_WETPARTS_COCK_MOVE is item 203, so only the
	/// qualification tells them apart.
	/// </summary>
	internal static class SYSTEMid
	{
		#region enums


		/// <summary>
		/// Numbers follow no order of the names. A parent item may be numbered above or below its
		/// children, as with MODE 6 over MODE_CREATE 4 and its children 1 and 3. The groups sit in
		/// separate ranges such as 4000 ports, 5000 dosing units, 7000 stirrer, 8000 remote box,
		/// 9000 processes, 50000 memory and 91501 multiport, so every number has to be read as
		/// written.
		/// </summary>
		internal enum SYSTEM_PARAM_ID
		{
            MODE = 6,
            MODE_CREATE = 4,
            MODE_CREATE_PROCESSNO = 1,
            MODE_CREATE_SERVICE = 3,
            MODE_CREATE_DELAYEDDELETE = 56,
            MODE_DELETE = 5,
            MODE_DELETE_PROCESSNO = 2,
            MODE_DELETEALL = 55,
            INFO = 14,
            INFO_ASSEMBLY = 13,
            INFO_ASSEMBLY_PROG = 12,
            INFO_ASSEMBLY_DEVICETYPE = 111,
            INFO_ASSEMBLY_VERSIONCONTROL = 16,
            INFO_ASSEMBLY_MEAS = 6000,
            INFO_ASSEMBLY_MEAS_IDX = 6001,
            INFO_ASSEMBLY_MEAS_TYPE = 6002,
            INFO_ASSEMBLY_MEAS_LOCK = 6003,
            INFO_ASSEMBLY_MEAS_SPEC = 6004,
            INFO_ASSEMBLY_MEAS_DATE = 6005,
            INFO_ASSEMBLY_MEAS_SERIAL = 6006,
            INFO_ASSEMBLY_MEAS_INTEXTSEL = 6016,
            INFO_ASSEMBLY_MEAS_READJUST = 6017,
            INFO_ASSEMBLY_MEAS_TEMP = 6007,
            INFO_ASSEMBLY_MEAS_TSENSOR = 6008,
            INFO_ASSEMBLY_MEAS_NTCBWERT = 6009,
            INFO_ASSEMBLY_MEAS_NTCREF = 6010,
            INFO_ASSEMBLY_MEAS_BEZ = 6011,
            INFO_ASSEMBLY_MEAS_DEVUNITNO = 6018,
            INFO_ASSEMBLY_MEAS_DFSERIES = 6019,
            INFO_ASSEMBLY_MEAS_DFSERIAL = 6020,
            INFO_ASSEMBLY_MEAS_DFORDERNO = 6021,
            INFO_ASSEMBLY_MEAS_DFUNITNO = 6022,
            INFO_ASSEMBLY_MEAS_DFTYPE = 6023,
            INFO_ASSEMBLY_MEAS_ADC1RAW = 6012,
            INFO_ASSEMBLY_MEAS_ADC1CALC = 6013,
            INFO_ASSEMBLY_MEAS_ADC2RAW = 6014,
            INFO_ASSEMBLY_MEAS_ADC2CALC = 6015,
            INFO_ASSEMBLY_PORTS = 4000,
            INFO_ASSEMBLY_PORTS_IDX = 4001,
            INFO_ASSEMBLY_PORTS_ELEMENTS = 4002,
            /// <summary>
            /// Dosing unit slot items are IDX 5001 and then fields 5002 to 5007. CONFIGid,
            /// PERIPHERALid and TRACEid take TYPE, LOCK, EXV, SERIAL and LED from here, so
            /// renumbering them changes those enums too.
            /// </summary>
            INFO_ASSEMBLY_DOSUNITS = 5000,
            INFO_ASSEMBLY_DOSUNITS_IDX = 5001,
            INFO_ASSEMBLY_DOSUNITS_TYPE = 5002,
            INFO_ASSEMBLY_DOSUNITS_LOCK = 5003,
            INFO_ASSEMBLY_DOSUNITS_ADDRESS = 5004,
            INFO_ASSEMBLY_DOSUNITS_EXV = 5005,
            INFO_ASSEMBLY_DOSUNITS_SERIAL = 5006,
            INFO_ASSEMBLY_DOSUNITS_LED = 5007,
            /// <summary>
            /// The three servicedata items sit at 1000000 to 1000002, far outside their groups'
            /// ranges, and share names with the MEMORYPROTOCOL0 constants further down.
            /// </summary>
            INFO_ASSEMBLY_DOSUNITS_SERVICEDATA = 1000001,
            INFO_ASSEMBLY_STIRRER = 7000,
            INFO_ASSEMBLY_STIRRER_IDX = 7001,
            INFO_ASSEMBLY_STIRRER_TYPE = 7002,
            INFO_ASSEMBLY_STIRRER_LOCK = 7004,
            INFO_ASSEMBLY_STIRRER_ADDRESS = 7005,
            INFO_ASSEMBLY_STIRRER_SPEED = 7003,
            INFO_ASSEMBLY_STIRRER_SERIAL = 7006,
            INFO_ASSEMBLY_STIRRER_SERVICEDATA = 1000002,
            /// <summary>
            /// Remote box items are not numbered in name order: LOCK 8002 comes before TYPE 8006,
            /// POLL 8010 and POLLEDINPUTS 8011 come last, and ASSEMBLY_REMBOX_PULSE at 8009 lies in
            /// this range too.
            /// </summary>
            INFO_ASSEMBLY_REMBOX = 8000,
            INFO_ASSEMBLY_REMBOX_POLL = 8010,
            INFO_ASSEMBLY_REMBOX_POLLEDINPUTS = 8011,
            INFO_ASSEMBLY_REMBOX_IDX = 8001,
            INFO_ASSEMBLY_REMBOX_TYPE = 8006,
            INFO_ASSEMBLY_REMBOX_ADDRESS = 8007,
            INFO_ASSEMBLY_REMBOX_LOCK = 8002,
            INFO_ASSEMBLY_REMBOX_OUTPUTS = 8003,
            INFO_ASSEMBLY_REMBOX_INPUTS = 8004,
            INFO_ASSEMBLY_REMBOX_CHANGE = 8005,
            INFO_ASSEMBLY_REMBOX_AUTOPOLL = 8008,
            INFO_ASSEMBLY_TEMP = 24,
            INFO_PROCESSES = 9000,
            INFO_PROCESSES_AVAILABLE = 9001,
            INFO_PROCESSES_AVAILABLE_IDX = 9002,
            INFO_PROCESSES_AVAILABLE_SERVICE = 9003,
            INFO_PROCESSES_LIST = 9004,
            INFO_PROCESSES_LIST_IDX = 9005,
            /// <summary>
            /// Processes at the end of the enum is an alias of this member; both names cast to
            /// 9006, and turning 9006 back into a name may give either.
            /// </summary>
            INFO_PROCESSES_LIST_SERVICE = 9006,
            INFO_SERVICEDATA = 1000000,
            /// <summary>
            /// Multiport items run from 91501 to 91532. The last four IDENT fields, 91529 to 91532,
            /// are numbered after INFO_POSITION0 91528 though they are listed with IDENT, and 91513
            /// and 91515 to 91517 are not assigned in this enum.
            /// </summary>
            MULTIPORT = 91501,
            MULTIPORT_IDX = 91502,
            MULTIPORT_IDENT = 91503,
            MULTIPORT_IDENT_MODE = 91504,
            MULTIPORT_IDENT_STATE = 91505,
            MULTIPORT_IDENT_SERIAL = 91506,
            MULTIPORT_IDENT_PCBSERIAL = 91507,
            MULTIPORT_IDENT_BAUGRUPPENNR = 91508,
            MULTIPORT_IDENT_SCHALTZYKLEN = 91509,
            MULTIPORT_IDENT_MAXPOSITIONS = 91529,
            MULTIPORT_IDENT_INITPOSITION = 91530,
            MULTIPORT_IDENT_STEPSPERSWITCH = 91531,
            MULTIPORT_IDENT_FORWARD = 91532,
            MULTIPORT_IDENT_VERSION = 91510,
            MULTIPORT_IDENT_SERVICEDATA = 91511,
            MULTIPORT_IDENT_MSB = 91512,
            MULTIPORT_IDENT_MSB_POS = 91514,
            MULTIPORT_CONTROL = 91518,
            MULTIPORT_CONTROL_INIT = 91519,
            MULTIPORT_CONTROL_POSITION = 91520,
            MULTIPORT_CONTROL_BLOCKEDPOSITIONS = 91521,
            MULTIPORT_CONTROL_DIRECTION = 91522,
            MULTIPORT_INFO = 91523,
            MULTIPORT_INFO_STATE = 91524,
            MULTIPORT_INFO_POSITION = 91525,
            MULTIPORT_INFO_POSITION0 = 91528,
            MULTIPORT_INFO_POSVALID = 91526,
            MULTIPORT_INFO_DIRECTION = 91527,
            ASSEMBLY = 11,
            ASSEMBLY_BEEP = 10,
            ASSEMBLY_BEEP_CYCLES = 9,
            ASSEMBLY_BEEP_HIGHTIME = 8,
            ASSEMBLY_BEEP_LOWTIME = 7,
            ASSEMBLY_REMBOX = 28,
            ASSEMBLY_REMBOX_IDX = 27,
            ASSEMBLY_REMBOX_MASK = 25,
            ASSEMBLY_REMBOX_LEVEL = 26,
            ASSEMBLY_REMBOX_PULSE = 8009,
            ASSEMBLY_STIRRER = 23,
            ASSEMBLY_STIRRER_IDX = 22,
            ASSEMBLY_STIRRER_SPEED = 21,
            ASSEMBLY_POLRESET = 7010,
            ASSEMBLY_POLRESET_0 = 7011,
            ASSEMBLY_POLRESET_1 = 7012,
            ASSEMBLY_LEDS = 31,
            ASSEMBLY_LEDS_IDX = 30,
            ASSEMBLY_LEDS_STATE = 29,
            MEMORY = 49999,
            MEMORY_PARA = 50000,
            MEMORY_PARA_PORT = 50001,
            MEMORY_PARA_POS = 50008,
            MEMORY_PARA_ADDR = 50007,
            MEMORY_PARA_CMD = 50002,
            MEMORY_PARA_MAX = 50003,
            MEMORY_PARA_STATE = 50009,
            MEMORY_DATA = 50004,
            MEMORY_DATA_IDX = 50005,
            MEMORY_DATA_VAL = 50006,
            SETUP = 20,
            SETUP_AUX = 19,
            SETUP_AUX_POWERON = 17,
            SETUP_AUX_SOFTRESET = 1777,
            SETUP_AUX_FLASHINIT = 1778,
            SETUP_AUX_POLLMSBS = 152,
            SETUP_AUX_TIME = 151,
            SETUP_AUX_INSTRID = 1555,
            SETUP_AUX_INSTRID_VALUE = 15,
            SETUP_AUX_DEVICEID = 1566,
            SETUP_AUX_DEVICEID_VALUE = 156,
            SETUP_AUX_DEVICETYPE = 1567,
            SETUP_AUX_DEVICETYPE_VALUE = 157,
            SETUP_AUX_PCB = 1568,
            SETUP_AUX_PCB_PCBSERIAL = 1569,
            SETUP_AUX_PCB_BAUGRUPPENNR = 1570,
            SETUP_AUX_BURNIN = 1571,
            SETUP_AUX_BURNINTEST = 153,
            /// <summary>
            /// Each lock resource has PROCESS and IDX children numbered just below its parent, as
            /// with MEAS 42 over IDX 41 and PROCESS 40; REMBOX breaks the step with IDX 50 under
            /// 52.
            /// </summary>
            SETUP_AUX_LOCK = 53,
            SETUP_AUX_LOCK_MEAS = 42,
            SETUP_AUX_LOCK_MEAS_IDX = 41,
            SETUP_AUX_LOCK_MEAS_PROCESS = 40,
            SETUP_AUX_LOCK_DOSUNITS = 45,
            SETUP_AUX_LOCK_DOSUNITS_IDX = 44,
            SETUP_AUX_LOCK_DOSUNITS_PROCESS = 43,
            SETUP_AUX_LOCK_STIRRER = 48,
            SETUP_AUX_LOCK_STIRRER_IDX = 47,
            SETUP_AUX_LOCK_STIRRER_PROCESS = 46,
            SETUP_AUX_LOCK_REMBOX = 52,
            SETUP_AUX_LOCK_REMBOX_IDX = 50,
            SETUP_AUX_LOCK_REMBOX_PROCESS = 49,
            SETUP_DOS = 18,
            SETUP_DOS_DOSINIT = 181,
            SETUP_DOS_EXUNITINIT = 187,
            SETUP_DOS_WAITSTEP = 209,
            SETUP_DOS_WAITFILL = 212,
            SETUP_DOS_INIT = 182,
            SETUP_DOS_INIT_0 = 183,
            SETUP_DOS_INIT_1 = 184,
            SETUP_DOS_INIT_2 = 185,
            SETUP_DOS_INIT_3 = 186,
            SETUP_POWERMONITOR = 1800,
            SETUP_POWERMONITOR_DELAY = 1801,
            SETUP_WETPARTS = 170,
            SETUP_WETPARTS_IDX = 199,
            SETUP_WETPARTS_TYPE = 171,
            SETUP_WETPARTS_EXV = 174,
            SETUP_WETPARTS_STATE = 179,
            /// <summary>
            /// Tip, air, flask and GLP test groups use the hundreds blocks 300 to 700, with the
            /// parent on the round number and its fields after it; FLASK is 600 and AIR 500 though
            /// they are listed the other way round.
            /// </summary>
            SETUP_WETPARTS_TIP1 = 300,
            SETUP_WETPARTS_TIP1_LENGTH = 302,
            SETUP_WETPARTS_TIP1_DIAM = 301,
            SETUP_WETPARTS_TIP1_COCK = 303,
            SETUP_WETPARTS_TIP2 = 400,
            SETUP_WETPARTS_TIP2_LENGTH = 402,
            SETUP_WETPARTS_TIP2_DIAM = 401,
            SETUP_WETPARTS_TIP2_COCK = 403,
            SETUP_WETPARTS_FLASK = 600,
            SETUP_WETPARTS_FLASK_LENGTH = 602,
            SETUP_WETPARTS_FLASK_DIAM = 601,
            SETUP_WETPARTS_FLASK_COCK = 603,
            SETUP_WETPARTS_AIR = 500,
            SETUP_WETPARTS_AIR_LENGTH = 502,
            SETUP_WETPARTS_AIR_DIAM = 501,
            SETUP_WETPARTS_AIR_COCK = 503,
            /// <summary>
            /// Cock items 201 to 211 share their range with the DOS wait items 209 and 212, so
            /// nearby numbers in this enum do not imply a common parent.
            /// </summary>
            SETUP_WETPARTS_COCK = 201,
            SETUP_WETPARTS_COCK_MOVE = 203,
            SETUP_WETPARTS_COCK_NOTOVER = 202,
            SETUP_WETPARTS_COCK_END = 211,
            SETUP_WETPARTS_AUX = 200,
            SETUP_WETPARTS_AUX_ADJUST = 206,
            SETUP_WETPARTS_AUX_ADJUST1 = 205,
            SETUP_WETPARTS_AUX_ADJUST2 = 204,
            SETUP_WETPARTS_GLPTEST = 700,
            SETUP_WETPARTS_GLPTEST_LASTPREP = 701,
            SETUP_WETPARTS_GLPTEST_INTERVAL = 702,
            SETUP_WETPARTS_GLPTEST_ACTION = 703,
            SETUP_WETPARTS_DATA = 176,
            SETUP_WETPARTS_DATA_FROM = 178,
            SETUP_WETPARTS_DATA_MAX = 175,
            SETUP_WETPARTS_DATA_DATA = 177,
            SETUP_SENSORS = 30000,
            SETUP_SENSORS_IDX = 30010,
            SETUP_SENSORS_TYPE = 30020,
            SETUP_SENSORS_STATE = 30030,
            SETUP_SENSORS_BLOCK = 30040,
            SETUP_SENSORS_WRITE = 30080,
            SETUP_SENSORS_READ = 30060,
            SETUP_SENSORS_DELETE = 30050,
            DIAGNOSE = 40000,
            DIAGNOSE_LOAD = 40001,
            DIAGNOSE_STOP = 40002,
            /// <summary>
            /// DIAGNOSE children are spread across ranges: MTX at 2000 to 3002, MEMORY at 20010 to
            /// 30020, SIMI at 10000, MEASSIMI at 11000 and DEBUG at 20000.
            /// </summary>
            DIAGNOSE_MTX = 2003,
            DIAGNOSE_MTX_LOG = 2000,
            DIAGNOSE_MTX_STATISTIC = 2001,
            DIAGNOSE_MTX_STATUS = 3002,
            DIAGNOSE_MEMORY = 20030,
            /// <summary>
            /// DIAGNOSE_MEMORY_HEAP shares 20010 with DIAGNOSE_MSB. C# accepts duplicate enum
            /// values, but turning 20010 back into a name with ToString or GetName returns one of
            /// the two with no fixed choice, and one switch cannot list both as case labels.
            /// </summary>
            DIAGNOSE_MEMORY_HEAP = 20010,
            /// <summary>
            /// DIAGNOSE_MEMORY_STACK shares 30020 with SETUP_SENSORS_TYPE, with the same effect on
            /// name lookup and switch labels.
            /// </summary>
            DIAGNOSE_MEMORY_STACK = 30020,
            DIAGNOSE_MEMORY_CRASH = 20040,
            DIAGNOSE_SIMI = 10000,
            DIAGNOSE_SIMI_HARDWARE = 10005,
            DIAGNOSE_MEASSIMI = 11000,
            DIAGNOSE_MEASSIMI_IDX = 11001,
            DIAGNOSE_MEASSIMI_TYPE = 11002,
            DIAGNOSE_MEASSIMI_VALUE = 11003,
            DIAGNOSE_MEASSIMI_NOISE = 11004,
            DIAGNOSE_MEASSIMI_DRIFT = 11005,
            DIAGNOSE_MEASSIMI_TEMP = 11006,
            DIAGNOSE_MEASSIMI_ERROR = 11007,
            DIAGNOSE_DEBUG = 20000,
            DIAGNOSE_DEBUG_LEVEL = 20002,
            DIAGNOSE_DEBUG_F0 = 20003,
            DIAGNOSE_DEBUG_F1 = 20004,
            DIAGNOSE_DEBUG_F2 = 20005,
            DIAGNOSE_DEBUG_F3 = 20006,
            DIAGNOSE_DEBUG_F4 = 20007,
            DIAGNOSE_DEBUG_STRING = 20008,
            DIAGNOSE_DEBUG_DUMP = 20001,
            DIAGNOSE_CRASH = 1003,
            DIAGNOSE_CRASH_ADDRESSERROR = 20041,
            DIAGNOSE_CRASH_FLOATINGPOINT = 20042,
            DIAGNOSE_MSB = 20010,
            DIAGNOSE_MSB_PORT = 20011,
            DIAGNOSE_MSB_POS = 20012,
            DIAGNOSE_MSB_LEN = 20013,
            DIAGNOSE_MSB_DATAOUT = 20014,
            DIAGNOSE_MSB_DATAIN = 20015,
            DIAGNOSE_SERVICES = 20050,
            DIAGNOSE_SERVICES_LIST = 20051,
            DIAGNOSE_SERVICES_INFOS = 20052,
            DIAGNOSE_SERVICES_STATES = 20053,

            /// <summary>
            /// The service bound to process slot n (Info.Processes.List.n.Service); -1 marks a free
            /// slot.
            /// </summary>
            Processes = INFO_PROCESSES_LIST_SERVICE
		}

		#endregion enums


		#region generic values

		/// <summary>
		/// The three MEMORYPROTOCOL0 constants are all 0 and are named after the servicedata items
		/// 1000001, 1000002 and 1000000.
		/// </summary>
		internal const Int32 INFO_ASSEMBLY_DOSUNITS_SERVICEDATA_MEMORYPROTOCOL0 = 0;

		internal const Int32 INFO_ASSEMBLY_STIRRER_SERVICEDATA_MEMORYPROTOCOL0 = 0;

		internal const Int32 INFO_SERVICEDATA_MEMORYPROTOCOL0 = 0;

		#endregion generic values

		#region SYSTEM_PARAM_ID.SETUP_WETPARTS_COCK...MOVE      203

		/// <summary>
		/// Values of item 203 are 0 to 3. NOTOVER appears here as a value, while 202 is a separate
		/// item with the same suffix.
		/// </summary>
		internal enum SETUP_WETPARTS_COCK_MOVE
		{
			SETUP_WETPARTS_COCK_MOVE_DESC = 0,
			SETUP_WETPARTS_COCK_MOVE_ASC = 1,
			SETUP_WETPARTS_COCK_MOVE_AUTO = 2,
			SETUP_WETPARTS_COCK_MOVE_NOTOVER = 3
		}

		#endregion SYSTEM_PARAM_ID.SETUP_WETPARTS_COCK...MOVE


		#region SYSTEM_PARAM_ID.DIAGNOSE_SIMI...HARDWARE      10005

		/// <summary>
		/// This enum and those for AUTOPOLL, DELAYEDDELETE and POLLMSBS each have a single member,
		/// ON, set to 0. A field of any of these types that is left at its default therefore
		/// already reads as ON.
		/// </summary>
		internal enum DIAGNOSE_SIMI_HARDWARE
		{
			DIAGNOSE_SIMI_HARDWARE_ON = 0
		}

		#endregion SYSTEM_PARAM_ID.DIAGNOSE_SIMI...HARDWARE


		#region SYSTEM_PARAM_ID.INFO...READJUST    6017

		/// <summary>
		/// Unlike the enums with only an ON member, 0 here means OFF and 1 ON, the same as in
		/// SETUP_AUX_BURNINTEST.
		/// </summary>
		internal enum INFO_ASSEMBLY_MEAS_READJUST
		{
			INFO_ASSEMBLY_MEAS_READJUST_OFF = 0,
			INFO_ASSEMBLY_MEAS_READJUST_ON = 1
		}

		#endregion SYSTEM_PARAM_ID.INFO...READJUST


		#region SYSTEM_PARAM_ID.INFO...MEAS_INTEXTSEL    6016

		/// <summary>
		/// The members are written as
		/// SYSTEMid.INFO_ASSEMBLY_MEAS_INTEXTSE.INFO_ASSEMBLY_MEAS_INTEXTSEL_INTERN; the enum and
		/// member prefixes differ by one letter, so a search has to cover both forms.
		/// </summary>
		internal enum INFO_ASSEMBLY_MEAS_INTEXTSE
		{
			INFO_ASSEMBLY_MEAS_INTEXTSEL_INTERN = 0,
			INFO_ASSEMBLY_MEAS_INTEXTSEL_EXTERN = 1
		}

		#endregion SYSTEM_PARAM_ID.INFO...MEAS_INTEXTSEL


		#region SYSTEM_PARAM_ID.INFO...MEAS_TSENSOR    6008

		/// <summary>
		/// Sensor kinds for item 6008 are numbered 0 to 3, and PT1000 is the default of an unset
		/// field.
		/// </summary>
		internal enum INFO_ASSEMBLY_MEAS_TSENSOR
		{
			INFO_ASSEMBLY_MEAS_TSENSOR_PT1000 = 0,
			INFO_ASSEMBLY_MEAS_TSENSOR_NTC = 1,
			INFO_ASSEMBLY_MEAS_TSENSOR_NTCINT = 2,
			INFO_ASSEMBLY_MEAS_TSENSOR_RESISTOR = 3
		}

		#endregion SYSTEM_PARAM_ID.INFO...MEAS_TSENSOR


		#region SYSTEM_PARAM_ID.DIAGNOSE_MEASSIMI...TYPE    11002

		/// <summary>
		/// Mode values for item 11002 are 0 to 3; OFF is 0 and so is the default.
		/// </summary>
		internal enum DIAGNOSE_MEASSIMI_TYPE
		{
			DIAGNOSE_MEASSIMI_TYPE_OFF = 0,
			DIAGNOSE_MEASSIMI_TYPE_TRACE = 1,
			DIAGNOSE_MEASSIMI_TYPE_FIX = 2,
			DIAGNOSE_MEASSIMI_TYPE_SIMI = 3
		}

		#endregion SYSTEM_PARAM_ID.DIAGNOSE_MEASSIMI...TYPE


		#region SYSTEM_PARAM_ID.INFO...AUTOPOLL    8008

		internal enum INFO_ASSEMBLY_REMBOX_AUTOPOLL
		{
			INFO_ASSEMBLY_REMBOX_AUTOPOLL_ON = 0
		}

		#endregion SYSTEM_PARAM_ID.INFO...AUTOPOLL


		#region SYSTEM_PARAM_ID.SETUP_AUX...BURNINTEST    153

		internal enum SETUP_AUX_BURNINTEST
		{
			SETUP_AUX_BURNINTEST_OFF = 0,
			SETUP_AUX_BURNINTEST_ON = 1
		}

		#endregion SYSTEM_PARAM_ID.SETUP_AUX...BURNINTEST


		#region SYSTEM_PARAM_ID.MODE_CREATE...DELAYEDDELETE                  56

		internal enum MODE_CREATE_DELAYEDDELETE
		{
			MODE_CREATE_DELAYEDDELETE_ON = 0
		}

		#endregion SYSTEM_PARAM_ID.MODE_CREATE...DELAYEDDELETE


		#region SYSTEM_PARAM_ID.SETUP_DOS...DOSINIT    181

		/// <summary>
		/// Both members are 0, and SETUP_DOS_EXUNITINIT_ON is named after item 187, not 181, yet
		/// shares this enum and value, so ToString on 0 may give either name.
		/// </summary>
		internal enum SETUP_DOS_DOSINIT
		{
			SETUP_DOS_DOSINIT_ON = 0,
			SETUP_DOS_EXUNITINIT_ON = 0
		}

		#endregion SYSTEM_PARAM_ID.SETUP_DOS...DOSINIT


		#region SYSTEM_PARAM_ID.SETUP_AUX...POLLMSBS    152

		internal enum SETUP_AUX_POLLMSBS
		{
			SETUP_AUX_POLLMSBS_ON = 0
		}

		#endregion SYSTEM_PARAM_ID.SETUP_AUX...POLLMSBS


		#region SYSTEM_PARAM_ID.MULTIPORT_INFO...POSVALID             91526

		/// <summary>
		/// YES is 0 and NO is 1, the reverse of reading the value as a boolean flag; POSITION0
		/// below uses the same order.
		/// </summary>
		internal enum MULTIPORT_INFO_POSVALID
		{
			MULTIPORT_INFO_POSVALID_YES = 0,
			MULTIPORT_INFO_POSVALID_NO = 1
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_INFO...POSVALID


		#region SYSTEM_PARAM_ID.MULTIPORT_INFO...DIRECTON             91527

		/// <summary>
		/// FORWARD 0 and BACKWARD 1 match MULTIPORT_CONTROL_DIRECTION, which adds AUTO 2, so a
		/// value read here keeps its number when written there.
		/// </summary>
		internal enum MULTIPORT_INFO_DIRECTION
		{
			MULTIPORT_INFO_DIRECTION_FORWARD = 0,
			MULTIPORT_INFO_DIRECTION_BACKWARD = 1
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_INFO...DIRECTON


		#region SYSTEM_PARAM_ID.MULTIPORT_INFO...POSITION0            91528

		internal enum MULTIPORT_INFO_POSITION0
		{
			MULTIPORT_INFO_POSITION0_YES = 0,
			MULTIPORT_INFO_POSITION0_NO = 1
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_INFO...POSITION0


		#region SYSTEM_PARAM_ID.MULTIPORT_IDENT...MODE                91504

		/// <summary>
		/// READ is 0 and WRITE 1, the same numbering as MEMORY_PARA_CMD.
		/// </summary>
		internal enum MULTIPORT_IDENT_MODE
		{
			MULTIPORT_IDENT_MODE_READ = 0,
			MULTIPORT_IDENT_MODE_WRITE = 1
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_IDENT...MODE


		#region SYSTEM_PARAM_ID.MULTIPORT_IDENT...STATE               91505

		/// <summary>
		/// These states are numbered differently from MULTIPORT_INFO_STATE: here 0 is ERROR and 2
		/// is BUSY, while there 0 is READY and 2 is ERROR. The enum type used must therefore match
		/// the item that was read.
		/// </summary>
		internal enum MULTIPORT_IDENT_STATE
		{
			MULTIPORT_IDENT_STATE_ERROR = 0,
			MULTIPORT_IDENT_STATE_OK = 1,
			MULTIPORT_IDENT_STATE_BUSY = 2
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_IDENT...STATE


		#region SYSTEM_PARAM_ID.MULTIPORT_IDENT...FORWARD    91532

		/// <summary>
		/// CCW is 0 and so the default; CW is 1.
		/// </summary>
		internal enum MULTIPORT_IDENT_FORWARD
		{
			MULTIPORT_IDENT_FORWARD_CCW = 0,
			MULTIPORT_IDENT_FORWARD_CW = 1
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_IDENT...FORWARD


		#region SYSTEM_PARAM_ID.MULTIPORT_CONTROL...DIRECTION         91522

		internal enum MULTIPORT_CONTROL_DIRECTION
		{
			MULTIPORT_CONTROL_DIRECTION_FORWARD = 0,
			MULTIPORT_CONTROL_DIRECTION_BACKWARD = 1,
			MULTIPORT_CONTROL_DIRECTION_AUTO = 2
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_CONTROL...DIRECTION


		#region SYSTEM_PARAM_ID.MULTIPORT_INFO...STATE                91524

		/// <summary>
		/// READY, BUSY and ERROR are 0, 1 and 2, as in MEMORY_PARA_STATE; only this enum adds
		/// NOTAVAILABLE 3.
		/// </summary>
		internal enum MULTIPORT_INFO_STATE
		{
			MULTIPORT_INFO_STATE_READY = 0,
			MULTIPORT_INFO_STATE_BUSY = 1,
			MULTIPORT_INFO_STATE_ERROR = 2,
			MULTIPORT_INFO_STATE_NOTAVAILABLE = 3
		}

		#endregion SYSTEM_PARAM_ID.MULTIPORT_INFO...STATE


		#region SYSTEM_PARAM_ID.MEMORY_PARA...ADDR       50007

		/// <summary>
		/// INTERN is 0 and EXTERN 1, the same order as the INTEXTSE values of item 6016.
		/// </summary>
		internal enum MEMORY_PARA_ADDR
		{
			MEMORY_PARA_ADDR_INTERN = 0,
			MEMORY_PARA_ADDR_EXTERN = 1
		}

		#endregion SYSTEM_PARAM_ID.MEMORY_PARA...ADDR


		#region SYSTEM_PARAM_ID.MEMORY_PARA...CMD        50002

		internal enum MEMORY_PARA_CMD
		{
			MEMORY_PARA_CMD_READ = 0,
			MEMORY_PARA_CMD_WRITE = 1
		}

		#endregion SYSTEM_PARAM_ID.MEMORY_PARA...CMD


		#region SYSTEM_PARAM_ID.MEMORY_PARA...STATE      50009

		internal enum MEMORY_PARA_STATE
		{
			MEMORY_PARA_STATE_READY = 0,
			MEMORY_PARA_STATE_BUSY = 1,
			MEMORY_PARA_STATE_ERROR = 2
		}

		#endregion SYSTEM_PARAM_ID.MEMORY_PARA...STATE


	}
}

// <- SYSTEMid.cs --------------------------------------------------
