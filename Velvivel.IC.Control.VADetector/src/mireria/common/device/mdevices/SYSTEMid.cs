/*
 * Defines two kinds of named integer constants and nothing else, so the class holds no state and
 * runs no code. The first group holds option values, small numbers from 0 to 3 whose meaning
 * depends on the item they belong to. The rest, starting at ROOT, are item numbers whose names
 * nest by underscore, such as SETUP, SETUP_AUX and SETUP_AUX_LOCK. Callers pick an item number
 * and, where one exists, an option value that shares its name prefix. The numbers do not follow
 * that nesting, so the hierarchy is carried only by the names.
 */
namespace Velvivel.IC.Control.VADetector.mireria.common.device.mdevices {


    /// <summary>
    /// Abstract with only const fields, so it is never instantiated and values are read as
    /// SYSTEMid.NAME or unqualified from a subclass; const values are compiled into each caller, so
    /// a changed number takes effect there only after that caller is rebuilt.
    /// </summary>
    public abstract class SYSTEMid {

        /// <summary>
        /// Only the ON setting has a name here and it is 0, not 1; the same holds for
        /// INFO_ASSEMBLY_REMBOX_AUTOPOLL_ON, SETUP_AUX_POLLMSBS_ON, SETUP_DOS_DOSINIT_ON,
        /// SETUP_DOS_EXUNITINIT_ON and DIAGNOSE_SIMI_HARDWARE_ON, so any other setting of those
        /// items has no name in this class.
        /// </summary>
        public const int MODE_CREATE_DELAYEDDELETE_ON = (0);

        /// <summary>
        /// Values for INFO_ASSEMBLY_MEAS_INTEXTSEL (6016); like the other option groups they start
        /// at 0 and rise by one, so 1 selects EXTERN.
        /// </summary>
        public const int INFO_ASSEMBLY_MEAS_INTEXTSEL_INTERN = (0);

        public const int INFO_ASSEMBLY_MEAS_INTEXTSEL_EXTERN = (1);

        /// <summary>
        /// Here OFF is 0 and ON is 1, the reverse of the lone ON constants that equal 0, so code
        /// should compare against the named constant of the matching group rather than treat any
        /// nonzero value as on.
        /// </summary>
        public const int INFO_ASSEMBLY_MEAS_READJUST_OFF = (0);

        public const int INFO_ASSEMBLY_MEAS_READJUST_ON = (1);

        /// <summary>
        /// Four choices for INFO_ASSEMBLY_MEAS_TSENSOR (6008), numbered 0 to 3; a value outside
        /// that range has no name here.
        /// </summary>
        public const int INFO_ASSEMBLY_MEAS_TSENSOR_PT1000 = (0);

        public const int INFO_ASSEMBLY_MEAS_TSENSOR_NTC = (1);

        public const int INFO_ASSEMBLY_MEAS_TSENSOR_NTCINT = (2);

        public const int INFO_ASSEMBLY_MEAS_TSENSOR_RESISTOR = (3);

        /// <summary>
        /// INFO_SERVICEDATA, INFO_ASSEMBLY_DOSUNITS_SERVICEDATA, INFO_ASSEMBLY_STIRRER_SERVICEDATA
        /// and MULTIPORT_IDENT_SERVICEDATA each have a MEMORYPROTOCOL0 value, and all four equal 0.
        /// </summary>
        public const int INFO_ASSEMBLY_DOSUNITS_SERVICEDATA_MEMORYPROTOCOL0 = (0);

        public const int INFO_ASSEMBLY_STIRRER_SERVICEDATA_MEMORYPROTOCOL0 = (0);

        public const int INFO_ASSEMBLY_REMBOX_AUTOPOLL_ON = (0);

        public const int INFO_SERVICEDATA_MEMORYPROTOCOL0 = (0);

        public const int MULTIPORT_IDENT_MODE_READ = (0);

        public const int MULTIPORT_IDENT_MODE_WRITE = (1);

        /// <summary>
        /// For MULTIPORT_IDENT_STATE 0 means ERROR and 1 OK, while for MULTIPORT_INFO_STATE and
        /// MEMORY_PARA_STATE 0 means READY and 2 ERROR, so a raw state can only be read once its
        /// item is known: a 0 from 91505 is MULTIPORT_IDENT_STATE_ERROR, but a 0 from 91524 is
        /// MULTIPORT_INFO_STATE_READY.
        /// </summary>
        public const int MULTIPORT_IDENT_STATE_ERROR = (0);

