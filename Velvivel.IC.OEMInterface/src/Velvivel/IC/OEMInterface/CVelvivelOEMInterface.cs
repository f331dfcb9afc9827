/*
 * Declares the contract through which callers drive connected instruments by number, together with
 * the enums passed across it. Every method that takes a device argument returns a ReturnState and
 * hands data back through ref parameters. Setup, device counting and number checks instead use
 * bool, int or void. The calls cover dosing, sample-changer towers, digital lines, configuration
 * files and measurements. FUNCTIONS, SERVICE, DeviceState and PID supply numeric codes, and their
 * values come either from member order or from explicit assignment.
 */
namespace Velvivel.IC.OEMInterface
{
    public interface CVelvivelOEMInterface
    {
        /// <summary>
        /// These checks and Interfacemap report through a bool or an int rather than a ReturnState,
        /// so a rejected number shows up only in that return value.
        /// </summary>
        bool CheckValidDeviceNumber(int gn);
        bool CheckValidSubDeviceNumber(int dn);
        int Interfacemap(int Gn);
        /// <summary>
        /// Initialisation reports success as a bool, unlike the ReturnState used by the per-device
        /// calls.
        /// </summary>
        bool InitVelvivelOEMInterface();
        ReturnState Disconnect(int device);
        void Shutdown();
        int GetNumberOfDevices();
        /// <summary>
        /// The type, serial-number, error-text and program-version getters each come as a pair: one
        /// without a size and one that adds a buffer size for the string.
        /// </summary>
        ReturnState GetDeviceType(int device, ref string type);
        ReturnState GetDeviceType(int device, ref string type, int typeBufSize);
        ReturnState GetDeviceSerialNumber(int device, ref string serialNumber);
        ReturnState GetDeviceSerialNumber(int device, ref string serialNumber, int serialBufSize);
        /// <summary>
        /// The first Query overload passes the query by value. The second passes it by ref and adds
        /// sizes for both the query and the response strings.
        /// </summary>
        ReturnState Query(int device, string qry, ref string response);
        ReturnState Query(int device, ref string query, int querySize, ref string response, int responseSize);
        ReturnState GetGeneralError(int device, int errorNumber, ref string errorCode);
        ReturnState GetGeneralError(int device, int errorNumber, ref string errorCode, int errorBufSize);
        ReturnState GetSpecificError(int device, int errorNumber, ref string errorCode);
        ReturnState GetSpecificError(int device, int errorNumber, ref string errorCode, int errorBufSize);
        ReturnState ClearErrorStack(int device);
        ReturnState GetProgramVersion(int device, ref string programVersion);
        ReturnState GetProgramVersion(int device, ref string programVersion, int progVerBufSize);
        /// <summary>
        /// StateOfDevice fills a DeviceState, numbered below, while Status yields only a bool.
        /// </summary>
        ReturnState StateOfDevice(int device, ref DeviceState deviceState);
        ReturnState Status(int device, ref bool state);
        ReturnState StopDevice(int device);
        ReturnState Hold(int device);
        ReturnState Continue(int device);
        ReturnState GetStopType(int device, ref int stopType);
        ReturnState GetCylVolume(int device, ref int volume);
        /// <summary>
        /// The move is typed as CockMove but notOver is a plain int, so the signature does not tie
        /// notOver to the NotOverSpecifiedPort (3) move.
        /// </summary>
        ReturnState DU_Cock(int device, int port, CockMove move, int notOver);
        ReturnState ZeroAdjust(int device, float revRate);
        ReturnState Adjust(int device, Direction direction);
        ReturnState GoPos(int device, int position, float rate);
        ReturnState DU_ToEnd(int device, float fwdRate);
        /// <summary>
        /// Both a forward and a reverse rate travel with the Direction, so one call carries the
        /// rates for either direction.
        /// </summary>
        ReturnState DU_MakeStep(int device, int fillPort, float volume, Direction direction, float fwdRate, float revRate);
        ReturnState DU_Fill(int device, int port, float revRate);
        ReturnState DU_Exchange(int device, int port, float revRate);
        ReturnState PistonPos(int device, ref int position);
        ReturnState Volume(int device, ref float volume);
        ReturnState CockPos(int device, ref int position);
        /// <summary>
        /// DU_Prep and DU_Empty share one parameter list: three port, volume and rate triples
        /// labelled in, out and spec, in that order.
        /// </summary>
        ReturnState DU_Prep(int device, int inPort, float inVolume, float inRate, int outPort, float outVolume, float outRate, int specPort, float specVolume, float specRate);
        ReturnState DU_Empty(int device, int inPort, float inVolume, float inRate, int outPort, float outVolume, float outRate, int specPort, float specVolume, float specRate);
        ReturnState Stirrer(int device, int speed);
        /// <summary>
        /// GetDigitalInputs has a plain, an indexed and a sized overload, while GetDigitalOutputs
        /// exists only in the indexed form. Both return the bits as a string.
        /// </summary>
        ReturnState SetDigitalOutputs(int device, int mask, int level);
        ReturnState GetDigitalInputs(int device, ref string bitMapString);
        ReturnState GetDigitalInputs(int device, int index, ref string bitMapString);
        ReturnState GetDigitalInputs(int device, ref string bitMapString, int bitMapStringSize);
        ReturnState GetDigitalOutputs(int device, int index, ref string bitMapString);
        ReturnState ConfigReadWrite(int device);
        /// <summary>
        /// The configFullPath variants take a file path and the XML variants take the document
        /// text. All of them pass a ref string, so an implementation is able to write back into the
        /// caller's variable.
        /// </summary>
        ReturnState ConfigWrite(int device, ref string configFullPath);
        ReturnState ConfigXMLWrite(int device, ref string configXML);
        ReturnState ConfigRead(int device, ref string configFullPath);
        ReturnState ConfigXMLRead(int device, ref string configXML);
        ReturnState ConfigLog(int device, ref string configFullPath);
        ReturnState RackWrite(int device, ref string rackFullPath);
        ReturnState RackReset(int device);
        /// <summary>
        /// Tower calls take the tower index right after the device. Positions are float for Lift
        /// and LiftPos but int for Move and RackPos.
        /// </summary>
        ReturnState Lift(int device, int tower, float position, int liftrate);
        ReturnState InitPos(int device);
        ReturnState Move(int device, int tower, int position, int shiftrate, int direction, int swingrate);
        ReturnState Swing(int device, int tower, float angle, int swingrate);
        ReturnState LiftPos(int device, int tower, ref float position);
        ReturnState SwingAngle(int device, int tower, ref float angle);
        ReturnState RackPos(int device, int tower, ref int position);
        ReturnState RackCode(int device, ref int code);
        ReturnState StirTower(int device, int tower, int stirringrate);
        ReturnState Pump(int device, int tower, int pump);
        ReturnState Valve(int device, int tower, int valve);
        ReturnState PerPump(int device, int speed);
        ReturnState Inject(int device, int state);
        /// <summary>
        /// Every measurement call starts with drift, minTime, maxTime and stopMeas, and the
        /// parameters that follow are specific to the method. MeasT has none beyond those four.
        /// </summary>
        ReturnState MeasPh(int device, float drift, int minTime, int maxTime, float stopMeas, float pHas, float slope, float temp);
        ReturnState MeasU(int device, float drift, int minTime, int maxTime, float stopMeas, float temp);
        ReturnState MeasIpol(int device, float drift, int minTime, int maxTime, float stopMeas, int ipol, float temp);
        ReturnState MeasUpol(int device, float drift, int minTime, int maxTime, float stopMeas, int upol, float temp);
        ReturnState MeasT(int device, float drift, int minTime, int maxTime, float stopMeas);
        /// <summary>
        /// Three values come back here and six from GetMeasResults. These match, in count and
        /// order, the GET_MEASVAL_* and GET_MEASRES_* members of FUNCTIONS.
        /// </summary>
        ReturnState GetCurMeasVal(int device, ref float time, ref float measVal, ref float temp);
        ReturnState GetMeasResults(int device, ref float time, ref bool tempMeasured, ref float tempInit, ref float tempFinal, ref float measInit, ref float measFinal);
        ReturnState MeasCond(int device, float drift, int minTime, int maxTime, float stopMeas, float temp, float cellConst, float referenceTemp, bool useDinCoeff, float alphaTC);
    }

