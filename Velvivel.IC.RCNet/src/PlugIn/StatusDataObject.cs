/*
 * Holds one snapshot of instrument status: scalar fields for the column heater, the Alias cooler,
 * device states and run times, plus observable lists of per-module status objects. The constructor
 * taking true fills each list with default entries: four each for IC modules, Flamingo modules,
 * both MSB lists and eluent PM, one Alias entry, and one Lumen entry with eight channels.
 * SetXMLData points the caller's variable at an instance deserialized from XML. CopyFrom instead
 * writes a source's values into this instance's existing list items, building any null list first.
 * The copy constructor is CopyFrom applied to an empty instance.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;
	using System.IO;

	using Agilent.RapidControl.Types;
	#endregion

    /// <summary>
    /// All state sits in public fields, which XmlSerializer reads and writes here. Adding a field
    /// therefore changes the XML shape, and it also needs a matching line in CopyFrom if its value
    /// should survive a copy.
    /// </summary>
    public class StatusDataObject
    {
        #region Public and Private Variables

        /// <summary>
        /// Fields without initializers start at their type defaults: 0 for the numbers, null for
        /// the strings, and the zero value of each state enum.
        /// </summary>
        public int ColumnHeaterTolerance;
        public string ColumnHeaterState;
        public double ColumnHeaterTemperature;
        public double AliasCoolTemperature;
        public string AliasCoolerState;
        public bool ColumnHeaterIsOn = false;
        public EDeviceConnectionStates ConnectionState;
        public EDeviceErrorStates DeviceErrorState;
        public EDeviceReadyStates DeviceReadyState;
        public EDeviceRunStates DeviceRunState;
        public bool DisplayInfinityRunTime = false;
        public double ElapsedRuntime = 0.0;
        public bool IsControlAllowed = false;
        public bool IsInitialized = false;
        public double RunTime = 0.0;
        /// <summary>
        /// StatusRequestCount is copied by CopyFrom like every other scalar and isn't changed
        /// anywhere else in this class.
        /// </summary>
        public int StatusRequestCount = 0;
        public bool UsePostTime = false;
        #endregion

        /// <summary>
        /// Each list is null until its Initialize method or XmlSerializer fills it. The
        /// initializers give entry i the Index i, and CopyFrom addresses entries by position, so
        /// list order matters.
        /// </summary>
        public ObservableCollection<ICModuleStatusObject> ICModuleStatusList;
        public ObservableCollection<FlamingoModuleStatusObject> FlamingoModuleStatusList;
        public ObservableCollection<AliasModuleStatusObject> AliasModuleStatusList;
        /// <summary>
        /// The two MSB lists share one item type and the same defaults, but CopyFrom copies
        /// DosinoDoseInGradientStatus and DosinoRegenerationStatus only for ICMSBStatusList.
        /// </summary>
        public ObservableCollection<MSBStatusObject> FlamingoMSBStatusList;
        public ObservableCollection<MSBStatusObject> ICMSBStatusList;
        public ObservableCollection<EluentPMStatusObject> EluentPMStatusList;
        public ObservableCollection<LumenStatusObject> LumenStatusList;

        /// <summary>
        /// Leaves every list null. XmlSerializer needs a public parameterless constructor, and the
        /// copy constructor likewise starts from null lists so that CopyFrom builds default lists
        /// before copying.
        /// </summary>
        public StatusDataObject()
        {}

        /// <summary>
        /// With false this matches the parameterless constructor. With true it builds all seven
        /// lists, and each Initialize call replaces its list outright.
        /// </summary>
        public StatusDataObject(bool initialize)
        {
            if (!initialize)
                return;

            InitializeICModuleStatusList();

            InitializeFlamingoModuleStatusList();

            InitializeAliasModuleStatus();

            InitializeFlamingoMSBStatusList();

            InitializeICMSBStatusList();

            InitializeEluentPMStatusList();

            InitializeLumenStatusList();
        }

        #region Private methods

        /// <summary>
        /// Replaces ICModuleStatusList with four new entries indexed 0 to 3, holding "N/A" text,
        /// switches off and zero readings. Items of any previous list are dropped, not reused.
        /// </summary>
        private void InitializeICModuleStatusList()
        {
            ICModuleStatusList = null;
            // The null assignment just above is overwritten at once. Code still holding the old
            // collection keeps the old items and sees none of the new ones.
            ICModuleStatusList = new ObservableCollection<ICModuleStatusObject>();
            // Create 4 ICModuleStatus, 1 for each possible IC module
            for (int i = 0; i < 4; i++)
            {
                // All column ID text fields start as "N/A". ColumnIDMaximumPressureBar and
                // PumpPMaxBar both start at 500.0, and PumpPMinBar starts at 0.0.
                ICModuleStatusObject ICModuleStatus = new ICModuleStatusObject() {
                    Index = i,
                    PumpIsOn = false,
                    PeristalticPumpIsOn = false,
                    ColumnIDName = "N/A",
                    ColumnIDComment= "N/A",
                    ColumnIDType= "N/A",
                    ColumnIDCatNo= "N/A",
                    ColumnIDInnenDM= "N/A",
                    ColumnIDLength= "N/A",
                    ColumnIDSerial= "N/A",
                    ColumnIDMaximumPressureBar = 500.0,
                    ColumnIDInjectCount= "N/A",
                    ColumnIDOperationTime= "N/A",
                    ColumnIDParticel= "N/A",
                    InjectorState= "N/A",
                    ConductivityDetectorConductivity = 0.0,
                    DegasserState="N/A",
                    MCSState = "N/A",
                    MSMState = "N/A",
                    MSMAutoStepState = "N/A",
                    MSMLastStepping = 0.0,
                    PeristalticMSMRate = 0,
                    PeristalticMSMState = "N/A",
                    PeristalticMSMDirection = "N/A",
                    PumpGradientInfoFlow = 0.0,
                    PumpFlow = 0.0,
                    PumpPMinBar= 0.0,
                    PumpPMaxBar = 500.0,
                    PumpPressureBar = 0.0,
                    VaDetectorCellIsOn = false,
                    VaDetectorInfoCharge= 0.0,
                    VaDetectorInfoCurrent = 0.0,
                    VaDetectorInfoPotential = 0.0,
                    VaDetectorInfoTemp = 0.0
            };

                // Add
                ICModuleStatusList.Add(ICModuleStatus);
            }
        }

        /// <summary>
        /// Replaces FlamingoModuleStatusList with four entries indexed 0 to 3, using empty strings
        /// and zeros. PeristalticPumpIsOn, StirrerIsOn and ManualControlIsExecuted aren't set here,
        /// although CopyFrom copies them.
        /// </summary>
        private void InitializeFlamingoModuleStatusList()
        {
            FlamingoModuleStatusList = null;
            FlamingoModuleStatusList = new ObservableCollection<FlamingoModuleStatusObject>();
            
            // Create 4 FlamingoModuleStatus, 1 for each possible module
            for (int i = 0; i < 4; i++)
            {
                FlamingoModuleStatusObject FlamingoModuleStatus = new FlamingoModuleStatusObject() {
                    Index = i,
                    PeristalticPumpDirection="",
                    PeristalticPumpOnOffState="",
                    PeristalticPumpRate= 0,
                    RackType="",
                    PeristalticPumpState="",
                    StirrerState="",
                    StirrerRate = 0,
                    StirrerDirection="",
                    StirrerOnOffState="",
                    ArmPosition = 0,
                    Status = 0,
                    LiftPosition = 0,
                    RackName="",
                    RackPosition=""
            };

                // Add
                FlamingoModuleStatusList.Add(FlamingoModuleStatus);
            }
        }

        /// <summary>
        /// Builds a one-entry Lumen list: both lamps off but marked available, lamp lives at 0, no
        /// measure mode, an empty spectrum, detector channel 1 selected, and an empty channel
        /// collection that the loop below fills. Unlike the other initializers, it doesn't clear
        /// the field first.
        /// </summary>
        private void InitializeLumenStatusList()
        {
            LumenStatusList = new ObservableCollection<LumenStatusObject>() 
            {
                new LumenStatusObject()
                {
                    IsAutoAdjusting = false,
                    LastOnDemandSpectrum = new Velvivel.IC.Lumen.Data.Spectrum(),
                    MeasureMode = Velvivel.IC.Lumen.Status.MeasureMode.ModeNone,
                    UVLampState = Velvivel.IC.Lumen.Status.LampState.Off,
                    VISLampState = Velvivel.IC.Lumen.Status.LampState.Off,
                    VISLampIsAvailable = true,
                    UVLampIsAvailable = true,
                    UVLampLife = 0,
                    VISLampLife = 0,
                    Channels = new ObservableCollection<LumenChannelDataObject>(),
                    SelectedDetectorChannel = 1
                }
            };
            // Runs eight times, adding channels numbered 1 to 8; only channel 1 starts as defined.
            // CopyFrom finds channels by these numbers, so they must stay unique or its
            // SingleOrDefault lookup throws.
            for (int i = 1; i <= 8; i++)
            {
                LumenStatusList[0].Channels.Add(new LumenChannelDataObject()
                {
                    ChannelNumber = i,
                    ChannelIsDefined = i == 1
                });
            }
        }

        /// <summary>
        /// The Alias list is built with exactly one entry: Index 0, rack position "Home", cooling
        /// off and unavailable, and a zero set point. CopyFrom reads and writes only this entry 0.
        /// </summary>
        private void InitializeAliasModuleStatus()
        {
            AliasModuleStatusList = null;
            AliasModuleStatusList = new ObservableCollection<AliasModuleStatusObject>()
            {
            new AliasModuleStatusObject()
            {
                Index = 0,
                RackLeftType="",
                Status = 0,
                RackRightType="",
                InjectorPosition="",
                RackPosition="Home",
                NeedlePosition="",
                SyringePosition="",
                CoolingSetPoint = 0,
                CoolingIsOn = false,
                CoolingAvailable= false
            }
            };
        }

        /// <summary>
        /// Four Flamingo MSB entries indexed 0 to 3, with empty strings, zero volume, rate and
        /// statuses, and the UnKnown dosino control mode.
        /// </summary>
        private void InitializeFlamingoMSBStatusList()
        {
            FlamingoMSBStatusList = null;
            FlamingoMSBStatusList = new ObservableCollection<MSBStatusObject>();
            
            // Create 4 MSBModuleStatus, 1 for each possible module
            for (int i = 0; i < 4; i++)
            {
                MSBStatusObject MSBModuleStatus = new MSBStatusObject() {
                    Index = i,
                    InputSignal="",
                    OutputSignal= "",
                    CylinderVolume= "",
                    DosedVolume = 0.0,
                    DosingRate = 0.0,
                    DosinoStatus = 0,
                    DosinoDoseInGradientStatus = 0,
                    DosinoRegenerationStatus = 0,
                    CockPosition="",
                    PistonPosition = 0,
                    SerialNumber="",
                    DosinoControlMode= RCNet.Generic.ManualControlUI.DataSource.DosinoDataSource.ControlModeEnum.UnKnown
                };

                // Add
                FlamingoMSBStatusList.Add(MSBModuleStatus);
            }
        }

        /// <summary>
        /// Same defaults as the Flamingo MSB list, but kept as a separate collection with its own
        /// item objects.
        /// </summary>
        private void InitializeICMSBStatusList()
        {
            ICMSBStatusList = null;
            ICMSBStatusList = new ObservableCollection<MSBStatusObject>();
            
            // Create 4 MSBModuleStatus, 1 for each possible module
            for (int i = 0; i < 4; i++)
            {
                MSBStatusObject MSBModuleStatus = new MSBStatusObject() {
                    Index = i,
                    InputSignal="",
                    OutputSignal= "",
                    CylinderVolume= "",
                    DosedVolume= 0.0,
                    DosingRate = 0.0,
                    DosinoStatus = 0,
                    DosinoDoseInGradientStatus = 0,
                    DosinoRegenerationStatus = 0,
                    CockPosition="",
                    PistonPosition = 0,
                    SerialNumber="",
                    DosinoControlMode= RCNet.Generic.ManualControlUI.DataSource.DosinoDataSource.ControlModeEnum.UnKnown
                };

                // Add
                ICMSBStatusList.Add(MSBModuleStatus);
            }
        }

        /// <summary>
        /// Four eluent PM entries, one per dosing device slot. Each starts Idle, with zero volumes,
        /// port and production mode, and RecordMessage as the monitoring action. Unlike the other
        /// lists, no Index is set.
        /// </summary>
        private void InitializeEluentPMStatusList()
        {
            EluentPMStatusList = null;
            EluentPMStatusList = new ObservableCollection<EluentPMStatusObject>();

            // Create 4 EluentPMStatus, 1 for each possible dosing device
            for (int i = 0; i < 4; i++)
            {
                EluentPMStatusObject EPMStatus = new EluentPMStatusObject()
                {
                    DosingDevice = "",
                    SensorStatus = 0,
                    State = RunTimeEluentPMStatusHelper.EluentPMState.Idle,
                    EluentVolume = 0,
                    EjectedVolume = 0,
                    Port = 0,
                    ProductionMode = 0,
                    MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.RecordMessage
                };

                // Add
                EluentPMStatusList.Add(EPMStatus);
            }
        }

        #endregion

        /// <summary>
        /// Create a copy of the supplied StatusDataObject instance.
        /// </summary>
        /// <param name="statusObject">The source object.</param>
        public StatusDataObject(StatusDataObject statusObject)
        {
            // The new instance's lists are all null at this point, so CopyFrom first builds each
            // default list and then overwrites it from the source. A null source makes CopyFrom
            // log and rethrow.
            this.CopyFrom(statusObject);

        }

        /// <summary>
        /// Create a StatusDataObject from the xmlString
        /// </summary>
        /// <param name="xmlSettings">A current live status</param>
        /// <returns>StatusDataObject</returns>
        public static bool SetXMLData(ref StatusDataObject statusObj, string xmlSettings)
        {
            // On success, returns true and points the caller's variable at a newly deserialized
            // instance; the assignment happens only after Deserialize returns. Otherwise returns
            // false and leaves the variable as it was. Any exception, whether from malformed XML
            // or a null string, ends up as false with no detail kept.
            bool retVal;

            try
            {
                // Deserialization goes through the parameterless constructor, so a list with no
                // element in the XML stays null in the result. A later CopyFrom into that instance
                // builds the missing list, but using the instance as a CopyFrom source needs every
                // list to be present.
                XmlSerializer serializer = new XmlSerializer(typeof(StatusDataObject));
                StringReader reader = new StringReader(xmlSettings);
                statusObj = (StatusDataObject)serializer.Deserialize(reader);
                reader.Close();
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Copies all fields from the given source object to this target object.
        /// </summary>
        /// <param name="statusObject">The source object.</param>
        public void CopyFrom(StatusDataObject statusObject)
        {
            Helper.Debug.Log(Helper.Debug.Details, string.Empty);
            // Any exception is logged with its full text and rethrown unchanged. Whatever was
            // copied before the failure stays written: a failure in the Lumen block leaves the IC
            // and both MSB lists already updated, while the Alias, eluent and scalar fields stay
            // untouched.
            try
            {
                #region ICModuleStatusObject

                // Builds the default list only when it is null. The loop runs over the source's
                // count and writes target entries by position, so the target needs at least as
                // many entries. With four defaults and a four-entry source it copies all four; a
                // two-entry target and a four-entry source throw at index 2; surplus target
                // entries stay unchanged.
                if (ICModuleStatusList == null)
                    InitializeICModuleStatusList();
                for (int ICModuleIndex = 0; ICModuleIndex < statusObject.ICModuleStatusList.Count; ICModuleIndex++)
                {
                    // Index is copied too, so after the copy each target entry carries the source
                    // entry's Index rather than the one it was built with.
                    ICModuleStatusList[ICModuleIndex].Index = statusObject.ICModuleStatusList[ICModuleIndex].Index;
                    // Pump FLOW
                    ICModuleStatusList[ICModuleIndex].PumpGradientInfoFlow = statusObject.ICModuleStatusList[ICModuleIndex].PumpGradientInfoFlow;
                    ICModuleStatusList[ICModuleIndex].PumpFlow = statusObject.ICModuleStatusList[ICModuleIndex].PumpFlow;
                    // Pump PRESSURE
                    ICModuleStatusList[ICModuleIndex].PumpPMinBar = statusObject.ICModuleStatusList[ICModuleIndex].PumpPMinBar;
                    ICModuleStatusList[ICModuleIndex].PumpPMaxBar = statusObject.ICModuleStatusList[ICModuleIndex].PumpPMaxBar;
                    ICModuleStatusList[ICModuleIndex].PumpPressureBar = statusObject.ICModuleStatusList[ICModuleIndex].PumpPressureBar;
                    // Pump STATES
                    ICModuleStatusList[ICModuleIndex].PumpIsOn = statusObject.ICModuleStatusList[ICModuleIndex].PumpIsOn;
                    ICModuleStatusList[ICModuleIndex].PeristalticPumpIsOn = statusObject.ICModuleStatusList[ICModuleIndex].PeristalticPumpIsOn;
                    ICModuleStatusList[ICModuleIndex].InjectorState = statusObject.ICModuleStatusList[ICModuleIndex].InjectorState;
                    ICModuleStatusList[ICModuleIndex].DegasserState = statusObject.ICModuleStatusList[ICModuleIndex].DegasserState;
                    ICModuleStatusList[ICModuleIndex].MCSState = statusObject.ICModuleStatusList[ICModuleIndex].MCSState;
                    ICModuleStatusList[ICModuleIndex].MSMState = statusObject.ICModuleStatusList[ICModuleIndex].MSMState;
                    ICModuleStatusList[ICModuleIndex].MSMAutoStepState = statusObject.ICModuleStatusList[ICModuleIndex].MSMAutoStepState;
                    // Column ID
                    ICModuleStatusList[ICModuleIndex].ColumnIDName = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDName;
                    ICModuleStatusList[ICModuleIndex].ColumnIDComment = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDComment;
                    ICModuleStatusList[ICModuleIndex].ColumnIDType = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDType;
                    ICModuleStatusList[ICModuleIndex].ColumnIDCatNo = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDCatNo;
                    ICModuleStatusList[ICModuleIndex].ColumnIDSerial = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDSerial;
                    ICModuleStatusList[ICModuleIndex].ColumnIDInnenDM = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDInnenDM;
                    ICModuleStatusList[ICModuleIndex].ColumnIDLength = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDLength;
                    ICModuleStatusList[ICModuleIndex].ColumnIDMaximumPressureBar = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDMaximumPressureBar;
                    ICModuleStatusList[ICModuleIndex].ColumnIDInjectCount = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDInjectCount;
                    ICModuleStatusList[ICModuleIndex].ColumnIDOperationTime = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDOperationTime;
                    ICModuleStatusList[ICModuleIndex].ColumnIDParticel = statusObject.ICModuleStatusList[ICModuleIndex].ColumnIDParticel;
                    // Detector and MSM
                    ICModuleStatusList[ICModuleIndex].ConductivityDetectorConductivity = statusObject.ICModuleStatusList[ICModuleIndex].ConductivityDetectorConductivity;
                    ICModuleStatusList[ICModuleIndex].PeristalticMSMRate = statusObject.ICModuleStatusList[ICModuleIndex].PeristalticMSMRate;
                    ICModuleStatusList[ICModuleIndex].PeristalticMSMState = statusObject.ICModuleStatusList[ICModuleIndex].PeristalticMSMState;
                    ICModuleStatusList[ICModuleIndex].PeristalticMSMDirection = statusObject.ICModuleStatusList[ICModuleIndex].PeristalticMSMDirection;
                    ICModuleStatusList[ICModuleIndex].MSMLastStepping = statusObject.ICModuleStatusList[ICModuleIndex].MSMLastStepping;
                    ICModuleStatusList[ICModuleIndex].VaDetectorCellIsOn = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorCellIsOn;
                    ICModuleStatusList[ICModuleIndex].VaDetectorCellState = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorCellState;
                    ICModuleStatusList[ICModuleIndex].VaDetectorInfoCharge = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorInfoCharge;
                    ICModuleStatusList[ICModuleIndex].VaDetectorInfoCurrent = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorInfoCurrent;
                    ICModuleStatusList[ICModuleIndex].VaDetectorInfoPotential = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorInfoPotential;
                    ICModuleStatusList[ICModuleIndex].VaDetectorInfoTemp = statusObject.ICModuleStatusList[ICModuleIndex].VaDetectorInfoTemp;
                }

                #endregion

                #region FlamingoModuleStatusObject

                // Same positional copy over the source's count as the IC list, Index included,
                // with the same requirement that the target holds at least as many entries.
                if (FlamingoModuleStatusList == null)
                    InitializeFlamingoModuleStatusList();
                for (int FlamingoModuleIndex = 0; FlamingoModuleIndex < statusObject.FlamingoModuleStatusList.Count; FlamingoModuleIndex++)
                {
                    // Peristaltic
                    FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpState = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpState;
                    FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpDirection = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpDirection;
                    FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpOnOffState = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpOnOffState;
                    FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpIsOn = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpIsOn;
                    FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpRate = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].PeristalticPumpRate;
                    FlamingoModuleStatusList[FlamingoModuleIndex].Index = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].Index;
                    // Stirrer
                    FlamingoModuleStatusList[FlamingoModuleIndex].StirrerRate = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].StirrerRate;
                    FlamingoModuleStatusList[FlamingoModuleIndex].StirrerState = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].StirrerState;
                    FlamingoModuleStatusList[FlamingoModuleIndex].StirrerDirection = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].StirrerDirection;
                    FlamingoModuleStatusList[FlamingoModuleIndex].StirrerOnOffState = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].StirrerOnOffState;
                    FlamingoModuleStatusList[FlamingoModuleIndex].StirrerIsOn = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].StirrerIsOn;
                    FlamingoModuleStatusList[FlamingoModuleIndex].ManualControlIsExecuted = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].ManualControlIsExecuted;
                    // RackPosition
                    FlamingoModuleStatusList[FlamingoModuleIndex].RackType = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].RackType;
                    FlamingoModuleStatusList[FlamingoModuleIndex].ArmPosition = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].ArmPosition;
                    FlamingoModuleStatusList[FlamingoModuleIndex].LiftPosition = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].LiftPosition;
                    FlamingoModuleStatusList[FlamingoModuleIndex].RackPosition = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].RackPosition;
                    FlamingoModuleStatusList[FlamingoModuleIndex].Status = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].Status;
                    FlamingoModuleStatusList[FlamingoModuleIndex].RackName = statusObject.FlamingoModuleStatusList[FlamingoModuleIndex].RackName;
                }

                #endregion

                #region ICMSBStatusObject

                // Copies the full MSB field set, including gradient and regeneration statuses, but
                // not Index, so each target entry keeps the Index it was built with.
                if (ICMSBStatusList == null)
                    InitializeICMSBStatusList();
                for (int ICModuleIndex = 0; ICModuleIndex < statusObject.ICMSBStatusList.Count; ICModuleIndex++)
                {
                    ICMSBStatusList[ICModuleIndex].InputSignal = statusObject.ICMSBStatusList[ICModuleIndex].InputSignal;
                    ICMSBStatusList[ICModuleIndex].OutputSignal = statusObject.ICMSBStatusList[ICModuleIndex].OutputSignal;
                    ICMSBStatusList[ICModuleIndex].CylinderVolume = statusObject.ICMSBStatusList[ICModuleIndex].CylinderVolume;
                    ICMSBStatusList[ICModuleIndex].DosedVolume = statusObject.ICMSBStatusList[ICModuleIndex].DosedVolume;
                    ICMSBStatusList[ICModuleIndex].DosingRate = statusObject.ICMSBStatusList[ICModuleIndex].DosingRate;
                    ICMSBStatusList[ICModuleIndex].DosinoStatus = statusObject.ICMSBStatusList[ICModuleIndex].DosinoStatus;
                    ICMSBStatusList[ICModuleIndex].DosinoDoseInGradientStatus = statusObject.ICMSBStatusList[ICModuleIndex].DosinoDoseInGradientStatus;
                    ICMSBStatusList[ICModuleIndex].DosinoRegenerationStatus = statusObject.ICMSBStatusList[ICModuleIndex].DosinoRegenerationStatus;
                    ICMSBStatusList[ICModuleIndex].DosinoControlMode = statusObject.ICMSBStatusList[ICModuleIndex].DosinoControlMode;
                    ICMSBStatusList[ICModuleIndex].CockPosition = statusObject.ICMSBStatusList[ICModuleIndex].CockPosition;
                    ICMSBStatusList[ICModuleIndex].PistonPosition = statusObject.ICMSBStatusList[ICModuleIndex].PistonPosition;
                    ICMSBStatusList[ICModuleIndex].SerialNumber = statusObject.ICMSBStatusList[ICModuleIndex].SerialNumber;
                }

                #endregion

                #region FlamingoMSBStatusObject

                // Copies fewer fields than the IC MSB block: DosinoDoseInGradientStatus,
                // DosinoRegenerationStatus and Index keep the target's values.
                if (FlamingoMSBStatusList == null)
                    InitializeFlamingoMSBStatusList();
                for (int ICModuleIndex = 0; ICModuleIndex < statusObject.FlamingoMSBStatusList.Count; ICModuleIndex++)
                {
                    FlamingoMSBStatusList[ICModuleIndex].InputSignal = statusObject.FlamingoMSBStatusList[ICModuleIndex].InputSignal;
                    FlamingoMSBStatusList[ICModuleIndex].OutputSignal = statusObject.FlamingoMSBStatusList[ICModuleIndex].OutputSignal;
                    FlamingoMSBStatusList[ICModuleIndex].CylinderVolume = statusObject.FlamingoMSBStatusList[ICModuleIndex].CylinderVolume;
                    FlamingoMSBStatusList[ICModuleIndex].DosedVolume = statusObject.FlamingoMSBStatusList[ICModuleIndex].DosedVolume;
                    FlamingoMSBStatusList[ICModuleIndex].DosingRate = statusObject.FlamingoMSBStatusList[ICModuleIndex].DosingRate;
                    FlamingoMSBStatusList[ICModuleIndex].DosinoStatus = statusObject.FlamingoMSBStatusList[ICModuleIndex].DosinoStatus;
                    FlamingoMSBStatusList[ICModuleIndex].DosinoControlMode = statusObject.FlamingoMSBStatusList[ICModuleIndex].DosinoControlMode;
                    FlamingoMSBStatusList[ICModuleIndex].CockPosition = statusObject.FlamingoMSBStatusList[ICModuleIndex].CockPosition;
                    FlamingoMSBStatusList[ICModuleIndex].PistonPosition = statusObject.FlamingoMSBStatusList[ICModuleIndex].PistonPosition;
                    FlamingoMSBStatusList[ICModuleIndex].SerialNumber = statusObject.FlamingoMSBStatusList[ICModuleIndex].SerialNumber;
                }

                #endregion

                #region LumenStatusObject

                // Only entry 0 is copied, so the source needs at least one Lumen entry.
                // SelectedDetectorChannel isn't copied and keeps the target's value.
                if (LumenStatusList == null)
                    InitializeLumenStatusList();
                LumenStatusList[0].UVLampState = statusObject.LumenStatusList[0].UVLampState;
                LumenStatusList[0].VISLampState = statusObject.LumenStatusList[0].VISLampState;
                LumenStatusList[0].UVLampIsAvailable = statusObject.LumenStatusList[0].UVLampIsAvailable;
                LumenStatusList[0].VISLampIsAvailable = statusObject.LumenStatusList[0].VISLampIsAvailable;
                LumenStatusList[0].MeasureMode = statusObject.LumenStatusList[0].MeasureMode;
                // IntensityLevel and IntegrationDuration are copied even though the initializer
                // doesn't set them.
                LumenStatusList[0].IntensityLevel = statusObject.LumenStatusList[0].IntensityLevel;
                LumenStatusList[0].IntegrationDuration = statusObject.LumenStatusList[0].IntegrationDuration;
                // The spectrum goes through Helper.Misc.Clone rather than taking the source's
                // reference directly.
                LumenStatusList[0].LastOnDemandSpectrum = Velvivel.IC.RCNet.Helper.Misc.Clone<Velvivel.IC.Lumen.Data.Spectrum>(statusObject.LumenStatusList[0].LastOnDemandSpectrum);
                LumenStatusList[0].IsAutoAdjusting = statusObject.LumenStatusList[0].IsAutoAdjusting;
                LumenStatusList[0].UVLampLife = statusObject.LumenStatusList[0].UVLampLife;
                LumenStatusList[0].VISLampLife = statusObject.LumenStatusList[0].VISLampLife;
                // Channels are matched by ChannelNumber, not by position. A source channel with no
                // matching target channel is skipped, target channels missing from the source keep
                // their values, and no channel is ever added or removed. With the default channels
                // 1 to 8, a source holding channels 1, 2 and 9 updates 1 and 2 and ignores 9.
                // ChannelNumber itself is never written.
                foreach (var channel in statusObject.LumenStatusList[0].Channels)
                {
                    var existChannel = LumenStatusList[0].Channels.SingleOrDefault(c => c.ChannelNumber == channel.ChannelNumber);
                    if (existChannel != null)
                    {
                        // Each Single repeats the lookup that produced existChannel and returns
                        // that same item.
                        LumenStatusList[0].Channels.Single(c => c.ChannelNumber == channel.ChannelNumber).ChannelName = channel.ChannelName;
                        LumenStatusList[0].Channels.Single(c => c.ChannelNumber == channel.ChannelNumber).ChannelBandwidth = channel.ChannelBandwidth;
                        LumenStatusList[0].Channels.Single(c => c.ChannelNumber == channel.ChannelNumber).ChannelWavelength = channel.ChannelWavelength;
                        LumenStatusList[0].Channels.Single(c => c.ChannelNumber == channel.ChannelNumber).ChannelIsDefined = channel.ChannelIsDefined;
                        LumenStatusList[0].Channels.Single(c => c.ChannelNumber == channel.ChannelNumber).ChannelValue = channel.ChannelValue;
                    }
                }
                #endregion

                #region AliasModuleStatusObject

                // Only entry 0 of the Alias list is copied, and Index is not among its fields.
                // CoolingTemperature, WashInProgress and CompressorIsOn are copied although the
                // initializer doesn't set them.
                if (AliasModuleStatusList == null)
                    InitializeAliasModuleStatus();
                AliasModuleStatusList[0].Status = statusObject.AliasModuleStatusList[0].Status;
                AliasModuleStatusList[0].CoolingTemperature = statusObject.AliasModuleStatusList[0].CoolingTemperature;
                AliasModuleStatusList[0].RackLeftType = statusObject.AliasModuleStatusList[0].RackLeftType;
                AliasModuleStatusList[0].CoolingIsOn = statusObject.AliasModuleStatusList[0].CoolingIsOn;
                AliasModuleStatusList[0].CoolingAvailable = statusObject.AliasModuleStatusList[0].CoolingAvailable;
                AliasModuleStatusList[0].WashInProgress = statusObject.AliasModuleStatusList[0].WashInProgress;
                AliasModuleStatusList[0].CoolingSetPoint = statusObject.AliasModuleStatusList[0].CoolingSetPoint;
                AliasModuleStatusList[0].RackRightType = statusObject.AliasModuleStatusList[0].RackRightType;
                AliasModuleStatusList[0].InjectorPosition = statusObject.AliasModuleStatusList[0].InjectorPosition;
                AliasModuleStatusList[0].NeedlePosition = statusObject.AliasModuleStatusList[0].NeedlePosition;
                AliasModuleStatusList[0].SyringePosition = statusObject.AliasModuleStatusList[0].SyringePosition;
                AliasModuleStatusList[0].RackPosition = statusObject.AliasModuleStatusList[0].RackPosition;
				AliasModuleStatusList[0].CompressorIsOn = statusObject.AliasModuleStatusList[0].CompressorIsOn;
                // These two fields belong to this object itself, not to the Alias entry, yet they
                // are copied inside the Alias block.
                AliasCoolTemperature = statusObject.AliasCoolTemperature;
                AliasCoolerState = statusObject.AliasCoolerState;
                #endregion

                #region EluentPMStatus

                // Positional copy over the source's count, as for the IC list, so the target needs
                // at least as many entries. Index is not copied, since these items never get one
                // here.
                if (EluentPMStatusList == null)
                    this.InitializeEluentPMStatusList();

                for (int dosingDeviceIndex = 0; dosingDeviceIndex < statusObject.EluentPMStatusList.Count; dosingDeviceIndex++)
                {
                    this.EluentPMStatusList[dosingDeviceIndex].DosingDevice = statusObject.EluentPMStatusList[dosingDeviceIndex].DosingDevice;
                    this.EluentPMStatusList[dosingDeviceIndex].EjectedVolume = statusObject.EluentPMStatusList[dosingDeviceIndex].EjectedVolume;
                    this.EluentPMStatusList[dosingDeviceIndex].EluentVolume = statusObject.EluentPMStatusList[dosingDeviceIndex].EluentVolume;
                    this.EluentPMStatusList[dosingDeviceIndex].MonitoringAction = statusObject.EluentPMStatusList[dosingDeviceIndex].MonitoringAction;
                    this.EluentPMStatusList[dosingDeviceIndex].Port = statusObject.EluentPMStatusList[dosingDeviceIndex].Port;
                    this.EluentPMStatusList[dosingDeviceIndex].ProductionMode = statusObject.EluentPMStatusList[dosingDeviceIndex].ProductionMode;
                    this.EluentPMStatusList[dosingDeviceIndex].SensorStatus = statusObject.EluentPMStatusList[dosingDeviceIndex].SensorStatus;
                    this.EluentPMStatusList[dosingDeviceIndex].State = statusObject.EluentPMStatusList[dosingDeviceIndex].State;
                }

                #endregion

                #region StatusObject
                // Scalar fields are copied last, so they change only when every list copy above
                // has succeeded.
                ColumnHeaterIsOn = statusObject.ColumnHeaterIsOn;
                ColumnHeaterTolerance = statusObject.ColumnHeaterTolerance;
                ColumnHeaterState = statusObject.ColumnHeaterState;
                ColumnHeaterTemperature = statusObject.ColumnHeaterTemperature;
                ConnectionState = statusObject.ConnectionState;
                DeviceErrorState = statusObject.DeviceErrorState;
                DeviceReadyState = statusObject.DeviceReadyState;
                DeviceRunState = statusObject.DeviceRunState;
                IsInitialized = statusObject.IsInitialized;
                IsControlAllowed = statusObject.IsControlAllowed;
                RunTime = statusObject.RunTime;
                ElapsedRuntime = statusObject.ElapsedRuntime;
                DisplayInfinityRunTime = statusObject.DisplayInfinityRunTime;
                UsePostTime = statusObject.UsePostTime;
                StatusRequestCount = statusObject.StatusRequestCount;
                #endregion
            }
            catch (Exception exc)
            {
                Helper.Debug.LogError(Helper.Debug.Details, String.Format("{0}", exc));
                throw;
            }
        }
    }
}