        public const int MULTIPORT_IDENT_STATE_OK = (1);

        public const int MULTIPORT_IDENT_STATE_BUSY = (2);

        /// <summary>
        /// CCW is 0 and CW is 1 for MULTIPORT_IDENT_FORWARD (91532); these stand apart from the
        /// FORWARD and BACKWARD values of the CONTROL and INFO direction groups even though FORWARD
        /// is 0 there as well.
        /// </summary>
        public const int MULTIPORT_IDENT_FORWARD_CCW = (0);

        public const int MULTIPORT_IDENT_FORWARD_CW = (1);

        public const int MULTIPORT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = (0);

        /// <summary>
        /// The control group names AUTO as 2, but MULTIPORT_INFO_DIRECTION names only FORWARD 0 and
        /// BACKWARD 1, so 2 has a name in the control group only.
        /// </summary>
        public const int MULTIPORT_CONTROL_DIRECTION_FORWARD = (0);

        public const int MULTIPORT_CONTROL_DIRECTION_BACKWARD = (1);

        public const int MULTIPORT_CONTROL_DIRECTION_AUTO = (2);

        /// <summary>
        /// MULTIPORT_INFO_STATE adds NOTAVAILABLE as 3, a value that neither MULTIPORT_IDENT_STATE
        /// nor MEMORY_PARA_STATE names.
        /// </summary>
        public const int MULTIPORT_INFO_STATE_READY = (0);

        public const int MULTIPORT_INFO_STATE_BUSY = (1);

        public const int MULTIPORT_INFO_STATE_ERROR = (2);

        public const int MULTIPORT_INFO_STATE_NOTAVAILABLE = (3);

        /// <summary>
        /// YES is 0 and NO is 1 for both POSITION0 and POSVALID, so treating the raw value as a
        /// truth value gives the opposite answer; compare with the _YES constant instead.
        /// </summary>
        public const int MULTIPORT_INFO_POSITION0_YES = (0);

        public const int MULTIPORT_INFO_POSITION0_NO = (1);

        public const int MULTIPORT_INFO_POSVALID_YES = (0);

        public const int MULTIPORT_INFO_POSVALID_NO = (1);

        public const int MULTIPORT_INFO_DIRECTION_FORWARD = (0);

        public const int MULTIPORT_INFO_DIRECTION_BACKWARD = (1);

        /// <summary>
        /// MEMORY_PARA_ADDR takes INTERN 0 or EXTERN 1, the same order as
        /// INFO_ASSEMBLY_MEAS_INTEXTSEL, and MEMORY_PARA_CMD takes READ 0 or WRITE 1.
        /// </summary>
        public const int MEMORY_PARA_ADDR_INTERN = (0);

        public const int MEMORY_PARA_ADDR_EXTERN = (1);

        public const int MEMORY_PARA_CMD_READ = (0);

        public const int MEMORY_PARA_CMD_WRITE = (1);

        public const int MEMORY_PARA_STATE_READY = (0);

        public const int MEMORY_PARA_STATE_BUSY = (1);

        public const int MEMORY_PARA_STATE_ERROR = (2);

        public const int SETUP_AUX_POLLMSBS_ON = (0);

        /// <summary>
        /// Unlike SETUP_AUX_POLLMSBS just above, BURNINTEST names both settings, with OFF 0 and ON
        /// 1.
        /// </summary>
        public const int SETUP_AUX_BURNINTEST_OFF = (0);

        public const int SETUP_AUX_BURNINTEST_ON = (1);

        public const int SETUP_DOS_DOSINIT_ON = (0);

        public const int SETUP_DOS_EXUNITINIT_ON = (0);

        /// <summary>
        /// Four choices 0 to 3 for SETUP_WETPARTS_COCK_MOVE (203); the option NOTOVER, valued 3, is
        /// distinct from the item SETUP_WETPARTS_COCK_NOTOVER (202), so the two numbers cannot
        /// stand in for each other.
        /// </summary>
        public const int SETUP_WETPARTS_COCK_MOVE_DESC = (0);

        public const int SETUP_WETPARTS_COCK_MOVE_ASC = (1);

        public const int SETUP_WETPARTS_COCK_MOVE_AUTO = (2);