    /// <summary>
    /// Ok is first and therefore has the value 0, which equals default(ReturnState). A ReturnState
    /// that was never assigned reads as Ok.
    /// </summary>
    public enum ReturnState : int { Ok, NotValidDeviceAddress, CommError, ArgError, NvAction, FileNotFound, CorruptConfigData, Error }

    /// <summary>
    /// With explicit values 0 to 3, reordering the members leaves each member's number unchanged.
    /// </summary>
    public enum CockMove : int
    {
        Ascending       = 0,
        Descending		= 1,
        Auto			= 2,
        NotOverSpecifiedPort = 3,
    }

    public enum Direction : int
    {
        Forward         = 0,
        Reverse         = 1,
    }

    /// <summary>
    /// Only the first member has an explicit value, and each later one counts up by one. For
    /// example, C_STOP is 16, MEAS_PH is 50 and INIT_POS, placed after UNKOWN, is 76. Inserting or
    /// removing a member shifts every later number.
    /// </summary>
    public enum FUNCTIONS : int
    {
        GET_CYL_VOLUME = 0x00,
        SET_COCK,
        DO_COCK,
        ZERO_ADJUST,
        ADJUST,
        GO_POS,
        TO_END,
        SET_MAKE_STEP,
        DO_MAKE_STEP,
        SET_FILL,
        DO_FILL,
        SET_EXCHANGE,
        DO_EXCHANGE,
        BURET_STATUS,
        CHANGER_STATUS,
        STIRRER,
        C_STOP,
        C_HOLD,
        C_CONTINUE,
        SET_PREP_EMPTY,
        PREP,
        EMPTY,
        GET_GENERAL_ERROR,
        GET_SPECIFIC_ERROR,
        GET_STOP_TYPE,
        GET_SERIALNUMBER,
        GET_DEVICE_SERIALNUMBER,
        GET_SUBDEVICE_SERIALNUMBER,
        GET_PROGRAM_VERSION,
        REMOTEBOX_OUTPUT,
        REMOTEBOX_INPUT,
        RACK_WRITE,
        RACK_WRITE_GO,
        LIFT,
        MOVE,
        SWING,
        RACK_RESET,
        LIFT_INFO,
        SWINGHEAD_INFO,
        CONFIG_WRITE,
        CONFIG_WRITE_GO,
        CONFIG_READ,
        CONFIG_READ_LOG,
        RACK_INFO,
        RACK_CODE,
        PUMP,
        VALVE,
        CHANGER_STIRRER,
        PER_PUMP,
        INJECT,
        MEAS_PH,
        MEAS_U,
        MEAS_IPOL,
        MEAS_UPOL,
        MEAS_T,
        MEAS_COND,
        /// <summary>
        /// GET_MEASVAL_* runs from 56 to 58 and GET_MEASRES_* from 59 to 64.
        /// </summary>
        GET_MEASVAL_TIME,
        GET_MEASVAL_MEAS,
        GET_MEASVAL_TEMP,
        GET_MEASRES_TIME,
        GET_MEASRES_TEMPMEAS,
        GET_MEASRES_TEMPINIT,
        GET_MEASRES_TEMPFINAL,
        GET_MEASRES_MEASINIT,
        GET_MEASRES_MEASFINAL,
        /// <summary>
        /// The status members 65 to 70 list the measurement kinds in the same order as MEAS_PH to
        /// MEAS_COND (50 to 55). Each status value is therefore its command value plus 15; for
        /// example, MEAS_T 54 pairs with MEAS_T_STATUS 69.
        /// </summary>
        MEAS_PH_STATUS,
        MEAS_U_STATUS,
        MEAS_IPOL_STATUS,
        MEAS_UPOL_STATUS,
        MEAS_T_STATUS,
        MEAS_COND_STATUS,
        /// <summary>
        /// PISTON_POS, VOLUME and COCK_POS take 71 to 73, and CLEAR_ERROR_STACK is 74.
        /// </summary>
        PISTON_POS,
        VOLUME,
        COCK_POS,
        CLEAR_ERROR_STACK,
        UNKOWN,
        INIT_POS,
    }

