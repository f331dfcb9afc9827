using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// The GUID and the numeric values are part of the COM contract. Changing or reordering either
    /// breaks clients that were built against this type library.
    /// </summary>
    [Guid("A3AEBE22-7015-44E9-BEAA-3B26D378F96B"), ComVisible(true)]
    public enum CockMove
    {
        /// <summary>
        /// Hebelung SchrittWeise von min Schritt
        /// </summary>
        CK_MV_Desc = 0,

        /// <summary>
        /// Hebelung SchrittWeise von max Schritt
        /// </summary>
        CK_MV_Asc,

        /// <summary>
        /// Hebelung Stromstossweise von max Schritt
        /// </summary>
        CK_MV_Auto,

        /// <summary>
        /// verschiebung ohne ueberschreiten der Positionen
        /// </summary>
        CK_MV_NotOver
    }

    /// <summary>
    /// The explicit values are seen by COM clients, so they must stay stable.
    /// </summary>
    [Guid("1228C9AC-1CB5-4D8E-8FF0-BACF37142F72"), ComVisible(true)]
    public enum ColumnHeaterFuseValue
    {
        /// <summary>
        /// Zero means the fuse is intact.
        /// </summary>
        OK = 0,
        ERROR = 1
    }

    /// <summary>
    /// Zero is the bus error value, so an unset or default field reads as I2CERROR rather than
    /// READY.
    /// </summary>
    [Guid("B30913CF-D8BA-4639-A2F8-47FA4DD1AE18"), ComVisible(true)]
    public enum ColumnHeaterStateValue
    {
        /// <summary>
        /// Zero means the heater could not be reached over I2C.
        /// </summary>
        I2CERROR = 0,
        READY    = 1,
        BUSY     = 2,
        // switch state of the heater: item 11351 reads BUSY while on and READY while off (ColumnHeaterOnOff's post-condition)
        On       = BUSY,
        Off      = READY,
        Standby  = 5
    }


    /// <summary>
    /// Zero means the temperature is outside tolerance, so a default value reports INSTABLE.
    /// </summary>
    [Guid("66E070E8-17AC-4A8F-9CB5-1F6907D18D4B"), ComVisible(true)]
    public enum ColumnHeaterToleranceValue
    {
        /// <summary>
        /// Zero is the default, meaning the temperature is not yet within tolerance.
        /// </summary>
        INSTABLE = 0,
        STABLE  = 1
    }


    /// <summary>
    /// The numbering differs from DegasserStateValue. Here READY is 2 and ERROR is 5, so values
    /// must be mapped per enum and never cast from one to the other.
    /// </summary>
    [Guid("FB537881-0CE3-4E72-9B34-6CD81A6BA9CC"), ComVisible(true)]
    public enum ConductivityDetectorStateValue
    {
        /// <summary>
        /// Zero means no detector is present.
        /// </summary>
        NOTAVAILABLE    = 0,
        POWERUP         = 1,
        READY           = 2,
        BUSY            = 3,
        DOWNLOAD        = 4,
        ERROR           = 5
    }


    /// <summary>
    /// Unlike DegasserStateValue, zero here is ERROR, so a default value reads as a failed
    /// identification.
    /// </summary>
    [Guid("9B644941-5807-4F83-9E6F-DDCDA35DF2FB"), ComVisible(true)]
    public enum DegasserIdentStateValue
    {
        ERROR           = 0,
        OK              = 1,
        BUSY            = 2
    }


    /// <summary>
    /// Here READY is 0 and NOTAVAILABLE is 3, which is the reverse of the order in
    /// ConductivityDetectorStateValue.
    /// </summary>
    [Guid("0632D485-6E92-4CA2-ACE7-A10C69FEE23C"), ComVisible(true)]
    public enum DegasserStateValue
    {
        READY           = 0,
        BUSY            = 1,
        ERROR           = 2,
        NOTAVAILABLE    = 3
    }


    /// <summary>
    /// These values are identifiers sent through the property calls, so they must never be
    /// renumbered. Each device family has its own range: 1xx pump, 2xx injector, 3xx degasser, 4xx
    /// peristaltic, 5xx MSM, 6xx MCS, 7xx heater, 8xx column, 9xx conductivity, 1000 burette, 2000
    /// instrument, 2100 configuration, 5000 eluent, 5500 to 7000 Dosino, 8000 and up remote box and
    /// gradient, 11000 + n and 100000 + n detector.
    /// </summary>
    [Guid("D308B00F-1E93-470C-AA7A-D32DDB06AF72"), ComVisible(true)]
    public enum DeviceProperty
    {
        /// <summary>
        /// Zero is the default for an unset property, so it stays reserved and does not name a real
        /// property.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// for each device (e.g. pump)
        /// </summary>
        CommonStatus = 1,

        /// <summary>
        /// line Leak Detection
        /// </summary>
        LeakSensor = 4,

        /// <summary>
        /// line Leak Detection
        /// </summary>
        LeakSensorActive = 5,

        /// <summary>
        /// Value LeakSensor changed to LEAK
        /// </summary>
        LeakAlarm = 6,

        /// <summary>
        /// Power supply status
        /// </summary>
        PowerSupplyState = 7,

        /// <summary>
        /// Motor and generic status of a device
        /// </summary>
        Status_Motor = 9,
        Status_Generic = 10,

        /// <summary>
        /// The instrument was reset (an action, reported as such)
        /// </summary>
        DEVICE_PROPERTY_RESET_INSTR = 11,


        #region Pump

        /// <summary>
        /// The pump block starts at 101 and continues up to PumpStrikesCount = 126. New pump
        /// properties should take numbers above 126 and below 200.
        /// </summary>
        PumpType = 101,
        PumpOrderNumber = 102,
        PumpMaterial = 103,
        PumpSerialNumber = 104,
        PumpFlowRangeMin = 105,
        PumpFlowRangeMax = 106,
        PumpCorrectionFactor = 107,
        PumpFlowSet = 108,
        PumpFlowActual = 109,
        PumpPressureActual = 110,
        PumpPressureMin = 111,
        PumpPressureMax = 112,
        PumpState = 113,
        PumpOverPressure = 114,
        PumpUnderPressure = 115,
        PumpPressureLimits = 116,
        PumpIdentState = 117,
        PumpHeadState = 118,
        PumpPressureTime = 119,

        /// <summary>
        /// default _pumpStartIncFlow = 0.05f startup increment flow (ml/min)
        /// </summary>
        PumpStartIncFlow = 120,

        /// <summary>
        /// no pressure low between On and pressure usable flag, count in delaytimes
        /// (1 delay = 50ms default=10)
        /// </summary>
        PumpPressLowDelay = 121,
        PumpDosingModePressure = 122,
        PumpFillingPressure = 123,
        PumpFlounder = 124,
        PumpSamplingMode = 125,
        PumpStrikesCount = 126,
        #endregion


        #region Pump.Injector
        InjectorState = 201,
        InjectorStartPosition = 202,
        InjectorStartPositionSet = 203,
        InjectorIdentState = 204,
        InjectorInjectionType = 205,
        #endregion Pump.Injector


        #region Pump.Degasser
        DegasserState = 301,
        DegasserRate = 302,
        DegasserOperationTime = 303,
        DegasserIdentState = 304,
        #endregion


        #region Peristaltic MSM
        PeristalticMSMState = 401,
        PeristalticMSMDirection = 402,
        PeristalticMSMDirectionSet = 403,
        PeristalticMSMRate = 404,
        PeristalticMSMRateSet = 405,
        PeristalticMSMIdentState = 406,
        Speed = 407,
        #endregion


        #region MSM module
        MSMState = 501,
        MSMLastStepping = 502,
        MSMStepTime = 503,
        MSMStepTimeSet = 504,
        MSMAutoStepState = 505,
        MSMIdentState = 506,
        Vacuum = 507,
        SuppressorRunType = 508,
        SuppressorRunMode = 509,
        MicroBalanceVariance = 510,
        MsmMsbMsmplusCockModuleIndex = 511,
        MsmMsbMsmplusCockInletValve = 512,
        MSM_PROPERTY_UNIT_CURRENT = 513,
        SuppressionState = 514,
        SuppressionStateAfterRunStart = 515,
        SuppressorBlockDelay = 516,
        #endregion


        #region Make Solution Chamber module MCS
        MCSState = 601,
        MCSRate = 602,
        MCSOperationTime = 603,
        MCSIdentState = 604,
        CO2SuppressorActualVolumn = 605,
        #endregion

        #region Temperatur module
        ColumnHeaterState = 701,
        ColumnHeaterTemperatureSet = 702,
        ColumnHeaterTemperatureActual = 703,
        ColumnHeaterFuse = 704,
        ColumnHeaterTolerance = 705,
        ColumnHeaterControlMode = 706,
        ColumnHeaterSetValvePosition = 707,
        #endregion


        #region Column
        ColumnIDName = 800,
        ColumnIDComment = 801,
        ColumnIDType = 802,
        ColumnIDInnerDiameter = 803,
        ColumnIDLength = 804,
        ColumnIDParticleSize = 805,
        ColumnIDSerial = 806,
        ColumnIDCatNo = 807,
        ColumnIDMaximumPressure = 808,
        ColumnIDMonitoringInject = 809,
        ColumnIDMonitoringInjectCount = 810,
        ColumnIDMonitoringMaxInjectCount = 811,
        ColumnIDMonitoringTime = 812,
        ColumnIDMonitoringOperationTime = 813,
        ColumnIDMonitoringMaxOperationTime = 814,
        ColumnIDInfoMaxFlow = 815,
        ColumnIDInfoMaxPressure = 816,
        ColumnplusQRcodeIDColumnIndex = 817,
        ColumnIDColumnInitializationDone = 818,
        ColumnIDPR_Guard = 819,
        ColumnIDVendor = 820,
        ColumnStatus = 821,
        ColumnIDColumn_within_time_table = 822,
        ColumnIDceck_if_the_loaded_column_has_been_fully_initialized = 823,
        ColumnIDColumnDataComplete = 824,
        #endregion


        #region Conductivity Detector
        /// <summary>
        /// Both 900 and 901 exist. ConductivityDetectorState1 and ConductivityDetectorState are
        /// separate identifiers and must not be merged.
        /// </summary>
        ConductivityDetectorState1 = 900,
        ConductivityDetectorState = 901,
        ConductivityDetectorType = 902,
        ConductivityDetectorSerialNumber = 903,
        ConductivityDetectorCellConstant = 904,
        ConductivityDetectorThermostat = 905,
        ConductivityDetectorConductivity = 906,
        ConductivityDetectorTemperatureCoefficient = 907,
        ConductivityDetectorWarningLimit = 908,
        ConductivityDetectorMeasureConductivity = 909,
        ConductivityDetectorMeasureDrift = 910,
        ConductivityDetectorMeasureNoise = 911,
        ConductivityDetectorCellTemperature = 912,
        Dynamic_LOD_Available = 913,
        #endregion


        #region Buret 800 device
        /// <summary>
        /// This is the only block that starts on a round number, 1000, and not at +1.
        /// </summary>
        BuretPistonPos = 1000,
        BuretActualVolume = 1001,
        BuretCockPos = 1002,
        #endregion


        #region Instrument
        Instrument_ExperimentTime = 2000,
        Instrument_RemainingTime = 2001,
        Instrument_MeasuredTimeFromStart = 2002,
        Instrument_RunCountValue = 2003,
        Instrument_EventStatus = 2004,
        Instrument_ProfilingState = 2005,
        PostRun_Info = 2006,
        Instrument_State = 2007,
        PreRun_Info = 2008,
        MeasurementState = 2009,
        SSV_Countdown = 2010,
        Method_Limits = 2011,
        AutomaticRun_Info = 2012,
        SampleCenter_Status = 2013,
        SystemMode = 2014,
        #endregion


        #region Configuration
        Configuration_ChargeWashState = 2100,
        Configuration_EluentProductionModuleState = 2101,
        Configuration_ExternalBackPressureState = 2102,
        Configuration_JacketTemperatureThermostatState = 2103,
        Configuration_MSDetectorState = 2104,
        Configuration_OverlapProtectionState = 2105,
        Configuration_SamplerPositionState = 2106,
        Configuration_SamplerProtectionState = 2107,
        Configuration_SamplerSyringeState = 2108,
        Configuration_SamplingPumpState = 2109,
        Configuration_RDE_State = 2110,
        Configuration_RESTORE_STATE = 2111,
        #endregion


        #region EluentProductionModule
        /// <summary>
        /// Values 5000 to 5029 run in one continuous sequence. Anything inserted in the middle
        /// shifts nothing, because each value is explicit, but it must not reuse a number.
        /// </summary>
        EluentProductionModuleDosingDevice = 5000,
        EluentProductionModuleEluentVolume = 5001,
        EluentProductionModuleEjectedVolume = 5002,
        EluentProductionModuleMonitoringActionCancelDetermination = 5003,
        EluentProductionModuleMonitoringActionDisplayMessage = 5004,
        EluentProductionModuleMonitoringActionFinishDetermination = 5005,
        EluentProductionModuleMonitoringActionRecordMessage = 5006,
        EluentProductionModulePort = 5007,
        EluentProductionModuleSensorStatus = 5008,
        EluentProductionModuleStateError = 5009,
        EluentProductionModuleStateExecutingEmptyMode = 5010,
        EluentProductionModuleStateExecutingFullMode = 5011,
        EluentProductionModuleStateExecutingWatchMode = 5012,
        EluentProductionModuleStateExecutingWaitingTime = 5013,
        EluentProductionModuleStateIdle = 5014,
        EluentProductionModuleStateEjecting = 5015,
        EluentProductionModuleStateAspirateEluent = 5016,
        EluentProductionModuleStateWait2Sec = 5017,
        EluentProductionModuleStateAspiratingFirstwater = 5018,
        EluentProductionModuleStateWait5Sec = 5019,
        EluentProductionModuleStateAspirateConcentrate = 5020,
        EluentProductionModuleStateWait5SecMixingConcentrate = 5021,
        EluentProductionModuleStateAspiratingMainWater = 5022,
        EluentProductionModuleStateWait5SecMixingEluent = 5023,
        EluentProductionModuleStateDoseEluent = 5024,
        EluentProductionModuleStateEndProductionStep = 5025,
        EluentProductionModuleStateWaitTimeStarted = 5026,
        EluentProductionModuleStateWaiting = 5027,
        EluentProductionModuleStateProductionIdle = 5028,
        EluentProductionModuleProductionMode = 5029,
        #endregion

        #region Dosino
        /// <summary>
        /// The members below are offsets from this base. Changing 5500 moves
        /// DosinoRegenerationMoveToEndVol through DosinoRegenerationError, which are 5501 to 5509,
        /// along with it.
        /// </summary>
        DosinoRegenerationIdle = 5500,
        DosinoRegenerationMoveToEndVol = DosinoRegenerationIdle + 1,
        DosinoRegenerationMoveToSolutionPos = DosinoRegenerationIdle + 2,
        DosinoRegenerationAspirateSolution = DosinoRegenerationIdle + 3,
        DosinoRegenerationMoveToDosePos = DosinoRegenerationIdle + 4,
        DosinoRegenerationDoseSolution = DosinoRegenerationIdle + 5,
        DosinoRegenerationStopDosing = DosinoRegenerationIdle + 6,
        DosinoRegenerationStopGoPos = DosinoRegenerationIdle + 7,
        DosinoRegenerationStopMakeStep = DosinoRegenerationIdle + 8,
        DosinoRegenerationError = DosinoRegenerationIdle + 9,

        /// <summary>
        /// This sits at a separate hundred, so up to 99 more regeneration steps (5510 to 5599) can
        /// be added without a collision.
        /// </summary>
        DosinoRegenerationVolume = 5600,

        /// <summary>
        /// Offset base for the gradient properties, 6000 to 6005. Changing it moves all six.
        /// </summary>
        DosinoGradientFlow = 6000,
        DosinoGradientPort = DosinoGradientFlow + 1,
        DosinoGradientRatio = DosinoGradientFlow + 2,
        DosinoGradientVolume = DosinoGradientFlow + 3,
        DosinoGradientTime = DosinoGradientFlow + 4,
        DosinoGradientStateError = DosinoGradientFlow + 5,

        /// <summary>
        /// Selects between the members of DosinoDosingMode, which starts with Unkown = 0.
        /// </summary>
        DosinoDosingMode = 7000,
        #endregion

        #region Gradient
        /// <summary>
        /// remote box digital output mask
        /// </summary>
        RemoteBoxOutputs = 8003,

        /// <summary>
        /// remote box digital output mask
        /// </summary>
        RemoteBoxInputs = 8004,

        /// <summary>
        /// remote box available
        /// </summary>
        RemoteBoxAvailable = 8009,

        /// <summary>
        /// gradient program state
        /// </summary>
        Gradient_Executed = 8010,
        Gradient_ELC = 8011,
        
        /// <summary>
        /// Interpolation value for gradient
        /// </summary>
        PumpGradientHighVT = 11000 + 79,

        /// <summary>
        /// Compression factor for gradient pump
        /// </summary>
        PumpGradientHighK = 11000 + 87,

        /// <summary>
        /// Gradient diagnostic
        /// </summary>
        PumpGradientInfoState = 11000 + 147,

        /// <summary>
        /// Gradient diagnostic
        /// </summary>
        PumpGradientInfoFlow = 11000 + 148,
        #endregion Gradient


        #region Detector
        /// <summary>
        /// VA detector VA 2000 type
        /// </summary>
        VaDetectorIdentType = 11000 + 542,

        /// <summary>
        /// VA detector033 IC serial
        /// </summary>
        IcVaDetectorIdentSerial = 11000 + 543,

        /// <summary>
        /// temperature of active cell (only for VA3?)
        /// </summary>
        VaDetectorInfoTemp = 11000 + 560,

        /// <summary>
        /// Serial port communication error
        /// </summary>
        VaDetectorErrorValue = 11000 + 553,

        /// <summary>
        /// counts for filtering
        /// </summary>
        VaDetectorInfoRaw = 11000 + 555,

        /// <summary>
        /// temperature of cell residual activated (only for VA3)
        /// </summary>
        VaDetectorHeaterInfoTolerance = 11000 + 573,

        /// <summary>
        /// flag for MX_DEVCELLSTAT (only for VA3)
        /// </summary>
        VaDetectorCellidInfoState = 11000 + 614,

        /// <summary>
        /// cell:VAd-POT-OFFS (only for VA3)
        /// </summary>
        VaDetectorAdjustDataOpuPotOffs = 11000 + 626,

        /// <summary>
        /// cell:VAd-POT-GAIN (only for VA3)
        /// </summary>
        VaDetectorAdjustDataPotGrobSlope = 11000 + 628,

        /// <summary>
        /// DSP: potential set value in mv
        /// </summary>
        VaDetectorInfoPotential = 11000 + 629,

        /// <summary>
        /// cell:VAd-POT-TYPE (only for VA3)
        /// </summary>
        VaDetectorCellIdIdentType = 11000 + 630,

        /// <summary>
        /// DSP: current in uA
        /// </summary>
        VaDetectorInfoCurrent = 11000 + 667,

        /// <summary>
        /// DSP: charge in nC
        /// </summary>
        VaDetectorInfoCharge = 11000 + 668,
        /// <summary>
        /// registers: the raw value
        /// </summary>
        VaDetectorRegsRawRv = 100000 + 99,

        /// <summary>
        /// registers: MUX1 voltage
        /// </summary>
        VaDetectorRegsRawMux1 = 100000 + 101,

        /// <summary>
        /// registers: MUX2 voltage
        /// </summary>
        VaDetectorRegsRawMux2 = 100000 + 102,

        /// <summary>
        /// serial number
        /// </summary>
        VaDetectorIdentSerial = 100000 + 326,

        /// <summary>
        /// setting to enable/disable the actual diagnostics data request
        /// </summary>
        VaDetectorDiagActStatus = 100000 + 351,

        /// <summary>
        /// selecting the data to be shown (requested)
        /// </summary>
        VaDetectorDiagActStatusData = 100000 + 352,

        /// <summary>
        /// Virtual properties (RequestVirtualPropertyValue); VADetectorStatus continues at 100000 + 402
        /// </summary>
        VADetectorPrRange = 100000 + 400,
        VADetectorSampleRate = 100000 + 401,

        /// <summary>
        /// Status flags for VA 3.033
        /// </summary>
        VaDetectorInfoStatus = 0x300000,

        /// <summary>
        /// Flags for identification
        /// </summary>
        VaDetectorCellState = 0x30d40,
        #endregion Detector
    }


    /// <summary>
    /// Values 0 to 22 are DOS_STAT codes and 28 to 36 are a second group. The gaps at 23 to 27 and
    /// at 34 are unused. Values from 100 are a later range, so new entries should not go into the
    /// gaps.
    /// </summary>
    [Guid("7DAB10B0-3086-47D8-879B-7D0F358E7EB5"), ComVisible(true)]
    public enum DeviceState
    {
        /// <summary>
        /// Zero is idle, so a default or unset DeviceState reads as DOS_STAT_IDLE.
        /// </summary>
        DOS_STAT_IDLE           = 0,
        DOS_STAT_FILL           = 1,
        DOS_STAT_EXCHANGE       = 2,
        DOS_STAT_POSITION       = 3,
        DOS_STAT_ZEROADJUST     = 4,
        DOS_STAT_ADJUST         = 5,
        DOS_STAT_COCK           = 6,
        DOS_STAT_TOENDDOS       = 7,
        DOS_STAT_DOS            = 8,
        DOS_STAT_PREPAR         = 9,
        DOS_STAT_EMPTY          = 10,
        DOS_STAT_BUSY           = 11,
        DOS_STAT_HOLD_FILL      = 12,
        DOS_STAT_HOLD_EXCHANGE  = 13,
        DOS_STAT_HOLD_POSITION  = 14,
        DOS_STAT_HOLD_ZEROADJUST= 15,
        DOS_STAT_HOLD_ADJUST    = 16,
        DOS_STAT_HOLD_TOENDDOS  = 17,
        DOS_STAT_HOLD_DOS       = 18,
        DOS_STAT_HOLD_PREPAR    = 19,
        DOS_STAT_HOLD_EMPTY     = 20,
        DOS_STAT_TIMEOUT        = 21,
        DOS_STAT_UNDEFINED      = 22,

        // reaper
        UNDEFINED   = 28,
        /// <summary>
        /// This group has its own IDLE, INIT, HOLD, TIMEOUT and BUSY, separate from the DOS_STAT_
        /// values with the same meaning. A check has to accept both groups if it treats them the
        /// same.
        /// </summary>
        IDLE        = 29,
        /// <summary>
        /// This is not the same value as DOS_STAT_INIT (100).
        /// </summary>
        INIT        = 30,
        /// <summary>
        /// For the DOS_STAT group, the hold variants are 12 to 20 and the first one is 12 + (n - 1)
        /// for fill and the rest in the same order as 1 to 10.
        /// </summary>
        HOLD        = 31,
        /// <summary>
        /// Compare with DOS_STAT_TIMEOUT, which is 21.
        /// </summary>
        TIMEOUT     = 32,
        /// <summary>
        /// Compare with DOS_STAT_BUSY, which is 11.
        /// </summary>
        BUSY        = 33,
        /// <summary>
        /// 34 is skipped between BUSY and ERROR.
        /// </summary>
        ERROR       = 35,
        /// <summary>
        /// This is the state reported together with GetModuleError, which returns the failing
        /// module index and property.
        /// </summary>
        MODULE_ERROR= 36,

        // new values start with 100
        DOS_STAT_INIT = 100,
        /// <summary>
        /// The hold counterpart of DOS_STAT_INIT. It follows it directly as 100 + 1 and does not
        /// fall in the 12 to 20 hold range.
        /// </summary>
        DOS_STAT_HOLD_INIT = 101,

        // Dosino sequence states, after the 100 range
        DosinoPumpFlushAct = 102,
        DosinoPumpFlushCompleted = 103,
        DosinoDoseInAct = 104,
        DosinoDoseInCompleted = 105,
        DosinoPumpAspirateAct = 106,
        DosinoPumpAspirateCompleted = 107,
        DosinoDilutorTransferAct = 108,
        DosinoDilutorTransferCompleted = 109,
        DosinoEluentTransferAct = 110,
        DosinoEluentTransferCompleted = 111,
        DosinoPumpRegeneratActive = 112,
        DosinoPumpRegeneratCompleted = 113,
        DosinoDEDosing = 114,
        DosinoDEWaiting = 115,
        DosinoDEDilutorTransferAct = 116,
        DosinoDEDilutorTransferCompleted = 117,
        DosinoDEEluentTransferAct = 118,
        DosinoDEEluentTransferCompleted = 119,
        DosinoDECompleted = 120,
        DosinoPumpStroking = 121
    }


    /// <summary>
    /// BACKWARD is 0, so a default Direction means backward.
    /// </summary>
    [Guid("8F494DB5-FFBF-49C8-BF2A-4D8C41E2637E"), ComVisible(true)]
    public enum Direction
    {
        /// <summary>
        /// Zero is the default value of this type.
        /// </summary>
        BACKWARD = 0,
        /// <summary>
        /// Used by Adjust, DU_MakeStep and the peristaltic rate calls.
        /// </summary>
        FORWARD = 1
    }


    /// <summary>
    /// The values are implicit, 0 to 2, so reordering the members changes what COM clients receive.
    /// </summary>
    [Guid("76AB6E46-8A4B-4877-9C6B-B8AF9D4C7447"), ComVisible(true)]
    public enum DosinoDosingMode
    {
        /// <summary>
        /// Zero is the default, meaning no mode has been chosen.
        /// </summary>
        Unkown,
        /// <summary>
        /// Implicit value 1.
        /// </summary>
        Gradient,
        /// <summary>
        /// Implicit value 2.
        /// </summary>
        Regeneration
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.InjectorStartPosition"/> (injector position, item 11199).
    /// </summary>
    [ComVisible(true)]
    public enum InjectorStartPositionValue
    {
        FILL = 0,
        INJECT = 1
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.InjectorState"/> (item 11198); the numbering of
    /// <see cref="DegasserStateValue"/>.
    /// </summary>
    [ComVisible(true)]
    public enum InjectorStateValue
    {
        READY = 0,
        BUSY = 1,
        ERROR = 2,
        NOTAVAILABLE = 3
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.LeakAlarm"/> (leak detector state, item 11272). The
    /// device reports LEAK as 0 and OK as 1, so the alarm is On at 0 and Off at 1.
    /// </summary>
    [ComVisible(true)]
    public enum LeakAlarmValue
    {
        On = 0,
        Off = 1
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.LeakSensorActive"/> (leak detector available, item
    /// 11271). YES is 0 and NO is 1, the reverse of <see cref="YesNo"/>.
    /// </summary>
    [ComVisible(true)]
    public enum LeakSensorActiveValue
    {
        YES = 0,
        NO = 1
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.LeakSensor"/> (leak detector monitoring, item 11270):
    /// OFF is 0, ON is 1.
    /// </summary>
    [ComVisible(true)]
    public enum LeakSensorValue
    {
        OFF = 0,
        ON = 1
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.MCSState"/> (CO2 suppressor state, item 11394); the
    /// numbering of <see cref="DegasserStateValue"/>.
    /// </summary>
    [ComVisible(true)]
    public enum MCSStateValue
    {
        READY = 0,
        BUSY = 1,
        ERROR = 2,
        NOTAVAILABLE = 3
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.MSMState"/> (suppressor state, item 11172); the numbering of
    /// <see cref="DegasserStateValue"/>.
    /// </summary>
    [ComVisible(true)]
    public enum MSMStateValue
    {
        READY = 0,
        BUSY = 1,
        ERROR = 2,
        NOTAVAILABLE = 3
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.PeristalticMSMState"/> (item 11229). The device reports
    /// STOP 0, START 1, ERROR 2 and NOTAVAILABLE 3; a pump that is not available stands by.
    /// </summary>
    [ComVisible(true)]
    public enum PeristalticMSMStateValue
    {
        Off = 0,
        On = 1,
        Error = 2,
        StandBy = 3
    }

    /// <summary>
    /// Value of <see cref="DeviceProperty.PowerSupplyState"/> (item 11364). Zero is the bus error
    /// value.
    /// </summary>
    [ComVisible(true)]
    public enum PowerSupplyStateValue
    {
        I2CERROR = 0,
        READY = 1
    }

    /// <summary>
    /// ionchromatography commands
    /// </summary>
    [Guid("9BF00B3C-2967-43D9-B88D-CEE45504503B"), ComVisible(true)]
    public interface IIonChrom
    {
        // Initialize/Shutdown
        /// <summary>
        /// the only neccessary part is the serial number of the compact ic. 
        /// It is used to create and check the datapacket containing all commands. all other fields will be overwritten.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>false if normal packet create failed (maybe virus scanner active)</returns>
        [DispId(1)]
        bool Initialize(string serialNumber);

        /// <summary>
        /// This takes no arguments and returns no ReturnState, so a caller gets no status back from
        /// it.
        /// </summary>
        [DispId(2)]
        void Shutdown();


        // Common
        /// <summary>
        /// Gets the number of devices.
        /// </summary>
        /// <param name="count">The number of devices.</param>
        /// <returns>the command state</returns>
        [DispId(3)]
        ReturnState GetNumberOfDevices(out int count);


        /// <summary>
        /// Gets the index of a device.
        /// </summary>
        /// <param name="device">The deviceId.</param>
        /// <param name="index">The index.</param>
        /// <returns>the command state</returns>
        /// <remarks>deviceId independent number of specified module</remarks>
        [DispId(4)]
        ReturnState GetDeviceIndex(int device, out int index);


        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <param name="device">The deviceId.</param>
        /// <param name="type">The type.</param>
        /// <returns>the command state</returns>
        [DispId(5)]
        ReturnState GetDeviceType(int device, out string type);


        /// <summary>
        /// Gets the device serial number.
        /// </summary>
        /// <param name="device">The deviceId.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>the command state</returns>
        [DispId(6)]
        ReturnState GetDeviceSerialNumber(int device, out string serialNumber);


        // Device state
        /// <summary>
        /// Stops all devices.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>the command state</returns>
        [DispId(7)]
        ReturnState Stop(int device);


        /// <summary>
        /// Holds all devices.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>the command state</returns>
        [DispId(8)]
        ReturnState Hold(int device);


        /// <summary>
        /// continue all devices.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>the command state</returns>
        [DispId(9)]
        ReturnState Continue(int device);


        /// <summary>
        /// Gets the device state.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="deviceState">State of the device.</param>
        /// <returns>the command state</returns>
        [DispId(10)]
        ReturnState StateOfDevice(int device, out DeviceState deviceState);


        /// <summary>
        /// Gets the state of the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="state">if set to <c>true</c>[state].</param>
        /// <returns>the command state</returns>
        [DispId(11)]
        ReturnState Status(int device, out bool state);


        // miscellaneous
        /// <summary>
        /// Gets the program version.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="programVersion">The program version.</param>
        /// <returns>the command state</returns>
        [DispId(12)]
        ReturnState GetProgramVersion(int device, out string programVersion);


        /// <summary>
        /// Gets the general error.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="errorIndex">Index of the error.</param>
        /// <param name="errorCode">The error code.</param>
        /// <returns>the command state</returns>
        [DispId(13)]
        ReturnState GetGeneralError(int device, int errorIndex, out string errorCode);


        /// <summary>
        /// Gets the specific error.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="errorIndex">Index of the error.</param>
        /// <param name="errorCode">The error code.</param>
        /// <returns>the command state</returns>
        [DispId(14)]
        ReturnState GetSpecificError(int device, int errorIndex, out string errorCode);


        /// <summary>
        /// Clears the error stack.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>the command state</returns>
        [DispId(15)]
        ReturnState ClearErrorStack(int device);

        /// <summary>
        /// DispId 17 is not used in this interface. Dispatch ids are part of the COM contract and
        /// must stay unique across all members.
        /// </summary>
        [DispId(16)]
        ReturnState GetDevicePropertyItemValueType(int device, DeviceProperty propertyName, out ItemValueType type);

        /// <summary>
        /// GetPropertyValue is overloaded. COM callers tell the two apart only by DispId, 18 here
        /// and 23 for the serviceId variant.
        /// </summary>
        [DispId(18)]
        ReturnState GetPropertyValue(int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type);
        /// <summary>
        /// Same as DispId 18, with a leading serviceId. It must keep its own DispId, because a
        /// late-bound client cannot choose an overload by its signature.
        /// </summary>
        [DispId(23)]
        ReturnState GetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type);

        /// <summary>
        /// The type argument describes how propertyValue is to be read, so it must match the boxed
        /// value. GetDevicePropertyItemValueType returns the type expected.
        /// </summary>
        [DispId(19)]
        ReturnState SetPropertyValue(int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type);
        /// <summary>
        /// SetPropertyValue overload with a serviceId. DispId 24 keeps it apart from 19 for
        /// late-bound clients.
        /// </summary>
        [DispId(24)]
        ReturnState SetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type);

        /// <summary>
        /// gets the module error property when InstrumentModuleError status message occurs
        /// </summary>
        [DispId(20)]
        ReturnState GetModuleError(int device, int index, out int moduleIndex, out DeviceProperty property);

        /// <summary>
        /// The configuration is returned as a single string. Its format is not defined here.
        /// </summary>
        [DispId(21)]
        ReturnState GetConfiguration(int device, out string configuration);

        /// <summary>
        /// This takes no device argument, unlike Stop, which takes one per device.
        /// </summary>
        [DispId(22)]
        ReturnState StopProcesses();

        // commands from service (module stack, menubar and utilities)
        #region Cylinder
        /// <summary>
        /// gets the value of the device_cyl
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for the module of specified type</param>
        /// <param name="volume">[out] the volume value</param>
        /// <returns>the command state</returns>
        [DispId(201)]
        ReturnState GetCylVolume(int device, int index, out int volume);

        /// <summary>
        /// gets the value of the device_cyl
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for the module of specified type</param>
        /// <param name="volume">[out] the volume value</param>
        /// <returns>the command state</returns>
        [DispId(203)]
        ReturnState Volume(int device, int index, out double volume);

        /// <summary>
        /// gets the value of the device_cyl
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for the module of specified type</param>
        /// <param name="position">[out] the volume value</param>
        /// <returns>the command state</returns>
        [DispId(204)]
        ReturnState CockPos(int device, int index, out int position);

        /// <summary>
        /// gets the value of the device_cyl
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for the module of specified type</param>
        /// <param name="position">[out] the volume value</param>
        /// <returns>the command state</returns>
        [DispId(202)]
        ReturnState PistonPos(int device, int index, out int position);
        #endregion Cylinder

        #region Burette
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="port"></param>
        /// <param name="move"></param>
        /// <param name="notOver"></param>
        /// <returns>the command state</returns>
        [DispId(205)]
        ReturnState DU_Cock(int device, int index, int port, CockMove move, int notOver);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="revRate"></param>
        /// <returns>the command state</returns>
        [DispId(206)]
        ReturnState ZeroAdjust(int device, int index, double revRate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="direction"></param>
        /// <returns>the command state</returns>
        [DispId(207)]
        ReturnState Adjust(int device, int index, Direction direction);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="position"></param>
        /// <param name="rate"></param>
        /// <returns>the command state</returns>
        [DispId(208)]
        ReturnState GoPos(int device, int index, int position, double rate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="fwdRate"></param>
        /// <returns>the command state</returns>
        [DispId(209)]
        ReturnState DU_ToEnd(int device, int index, double fwdRate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="fillPort"></param>
        /// <param name="volume"></param>
        /// <param name="direction"></param>
        /// <param name="fwdRate"></param>
        /// <param name="revRate"></param>
        /// <returns>the command state</returns>
        [DispId(210)]
        ReturnState DU_MakeStep(int device, int index, int fillPort, double volume, Direction direction, double fwdRate, double revRate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="port"></param>
        /// <param name="revRate"></param>
        /// <returns>the command state</returns>
        [DispId(211)]
        ReturnState DU_Fill(int device, int index, int port, double revRate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="port"></param>
        /// <param name="revRate"></param>
        /// <returns>the command state</returns>
        [DispId(212)]
        ReturnState DU_Exchange(int device, int index, int port, double revRate);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="inPort"></param>
        /// <param name="inVolume"></param>
        /// <param name="inRate"></param>
        /// <param name="outPort"></param>
        /// <param name="outVolume"></param>
        /// <param name="outRate"></param>
        /// <param name="specPort"></param>
        /// <param name="specVolume"></param>
        /// <param name="specRate"></param>
        /// <returns>the command state</returns>
        [DispId(213)]
        ReturnState DU_Prep(int device, int index, int inPort, double inVolume, double inRate,
            int outPort, double outVolume, double outRate, int specPort, double specVolume, double specRate);

        /// <summary>
        /// Initialisiert Dosino.
        /// </summary>
        /// <param name="methodDosino">Methodenobjekt von Dosino.</param>
        /// <returns>the command state</returns>
        [DispId(1213)]
        ReturnState DU_Init(Velvivel.IC.Method.Instruments.MSBDevices.Dosino methodDosino);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all dosing devices</param>
        /// <param name="inPort"></param>
        /// <param name="inVolume"></param>
        /// <param name="inRate"></param>
        /// <param name="outPort"></param>
        /// <param name="outVolume"></param>
        /// <param name="outRate"></param>
        /// <param name="specPort"></param>
        /// <param name="specVolume"></param>
        /// <param name="specRate"></param>
        /// <returns>the command state</returns>
        [DispId(214)]
        ReturnState Empty(int device, int index, int inPort, double inVolume, double inRate,
            int outPort, double outVolume, double outRate, int specPort, double specVolume, double specRate);

        /// <summary>
        /// DispIds from 1204 to 1207, and 1213 for DU_Init, take method-layer types instead of
        /// primitive ids, so COM clients need those types registered too.
        /// </summary>
        [DispId(1204)]
        ReturnState DosinoGradientProgram(int device, int index, Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.DosinoGradientTimeTableData data);

        /// <summary>
        /// Is the piston in dosino in the gradient idle state?
        /// </summary>
        /// <returns>true if in idle state</returns>
        [DispId(1205)]
        bool IsDoseInGradientIdle();

        /// <summary>
        /// </summary>
        [DispId(1206)]
        void StopDosinoGradient();

        /// <summary>
        /// Gets the current data for the active dosing
        /// </summary>
        [DispId(1207)]
        Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.DosinoGradientData GetDosinoGradientData();
        #endregion Burette

        #region Column Heater
        /// <summary>
        /// Temperatur OFF/ON
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all column heater</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(91)]
        ReturnState ColumnHeaterOnOff(int device, int index, OnOff onOff);
        #endregion Column Heater

        #region Degasser
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all Degasser</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(51)]
        ReturnState DegasserOnOff(int device, int index, OnOff onOff);
        #endregion Degasser

        #region Detector
        /// <summary>
        /// Resets the data buffer of a detector channel
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all detectors</param>
        /// <param name="measurementType">the measurement type</param>
        [DispId(102)]
        void ResetDataBuffer(int device, int index, Velvivel.IC.Method.MeasurementType measurementType);

        /// <summary>
        /// Starts buffering the data of a detector channel
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all detectors</param>
        /// <param name="measurementType">the measurement type</param>
        [DispId(101)]
        void StartBufferingChannelData(int device, int index, Velvivel.IC.Method.MeasurementType measurementType);

        /// <summary>
        /// Starts the data acquisition of a detector
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all detectors</param>
        [DispId(106)]
        void DetectorStartDataAcquisition(int device, int index);

        /// <summary>
        /// Stops buffering the data of a detector channel
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all detectors</param>
        /// <param name="measurementType">the measurement type</param>
        [DispId(105)]
        void StopBufferingChannelData(int device, int index, Velvivel.IC.Method.MeasurementType measurementType);

        /// <summary>
        /// Stops the data acquisition of a detector
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all detectors</param>
        [DispId(107)]
        void DetectorStopDataAcquisition(int device, int index);
        #endregion Detector

        #region Gradient
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(402)]
        ReturnState GradientOnOff(int device, OnOff onOff);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="flow">the flow</param>
        /// <returns>the command state</returns>
        [DispId(403)]
        ReturnState GradientSetFlow(int device, float flow);

        /// <summary>
        /// </summary>
        /// <param name="data">the data</param>
        /// <returns>the command state</returns>
        [DispId(404)]
        ReturnState GradientProgram(System.ComponentModel.BindingList<Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient.GradientLine> data);

        /// <summary>
        /// DispId 25 sits among the low ids even though the other gradient commands use 402 to 404.
        /// It must not be reused elsewhere.
        /// </summary>
        [DispId(25)]
        void StopGradient();
        #endregion Gradient

        #region Injector
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all injects</param>
        /// <returns>the command state</returns>
        [DispId(41)]
        ReturnState InjectorInject(int device, int index);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all injects</param>
        /// <returns>the command state</returns>
        [DispId(42)]
        ReturnState InjectorFill(int device, int index);
        #endregion Injector

        #region Make Solution Chamber
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all make solution chambers</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(81)]
        ReturnState MCSOnOff(int device, int index, OnOff onOff);
        #endregion Make Solution Chamber

        #region MSM
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all MSM</param>
        /// <param name="stepTime">the stepTime</param>
        /// <returns>the command state</returns>
        [DispId(72)]
        ReturnState MSMGetStepTime(int device, int index, out int stepTime);

        /// <summary>
        /// </summary>
        /// <param name="deviceId">he compact ic device id</param>
        /// <param name="index">the index for all MSM</param>
        /// <param name="stepTime">the stepTime</param>
        /// <returns>the command state</returns>
        [DispId(73)]
        ReturnState MSMSetStepTime(int deviceId, int index, int stepTime);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <returns>the command state</returns>
        [DispId(74)]
        ReturnState MSMAutoStep(int device, int index, OnOff onOff);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all MSMs</param>
        /// <returns>the command state</returns>
        [DispId(71)]
        ReturnState MSMStep(int device, int index);
        #endregion MSM

        #region Peristaltic MSM
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all hardwares with this dosing device</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(61)]
        ReturnState PeristalticMSMOnOff(int device, int index, OnOff onOff);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all hardwares with this dosing device</param>
        /// <param name="rate">rate in ul/min, has to be set before using set direction</param>
        /// <param name="direction">the direction of the pump</param>
        /// <returns>the command state</returns>
        [DispId(62)]
        ReturnState PeristalticMSMGetRate(int device, int index, out int rate, out Direction direction);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all hardwares with this dosing device</param>
        /// <param name="rate">rate in ul/min, set only rates which are supported by hardware (1000, 1400, 2000, 3500, 5000)</param>
        /// <param name="direction">the direction of the pump</param>
        /// <returns>the command state</returns>
        [DispId(63)]
        ReturnState PeristalticMSMSetRate(int device, int index, int rate, Direction direction);

        #endregion Peristaltic MSM

        #region Pump
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all pumps</param>
        /// <param name="onOff">the command state</param>
        /// <param name="flow">requested flow (ml/min)</param>
        /// <param name="startUpTime">rise time of start up , ( 0 = start up time nur run ) </param>
        /// <returns>the command state</returns>
        [DispId(31)]
        ReturnState PumpOnOff(int device, int index, OnOff onOff, double flow, int startUpTime);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all pumps</param>
        /// <returns>the command state</returns>
        [DispId(32)]
        ReturnState PumpResetPressureLimits(int device, int index);
        #endregion Pump

        #region Remote box
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all remote boxes</param>
        /// <param name="value"></param>
        /// <param name="timeOut"></param>
        /// <returns>the command state</returns>
        [DispId(301)]
        ReturnState RemoteBoxScanLines(int device, int index, string value, int timeOut);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all remote boxes</param>
        /// <param name="mask"></param>
        /// <param name="level"></param>
        /// <param name="pulse"></param>
        /// <returns>the command state</returns>
        [DispId(302)]
        ReturnState RemoteBoxSetLines(int device, int index, int mask, int level, int pulse);
        #endregion Remote Box

        #region VA detector
        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all VA/UV detectors</param>
        /// <param name="onOff">the command state</param>
        /// <returns>the command state</returns>
        [DispId(108)]
        ReturnState VaDetectorCellOnOff(int device, int index, OnOff onOff);

        /// <summary>
        /// </summary>
        /// <param name="device">the compact ic device id</param>
        /// <param name="index">the index for all VA/UV detectors</param>
        /// <param name="temp">the temperatur</param>
        /// <returns>the command state</returns>
        [DispId(110)]
        ReturnState VaDetectorCellTemperature(int device, int index, float temp);

        /// <summary>
        /// Executes an action of the VA detector
        /// </summary>
        /// <param name="nodeId">the node id</param>
        /// <param name="index">the property</param>
        /// <param name="action">the action</param>
        /// <param name="isSynchronized">whether the action is synchronized</param>
        [DispId(109)]
        void VaDetectorSetAction(int nodeId, int index, int action, bool isSynchronized = false);
        #endregion VA Detector
    }
}