        public const int SETUP_WETPARTS_COCK_MOVE_NOTOVER = (3);

        public const int DIAGNOSE_SIMI_HARDWARE_ON = (0);

        /// <summary>
        /// DIAGNOSE_MEASSIMI_TYPE runs OFF 0, TRACE 1, FIX 2, SIMI 3, so 0 is the only value
        /// without a simulated measurement type named.
        /// </summary>
        public const int DIAGNOSE_MEASSIMI_TYPE_OFF = (0);

        public const int DIAGNOSE_MEASSIMI_TYPE_TRACE = (1);

        public const int DIAGNOSE_MEASSIMI_TYPE_FIX = (2);

        public const int DIAGNOSE_MEASSIMI_TYPE_SIMI = (3);

        /// <summary>
        /// Item numbers start here; ROOT is 0, which many option constants above also equal, so a
        /// bare 0 says nothing until it is known whether it is an item or an option.
        /// </summary>
        public const int ROOT = (0);

        /// <summary>
        /// MODE (6) is numbered above its children CREATE (4) and DELETE (5), while
        /// MODE_CREATE_DELAYEDDELETE (56) and MODE_DELETEALL (55) lie far from both, so a child
        /// number cannot be derived from its parent.
        /// </summary>
        public const int MODE = (6);

        public const int MODE_CREATE = (4);

        public const int MODE_CREATE_PROCESSNO = (1);

        public const int MODE_CREATE_SERVICE = (3);

        public const int MODE_CREATE_DELAYEDDELETE = (56);

        public const int MODE_DELETE = (5);

        public const int MODE_DELETE_PROCESSNO = (2);

        public const int MODE_DELETEALL = (55);

        /// <summary>
        /// INFO_STATUS and INFO_ERROR are far larger than their parent INFO (14), so a range check
        /// cannot decide membership in the INFO branch.
        /// </summary>
        public const int INFO = (14);

        public const int INFO_STATUS = (3145728);

        public const int INFO_ASSEMBLY = (13);

        public const int INFO_ASSEMBLY_PROG = (12);

        public const int INFO_ASSEMBLY_DEVICETYPE = (111);

        public const int INFO_ASSEMBLY_VERSIONCONTROL = (16);

        /// <summary>
        /// MEAS children occupy 6001 to 6023 above the parent 6000, but declaration order differs
        /// from numeric order (INTEXTSEL 6016 precedes TEMP 6007); 6024 is the first number above
        /// the block not used in this class.
        /// </summary>
        public const int INFO_ASSEMBLY_MEAS = (6000);

        public const int INFO_ASSEMBLY_MEAS_IDX = (6001);

        public const int INFO_ASSEMBLY_MEAS_TYPE = (6002);

        public const int INFO_ASSEMBLY_MEAS_LOCK = (6003);

        public const int INFO_ASSEMBLY_MEAS_SPEC = (6004);

        public const int INFO_ASSEMBLY_MEAS_DATE = (6005);

        public const int INFO_ASSEMBLY_MEAS_SERIAL = (6006);

        public const int INFO_ASSEMBLY_MEAS_INTEXTSEL = (6016);

        public const int INFO_ASSEMBLY_MEAS_READJUST = (6017);

        public const int INFO_ASSEMBLY_MEAS_TEMP = (6007);

        public const int INFO_ASSEMBLY_MEAS_TSENSOR = (6008);

        public const int INFO_ASSEMBLY_MEAS_NTCBWERT = (6009);

        public const int INFO_ASSEMBLY_MEAS_NTCREF = (6010);

        public const int INFO_ASSEMBLY_MEAS_BEZ = (6011);

        public const int INFO_ASSEMBLY_MEAS_DEVUNITNO = (6018);

        public const int INFO_ASSEMBLY_MEAS_DFSERIES = (6019);

        public const int INFO_ASSEMBLY_MEAS_DFSERIAL = (6020);

        public const int INFO_ASSEMBLY_MEAS_DFORDERNO = (6021);

        public const int INFO_ASSEMBLY_MEAS_DFUNITNO = (6022);

        public const int INFO_ASSEMBLY_MEAS_DFTYPE = (6023);

        /// <summary>
        /// Each ADC has a RAW and a CALC number in consecutive pairs: ADC1 6012 and 6013, ADC2 6014
        /// and 6015.
        /// </summary>
        public const int INFO_ASSEMBLY_MEAS_ADC1_RAW = (6012);