    /// <summary>
    /// Values are explicit and not contiguous. The numbers 2, 4 to 9 and 15 are unused, and NONE
    /// sits at -1, below SYSTEM at 0.
    /// </summary>
    public enum SERVICE : int
    {
        NONE				= -1,
        SYSTEM				= 0,
        CHANGER_SERVICE		= 1,
        BURET_SERVICE		= 3,
        MEAS_PH_SERVICE		= 10,
        MEAS_U_SERVICE		= 11,
        MEAS_IPOL_SERVICE	= 12,
        MEAS_UPOL_SERVICE	= 13,
        MEAS_T_SERVICE		= 14,
        MEAS_COND_SERVICE	= 16,
        // Named only by the stop command; no process is created for them.
        DOSINO				= 17,
        DOSINO_REFERENCE_SERVICE	= 18,
        PSEUDO_DOSINO_SERVICE	= 19,
    }

    /// <summary>
    /// Values are implicit. Dosing states run 0 to 22, changer states 23 to 27, StatUndefined is 28
    /// and measurement states run 29 to 33. Every dosing activity from Fill to Empty except Cock
    /// has an on-hold state in 12 to 20, in the same order. For example, Fill 1 pairs with HoldFill
    /// 12, and Empty 10 pairs with HoldEmpty 20.
    /// </summary>
    public enum DeviceState : int
    {
        DosStatIdle,                /*Idle*/
        DosStatFill,                /*Fill*/
        DosStatExchange,            /*Exchange*/
        DosStatPosition,            /*Position*/
        DosStatZeroadjust,          /*Zero adjust*/
        DosStatAdjust,              /*Adjust*/
        DosStatCock,                /*Cock*/
        DosStatToenddos,            /*To end*/
        DosStatDos,                 /*Make step*/
        DosStatPrepar,              /*Prepar*/
        DosStatEmpty,               /*Empty*/
        DosStatBusy,                /*Busy*/
        DosStatHoldFill,            /*Fill on hold*/
        DosStatHoldExchange,        /*Exchange on hold*/
        DosStatHoldPosition,        /*Position on hold*/
        DosStatHoldZeroadjust,      /*Zero adjust on hold*/
        DosStatHoldAdjust,          /*Adjust on hold*/
        DosStatHoldToenddos,        /*To end on hold*/
        DosStatHoldDos,             /*Make step on hold*/
        DosStatHoldPrepar,          /*Prepar on hold*/
        DosStatHoldEmpty,           /*Empty on hold*/
        DosStatTimeout,
        DosStatUndefined,
        /// <summary>
        /// The changer states start right after DosStatUndefined, so inserting a dosing state
        /// renumbers every member from here on.
        /// </summary>
        ChgStatIdle,                /*Changer: Idle*/
        ChgStatInit,                /*Changer: Initialization is running*/
        ChgStatHold,                /*Changer:  Hold*/
        ChgStatTimeout,             /*Changer: Movement timeout*/
        ChgStatBusy,                /*Changer: Busy*/
        StatUndefined,              /*The state of the instrument is undefined*/
        /// <summary>
        /// MeasStatIdle follows StatUndefined (28) and so has the value 29.
        /// </summary>
        MeasStatIdle,               /*Measurement: Idle*/
        MeasStatInit,               /*Measurement: Initialization is running*/
        MeasStatHold,               /*Measurement: Hold*/
        MeasStatTimeout,            /*Measurement: Timeout*/
        MeasStatBusy,               /*Measurement: Busy*/
    }

