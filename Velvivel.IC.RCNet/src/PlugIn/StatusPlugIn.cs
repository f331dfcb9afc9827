/*
 * Backs one dashboard status column for one device: the column id picks which status UI resources,
 * help topic and on/off command target apply, and the device id places the column in the grid. The
 * constructor seeds a default status object, a runtime helper, four-entry on/off flag lists and
 * the header information, then wires helper, header and status bar events so that they are
 * forwarded as this plug-in's own events. Each UpdateStatus call parses status XML into a new
 * status object and copies its values into the runtime helper's per-module entries, converting bar
 * to MPa. It then works out the run state, refreshes the status bar view model, raises events and
 * writes the LED flag lists. Property change notifications are posted to the calling thread's
 * dispatcher instead of being raised inline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Velvivel.IC.RCNet.EluentPM.StatusUI;
using Velvivel.IC.RCNet.Flamingo.StatusUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugInProvider;
using Velvivel.IC.RCNet.Virgo.StatusUI;
using Velvivel.IC.RCNet.Lumen.StatusUI;
using Velvivel.IC.RCNet.Alias.StatusUI;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// class to manage the status information of MMIIORC
    /// </summary>
    public class StatusPlugIn : INotifyPropertyChanged, IRCStatusDashboardPlugInHelp,
        IRCStatusDashboardPlugIn, IRCStatusDashboardPlugInPowerControl, IRCStatusDashboardPlugInPreferredPosition, IInternalPlugIn
    {
        /// <summary>
        /// conversation factor from bar to mpa
        /// </summary>
        public const double BAR_TO_MPA = 0.1;

        /// <summary>
        /// conversation factor from mpa to bar
        /// </summary>
        public const double MPA_TO_BAR = 10.0;

        /// <summary>
        /// command to rurn off components internally
        /// </summary>
        public const string DirectControlCmdRequestTurnOffComponents = "RequestTurnOffComponents";

        /// <summary>
        /// command to turn on components internally
        /// </summary>
        public const string DirectControlCmdRequestTurnOnComponents = "RequestTurnOnComponents";

        /// <summary>
        /// Constant used to construct the unique column id: 2000 * deviceID + columnID
        /// </summary>
        private const int PluginColumnOffset = 2000;

        /// <summary>
        /// column ids of the status plugins
        /// </summary>
        private const int STATUS_FLAMINGO = 1;
        /// <summary>
        /// Each column id has the same number as the matching StatusPluginType member (for example
        /// 8 pairs with EluentPMStatusUI). The switches in ShowStatusHelp,
        /// PluginResourceDictionary, StandBy and TurnOn branch on these values.
        /// </summary>
        private const int STATUS_VIRGO_PUMP_AND_INJECTORS = 2;
        private const int STATUS_VIRGO_OVENS_AND_COLUMNS = 3;
        private const int STATUS_VIRGO_DETECTORS = 4;
        private const int STATUS_VIRGO_ALL_OTHER_MODULES = 5;
        private const int STATUS_GENERIC_MSB = 6;
        private const int STATUS_ARROW_ALIAS = 7;
        private const int STATUS_ARMCHAIR_EXTENDED = 8;
        private const int STATUS_LUMEN_UVVIS = 9;

        /// <summary>
        /// contains property name and changed event arguments
        /// </summary>
        private readonly Dictionary<string, PropertyChangedEventArgs> _propertyArgsCache = new Dictionary<string, PropertyChangedEventArgs>();

        /// <summary>
        /// Serves as Row and as the multiplier in Column, so two plug-ins for the same device share
        /// a row and differ in column.
        /// </summary>
        private readonly int _deviceId;
        /// <summary>
        /// Chooses the UI resources, help type and component group; a value outside 1 to 9 gives a
        /// null resource dictionary, no help and no commands.
        /// </summary>
        private readonly int _columnID;
        private readonly DeviceHeaderInformation _headerInformation;
        /// <summary>
        /// The only path by which commands leave this class; TurnOffComponents, TurnOnComponents
        /// and TurnModuleOnOff all call DoDirectControl on it.
        /// </summary>
        private readonly IInternalPlugInProvider _providerEvents;
        /// <summary>
        /// Refreshed from StatusData in the constructor and after every parsed status; its
        /// StatusChangedEvent is forwarded as StatusBarInformationChangedEvent.
        /// </summary>
        private readonly StatusBarViewModel _statusBarViewModel = new StatusBarViewModel();
        /// <summary>
        /// Typed as the interface, but the constructor casts it to RuntimeHelper and UpdateStatus
        /// casts it to RuntimeHelperEx. The first cast throws InvalidCastException unless the
        /// created object derives from RuntimeHelper.
        /// </summary>
        private readonly IRuntimeHelper _runtimeHelper;

        #region properties
        // The WPF values (Visibility, DataTemplate, ResourceDictionary) are held as object, so the plug-in loads
        // where WPF does not run; only the members that hand them to WPF name their types.
        private object _plugInAttributesVisibility;
        /// <summary>
        /// Stays null until the header visibility handler assigns it. The getter unboxes it to
        /// Visibility, so a read before that point throws NullReferenceException.
        /// </summary>
        private object _plugInStatusVisibility;
        /// <summary>
        /// Each flag list holds one entry per module index and is filled with four false values in
        /// the constructor. UpdateStatus writes entries by index and never grows the list.
        /// </summary>
        private List<bool> _pumpIsOnList;
        private List<bool> _icPeristalticPumpIsOnList;
        private List<bool> _flamingoPeristalticPumpIsOnList;
        private List<bool> _flamingoStirrerIsOnList;
        private List<bool> _flamingoManualControlExecutedList;
        private List<bool> _vadetectorCellIsOnList;
        /// <summary>
        /// Replaced as a whole by each successful UpdateStatus through the out parameter of SetXml,
        /// so references taken from StatusData earlier keep pointing at the older object.
        /// </summary>
        private StatusDataObject _statusData;
        private object _dataTemplate;
        private object _resourceDictionary;
        #endregion

        /// <summary>
        /// status plugin constructor
        /// </summary>
        /// <param name="deviceType">device type</param>
        /// <param name="deviceId">device id</param>
        /// <param name="columnID">columnID</param>
        /// <param name="moduleName">module name</param>
        /// <param name="moduleType">module type</param>
        /// <param name="configurationXml">configuration xml</param>
        /// <param name="providerEvents">provider events</param>
        /// <param name="instrumentsInstrument">Instrument information</param>
        /// <param name="directControlAllowedOutsideRun">direct control allowed outside run?</param>
        public StatusPlugIn(DeviceControl.DeviceTypeEnum deviceType, int deviceId, int columnID, String moduleName, String moduleType, String configurationXml, IInternalPlugInProvider providerEvents, InstrumentsInstrument instrumentsInstrument, Boolean directControlAllowedOutsideRun)
        {
            // Gives StatusData, IsControlAllowed and the first status bar update a non-null object
            // before any status XML has arrived.
            this._statusData = new StatusDataObject(true);

            this.DirectControlAllowedOutsideRun = directControlAllowedOutsideRun;

            this._providerEvents = providerEvents;

            this.InstrumentsInstrument = instrumentsInstrument;

            // The concrete RuntimeHelperEx type is what lets UpdateStatus write runtime, module
            // and run-state values into it.
            this._runtimeHelper = new RuntimeHelperEx();

            // init local variables
            ((RuntimeHelper)this._runtimeHelper).PropertyChanged += delegate(object sender, PropertyChangedEventArgs args)
            {
                // Runs for every property change on the helper. It wraps the sender in
                // StatusRuntimeChangedEventArgs and raises RuntimeChangedEvent, which never needs
                // a null check because it starts with an empty delegate.
                var helper = sender as RuntimeHelper;

                if (helper != null)
                {
                    this.RuntimeChangedEvent.Invoke(this, new StatusRuntimeChangedEventArgs(helper));
                }
            };

            #region fill lists with initial data
            // The fields are still null at this point, so each block runs once. The setter
            // receives an empty list, so its notification loop raises nothing, and the Add calls
            // that follow raise no notifications either.
            if (this.PumpIsOnList == null)
            {
                this.PumpIsOnList = new List<bool>();
                this.PumpIsOnList.Add(false);
                this.PumpIsOnList.Add(false);
                this.PumpIsOnList.Add(false);
                this.PumpIsOnList.Add(false);
            }

            if (this.ICPeristalticPumpIsOnList == null)
            {
                this.ICPeristalticPumpIsOnList = new List<bool>();
                this.ICPeristalticPumpIsOnList.Add(false);
                this.ICPeristalticPumpIsOnList.Add(false);
                this.ICPeristalticPumpIsOnList.Add(false);
                this.ICPeristalticPumpIsOnList.Add(false);
            }

            if (this.FlamingoPeristalticPumpIsOnList == null)
            {
                this.FlamingoPeristalticPumpIsOnList = new List<bool>();
                this.FlamingoPeristalticPumpIsOnList.Add(false);
                this.FlamingoPeristalticPumpIsOnList.Add(false);
                this.FlamingoPeristalticPumpIsOnList.Add(false);
                this.FlamingoPeristalticPumpIsOnList.Add(false);
            }

            if (this.FlamingoStirrerIsOnList == null)
            {
                this.FlamingoStirrerIsOnList = new List<bool>();
                this.FlamingoStirrerIsOnList.Add(false);
                this.FlamingoStirrerIsOnList.Add(false);
                this.FlamingoStirrerIsOnList.Add(false);
                this.FlamingoStirrerIsOnList.Add(false);
            }

            if (this.FlamingoManualControlExecutedList == null)
            {
                this.FlamingoManualControlExecutedList = new List<bool>();
                this.FlamingoManualControlExecutedList.Add(false);
                this.FlamingoManualControlExecutedList.Add(false);
                this.FlamingoManualControlExecutedList.Add(false);
                this.FlamingoManualControlExecutedList.Add(false);
            }

            if (this.VadetectorCellIsOnList == null)
            {
                this.VadetectorCellIsOnList = new List<bool>();
                this.VadetectorCellIsOnList.Add(false);
                this.VadetectorCellIsOnList.Add(false);
                this.VadetectorCellIsOnList.Add(false);
                this.VadetectorCellIsOnList.Add(false);
            }
            #endregion

            // init local variables
            this._deviceId = deviceId;
            this._columnID = columnID;
            // Called before the StatusChangedEvent handler further down is attached, so any status
            // change this first update reports is not forwarded.
            this._statusBarViewModel.UpdateStatus(this.StatusData);

            // initialize device header information
            this._headerInformation = new DeviceHeaderInformation(deviceId, deviceType, configurationXml, moduleName, moduleType);
            // Turns the header's area choice into the two panel visibilities: Status shows only
            // the status panel, Attributes shows only the attributes panel, and any other value
            // shows both.
            this._headerInformation.PlugInAreaVisibilityChanged += delegate(object sender, EventArgs e)
            {
                switch (this._headerInformation.PluginAreaVisibility)
                {
                    case PluginAreaVisibilityEnum.Status:
                        this.PlugInStatusVisibility = Visibility.Visible;
                        this.PlugInAttributesVisibility = Visibility.Collapsed;
                        break;
                    case PluginAreaVisibilityEnum.Attributes:
                        this.PlugInStatusVisibility = Visibility.Collapsed;
                        this.PlugInAttributesVisibility = Visibility.Visible;
                        break;
                    default:
                        this.PlugInStatusVisibility = Visibility.Visible;
                        this.PlugInAttributesVisibility = Visibility.Visible;
                        break;
                }
            };

            // Passes the view model's change on under this plug-in as the sender, which keeps the
            // original event arguments.
            this._statusBarViewModel.StatusChangedEvent += delegate(object sender, EventArgs args)
            {
                this.StatusBarInformationChangedEvent(this, args);
            };

            // need to be after event handler is registered!
            try
            {
                // If the header raises PlugInAreaVisibilityChanged for this assignment, the
                // handler above is what gives the two visibility fields their first values. That
                // is why this line comes after the handler is attached.
                this.DeviceHeaderInformation.PluginAreaVisibility = PluginAreaVisibilityEnum.Status;
            }
            catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException)
            {
                // Where WPF (PresentationCore) is missing the area is set but the panel visibilities stay unset.
            }
        }

        /// <summary>
        /// Sent as the single parameter of the turn-on and turn-off direct commands to name the
        /// component group. The numbers match the column id constants, and All (0) is not used by
        /// any switch here.
        /// </summary>
        public enum StatusPluginType
        {
            /// <summary>
            /// Nothing
            /// </summary>
            All = 0,

            /// <summary>
            /// Flamingo manual control
            /// </summary>
            FlamingoStatusUI = 1,

            /// <summary>
            /// Pumps and Injectors
            /// </summary>
            PumpsAndInjectors = 2,

            /// <summary>
            /// Column ovens and columns manual control
            /// </summary>
            ColumnOvensAndColumns = 3,

            /// <summary>
            /// Detectors manual control
            /// </summary>
            Detectors = 4,

            /// <summary>
            /// All Other manual control modules
            /// </summary>
            AllOtherModules = 5,

            /// <summary>
            /// MSB manual control
            /// </summary>
            MsbDevices = 6,

            /// <summary>
            /// manual control for Alias
            /// </summary>
            AliasStatusUI = 7,

            /// <summary>
            /// Sapphire Manual control
            /// </summary>
            EluentPMStatusUI = 8,

            /// <summary>
            /// Lumen Manual control
            /// </summary>
            UVVISStatusUI = 9
        }

        #region Events
        /// <summary>
        /// HeaderInformationChangedEvent
        /// </summary>
        public event EventHandler<EventArgs> HeaderInformationChangedEvent = delegate { };

        /// <summary>
        /// IsControlAllowedChanged Event
        /// </summary>
        public event EventHandler<EventArgs> IsControlAllowedChangedEvent = delegate { };

        /// <summary>
        /// property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// RuntimeChangedEvent
        /// </summary>
        public event EventHandler<StatusRuntimeChangedEventArgs> RuntimeChangedEvent = delegate { };

        /// <summary>
        /// StatusBarInformationChangedEvent
        /// </summary>
        public event EventHandler<EventArgs> StatusBarInformationChangedEvent = delegate { };
        #endregion


        #region Helper Text

        /// <summary>
        /// Picks the full type name of the status UI that belongs to the column and passes it to
        /// HelpProvider.ShowHelp as the help key. An unknown column leaves the empty string in
        /// place, so no help is shown.
        /// </summary>
        private void ShowStatusHelp()
        {
            string helpFile = string.Empty;
            switch (_columnID)
            {
                case STATUS_FLAMINGO:
                    helpFile = typeof(FlamingoStatusUI).FullName;
                    break;
                case STATUS_VIRGO_PUMP_AND_INJECTORS:
                    helpFile = typeof(PumpsAndInjectorsStatusUI).FullName;
                    break;
                case STATUS_VIRGO_OVENS_AND_COLUMNS:
                    helpFile = typeof(ColumnOvensAndColumnsStatusUI).FullName;
                    break;
                case STATUS_VIRGO_DETECTORS:
                    helpFile = typeof(DetectorsStatusUI).FullName;
                    break;
                case STATUS_VIRGO_ALL_OTHER_MODULES:
                    helpFile = typeof(AllOtherModulesStatusUI).FullName;
                    break;
                case STATUS_GENERIC_MSB:
                    helpFile = typeof(MSBStatusUI).FullName;
                    break;
                case STATUS_ARROW_ALIAS:
                    helpFile = typeof(AliasStatusUI).FullName;
                    break;
                case STATUS_ARMCHAIR_EXTENDED:
                    helpFile = typeof(EluentPMStatusUI).FullName;
                    break;
                case STATUS_LUMEN_UVVIS:
                    helpFile = typeof(UVVISStatusUI).FullName;
                    break;
            }

            if (!string.IsNullOrEmpty(helpFile))
            {
                HelpProvider.ShowHelp(helpFile);
            }
        }
        #endregion

        #region IRCStatusDashboardPlugIn
        /// <summary>
        /// direct control allowed outside a run
        /// </summary>
        private bool DirectControlAllowedOutsideRun { get; set; }

        /// <summary>
        /// Packs device and column into one id: 2000 * deviceId + columnId. For example, device 3
        /// with column 2 gives 6002. Ids stay distinct while column ids are below 2000.
        /// </summary>
        public int Column
        {
            get { return (PluginColumnOffset * _deviceId) + _columnID; }
        }

        public IRCDeviceHeaderInformation DeviceHeaderInformation
        {
            get { return this._headerInformation; }
        }

        /// <summary>
        /// Never set in this file and so 0 until a caller assigns it. It is the device number
        /// passed to DoDirectControl and is separate from the device id used for Row and Column.
        /// </summary>
        public int DeviceNumber { get; set; }

        public InstrumentsInstrument InstrumentsInstrument { get; set; }

        /// <summary>
        /// Reports the raw flag from the device status. The helper's IsControlAllowed, set in
        /// UpdateStatus, is this value ANDed with DirectControlAllowedOutsideRun.
        /// </summary>
        public bool IsControlAllowed
        {
            get { return this._statusData.IsControlAllowed; }
        }

        /// <summary>
        /// The getter unboxes the stored object, so it needs the visibility handler to have run
        /// first. The setter stores the value and queues a notification named after this property.
        /// </summary>
        public Visibility PlugInAttributesVisibility
        {
            get
            {
                return (Visibility)this._plugInAttributesVisibility;
            }
            set
            {
                this._plugInAttributesVisibility = value;
                this.RaisePropertyChanged(() => this.PlugInAttributesVisibility);
            }
        }

        /// <summary>
        /// Each read builds a new resource dictionary and an implicit DataTemplate keyed by
        /// DataTemplateKey for the column's status UI type, so WPF selects it for view models of
        /// that type. The result overwrites the two cached fields, and an unknown column returns
        /// null.
        /// </summary>
        public object PluginResourceDictionary
        {
            get
            {
                switch (this._columnID)
                {
                    // sapphire status-------
                    case STATUS_ARMCHAIR_EXTENDED:
                        this._resourceDictionary = new EluentPMStatusUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(EluentPMStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(EluentPMStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                        // Flamingo Status UI
                    case STATUS_FLAMINGO:
                        this._resourceDictionary = new FlamingoUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(FlamingoStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(FlamingoStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_VIRGO_PUMP_AND_INJECTORS: // Virgo Status UI
                        this._resourceDictionary = new PumpsAndInjectorsUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(PumpsAndInjectorsStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(PumpsAndInjectorsStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_VIRGO_OVENS_AND_COLUMNS: // Virgo Status UI
                        this._resourceDictionary = new ColumnOvensAndColumnsUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(ColumnOvensAndColumnsStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(ColumnOvensAndColumnsStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_VIRGO_DETECTORS: // Virgo Status UI
                        this._resourceDictionary = new DetectorsUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(DetectorsStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(DetectorsStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_VIRGO_ALL_OTHER_MODULES: // Virgo Status UI
                        this._resourceDictionary = new AllOtherModulesUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(AllOtherModulesStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(AllOtherModulesStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_GENERIC_MSB: // MSB
                        this._resourceDictionary = new MSBUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(MSBStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(MSBStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;

                    case STATUS_ARROW_ALIAS: // Alias
                        this._resourceDictionary = new AliasUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(AliasStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(AliasStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;
                    case STATUS_LUMEN_UVVIS:
                        this._resourceDictionary = new UVVISUIResources();
                        this._dataTemplate = new DataTemplate { DataType = typeof(UVVISStatusUI) };
                        ((ResourceDictionary)this._resourceDictionary).Add(new DataTemplateKey(typeof(UVVISStatusUI)), this._dataTemplate);
                        return this._resourceDictionary;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Same unboxing rule as PlugInAttributesVisibility: it is readable only after the header
        /// handler or a setter has stored a Visibility.
        /// </summary>
        public Visibility PlugInStatusVisibility
        {
            get { return (Visibility)this._plugInStatusVisibility; }
            set
            {
                this._plugInStatusVisibility = value;
                this.RaisePropertyChanged(() => this.PlugInStatusVisibility);
            }
        }

        /// <summary>
        /// The "ON/OFF" state of the pump (Red/Green LED on front panel)
        /// </summary>
        public List<bool> PumpIsOnList
        {
            get
            {
                return this._pumpIsOnList;
            }

            // Returns early when the same list instance is passed, so the notification loop runs
            // only for a different list. UpdateStatus writes entries by index and never goes
            // through this setter.
            set
            {
                if (ReferenceEquals(value, this._pumpIsOnList))
                {
                    return;
                }

                this._pumpIsOnList = value;

                for (int i = 0; i < this._pumpIsOnList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._pumpIsOnList[j]);
                }
            }
        }

        /// <summary>
        /// The "ON/OFF" state of the IC peristaltic pump (Red/Green LED on front panel)
        /// </summary>
        public List<bool> ICPeristalticPumpIsOnList
        {
            get
            {
                return this._icPeristalticPumpIsOnList;
            }

            set
            {
                // Same reference check as PumpIsOnList; per-index writes in UpdateStatus never
                // reach this setter.
                if (ReferenceEquals(value, this._icPeristalticPumpIsOnList))
                {
                    return;
                }

                this._icPeristalticPumpIsOnList = value;

                for (int i = 0; i < this._icPeristalticPumpIsOnList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._icPeristalticPumpIsOnList[j]);
                }
            }
        }

        /// <summary>
        /// The "ON/OFF" state of the Flamingo peristaltic pump (Red/Green LED on front panel)
        /// </summary>
        public List<bool> FlamingoPeristalticPumpIsOnList
        {
            get
            {
                return this._flamingoPeristalticPumpIsOnList;
            }

            set
            {
                // Same reference check as PumpIsOnList; UpdateStatus writes into the existing list
                // by index.
                if (ReferenceEquals(value, this._flamingoPeristalticPumpIsOnList))
                {
                    return;
                }

                this._flamingoPeristalticPumpIsOnList = value;

                for (int i = 0; i < this._flamingoPeristalticPumpIsOnList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._flamingoPeristalticPumpIsOnList[j]);
                }
            }
        }

        /// <summary>
        /// The "ON/OFF" state of the Flamingo stirrer
        /// </summary>
        public List<bool> FlamingoStirrerIsOnList
        {
            get
            {
                return this._flamingoStirrerIsOnList;
            }

            set
            {
                // Same reference check as PumpIsOnList; stirrer flags are written by index from
                // the Flamingo module list.
                if (ReferenceEquals(value, this._flamingoStirrerIsOnList))
                {
                    return;
                }

                this._flamingoStirrerIsOnList = value;

                for (int i = 0; i < this._flamingoStirrerIsOnList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._flamingoStirrerIsOnList[j]);
                }
            }
        }

        /// <summary>
        /// Holds one flag per Flamingo module, filled from ManualControlIsExecuted in UpdateStatus.
        /// The same flag also drives the runtime helper's Busy or Idle manual control state.
        /// </summary>
        public List<bool> FlamingoManualControlExecutedList
        {
            get
            {
                return this._flamingoManualControlExecutedList;
            }

            set
            {
                // Same reference check as PumpIsOnList; only a different list instance reaches the
                // assignment.
                if (ReferenceEquals(value, this._flamingoManualControlExecutedList))
                {
                    return;
                }

                this._flamingoManualControlExecutedList = value;

                for (int i = 0; i < this._flamingoManualControlExecutedList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._flamingoManualControlExecutedList[j]);
                }
            }
        }

        /// <summary>
        /// The "ON/OFF" state of the VA Detector (Red/Green LED on front panel)
        /// </summary>
        public List<bool> VadetectorCellIsOnList
        {
            get
            {
                return this._vadetectorCellIsOnList;
            }

            set
            {
                // Same reference check as PumpIsOnList; VA detector cell flags come from the IC
                // module list.
                if (ReferenceEquals(value, this._vadetectorCellIsOnList))
                {
                    return;
                }

                this._vadetectorCellIsOnList = value;

                for (int i = 0; i < this._vadetectorCellIsOnList.Count; ++i)
                {
                    int j = i;
                    this.RaisePropertyChanged(() => this._vadetectorCellIsOnList[j]);
                }
            }
        }

        /// <summary>
        /// Equal to the device id, so every column of one device shares a row.
        /// </summary>
        public int Row
        {
            get { return this._deviceId; }
        }

        public IRuntimeHelper RuntimeHelper
        {
            get
            {
                return this._runtimeHelper;
            }
        }

        public IRCDeviceStatusBarInformation StatusBarInformation
        {
            get
            {
                return this._statusBarViewModel;
            }
        }

        public StatusDataObject StatusData
        {
            get
            {
                return this._statusData;
            }
        }

        /// <summary>
        /// The response string is ignored and nothing is stored or raised.
        /// </summary>
        public void ReturnedRequestResponse(string response)
        {
            // not used!
        }

        /// <summary>
        /// Writes a debug log entry with an empty message before opening the column's help.
        /// </summary>
        public void ShowHelp()
        {
            Helper.Debug.Log(1, String.Empty);
            this.ShowStatusHelp();
        }

        /// <summary>
        /// Sends a turn-off request naming the component group of this column. The Alias column and
        /// unknown column ids send nothing.
        /// </summary>
        public void StandBy()
        {
            switch (this._columnID)
            {
                case STATUS_FLAMINGO:
                    this.TurnOffComponents(StatusPluginType.FlamingoStatusUI);
                    break;

                case STATUS_LUMEN_UVVIS:
                    this.TurnOffComponents(StatusPluginType.UVVISStatusUI);
                    break;

                case STATUS_VIRGO_PUMP_AND_INJECTORS:
                    this.TurnOffComponents(StatusPluginType.PumpsAndInjectors);
                    break;

                case STATUS_VIRGO_OVENS_AND_COLUMNS:
                    this.TurnOffComponents(StatusPluginType.ColumnOvensAndColumns);
                    break;

                case STATUS_VIRGO_DETECTORS:
                    this.TurnOffComponents(StatusPluginType.Detectors);
                    break;

                case STATUS_VIRGO_ALL_OTHER_MODULES:
                    this.TurnOffComponents(StatusPluginType.AllOtherModules);
                    break;

                case STATUS_GENERIC_MSB:
                    this.TurnOffComponents(StatusPluginType.MsbDevices);
                    break;

                case STATUS_ARMCHAIR_EXTENDED:
                    this.TurnOffComponents(StatusPluginType.EluentPMStatusUI);
                    break;
                case STATUS_ARROW_ALIAS:
                    break;
            }
        }

        /// <summary>
        /// Only the Flamingo, Lumen UV/VIS, detector and EluentPM columns send a turn-on request;
        /// every other column id does nothing.
        /// </summary>
        public void TurnOn()
        {
            switch (this._columnID)
            {
                case STATUS_FLAMINGO:
                    this.TurnOnComponents(StatusPluginType.FlamingoStatusUI);
                    break;

                case STATUS_LUMEN_UVVIS:
                    this.TurnOnComponents(StatusPluginType.UVVISStatusUI);
                    break;

                case STATUS_VIRGO_DETECTORS:
                    this.TurnOnComponents(StatusPluginType.Detectors);
                    break;

                case STATUS_ARMCHAIR_EXTENDED:
                    this.TurnOnComponents(StatusPluginType.EluentPMStatusUI);
                    break;
            }
        }

        /// <summary>
        /// The header parses the new configuration first, so HeaderInformationChangedEvent handlers
        /// read the updated values.
        /// </summary>
        public void UpdateConfiguration(String configXml)
        {
            this._headerInformation.UpdateConfiguration(configXml);

            this.HeaderInformationChangedEvent(this, EventArgs.Empty);
        }

        public void UpdateStatus(String statusXml)
        {
            // Captured before _statusData is replaced, so the comparison further down sees the old
            // and new values.
            Boolean oldIsControlAllowed = this.StatusData.IsControlAllowed;

            // GUI might not be complete. Class not generated, yet at first run.
            if (String.IsNullOrEmpty(statusXml))
            {
                // A null or empty string leaves every field, the helper and the lists unchanged
                // and raises no events.
                return;
            }

            // convert the xml string into the status data class
            if (!SerializableHelper.SetXml<StatusDataObject>(out this._statusData, statusXml))
            {
                // Because SetXml uses an out parameter, the field has already been reassigned when
                // it returns false, and then this exception leaves the method.
                throw new Agilent.RapidControl.Types.RCFatalException("status data is not valid");
            }

            // update runtime and elapsed runtime
            var helper = this.RuntimeHelper as RuntimeHelperEx;
            if (helper != null)
            {
                // Runtime and elapsed runtime are copied raw here; the run-state switch further
                // down compares the same two values.
                helper.Runtime = this.StatusData.RunTime;
                helper.ElapsedRuntime = this.StatusData.ElapsedRuntime;

                // update all sapphire status values
                for (int i = 0; i < this._statusData.EluentPMStatusList.Count; ++i)
                {
                    // status!
                    var rtEluentPM = helper.RunTimeEluentPMStatus[i].Clone();
                    // Each entry is read from a clone of the helper's item, overwritten field by
                    // field and stored back as a fresh clone. The helper list is indexed with the
                    // same i, so it needs at least as many entries as the status list.
                    var eluentPM = this._statusData.EluentPMStatusList[i].Clone();

                    rtEluentPM.DosingDevice = eluentPM.DosingDevice;
                    rtEluentPM.EjectedVolume = eluentPM.EjectedVolume;
                    rtEluentPM.EluentVolume = eluentPM.EluentVolume;
                    rtEluentPM.MonitoringAction = eluentPM.MonitoringAction;
                    rtEluentPM.Port = eluentPM.Port;
                    rtEluentPM.ProductionMode = eluentPM.ProductionMode;
                    rtEluentPM.SensorStatus = eluentPM.SensorStatus;
                    rtEluentPM.State = eluentPM.State;
                    helper.RunTimeEluentPMStatus[i] = rtEluentPM.Clone();
                }
                for (int i = 0; i < this._statusData.ICModuleStatusList.Count; ++i)
                {


                    // status!
                    var rt = helper.RunTimeICModuleStatus[i].Clone();
                    var ic = this._statusData.ICModuleStatusList[i].Clone();

                    rt.PumpGradientInfoFlow = ic.PumpGradientInfoFlow;

                    rt.PumpFlow = ic.PumpFlow;
                    // Status reports pressures in bar and the helper holds MPa, so each is
                    // multiplied by 0.1: for example 250 bar becomes 25 MPa. Flow values are
                    // copied without conversion.
                    rt.PumpPMinMPa = ic.PumpPMinBar * BAR_TO_MPA;
                    rt.PumpPMaxMPa = ic.PumpPMaxBar * BAR_TO_MPA;
                    rt.PumpPressure = ic.PumpPressureBar * BAR_TO_MPA;
                    rt.InjectorState = ic.InjectorState;
                    rt.DegasserState = ic.DegasserState;
                    rt.MCSState = ic.MCSState;

                    rt.ColumnIDName = ic.ColumnIDName;
                    rt.ColumnIDComment = ic.ColumnIDComment;
                    rt.ColumnIDType = ic.ColumnIDType;
                    rt.ColumnIDCatNo = ic.ColumnIDCatNo;
                    rt.ColumnIDInnenDM = ic.ColumnIDInnenDM;
                    rt.ColumnIDLength = ic.ColumnIDLength;
                    rt.ColumnIDSerial = ic.ColumnIDSerial;
                    // The column's maximum pressure gets the same conversion, for example 400 bar
                    // becomes 40 MPa.
                    rt.ColumnIDMaximumPressureMPa = ic.ColumnIDMaximumPressureBar * BAR_TO_MPA;
                    rt.ColumnIDInjectCount = ic.ColumnIDInjectCount;
                    rt.ColumnIDOperationTime = ic.ColumnIDOperationTime;
                    rt.ColumnIDParticel = ic.ColumnIDParticel;

                    rt.ConductivityDetectorConductivity = ic.ConductivityDetectorConductivity;
                    rt.PeristalticMSMRate = ic.PeristalticMSMRate;
                    rt.PeristalticMSMState = ic.PeristalticMSMState;
                    rt.PeristalticMSMDirection = ic.PeristalticMSMDirection;

                    rt.MSMLastStepping = ic.MSMLastStepping;
                    rt.MSMState = ic.MSMState;
                    rt.MSMAutoStepState = ic.MSMAutoStepState;

                    // The boolean on/off flags become two-valued enums: true maps to on and false
                    // to off.
                    rt.PumpOnOffState = ic.PumpIsOn ? PumpState.on : PumpState.off;
                    rt.PeristalticPumpOnOffState = ic.PeristalticPumpIsOn ? PeristalticPumpState.on : PeristalticPumpState.off;
                    rt.VaDetectorCellOnOffState = ic.VaDetectorCellIsOn ? VaDetectorCellState.on : VaDetectorCellState.off;
                    rt.VaDetectorCellState = ic.VaDetectorCellState;
                    rt.VaDetectorInfoCharge = ic.VaDetectorInfoCharge;
                    rt.VaDetectorInfoCurrent = ic.VaDetectorInfoCurrent;
                    rt.VaDetectorInfoPotential = ic.VaDetectorInfoPotential;
                    rt.VaDetectorInfoTemp = ic.VaDetectorInfoTemp;

                    helper.RunTimeICModuleStatus[i] = rt.Clone();
                }

                for (int i = 0; i < this._statusData.FlamingoModuleStatusList.Count; ++i)
                {
                    // status!
                    var rt = helper.RunTimeFlamingoModuleStatus[i].Clone();
                    var f = this._statusData.FlamingoModuleStatusList[i].Clone();

                    rt.PeristalticPumpDirection = f.PeristalticPumpDirection;
                    rt.PeristalticPumpRate = f.PeristalticPumpRate;
                    rt.PeristalticPumpState = f.PeristalticPumpState;
                    rt.PeristalticPumpOnOffState = f.PeristalticPumpIsOn ? PeristalticPumpState.on : PeristalticPumpState.off;
                    // A manual control that is running shows as Busy and any other state as Idle.
                    rt.ManualControlState = f.ManualControlIsExecuted ? ManualControlState.Busy : ManualControlState.Idle;
                    rt.RackType = f.RackType;
                    rt.StirrerRate = f.StirrerRate;
                    rt.StirrerDirection = f.StirrerDirection;
                    rt.StirrerState = f.StirrerState;
                    rt.StirrerOnOffState = f.StirrerIsOn ? StirrerState.on : StirrerState.off;
                    rt.ArmPosition = f.ArmPosition;
                    rt.LiftPosition = f.LiftPosition;
                    rt.RackPosition = f.RackPosition;
                    rt.Status = f.Status;
                    rt.RackName = f.RackName;

                    helper.RunTimeFlamingoModuleStatus[i] = rt.Clone();
                }

                // status

                for (int i = 0; i < this._statusData.FlamingoMSBStatusList.Count; ++i)
                {
                    // status!
                    var rt = helper.RunTimeFlamingoMSBStatus[i].Clone();
                    var m = this._statusData.FlamingoMSBStatusList[i].Clone();

                    rt.InputSignal = m.InputSignal;
                    rt.OutputSignal = m.OutputSignal;
                    rt.CylinderVolume = m.CylinderVolume;
                    rt.DosedVolume = m.DosedVolume;
                    rt.DosingRate = m.DosingRate;
                    rt.DosinoStatus = m.DosinoStatus;
                    rt.DosinoControlMode = m.DosinoControlMode;
                    rt.CockPosition = m.CockPosition;
                    rt.PistonPosition = m.PistonPosition;
                    rt.SerialNumber = m.SerialNumber;
                    rt.Index = m.Index;

                    helper.RunTimeFlamingoMSBStatus[i] = rt.Clone();
                }

                for (int i = 0; i < this._statusData.ICMSBStatusList.Count; ++i)
                {
                    // status!
                    var rt = helper.RunTimeICMSBStatus[i].Clone();
                    var m = this._statusData.ICMSBStatusList[i].Clone();

                    rt.InputSignal = m.InputSignal;

                    rt.OutputSignal = m.OutputSignal;
                    rt.CylinderVolume = m.CylinderVolume;
                    rt.DosedVolume = m.DosedVolume;
                    rt.DosingRate = m.DosingRate;
                    rt.DosinoStatus = m.DosinoStatus;
                    rt.DosinoDoseInGradientStatus = m.DosinoDoseInGradientStatus;
                    rt.DosinoRegenerationStatus = m.DosinoRegenerationStatus;
                    rt.DosinoControlMode = m.DosinoControlMode;
                    rt.CockPosition = m.CockPosition;
                    rt.PistonPosition = m.PistonPosition;
                    rt.SerialNumber = m.SerialNumber;
                    rt.Index = m.Index;

                    helper.RunTimeICMSBStatus[i] = rt.Clone();
                }

                // Alias
                var rtAlias = helper.RunTimeAliasModuleStatus[0].Clone();
                // Alias status is read only from index 0, so both the helper list and the status
                // list need at least one entry, or an ArgumentOutOfRangeException is thrown.
                var alias = this._statusData.AliasModuleStatusList[0].Clone();
                rtAlias.Status = alias.Status;
                rtAlias.CompressorIsOn = alias.CompressorIsOn ? CompressorOnOffState.on : CompressorOnOffState.off;
                rtAlias.RackLeftType = alias.RackLeftType;
                rtAlias.CoolingAvailable = alias.CoolingAvailable;
                rtAlias.WashInProgress = alias.WashInProgress;
                rtAlias.RackRightType = alias.RackRightType;
                rtAlias.InjectorPosition = alias.InjectorPosition;
                rtAlias.RackPosition = alias.RackPosition;
                rtAlias.NeedlePosition = alias.NeedlePosition;
                rtAlias.SyringePosition = alias.SyringePosition;
                rtAlias.CoolingState = alias.CoolingIsOn ? CoolingOnOffState.on : CoolingOnOffState.off;
                rtAlias.ManualControlState = alias.ManualControlIsExecuted ? ManualControlState.Busy : ManualControlState.Idle;
                // The cooling temperature comes from the top-level status value and not from the
                // Alias entry, while the set point comes from the entry.
                rtAlias.CoolingTemperature = this.StatusData.AliasCoolTemperature;
                rtAlias.CoolingSetPoint = alias.CoolingSetPoint;
                // The cooling on/off state is written both into the module entry and onto the
                // helper itself, from the same flag.
                helper.AliasCoolingOnOffState = alias.CoolingIsOn ? CoolingOnOffState.on : CoolingOnOffState.off;
                helper.RunTimeAliasModuleStatus[0] = rtAlias.Clone();
                helper.AliasCoolingTemperature = this.StatusData.AliasCoolTemperature;
                helper.AliasCoolerState = this.StatusData.AliasCoolerState;

                // Lumen
                var rtLumen = helper.RunTimeLumenModuleStatus[0].Clone();
                // Lumen status, like Alias, uses only index 0, and both lists need at least one
                // entry.
                var lumen = this._statusData.LumenStatusList[0].Clone();
                rtLumen.UVLampState = lumen.UVLampState;
                rtLumen.UVLampLife = lumen.UVLampLife;
                rtLumen.VISLampLife = lumen.VISLampLife;
                rtLumen.VISLampState = lumen.VISLampState;
                rtLumen.MeasureMode = lumen.MeasureMode;
                rtLumen.VISLampIsAvailable = lumen.VISLampIsAvailable;
                rtLumen.UVLampIsAvailable = lumen.UVLampIsAvailable;
                rtLumen.SelectedDetectorChannel = lumen.SelectedDetectorChannel;
                // Channels 1 to 8 are copied one number at a time, and only when both lists
                // contain that channel. SingleOrDefault and Single throw InvalidOperationException
                // if a list holds the same channel number twice.
                for (int i = 1; i <= 8; i++)
                {
                    if (rtLumen.Channels.SingleOrDefault(c => c.ChannelNumber == i) != null && lumen.Channels.SingleOrDefault(c => c.ChannelNumber == i) != null)
                    {
                        rtLumen.Channels.Single(c => c.ChannelNumber == i).ChannelName = lumen.Channels.Single(c => c.ChannelNumber == i).ChannelName;
                        rtLumen.Channels.Single(c => c.ChannelNumber == i).ChannelBandwidth = lumen.Channels.Single(c => c.ChannelNumber == i).ChannelBandwidth;
                        rtLumen.Channels.Single(c => c.ChannelNumber == i).ChannelWavelength = lumen.Channels.Single(c => c.ChannelNumber == i).ChannelWavelength;
                        rtLumen.Channels.Single(c => c.ChannelNumber == i).ChannelIsDefined = lumen.Channels.Single(c => c.ChannelNumber == i).ChannelIsDefined;
                        rtLumen.Channels.Single(c => c.ChannelNumber == i).ChannelValue = lumen.Channels.Single(c => c.ChannelNumber == i).ChannelValue;
                    }
                }

                helper.RunTimeLumenModuleStatus[0] = rtLumen.Clone();

                // all
                helper.ColumnHeaterTolerance = this.StatusData.ColumnHeaterTolerance;
                // The column heater values sit on the helper, not in a per-module list; the
                // heater's on flag becomes the on or off enum.
                helper.ColumnHeaterState = this.StatusData.ColumnHeaterState;
                helper.ColumnHeaterTemperature = this.StatusData.ColumnHeaterTemperature;
                helper.ColumnHeaterOnOffState = this.StatusData.ColumnHeaterIsOn ? ColumnHeaterOnOffState.on : ColumnHeaterOnOffState.off;

                // When the host process's main module has this file name, the flag is set to true
                // for the rest of this instance's life, since nothing here sets it back.
                if (Process.GetCurrentProcess().MainModule.ModuleName == "Agilent.InstrumentControl.TestApp32.exe")
                {
                    // in the test application, enable the control outside a run
                    DirectControlAllowedOutsideRun = true;
                }
                // Control shows as allowed only when the device allows it and control outside a
                // run is enabled; either flag being false blocks it.
                helper.IsControlAllowed = this.StatusData.IsControlAllowed && DirectControlAllowedOutsideRun;

                // Copied every time a valid status arrives.
                helper.IsInitialized = this._statusData.IsInitialized;

                // In Restricted with infinity display the state is always Running. Otherwise
                // Running needs 0 < elapsed < runtime: with runtime 10, elapsed 4 gives Running,
                // while elapsed 0 or 10 gives Idle.
                switch (this.StatusData.DeviceRunState)
                {
                    case Agilent.RapidControl.Types.EDeviceRunStates.Restricted:
                        if (this.StatusData.DisplayInfinityRunTime)
                        {
                            helper.TimeToCompleteModeEnum = TimeToCompleteModeEnum.InfinityTime;
                            helper.RuntimeStateEnum = RuntimeStateEnum.Running;
                        }
                        else
                        {
                            helper.TimeToCompleteModeEnum = TimeToCompleteModeEnum.FiniteTime;
                            helper.RuntimeStateEnum = (this.StatusData.ElapsedRuntime > 0.0 && this.StatusData.ElapsedRuntime < this.StatusData.RunTime) ? RuntimeStateEnum.Running : RuntimeStateEnum.Idle;
                        }
                        break;
                    // Postrun uses the same elapsed-inside-runtime test only when post time is
                    // used; otherwise it is Idle and the time-to-complete mode keeps its previous
                    // value.
                    case Agilent.RapidControl.Types.EDeviceRunStates.Postrun:
                        if (this.StatusData.UsePostTime)
                        {
                            helper.TimeToCompleteModeEnum = TimeToCompleteModeEnum.FiniteTime;
                            helper.RuntimeStateEnum = (this.StatusData.ElapsedRuntime > 0.0 && this.StatusData.ElapsedRuntime < this.StatusData.RunTime) ? RuntimeStateEnum.Running : RuntimeStateEnum.Idle;
                        }
                        else
                        {
                            helper.RuntimeStateEnum = RuntimeStateEnum.Idle;
                        }
                        break;
                    // Every other run state is Idle and leaves the time-to-complete mode
                    // untouched.
                    default:
                        helper.RuntimeStateEnum = RuntimeStateEnum.Idle;
                        break;
                }
            }

            // Uses the newly parsed status object; the view model's own change event may also
            // reach StatusBarInformationChangedEvent through the handler from the constructor.
            this._statusBarViewModel.UpdateStatus(this.StatusData);

            // IsControlAllowedChangedEvent fires only when the device flag actually flips between
            // two parsed statuses.
            if (oldIsControlAllowed != this.StatusData.IsControlAllowed)
            {
                this.RaiseIsControlAllowedChanged();
            }

            // GUI
            this.StatusBarInformationChangedEvent(this, EventArgs.Empty);

            // The lists are written in place by index, so no property change is raised for these
            // values. A status with more than four IC or Flamingo modules throws
            // ArgumentOutOfRangeException here.
            for (int i = 0; i < this.StatusData.ICModuleStatusList.Count; ++i)
            {
                this.PumpIsOnList[i] = this.StatusData.ICModuleStatusList[i].PumpIsOn;
                this.ICPeristalticPumpIsOnList[i] = this.StatusData.ICModuleStatusList[i].PeristalticPumpIsOn;
                this.VadetectorCellIsOnList[i] = this.StatusData.ICModuleStatusList[i].VaDetectorCellIsOn;
            }

            for (int i = 0; i < this.StatusData.FlamingoModuleStatusList.Count; ++i)
            {
                this.FlamingoPeristalticPumpIsOnList[i] = this.StatusData.FlamingoModuleStatusList[i].PeristalticPumpIsOn;
                this.FlamingoStirrerIsOnList[i] = this.StatusData.FlamingoModuleStatusList[i].StirrerIsOn;
                this.FlamingoManualControlExecutedList[i] = this.StatusData.FlamingoModuleStatusList[i].ManualControlIsExecuted;
            }
        }

        /// <summary>
        /// Builds a single-parameter command whose parameter 1 carries the component group as an
        /// enum value, and sends it to DeviceNumber through the provider.
        /// </summary>
        private void TurnOffComponents(StatusPluginType statusPluginType)
        {
            List<CommandParam> paramList = new List<CommandParam>
            {
                new CommandParam(1, statusPluginType,  CommandParam.ParamValueType.Enum)
            };

            DirectCommand commandData = new DirectCommand(new Guid(), DirectControlCmdRequestTurnOffComponents, -1, -1, paramList);
            this._providerEvents.DoDirectControl(this.DeviceNumber, commandData);
        }

        /// <summary>
        /// Identical to TurnOffComponents except for the command name, so the receiver tells on
        /// from off by that string alone.
        /// </summary>
        private void TurnOnComponents(StatusPluginType statusPluginType)
        {
            List<CommandParam> paramList = new List<CommandParam>
            {
                new CommandParam(1, statusPluginType,  CommandParam.ParamValueType.Enum)
            };

            DirectCommand commandData = new DirectCommand(new Guid(), DirectControlCmdRequestTurnOnComponents, -1, -1, paramList);
            this._providerEvents.DoDirectControl(this.DeviceNumber, commandData);
        }

        #endregion

        #region IInternalPlugIn
        /// <summary>
        /// Forwards a command built elsewhere unchanged, addressed to this plug-in's DeviceNumber.
        /// </summary>
        internal void TurnModuleOnOff(DirectCommand directCommand)
        {
            this._providerEvents.DoDirectControl(this.DeviceNumber, directCommand);
        }
        #endregion

        #region protected
        /// <summary>
        /// Sends a new EventArgs each time; the event starts with an empty delegate, so there is
        /// always at least one handler to call.
        /// </summary>
        protected void RaiseIsControlAllowedChanged()
        {
            this.IsControlAllowedChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Takes the name of the member accessed in the lambda body, for example () =&gt;
        /// this.PlugInStatusVisibility gives "PlugInStatusVisibility". A body that is not a member
        /// access throws InvalidCastException at the cast.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            this.RaisePropertyChanged(name);
        }

        /// <summary>
        /// Ignores a null or empty name. Otherwise it reuses one PropertyChangedEventArgs per
        /// property name, creating and caching it the first time the name is seen.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (this._propertyArgsCache == null || string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            PropertyChangedEventArgs propertyChangedEventArgs;

            // A cached null entry is treated like a missing one and replaced.
            if (!this._propertyArgsCache.TryGetValue(propertyName, out propertyChangedEventArgs) || (propertyChangedEventArgs == null))
            {
                propertyChangedEventArgs = new PropertyChangedEventArgs(propertyName);
                this._propertyArgsCache[propertyName] = propertyChangedEventArgs;
            }

            this.RaisePropertyChanged(propertyChangedEventArgs);
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs e)
        {
            // Queues the event on the dispatcher of whichever thread calls this, so handlers run
            // later and only if that thread processes its dispatcher queue. The setter returns
            // before any handler runs.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => this.PropertyChanged(this, e)));
        }
        #endregion
    }
}