        public const int INFO_ASSEMBLY_MEAS_ADC1_CALC = (6013);

        public const int INFO_ASSEMBLY_MEAS_ADC2_RAW = (6014);

        public const int INFO_ASSEMBLY_MEAS_ADC2_CALC = (6015);

        /// <summary>
        /// Under INFO_ASSEMBLY, PORTS, DOSUNITS, MEAS, STIRRER and REMBOX each take a thousand
        /// block (4000 to 8000) with children just above the parent; the DOSUNITS and STIRRER
        /// SERVICEDATA items break this at 1000001 and 1000002.
        /// </summary>
        public const int INFO_ASSEMBLY_PORTS = (4000);

        public const int INFO_ASSEMBLY_PORTS_IDX = (4001);

        public const int INFO_ASSEMBLY_PORTS_ELEMENTS = (4002);

        public const int INFO_ASSEMBLY_DOSUNITS = (5000);

        public const int INFO_ASSEMBLY_DOSUNITS_IDX = (5001);

        public const int INFO_ASSEMBLY_DOSUNITS_TYPE = (5002);

        public const int INFO_ASSEMBLY_DOSUNITS_LOCK = (5003);

        public const int INFO_ASSEMBLY_DOSUNITS_ADDRESS = (5004);

        public const int INFO_ASSEMBLY_DOSUNITS_EXV = (5005);

        public const int INFO_ASSEMBLY_DOSUNITS_SERIAL = (5006);

        public const int INFO_ASSEMBLY_DOSUNITS_LED = (5007);

        public const int INFO_ASSEMBLY_DOSUNITS_SERVICEDATA = (1000001);

        public const int INFO_ASSEMBLY_STIRRER = (7000);

        public const int INFO_ASSEMBLY_STIRRER_IDX = (7001);

        public const int INFO_ASSEMBLY_STIRRER_TYPE = (7002);

        public const int INFO_ASSEMBLY_STIRRER_LOCK = (7004);

        public const int INFO_ASSEMBLY_STIRRER_ADDRESS = (7005);

        public const int INFO_ASSEMBLY_STIRRER_SPEED = (7003);

        public const int INFO_ASSEMBLY_STIRRER_SERIAL = (7006);

        public const int INFO_ASSEMBLY_STIRRER_SERVICEDATA = (1000002);

        public const int INFO_ASSEMBLY_REMBOX = (8000);

        /// <summary>
        /// POLL and POLLEDINPUTS take 8010 and 8011, after AUTOPOLL at 8008, so 8009 is unused in
        /// the REMBOX block.
        /// </summary>
        public const int INFO_ASSEMBLY_REMBOX_POLL = (8010);

        public const int INFO_ASSEMBLY_REMBOX_POLLEDINPUTS = (8011);

        public const int INFO_ASSEMBLY_REMBOX_IDX = (8001);

        public const int INFO_ASSEMBLY_REMBOX_TYPE = (8006);

        public const int INFO_ASSEMBLY_REMBOX_ADDRESS = (8007);

        public const int INFO_ASSEMBLY_REMBOX_LOCK = (8002);

        public const int INFO_ASSEMBLY_REMBOX_OUTPUTS = (8003);

        public const int INFO_ASSEMBLY_REMBOX_INPUTS = (8004);

        public const int INFO_ASSEMBLY_REMBOX_CHANGE = (8005);

        public const int INFO_ASSEMBLY_REMBOX_AUTOPOLL = (8008);

        /// <summary>
        /// INFO_ASSEMBLY_TEMP uses 24, outside the thousand blocks of its siblings.
        /// </summary>
        public const int INFO_ASSEMBLY_TEMP = (24);

        /// <summary>
        /// AVAILABLE and LIST have the same shape, a branch followed by its IDX and SERVICE
        /// children: 9001, 9002, 9003 and 9004, 9005, 9006.
        /// </summary>
        public const int INFO_PROCESSES = (9000);

        public const int INFO_PROCESSES_AVAILABLE = (9001);

        public const int INFO_PROCESSES_AVAILABLE_IDX = (9002);

        public const int INFO_PROCESSES_AVAILABLE_SERVICE = (9003);

        public const int INFO_PROCESSES_LIST = (9004);

        public const int INFO_PROCESSES_LIST_IDX = (9005);

        public const int INFO_PROCESSES_LIST_SERVICE = (9006);