    /// <summary>
    /// Values are explicit hexadecimal codes, and all of them fit in the unsigned 16-bit type that
    /// getProductId fills. The run from 0x0001 to 0x003A has no gaps. Separate entries then sit at
    /// 0x0040, 0x078F, 0x1001, 0x1040 and 0x1787.
    /// </summary>
    public enum PID : int
    {
        PID_808_809_Titrando            = 0x0001,
        PID_USB_RS_Bridge				= 0x0002,
        PID_797_VA_DosinoPrint			= 0x0003,
        PID_850_Professional_IC			= 0x0004,
        PID_Diodenarray_Detector        = 0x0005,
        PID_814_Sample_Changer			= 0x0006,
        PID_815_Sample_Changer			= 0x0007,
        PID_835_Titrando				= 0x0008,
        PID_836_Titrando				= 0x0009,
        PID_841_KF_Titrando				= 0x000A,
        PID_842_STAT_Titrando			= 0x000B,
        PID_845_Eluent_Synthesizer		= 0x000C,
        PID_846_Dosing_Interface		= 0x000D,
        PID_848_Titrino					= 0x000E,
        PID_862_Titrino					= 0x000F,
        PID_855_Robotic_Titrosampler    = 0x0010,
        PID_847_USB_Lab_Link1			= 0x0011,
        PID_844_Compact_IC				= 0x0012,
        PID_858_Sample_Changer			= 0x0013,
        PID_Bluetooth_Dongle			= 0x0014,
        PID_857_Titrando				= 0x0015,
        PID_856_Conductivity_Module		= 0x0016,
        PID_779                         = 0x0017,
        PID_Reserved                    = 0x0018,
        PID_851_Titrando				= 0x0019,
        PID_852_Titrando				= 0x001A,
        PID_874_Oven_Sample_Processor	= 0x001B,
        PID_863_Compact_Autosampler		= 0x001C,
        PID_865_Dosimat_Plus			= 0x001D,
        PID_869_Compact_Sample_Changer	= 0x001E,
        PID_870_KF_Titrino_Plus			= 0x001F,
        PID_876_Dosimat_Plus			= 0x0020,
        PID_877_Titrino_Plus			= 0x0021,
        PID_867_pH_Module				= 0x0022,
        PID_848_500_Service_Bootloader  = 0x0023,
        PID_888_Titrando                = 0x0024,
        PID_890_Titrando				= 0x0025,
        PID_089_Photometer_Velvivel_Syderex = 0x0026,
        PID_894_Professional_CVS        = 0x0027,
        PID_887_Professional_UV_VIS     = 0x0028,
        PID_770_Service_Bootloader      = 0x0029,
        PID_901_KF_Titrando				= 0x002A,
        PID_902_STAT_Titrando			= 0x002B,
        PID_904_Titrando                = 0x002C,
        PID_905_Titrando                = 0x002D,
    	PID_906_Titrando                = 0x002E,
    	PID_907_Titrando                = 0x002F,
	    PID_0030_84404_0                = 0x0030,
	    PID_Reserved_889_Spark          = 0x0031,
        PID_885                         = 0x0032,
        PID_879_KjelFlex_Titration_Module = 0x0033,
    	PID_892_Professional_Rancimat   = 0x0034,
    	PID_893_Professional_Biodiesel_Rancimat = 0x0035,
    	PID_895_Professional_PVC_Thermomat		= 0x0036,
    	PID_899                         = 0x0037,
	
    	PID_912_913_914_0				= 0x0038,
	    PID_Professional_IC_Vario		= 0x0039,
	    PID_Professional_Potentiostat   = 0x003A,

        /// <summary>
        /// These entries lie outside the contiguous run above, so adding a member after 0x003A
        /// needs an explicit value that avoids them.
        /// </summary>
        PID_757_VA_Computrace_firmware_loading  = 0x0040,
        PID_797_VA_Computrace_firmware_loading  = 0x078F,


        PID_859_Titrotherm      = 0x1001,

        PID_757_VA_Computrace   = 0x1040,
        PID_797_VA_Computrace   = 0x1787,

    }

}
