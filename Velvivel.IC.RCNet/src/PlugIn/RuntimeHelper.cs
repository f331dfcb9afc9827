/*
 * Keeps the live status of a monitored instrument run in one bindable object: scalar values for
 * the column heater, the Alias cooler, the run times and a tooltip, plus collections of status
 * objects for the IC, Flamingo, Alias, Lumen, MSB and eluent modules. The constructor fills each
 * collection with one default status object, repeated in every slot of the four-slot collections,
 * and attaches a private handler to each default object's change event. Those handlers raise the
 * incoming property name again on RuntimeHelper, so a view bound only to this object still hears
 * about changes inside the default status objects. Every setter in both classes compares the new
 * value with the stored one and raises a notification only when the value changes.
 * RunTimeICModuleStatusHelper holds the values of one IC module slot and can copy itself with
 * Clone.
 */
using System;
using System.Collections.ObjectModel;
using Velvivel.IC.Lumen;
using Velvivel.IC.Lumen.Status;
using System.ComponentModel;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// Holds the run-time status the user interface binds to while an instrument run is monitored.
    /// Changes made inside the per-module status objects are forwarded through this object's own
    /// change notification.
    /// </summary>
    public class RuntimeHelper : NotifyPropertyChangedBase, IRuntimeHelper
    {
        /// <summary>
        /// Text shown for a status string before the instrument has reported a value.
        /// </summary>
        private const string DefaultValue = "N/A";

        /// <summary>
        /// The constructor does not set these scalar fields, so they start at their type defaults:
        /// null strings, zero numbers, false flags and each enum's zero value. Assigning that same
        /// default first raises nothing. For example, setting Runtime to 0 on a new object is
        /// skipped, while setting ColumnHeaterState to "N/A" replaces null and notifies.
        /// </summary>
        private ColumnHeaterOnOffState columnHeaterOnOffState;
        private CoolingOnOffState aliasCoolingOnOffState;
        private int columnHeaterTolerance;
        private string columnHeaterState;
        private string aliasCoolerState;

        private double columnHeaterTemperature;
        private double aliasCoolingTemperature;

        private bool isInitialized;

        private double elapsedRuntime;

        private bool isControlAllowed;
        private double runTime;

        private string toolTip;

        /// <summary>
        /// Fills every status collection with default entries, so bindings that index into a slot
        /// find an object before the first status arrives.
        /// </summary>
        public RuntimeHelper()
        {
            // Every collection property is created and filled here, so none is null or empty once
            // construction ends: the IC, Flamingo, both MSB and the eluent collections hold four
            // entries each, and the Alias and Lumen collections hold one.
            RunTimeICModuleStatus = new ObservableCollection<RunTimeICModuleStatusHelper>();
            RunTimeICModuleStatusHelper icDefaultDataSource = new RunTimeICModuleStatusHelper();
            // The handler is attached before the defaults are assigned, so each default assignment
            // below is already forwarded as a change notification.
            icDefaultDataSource.PropertyChanged += RunTimeICModuleStatus_PropertyChanged;
            // On a fresh status object the strings are null and the numbers are zero. Each string
            // default here therefore differs from the stored value and raises a forwarded
            // notification, while numeric zeros are skipped. For example, PumpFlow = 0.0 gives
            // Math.Abs(0.0 - 0.0) = 0, which is below Double.Epsilon, so that setter returns
            // early.
            icDefaultDataSource.InjectorState = DefaultValue;
            icDefaultDataSource.PeristalticMSMRate = 0;
            icDefaultDataSource.PeristalticMSMState = "";
            icDefaultDataSource.PeristalticMSMDirection = "";
            icDefaultDataSource.ConductivityDetectorConductivity = 0.0;
            icDefaultDataSource.MSMLastStepping = 0.0;
            icDefaultDataSource.DegasserState = DefaultValue;
            icDefaultDataSource.PumpGradientInfoFlow = 0.0;
            icDefaultDataSource.PumpFlow = 0.0;
            icDefaultDataSource.MCSState = DefaultValue;
            icDefaultDataSource.MSMState = DefaultValue;
            icDefaultDataSource.MSMAutoStepState = DefaultValue;
            icDefaultDataSource.ColumnIDName = DefaultValue;
            icDefaultDataSource.ColumnIDComment = DefaultValue;
            icDefaultDataSource.ColumnIDType = DefaultValue;
            icDefaultDataSource.ColumnIDCatNo = DefaultValue;
            // Each column identification field starts as the "N/A" text, except the maximum
            // pressure, which is numeric.
            icDefaultDataSource.ColumnIDInnenDM = DefaultValue;
            icDefaultDataSource.ColumnIDLength = DefaultValue;
            icDefaultDataSource.ColumnIDSerial = DefaultValue;
            // The column maximum pressure and the pump upper limit both start at 50 MPa, and the
            // pump lower limit starts at 0.
            icDefaultDataSource.ColumnIDMaximumPressureMPa = 50;
            icDefaultDataSource.ColumnIDInjectCount = DefaultValue;
            icDefaultDataSource.ColumnIDOperationTime = DefaultValue;
            icDefaultDataSource.ColumnIDParticel = DefaultValue;
            icDefaultDataSource.PumpPMinMPa = 0;
            // PumpPMaxMPa moves from 0 to 50 and notifies, while PumpPMinMPa = 0 on the line above
            // matches the stored zero and raises nothing.
            icDefaultDataSource.PumpPMaxMPa = 50;
            icDefaultDataSource.PumpPressure = 0.0;
            icDefaultDataSource.PumpOnOffState = PumpState.off;
            icDefaultDataSource.PeristalticPumpOnOffState = PeristalticPumpState.off;
            icDefaultDataSource.VaDetectorCellOnOffState = VaDetectorCellState.off;
            icDefaultDataSource.VaDetectorCellState = "";
            icDefaultDataSource.VaDetectorInfoCharge = 0.0;
            icDefaultDataSource.VaDetectorInfoCurrent = 0.0;
            icDefaultDataSource.VaDetectorInfoPotential = 0.0;
            icDefaultDataSource.VaDetectorInfoTemp = 0.0;
            // The same instance fills all four slots. A change made through any slot shows in
            // every slot until that slot is given its own object.
            RunTimeICModuleStatus.Add(icDefaultDataSource);
            RunTimeICModuleStatus.Add(icDefaultDataSource);
            RunTimeICModuleStatus.Add(icDefaultDataSource);
            RunTimeICModuleStatus.Add(icDefaultDataSource);

            RunTimeFlamingoModuleStatus = new ObservableCollection<RunTimeFlamingoModuleStatusHelper>();
            RunTimeFlamingoModuleStatusHelper flamingoDefaultDataSource = new RunTimeFlamingoModuleStatusHelper();
            // The handler is attached before the defaults are assigned, in the same order as the
            // IC object, so these default assignments reach RuntimeHelper's subscribers as they
            // happen.
            flamingoDefaultDataSource.PropertyChanged += RunTimeFlamingoModuleStatus_PropertyChanged;
            flamingoDefaultDataSource.PeristalticPumpDirection = "";
            flamingoDefaultDataSource.PeristalticPumpOnOffState = PeristalticPumpState.off;
            flamingoDefaultDataSource.ManualControlState = ManualControlState.Idle;
            flamingoDefaultDataSource.PeristalticPumpRate = 0;
            flamingoDefaultDataSource.PeristalticPumpState = "";
            flamingoDefaultDataSource.RackType = "";
            flamingoDefaultDataSource.StirrerRate = 0;
            flamingoDefaultDataSource.StirrerDirection = "";
            flamingoDefaultDataSource.StirrerState = "";
            flamingoDefaultDataSource.StirrerOnOffState = StirrerState.off;
            // As with the IC collection, one shared instance fills all four slots.
            RunTimeFlamingoModuleStatus.Add(flamingoDefaultDataSource);
            RunTimeFlamingoModuleStatus.Add(flamingoDefaultDataSource);
            RunTimeFlamingoModuleStatus.Add(flamingoDefaultDataSource);
            RunTimeFlamingoModuleStatus.Add(flamingoDefaultDataSource);

            RunTimeAliasModuleStatus = new ObservableCollection<RunTimeAliasModuleStatusHelper>();
            RunTimeAliasModuleStatusHelper aliasDefaultDataSource = new RunTimeAliasModuleStatusHelper();
            // The handler is attached before any default is set, so every later assignment on this
            // object can be forwarded.
            aliasDefaultDataSource.PropertyChanged += RuntimeAliasModuleStatusPropertyChanged;
            aliasDefaultDataSource.ManualControlState = ManualControlState.Idle;
            aliasDefaultDataSource.RackLeftType = "";
            aliasDefaultDataSource.RackRightType = "";
            // The rack position starts as "Home", not as an empty string or "N/A".
            aliasDefaultDataSource.RackPosition  = "Home";
            aliasDefaultDataSource.CompressorIsOn = CompressorOnOffState.off;
            aliasDefaultDataSource.CoolingAvailable = false;
            aliasDefaultDataSource.WashInProgress = false;
            aliasDefaultDataSource.CoolingSetPoint = 0;
            aliasDefaultDataSource.InjectorPosition = "";
            aliasDefaultDataSource.NeedlePosition = "";
            // The collection holds a single entry, unlike the four-slot IC collections.
            RunTimeAliasModuleStatus.Add(aliasDefaultDataSource);

            RunTimeLumenModuleStatus = new ObservableCollection<RunTimeLumenModuleStatusHelper>();
            RunTimeLumenModuleStatusHelper lumenDefaultDataSource = new RunTimeLumenModuleStatusHelper();
            // Channels gets a new collection before the handler is attached. This class attaches
            // no handler to the Channels collection or to any channel object, so edits inside a
            // channel are not forwarded through RuntimeHelper by this code.
            lumenDefaultDataSource.Channels = new ObservableCollection<LumenChannelDataObject>();
            // Adds eight channels numbered 1 to 8. Only channel 1 is marked as defined.
            for (int i = 1; i < 9; i++) lumenDefaultDataSource.Channels.Add(new LumenChannelDataObject() { ChannelNumber = i, ChannelIsDefined = i == 1 });
            // Here the handler is attached after the channel list is built but before the lamp
            // states and the selected channel are set, so only those later assignments are
            // forwarded.
            lumenDefaultDataSource.PropertyChanged += RunTimeLumenModuleStatusPropertyChanged;
            lumenDefaultDataSource.UVLampState = LampState.Off;
            // Channel 1 is selected by default, matching the only channel marked as defined above.
            lumenDefaultDataSource.SelectedDetectorChannel = 1;
            lumenDefaultDataSource.VISLampState = LampState.Off;
            RunTimeLumenModuleStatus.Add(lumenDefaultDataSource);

            // This handler is attached once to the single MSB object. A change made through any of
            // the eight references therefore reaches the handler once, not eight times.
            RunTimeMSBStatusHelper defaultMsbStatus = new RunTimeMSBStatusHelper();
            // One handler serves both collections built below, because they share this single
            // instance.
            defaultMsbStatus.PropertyChanged += RunTimeFlamingoMSBStatus_PropertyChanged;
            defaultMsbStatus.InputSignal = "";
            defaultMsbStatus.OutputSignal = "";
            defaultMsbStatus.CylinderVolume = "";
            defaultMsbStatus.DosedVolume = 0.0;
            defaultMsbStatus.DosingRate = 0.0;
            defaultMsbStatus.CockPosition = "";
            defaultMsbStatus.PistonPosition = 0;
            defaultMsbStatus.DosinoStatus = 0;
            defaultMsbStatus.DosinoDoseInGradientStatus = 0;
            defaultMsbStatus.DosinoRegenerationStatus = 0;
            defaultMsbStatus.SerialNumber = "";
            defaultMsbStatus.DosinoControlMode = DosinoDataSource.ControlModeEnum.UnKnown;

            // Both collections hold the same instance in all four slots, eight references in
            // total. A change to one slot therefore appears in every slot of both collections.
            RunTimeFlamingoMSBStatus = new ObservableCollection<RunTimeMSBStatusHelper>{  defaultMsbStatus,  defaultMsbStatus,  defaultMsbStatus,  defaultMsbStatus };
            // The two collections are separate objects that hold the same item. Replacing an entry
            // in one collection does not touch the other, which keeps the shared default in its
            // slots.
            RunTimeICMSBStatus = new ObservableCollection<RunTimeMSBStatusHelper> { defaultMsbStatus, defaultMsbStatus, defaultMsbStatus, defaultMsbStatus };

            RunTimeEluentPMStatus = new ObservableCollection<RunTimeEluentPMStatusHelper>();
            RunTimeEluentPMStatusHelper defaultEPMStatus = new RunTimeEluentPMStatusHelper();
            // As with the other defaults, the handler is attached before any value is set, so the
            // eluent defaults below are forwarded as they are assigned.
            defaultEPMStatus.PropertyChanged += RuntimeEluentPMStatusPropertyChanged;
            defaultEPMStatus.DosingDevice = "";
            defaultEPMStatus.EjectedVolume = 0;
            defaultEPMStatus.EluentVolume = 0;
            defaultEPMStatus.MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.RecordMessage;
            defaultEPMStatus.Port = 0;
            defaultEPMStatus.ProductionMode = 0;
            // The sensor status starts at -1, not 0.
            defaultEPMStatus.SensorStatus = -1;
            defaultEPMStatus.State = RunTimeEluentPMStatusHelper.EluentPMState.Idle;
            // As with the other four-slot collections, one shared instance fills every slot.
            RunTimeEluentPMStatus.Add(defaultEPMStatus);
            // Because the four references share one object and one attached handler, a change made
            // through any eluent slot raises one forwarded notification.
            RunTimeEluentPMStatus.Add(defaultEPMStatus);
            RunTimeEluentPMStatus.Add(defaultEPMStatus);
            RunTimeEluentPMStatus.Add(defaultEPMStatus);
        }

        /// <summary>
        /// Forwards the name unchanged and ignores the sender. A subscriber therefore cannot tell
        /// from the notification which module or slot changed. Names that exist on several status
        /// classes, such as PeristalticPumpOnOffState on the IC and Flamingo objects or
        /// ManualControlState on the Flamingo and Alias objects, arrive identical.
        /// </summary>
        private void RunTimeLumenModuleStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards a status object's change notification through this object.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Receives events only from the single Alias default object, the only object this handler
        /// is attached to.
        /// </summary>
        private void RuntimeAliasModuleStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Attached only to the shared eluent default object, so a change made through any of the
        /// four eluent slots arrives here once.
        /// </summary>
        private void RuntimeEluentPMStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        #region gui relevant properties

        /// <summary>
        /// Enum values are compared with ==, so the notification fires only when the state moves to
        /// a different member.
        /// </summary>
        public ColumnHeaterOnOffState ColumnHeaterOnOffState
        {
            get { return columnHeaterOnOffState; }
            set
            {
                // The notification is raised only when the value actually changes, so setting the
                // same value again does not refresh the bindings.
                if (columnHeaterOnOffState == value) return;
                columnHeaterOnOffState = value;
                // The lambda refers to the property in code instead of through a string literal,
                // so renaming the property also updates this reference.
                RaisePropertyChanged(() => ColumnHeaterOnOffState);
            }
        }

        /// <summary>
        /// String == compares content ordinally and is case-sensitive, so "On" after "on" notifies.
        /// Assigning null when the field is already null is skipped.
        /// </summary>
        public string ColumnHeaterState
        {
            get { return columnHeaterState; }
            set
            {
                if (columnHeaterState == value) return;
                columnHeaterState = value;
                RaisePropertyChanged(() => ColumnHeaterState);
            }
        }

        public string AliasCoolerState
        {
            get { return aliasCoolerState; }
            set
            {
                if (aliasCoolerState == value) return;
                aliasCoolerState = value;
                RaisePropertyChanged(() => AliasCoolerState);
            }
        }

        /// <summary>
        /// The tolerance is an int compared with plain equality. The setter stores any value,
        /// including a negative one, without a range check.
        /// </summary>
        public int ColumnHeaterTolerance
        {
            get { return columnHeaterTolerance; }
            set
            {
                if (columnHeaterTolerance == value) return;
                columnHeaterTolerance = value;
                RaisePropertyChanged(() => ColumnHeaterTolerance);
            }
        }

        public double ColumnHeaterTemperature
        {
            get { return columnHeaterTemperature; }
            set
            {
                // Double.Epsilon is the smallest positive double, so this check skips only values
                // that are exactly equal. For example, 30.0 followed by 30.0000001 still raises a
                // notification.
                if (Math.Abs(value - columnHeaterTemperature) < Double.Epsilon) return;
                columnHeaterTemperature = value;
                RaisePropertyChanged(() => ColumnHeaterTemperature);
            }
        }

        public double AliasCoolingTemperature
        {
            get { return aliasCoolingTemperature; }
            set
            {
                // A NaN value fails this check whatever is stored, because every comparison with
                // NaN is false. Assigning NaN therefore notifies every time. Repeated infinity
                // does the same, because infinity minus infinity is NaN.
                if (Math.Abs(value - aliasCoolingTemperature) < Double.Epsilon) return;
                aliasCoolingTemperature = value;
                RaisePropertyChanged(() => AliasCoolingTemperature);
            }
        }

        public CoolingOnOffState AliasCoolingOnOffState
        {
            get { return aliasCoolingOnOffState; }
            set
            {
                if (aliasCoolingOnOffState == value) return;
                aliasCoolingOnOffState = value;
                RaisePropertyChanged(() => AliasCoolingOnOffState);
            }
        }

        /// <summary>
        /// Starts at 0 with the other scalars, so the first notification comes only when a non-zero
        /// elapsed time is assigned.
        /// </summary>
        public double ElapsedRuntime
        {
            get { return elapsedRuntime; }
            set
            {
                if (Math.Abs(value - elapsedRuntime) < Double.Epsilon) return;
                elapsedRuntime = value;
                RaisePropertyChanged(() => ElapsedRuntime);
            }
        }

        /// <summary>
        /// Starts false until a caller sets it, so controls bound to this flag begin disabled or
        /// hidden, depending on the binding.
        /// </summary>
        public bool IsControlAllowed
        {
            get { return isControlAllowed; }
            set
            {
                if (isControlAllowed == value) return;
                isControlAllowed = value;
                RaisePropertyChanged(() => IsControlAllowed);
            }
        }

        /// <summary>
        /// Starts false. Only the change to true, or a later change back, raises a notification.
        /// </summary>
        public bool IsInitialized
        {
            get { return isInitialized; }
            set
            {
                if (isInitialized == value) return;
                isInitialized = value;
                RaisePropertyChanged(() => IsInitialized);
            }
        }

        public double Runtime
        {
            get { return runTime; }
            set
            {
                // This is the same exact-match check as the other doubles. A run time reported
                // again with the identical value leaves the bindings untouched.
                if (Math.Abs(value - runTime) < Double.Epsilon) return;
                runTime = value;
                RaisePropertyChanged(() => Runtime);
            }
        }

        /// <summary>
        /// These collection properties have public setters that raise no notification. Replacing a
        /// whole collection after binding is not announced; only changes inside the items are.
        /// </summary>
        public ObservableCollection<RunTimeFlamingoModuleStatusHelper> RunTimeFlamingoModuleStatus { get; set; }

        /// <summary>
        /// The private forwarding handlers are attached only in the constructor, so an entry that
        /// outside code later places in any of these collections gets no forwarding from this
        /// class. StatusPropertyChanged is the public way to raise a name for such changes.
        /// </summary>
        public ObservableCollection<RunTimeMSBStatusHelper> RunTimeFlamingoMSBStatus { get; set; }

        public ObservableCollection<RunTimeICModuleStatusHelper> RunTimeICModuleStatus { get; set; }
        
        public ObservableCollection<RunTimeMSBStatusHelper> RunTimeICMSBStatus{ get; set; }

        /// <summary>
        /// Holds one entry from construction, so only index 0 exists unless more entries are added.
        /// </summary>
        public ObservableCollection<RunTimeAliasModuleStatusHelper> RunTimeAliasModuleStatus { get; set; }

        /// <summary>
        /// Holds one entry whose Channels list contains channels 1 to 8 at indexes 0 to 7, so
        /// channel number n sits at index n - 1. For example, channel 3 is Channels[2].
        /// </summary>
        public ObservableCollection<RunTimeLumenModuleStatusHelper> RunTimeLumenModuleStatus { get; set; }

        public ObservableCollection<RunTimeEluentPMStatusHelper> RunTimeEluentPMStatus { get; set; }
        
        /// <summary>
        /// Starts as null, not as "N/A". A first assignment of null is skipped, and any text, even
        /// an empty string, notifies.
        /// </summary>
        public string Tooltip
        {
            get { return toolTip; }
            set
            {
                if (toolTip == value) return;
                toolTip = value;
                RaisePropertyChanged(() => Tooltip);
            }
        }

        #endregion gui relevant properties

        /// <summary>
        /// Lets outside code raise a notification for any property name it supplies, such as a name
        /// that is not a property of this class.
        /// </summary>
        public void StatusPropertyChanged(string ePropertyName)
        {
            // No stored value is compared or changed here, so every call raises a notification,
            // even when no data changed.
            RaisePropertyChanged(ePropertyName);
        }

        /// <summary>
        /// Attached only to the shared Flamingo default object, so a change made through any of the
        /// four Flamingo slots arrives here once.
        /// </summary>
        private void RunTimeFlamingoModuleStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// This one handler receives changes from the object shared by both the Flamingo and the IC
        /// MSB collections, so a change made through an IC MSB slot also passes through here.
        /// </summary>
        private void RunTimeFlamingoMSBStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Attached only to the shared IC default object, so a change made through any of the four
        /// IC slots reaches this handler once.
        /// </summary>
        private void RunTimeICModuleStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised as "PropertyName" on purpose: DetectorsStatusUI updates its gauges on that name.
            RaisePropertyChanged(() => e.PropertyName);
        }
    }

    /// <summary>
    /// Status of one IC module slot. Each setter raises a notification only when the value changes.
    /// </summary>
    public class RunTimeICModuleStatusHelper : NotifyPropertyChangedBase
    {
        /// <summary>
        /// These fields start as null strings, zero numbers and zero enum values on any new object.
        /// The RuntimeHelper constructor assigns every one of them on its default object, although
        /// assignments equal to the start value raise nothing.
        /// </summary>
        private string columnIDName;
        private string columnIDComment;
        private string columnIDType;
        private string columnIDCatNo;
        private string columnIDInnenDM;
        private string columnIDLength;
        private string columnIDSerial;
        private double columnIDMaximumPressureMPa;
        private string columnIDInjectCount;
        private string columnIDOperationTime;
        private string columnIDParticel;
        private double conductivityDetectorConductivity;
        private string degasserState;
        private string injectorState;
        private string mcsState;
        private double msmLastStepping;
        private string msmState;
        private string msmAutoStepState;
        private string peristalticMSMDirection;
        private int peristalticMSMRate;
        private string peristalticMSMState;
        private PeristalticPumpState peristalticPumpOnOffState;
        private double pumpGradientInfoFlow;
        private double pumpFlow;
        private PumpState pumpOnOffState;
        private double pumpPMaxMPa;
        private double pumpPMinMPa;
        private double pumpPressure;
        private VaDetectorCellState vaDetectorCellOnOffState;
        private string vaDetectorCellState;
        private double vaDetectorInfoCharge;
        private double vaDetectorInfoCurrent;
        private double vaDetectorInfoPotential;
        private double vaDetectorInfoTemp;

        /// <summary>
        /// Like the other string setters here, this uses ordinal, case-sensitive equality. Only an
        /// identical string, or null replacing null, is skipped.
        /// </summary>
        public string ColumnIDName
        {
            get { return columnIDName; }
            set
            {
                if (value == columnIDName) return;
                columnIDName = value;
                RaisePropertyChanged(() => ColumnIDName);
            }
        }

        public string ColumnIDComment
        {
            get { return columnIDComment; }
            set
            {
                if (value == columnIDComment) return;
                columnIDComment = value;
                RaisePropertyChanged(() => ColumnIDComment);
            }
        }

        public string ColumnIDType
        {
            get { return columnIDType; }
            set
            {
                if (value == columnIDType) return;
                columnIDType = value;
                RaisePropertyChanged(() => ColumnIDType);
            }
        }

        public string ColumnIDCatNo
        {
            get { return columnIDCatNo; }
            set
            {
                if (value == columnIDCatNo) return;
                columnIDCatNo = value;
                RaisePropertyChanged(() => ColumnIDCatNo);
            }
        }

        public string ColumnIDInnenDM
        {
            get { return columnIDInnenDM; }
            set
            {
                if (value == columnIDInnenDM) return;
                columnIDInnenDM = value;
                RaisePropertyChanged(() => ColumnIDInnenDM);
            }
        }

        public string ColumnIDLength
        {
            get { return columnIDLength; }
            set
            {
                if (value == columnIDLength) return;
                columnIDLength = value;
                RaisePropertyChanged(() => ColumnIDLength);
            }
        }

        public string ColumnIDSerial
        {
            get { return columnIDSerial; }
            set
            {
                if (value == columnIDSerial) return;
                columnIDSerial = value;
                RaisePropertyChanged(() => ColumnIDSerial);
            }
        }

        /// <summary>
        /// Any double is stored without a range check. The default object sets 50 here, the same
        /// value as the pump's upper limit.
        /// </summary>
        public double ColumnIDMaximumPressureMPa
        {
            get { return columnIDMaximumPressureMPa; }
            set
            {
                // Plain equality is used here, unlike the tolerance check on the other double
                // properties. The result is the same, because that check also skips only exact
                // matches.
                if (value == columnIDMaximumPressureMPa) return;
                columnIDMaximumPressureMPa = value;
                RaisePropertyChanged(() => ColumnIDMaximumPressureMPa);
            }
        }

        public string ColumnIDInjectCount
        {
            get { return columnIDInjectCount; }
            set
            {
                if (value == columnIDInjectCount) return;
                columnIDInjectCount = value;
                RaisePropertyChanged(() => ColumnIDInjectCount);
            }
        }

        public string ColumnIDOperationTime
        {
            get { return columnIDOperationTime; }
            set
            {
                if (value == columnIDOperationTime) return;
                columnIDOperationTime = value;
                RaisePropertyChanged(() => ColumnIDOperationTime);
            }
        }

        public string ColumnIDParticel
        {
            get { return columnIDParticel; }
            set
            {
                if (value == columnIDParticel) return;
                columnIDParticel = value;
                RaisePropertyChanged(() => ColumnIDParticel);
            }
        }

        /// <summary>
        /// Exact-match check: a conductivity that differs only in its last digit, such as 12.5
        /// after 12.4999999, still notifies.
        /// </summary>
        public double ConductivityDetectorConductivity
        {
            get { return conductivityDetectorConductivity; }
            set
            {
                if (Math.Abs(value - conductivityDetectorConductivity) < Double.Epsilon) return;
                conductivityDetectorConductivity = value;
                RaisePropertyChanged(() => ConductivityDetectorConductivity);
            }
        }

        public string DegasserState
        {
            get { return degasserState; }
            set
            {
                if (value == degasserState) return;
                degasserState = value;
                RaisePropertyChanged(() => DegasserState);
            }
        }

        public string InjectorState
        {
            get { return injectorState; }
            set
            {
                if (value == injectorState) return;
                injectorState = value;
                RaisePropertyChanged(() => InjectorState);
            }
        }

        public string MCSState
        {
            get { return mcsState; }
            set
            {
                if (value == mcsState) return;
                mcsState = value;
                RaisePropertyChanged(() => MCSState);
            }
        }

        public double MSMLastStepping
        {
            get { return msmLastStepping; }
            set
            {
                if (Math.Abs(value - msmLastStepping) < Double.Epsilon) return;
                msmLastStepping = value;
                RaisePropertyChanged(() => MSMLastStepping);
            }
        }

        public string MSMState
        {
            get { return msmState; }
            set
            {
                if (value == msmState) return;
                msmState = value;
                RaisePropertyChanged(() => MSMState);
            }
        }

        public string MSMAutoStepState
        {
            get { return msmAutoStepState; }
            set
            {
                if (value == msmAutoStepState) return;
                msmAutoStepState = value;
                RaisePropertyChanged(() => MSMAutoStepState);
            }
        }

        public string PeristalticMSMDirection
        {
            get { return peristalticMSMDirection; }
            set
            {
                if (value == peristalticMSMDirection) return;
                peristalticMSMDirection = value;
                RaisePropertyChanged(() => PeristalticMSMDirection);
            }
        }

        /// <summary>
        /// The subtraction runs in int arithmetic, and its result is widened to double only for the
        /// comparison with Double.Epsilon.
        /// </summary>
        public int PeristalticMSMRate
        {
            get { return peristalticMSMRate; }
            set
            {
                // The rate is an int, so any change is at least 1 and always passes the check.
                // Only equal values are skipped.
                if (Math.Abs(value - peristalticMSMRate) < Double.Epsilon) return;
                peristalticMSMRate = value;
                RaisePropertyChanged(() => PeristalticMSMRate);
            }
        }

        public string PeristalticMSMState
        {
            get { return peristalticMSMState; }
            set
            {
                if (value == peristalticMSMState) return;
                peristalticMSMState = value;
                RaisePropertyChanged(() => PeristalticMSMState);
            }
        }

        /// <summary>
        /// Compared as an enum, independent of the string PeristalticMSMState. Changing one does
        /// not notify for the other.
        /// </summary>
        public PeristalticPumpState PeristalticPumpOnOffState
        {
            get { return peristalticPumpOnOffState; }
            set
            {
                if (peristalticPumpOnOffState == value) return;
                peristalticPumpOnOffState = value;
                RaisePropertyChanged(() => PeristalticPumpOnOffState);
            }
        }

        public double PumpGradientInfoFlow
        {
            get { return pumpGradientInfoFlow; }
            set
            {
                if (Math.Abs(value - pumpGradientInfoFlow) < Double.Epsilon) return;
                pumpGradientInfoFlow = value;
                RaisePropertyChanged(() => PumpGradientInfoFlow);
            }
        }

        public double PumpFlow
        {
            get { return pumpFlow; }
            set
            {
                if (Math.Abs(value - pumpFlow) < Double.Epsilon) return;
                pumpFlow = value;
                RaisePropertyChanged(() => PumpFlow);
            }
        }

        public PumpState PumpOnOffState
        {
            get { return pumpOnOffState; }
            set
            {
                if (pumpOnOffState == value) return;
                pumpOnOffState = value;
                RaisePropertyChanged(() => PumpOnOffState);
            }
        }

        /// <summary>
        /// Each pressure limit is stored as given. This setter does not read PumpPMinMPa or
        /// PumpPressure, and the other limit setter does not read this one.
        /// </summary>
        public double PumpPMaxMPa
        {
            get { return pumpPMaxMPa; }
            set
            {
                if (Math.Abs(value - pumpPMaxMPa) < Double.Epsilon) return;
                pumpPMaxMPa = value;
                RaisePropertyChanged(() => PumpPMaxMPa);
            }
        }

        /// <summary>
        /// Exact-match check as for PumpPMaxMPa. The default object assigns 0 here, which matches
        /// the field's start value and raises nothing.
        /// </summary>
        public double PumpPMinMPa
        {
            get { return pumpPMinMPa; }
            set
            {
                if (Math.Abs(value - pumpPMinMPa) < Double.Epsilon) return;
                pumpPMinMPa = value;
                RaisePropertyChanged(() => PumpPMinMPa);
            }
        }

        /// <summary>
        /// The pressure is stored and announced on its own. Nothing here compares it with
        /// PumpPMinMPa or PumpPMaxMPa.
        /// </summary>
        public double PumpPressure
        {
            get { return pumpPressure; }
            set
            {
                if (Math.Abs(value - pumpPressure) < Double.Epsilon) return;
                pumpPressure = value;
                RaisePropertyChanged(() => PumpPressure);
            }
        }

        /// <summary>
        /// The enum VaDetectorCellOnOffState and the string VaDetectorCellState below are separate
        /// values with separate notifications. Setting one leaves the other unchanged.
        /// </summary>
        public VaDetectorCellState VaDetectorCellOnOffState
        {
            get { return vaDetectorCellOnOffState; }
            set
            {
                if (vaDetectorCellOnOffState == value) return;
                vaDetectorCellOnOffState = value;
                RaisePropertyChanged(() => VaDetectorCellOnOffState);
            }
        }

        public string VaDetectorCellState
        {
            get { return vaDetectorCellState; }
            set
            {
                if (vaDetectorCellState == value) return;
                vaDetectorCellState = value;
                RaisePropertyChanged(() => VaDetectorCellState);
            }
        }

        public double VaDetectorInfoCharge
        {
            get { return vaDetectorInfoCharge; }
            set
            {
                if (Math.Abs(value - vaDetectorInfoCharge) < Double.Epsilon) return;
                vaDetectorInfoCharge = value;
                RaisePropertyChanged(() => VaDetectorInfoCharge);
            }
        }

        public double VaDetectorInfoCurrent
        {
            get { return vaDetectorInfoCurrent; }
            set
            {
                if (Math.Abs(value - vaDetectorInfoCurrent) < Double.Epsilon) return;
                vaDetectorInfoCurrent = value;
                RaisePropertyChanged(() => VaDetectorInfoCurrent);
            }
        }

        public double VaDetectorInfoPotential
        {
            get { return vaDetectorInfoPotential; }
            set
            {
                if (Math.Abs(value - vaDetectorInfoPotential) < Double.Epsilon) return;
                vaDetectorInfoPotential = value;
                RaisePropertyChanged(() => VaDetectorInfoPotential);
            }
        }

        /// <summary>
        /// Same exact-match rule: 25.0 after 25.0 is skipped, and 25.0 after 24.9 notifies.
        /// </summary>
        public double VaDetectorInfoTemp
        {
            get { return vaDetectorInfoTemp; }
            set
            {
                if (Math.Abs(value - vaDetectorInfoTemp) < Double.Epsilon) return;
                vaDetectorInfoTemp = value;
                RaisePropertyChanged(() => VaDetectorInfoTemp);
            }
        }

        /// <summary>
        /// A shallow copy. Every field declared in this class is a string, a number or an enum, so
        /// changing a field on the copy does not alter the original.
        /// </summary>
        public virtual RunTimeICModuleStatusHelper Clone()
        {
            // MemberwiseClone creates an object of the instance's runtime type, so the cast also
            // holds for derived classes, and Clone is virtual so a derived class can override it.
            // The copy is a separate object and does not appear in any of RuntimeHelper's
            // collections unless a caller puts it there.
            return (RunTimeICModuleStatusHelper)MemberwiseClone();
        }
    }
}