        /// <summary>
        /// INFO_ERROR's children are its own number plus 1, 2 and 3 (1048577 to 1048579).
        /// </summary>
        public const int INFO_ERROR = (1048576);

        public const int INFO_ERROR_IDX = (1048577);

        public const int INFO_ERROR_CODE = (1048578);

        public const int INFO_ERROR_TIME = (1048579);

        public const int INFO_SERVICEDATA = (1000000);

        /// <summary>
        /// MULTIPORT spans 91501 to 91532; IDENT children are split between 91504 to 91514 and
        /// 91529 to 91532 with CONTROL and INFO between them, and 91513 and 91515 to 91517 are
        /// unused.
        /// </summary>
        public const int MULTIPORT = (91501);

        public const int MULTIPORT_IDX = (91502);

        public const int MULTIPORT_IDENT = (91503);

        public const int MULTIPORT_IDENT_MODE = (91504);

        public const int MULTIPORT_IDENT_STATE = (91505);

        public const int MULTIPORT_IDENT_SERIAL = (91506);

        public const int MULTIPORT_IDENT_PCBSERIAL = (91507);

        public const int MULTIPORT_IDENT_BAUGRUPPENNR = (91508);

        public const int MULTIPORT_IDENT_SCHALTZYKLEN = (91509);

        public const int MULTIPORT_IDENT_MAXPOSITIONS = (91529);

        public const int MULTIPORT_IDENT_INITPOSITION = (91530);

        public const int MULTIPORT_IDENT_STEPSPERSWITCH = (91531);

        public const int MULTIPORT_IDENT_FORWARD = (91532);

        public const int MULTIPORT_IDENT_VERSION = (91510);

        public const int MULTIPORT_IDENT_SERVICEDATA = (91511);

        public const int MULTIPORT_IDENT_MSB = (91512);

        public const int MULTIPORT_IDENT_MSB_POS = (91514);

        public const int MULTIPORT_CONTROL = (91518);

        public const int MULTIPORT_CONTROL_INIT = (91519);

        public const int MULTIPORT_CONTROL_POSITION = (91520);

        public const int MULTIPORT_CONTROL_BLOCKEDPOSITIONS = (91521);

        public const int MULTIPORT_CONTROL_DIRECTION = (91522);

        public const int MULTIPORT_INFO = (91523);

        public const int MULTIPORT_INFO_STATE = (91524);

        public const int MULTIPORT_INFO_POSITION = (91525);

        public const int MULTIPORT_INFO_POSITION0 = (91528);

        public const int MULTIPORT_INFO_POSVALID = (91526);

        public const int MULTIPORT_INFO_DIRECTION = (91527);

        /// <summary>
        /// ASSEMBLY numbers count down from parent to child: ASSEMBLY 11, ASSEMBLY_BEEP 10, then
        /// CYCLES, HIGHTIME and LOWTIME 9, 8 and 7; STIRRER (23, 22, 21) and LEDS (31, 30, 29) run
        /// the same way, REMBOX (28, 27, 25, 26) nearly so.
        /// </summary>
        public const int ASSEMBLY = (11);

        public const int ASSEMBLY_BEEP = (10);

        public const int ASSEMBLY_BEEP_CYCLES = (9);

        public const int ASSEMBLY_BEEP_HIGHTIME = (8);

        public const int ASSEMBLY_BEEP_LOWTIME = (7);

        public const int ASSEMBLY_REMBOX = (28);

        public const int ASSEMBLY_REMBOX_IDX = (27);

        public const int ASSEMBLY_REMBOX_MASK = (25);

        public const int ASSEMBLY_REMBOX_LEVEL = (26);

        public const int ASSEMBLY_STIRRER = (23);

        public const int ASSEMBLY_STIRRER_IDX = (22);

        public const int ASSEMBLY_STIRRER_SPEED = (21);

        /// <summary>
        /// ASSEMBLY_POLRESET uses 7010 to 7012, inside the 7000s also used by INFO_ASSEMBLY_STIRRER
        /// (7000 to 7006), so that numeric block is shared by two branches.
        /// </summary>
        public const int ASSEMBLY_POLRESET = (7010);

        public const int ASSEMBLY_POLRESET_0 = (7011);

        public const int ASSEMBLY_POLRESET_1 = (7012);

        public const int ASSEMBLY_LEDS = (31);

        public const int ASSEMBLY_LEDS_IDX = (30);

        public const int ASSEMBLY_LEDS_STATE = (29);

        /// <summary>
        /// MEMORY (49999) sits just below MEMORY_PARA (50000), and the PARA children (50001 to
        /// 50003, 50007 to 50009) interleave with the DATA block (50004 to 50006).
        /// </summary>
        public const int MEMORY = (49999);

        public const int MEMORY_PARA = (50000);

        public const int MEMORY_PARA_PORT = (50001);

        public const int MEMORY_PARA_POS = (50008);

        public const int MEMORY_PARA_ADDR = (50007);

        public const int MEMORY_PARA_CMD = (50002);

        public const int MEMORY_PARA_MAX = (50003);

        public const int MEMORY_PARA_STATE = (50009);

        public const int MEMORY_DATA = (50004);

        public const int MEMORY_DATA_IDX = (50005);

        public const int MEMORY_DATA_VAL = (50006);

        /// <summary>
        /// SETUP (20) and SETUP_AUX (19) follow the downward style, but SETUP_AUX children spread
        /// from 17 to 1778.
        /// </summary>
        public const int SETUP = (20);

        public const int SETUP_AUX = (19);

        public const int SETUP_AUX_POWERON = (17);

        public const int SETUP_AUX_SOFTRESET = (1777);

        public const int SETUP_AUX_FLASHINIT = (1778);

        public const int SETUP_AUX_POLLMSBS = (152);

        public const int SETUP_AUX_TIME = (151);

        /// <summary>
        /// INSTRID, DEVICEID and DEVICETYPE each have a VALUE child with no fixed offset from its
        /// parent: 1555 and 15, 1566 and 156, 1567 and 157.
        /// </summary>
        public const int SETUP_AUX_INSTRID = (1555);

        public const int SETUP_AUX_INSTRID_VALUE = (15);

        public const int SETUP_AUX_DEVICEID = (1566);

        public const int SETUP_AUX_DEVICEID_VALUE = (156);

        public const int SETUP_AUX_DEVICETYPE = (1567);

        public const int SETUP_AUX_DEVICETYPE_VALUE = (157);

        public const int SETUP_AUX_PCB = (1568);

        public const int SETUP_AUX_PCB_PCBSERIAL = (1569);

        public const int SETUP_AUX_PCB_BAUGRUPPENNR = (1570);

        public const int SETUP_AUX_BURNIN = (1571);

        public const int SETUP_AUX_BURNINTEST = (153);

        /// <summary>
        /// Each lock target forms a descending triple of branch, IDX and PROCESS: MEAS 42, 41, 40;
        /// DOSUNITS 45, 44, 43; STIRRER 48, 47, 46; REMBOX breaks the step with 52, 50, 49, leaving
        /// 51 unused, and LOCK itself is 53.
        /// </summary>
        public const int SETUP_AUX_LOCK = (53);

        public const int SETUP_AUX_LOCK_MEAS = (42);

        public const int SETUP_AUX_LOCK_MEAS_IDX = (41);

        public const int SETUP_AUX_LOCK_MEAS_PROCESS = (40);

        public const int SETUP_AUX_LOCK_DOSUNITS = (45);

        public const int SETUP_AUX_LOCK_DOSUNITS_IDX = (44);

        public const int SETUP_AUX_LOCK_DOSUNITS_PROCESS = (43);

        public const int SETUP_AUX_LOCK_STIRRER = (48);

        public const int SETUP_AUX_LOCK_STIRRER_IDX = (47);

        public const int SETUP_AUX_LOCK_STIRRER_PROCESS = (46);

        public const int SETUP_AUX_LOCK_REMBOX = (52);

        public const int SETUP_AUX_LOCK_REMBOX_IDX = (50);

        public const int SETUP_AUX_LOCK_REMBOX_PROCESS = (49);

        public const int SETUP_DOS = (18);

        public const int SETUP_DOS_DOSINIT = (181);

        public const int SETUP_DOS_EXUNITINIT = (187);

        public const int SETUP_DOS_WAITSTEP = (209);

        public const int SETUP_DOS_WAITFILL = (212);

        /// <summary>
        /// SETUP_DOS_INIT (182) is followed by INIT_0 to INIT_3 at 183 to 186, so INIT_n is 183
        /// plus n, and EXUNITINIT takes the next number, 187.
        /// </summary>
        public const int SETUP_DOS_INIT = (182);

        public const int SETUP_DOS_INIT_0 = (183);

        public const int SETUP_DOS_INIT_1 = (184);

        public const int SETUP_DOS_INIT_2 = (185);

        public const int SETUP_DOS_INIT_3 = (186);

        public const int SETUP_POWERMONITOR = (1800);

        public const int SETUP_POWERMONITOR_DELAY = (1801);

        public const int SETUP_WETPARTS = (170);

        public const int SETUP_WETPARTS_IDX = (199);

        public const int SETUP_WETPARTS_TYPE = (171);

        public const int SETUP_WETPARTS_EXV = (174);

        public const int SETUP_WETPARTS_STATE = (179);

        /// <summary>
        /// TIP1, TIP2, AIR and FLASK each use a hundreds block with the base at x00, DIAM x01,
        /// LENGTH x02 and COCK x03; for TIP2 that gives 400, 401, 402 and 403, and GLPTEST fills
        /// 700 to 703 with other children.
        /// </summary>
        public const int SETUP_WETPARTS_TIP1 = (300);

        public const int SETUP_WETPARTS_TIP1_LENGTH = (302);

        public const int SETUP_WETPARTS_TIP1_DIAM = (301);

        public const int SETUP_WETPARTS_TIP1_COCK = (303);

        public const int SETUP_WETPARTS_TIP2 = (400);

        public const int SETUP_WETPARTS_TIP2_LENGTH = (402);

        public const int SETUP_WETPARTS_TIP2_DIAM = (401);

        public const int SETUP_WETPARTS_TIP2_COCK = (403);

        public const int SETUP_WETPARTS_FLASK = (600);

        public const int SETUP_WETPARTS_FLASK_LENGTH = (602);

        public const int SETUP_WETPARTS_FLASK_DIAM = (601);

        public const int SETUP_WETPARTS_FLASK_COCK = (603);

        public const int SETUP_WETPARTS_AIR = (500);

        public const int SETUP_WETPARTS_AIR_LENGTH = (502);

        public const int SETUP_WETPARTS_AIR_DIAM = (501);

        public const int SETUP_WETPARTS_AIR_COCK = (503);

        /// <summary>
        /// COCK (201), NOTOVER (202), MOVE (203) and END (211) ascend, while the AUX children below
        /// run down: ADJUST 206, ADJUST1 205, ADJUST2 204.
        /// </summary>
        public const int SETUP_WETPARTS_COCK = (201);

        public const int SETUP_WETPARTS_COCK_MOVE = (203);

        public const int SETUP_WETPARTS_COCK_NOTOVER = (202);

        public const int SETUP_WETPARTS_COCK_END = (211);

        public const int SETUP_WETPARTS_AUX = (200);

        public const int SETUP_WETPARTS_AUX_ADJUST = (206);

        public const int SETUP_WETPARTS_AUX_ADJUST1 = (205);

        public const int SETUP_WETPARTS_AUX_ADJUST2 = (204);

        public const int SETUP_WETPARTS_GLPTEST = (700);

        public const int SETUP_WETPARTS_GLPTEST_LASTPREP = (701);

        public const int SETUP_WETPARTS_GLPTEST_INTERVAL = (702);

        public const int SETUP_WETPARTS_GLPTEST_ACTION = (703);

        /// <summary>
        /// DATA (176) has MAX at 175, DATA_DATA at 177 and FROM at 178, so its children sit on both
        /// sides of it.
        /// </summary>
        public const int SETUP_WETPARTS_DATA = (176);

        public const int SETUP_WETPARTS_DATA_FROM = (178);

        public const int SETUP_WETPARTS_DATA_MAX = (175);

        public const int SETUP_WETPARTS_DATA_DATA = (177);

        /// <summary>
        /// SENSORS children step by 10 from 30000: IDX 30010, TYPE 30020, STATE 30030, BLOCK 30040,
        /// DELETE 30050, READ 30060, WRITE 30080, with 30070 unused and WRITE, READ, DELETE
        /// declared in reverse numeric order.
        /// </summary>
        public const int SETUP_SENSORS = (30000);

        public const int SETUP_SENSORS_IDX = (30010);

        public const int SETUP_SENSORS_TYPE = (30020);

        public const int SETUP_SENSORS_STATE = (30030);

        public const int SETUP_SENSORS_BLOCK = (30040);

        public const int SETUP_SENSORS_WRITE = (30080);

        public const int SETUP_SENSORS_READ = (30060);

        public const int SETUP_SENSORS_DELETE = (30050);

        /// <summary>
        /// DIAGNOSE (40000) has LOAD and STOP at 40001 and 40002, but its sub-branches lie between
        /// 1003 and 30020, so no range marks the branch.
        /// </summary>
        public const int DIAGNOSE = (40000);

        public const int DIAGNOSE_LOAD = (40001);

        public const int DIAGNOSE_STOP = (40002);

        /// <summary>
        /// MTX (2003) has LOG and STATISTIC at 2000 and 2001, but STATUS at 3002.
        /// </summary>
        public const int DIAGNOSE_MTX = (2003);

        public const int DIAGNOSE_MTX_LOG = (2000);

        public const int DIAGNOSE_MTX_STATISTIC = (2001);

        public const int DIAGNOSE_MTX_STATUS = (3002);

        public const int DIAGNOSE_MEMORY = (20030);

        public const int DIAGNOSE_MEMORY_HEAP = (20010);

        public const int DIAGNOSE_MEMORY_STACK = (30020);

        public const int DIAGNOSE_MEMORY_CRASH = (20040);

        public const int DIAGNOSE_SIMI = (10000);

        public const int DIAGNOSE_SIMI_HARDWARE = (10005);

        public const int DIAGNOSE_MEASSIMI = (11000);

        public const int DIAGNOSE_MEASSIMI_IDX = (11001);

        public const int DIAGNOSE_MEASSIMI_TYPE = (11002);

        public const int DIAGNOSE_MEASSIMI_VALUE = (11003);

        public const int DIAGNOSE_MEASSIMI_NOISE = (11004);

        public const int DIAGNOSE_MEASSIMI_DRIFT = (11005);

        public const int DIAGNOSE_MEASSIMI_TEMP = (11006);

        public const int DIAGNOSE_MEASSIMI_ERROR = (11007);

        /// <summary>
        /// DEBUG (20000) has DUMP at 20001, then LEVEL, F0 to F4 and STRING at 20002 to 20008, so
        /// F&lt;n&gt; is 20003 plus n, for example F2 at 20005.
        /// </summary>
        public const int DIAGNOSE_DEBUG = (20000);

        public const int DIAGNOSE_DEBUG_LEVEL = (20002);

        public const int DIAGNOSE_DEBUG_F0 = (20003);

        public const int DIAGNOSE_DEBUG_F1 = (20004);

        public const int DIAGNOSE_DEBUG_F2 = (20005);

        public const int DIAGNOSE_DEBUG_F3 = (20006);

        public const int DIAGNOSE_DEBUG_F4 = (20007);

        public const int DIAGNOSE_DEBUG_STRING = (20008);

        public const int DIAGNOSE_DEBUG_DUMP = (20001);

        /// <summary>
        /// DIAGNOSE_CRASH is 1003, yet its children ADDRESSERROR and FLOATINGPOINT take 20041 and
        /// 20042, right after DIAGNOSE_MEMORY_CRASH at 20040.
        /// </summary>
        public const int DIAGNOSE_CRASH = (1003);

        public const int DIAGNOSE_CRASH_ADDRESSERROR = (20041);

        public const int DIAGNOSE_CRASH_FLOATINGPOINT = (20042);

        /// <summary>
        /// MSB children PORT, POS, LEN, DATAOUT and DATAIN are consecutive from 20011 to 20015.
        /// </summary>
        public const int DIAGNOSE_MSB = (20010);

        public const int DIAGNOSE_MSB_PORT = (20011);

        public const int DIAGNOSE_MSB_POS = (20012);

        public const int DIAGNOSE_MSB_LEN = (20013);

        public const int DIAGNOSE_MSB_DATAOUT = (20014);

        public const int DIAGNOSE_MSB_DATAIN = (20015);

        /// <summary>
        /// SERVICES (20050) is followed by LIST, INFOS and STATES at 20051 to 20053.
        /// </summary>
        public const int DIAGNOSE_SERVICES = (20050);

        public const int DIAGNOSE_SERVICES_LIST = (20051);

        public const int DIAGNOSE_SERVICES_INFOS = (20052);

        public const int DIAGNOSE_SERVICES_STATES = (20053);
    }
}
