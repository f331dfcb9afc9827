/*
 * Hosts a timetable grid for one method. SetMethodSettings or GetTimetable first builds a new
 * business object for a fixed module ID, then loads the XML into it and chooses which timetable
 * functions the grid offers from the device type, the configuration and the entries already in the
 * timetable. Each function is paired with an editor control before the list and the timetable go
 * to the grid. Edits reach OnPotentialMethodChanged through the method's ObjectChanged event,
 * which compares a fresh serialization with OuterMethod to set Dirty and raise MethodChanged.
 * GetMethodSettings validates and serializes. CreateAuditTrail and CreateReport work on their own
 * business objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.General;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.MSM;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.VADetector;

namespace Velvivel.IC.RCNet.TTEditor
{
    /// <summary>
    /// Timetable Editor
    /// </summary>
    public partial class TimeTableUI : UserControl
    {
        #region Events

        /// <summary>
        /// Raised by RaiseMethodChanged when a change makes the serialized method differ from
        /// OuterMethod while Dirty was false. Once Dirty is true, later changes do not raise it
        /// again until GetMethodSettings or a successful load clears Dirty.
        /// </summary>
        public event EventHandler MethodChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Becomes true when a change makes the serialized method differ from OuterMethod. A
        /// successful serialization in GetMethodSettings and a successful load in
        /// SafeSetMethodSettings set it back to false. While it is true, OnPotentialMethodChanged
        /// skips serialization and the event.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// Set by SetMethodSettings and again by SafeSetMethodSettings, so GetTimetable also
        /// replaces it. UpdateTimeTableEntryFunctions passes it on to the timetable grid.
        /// </summary>
        public ConfigurationObject ConfigurationObject { get; set; }

        /// <summary>
        /// This interface defines business operations used by user controls to work with configuration and method data in a technology-independent manner
        /// </summary>
        protected IBOService BOService
        {
            // Each read returns a new MyService instance. The two BOService.Create calls in one
            // method therefore go to two separate service objects.
            get
            {
                return new MyService();
            }
        }

        /// <summary>
        /// Flex Cube Method BO
        /// </summary>
        FlexCubeMethodBO MethodBO { get; set; }

        /// <summary>
        /// The outer method. Only the settings relevant for the timetable editor
        /// </summary>
        private FlexCubeMethodBO OuterMethodBO
        {
            get; set;
        }

        /// <summary>
        /// Baseline serialized text that OnPotentialMethodChanged compares against to decide Dirty.
        /// It is set after a load from the business object's own serialization, after a successful
        /// GetMethodSettings, and whenever a new non-null serialization differs from it.
        /// </summary>
        private string OuterMethod
        {
            get; set;
        }

        #region Enums

        /// <summary>
        /// Chooses which function list UpdateTimeTableEntryFunctions builds. UnKnown builds no list
        /// and leaves the grid's function list as it was. Any value outside the named members
        /// throws ArgumentOutOfRangeException there. GetDosinoCount and GetDoseInGradientCount
        /// treat only Flamingo and Virgo separately.
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// Unknown Device
            /// </summary>
            UnKnown = 0,
            /// <summary>
            /// It is a Flamingo Instrment
            /// </summary>
            Flamingo = 1,
            /// <summary>
            /// It is a Virgo Instrment
            /// </summary>
            Virgo = 2,
            /// <summary>
            /// It is a Alias Instrment
            /// </summary>
            Alias = 3,
            /// <summary>
            /// It is a Lumen Instrment
            /// </summary>
            Lumen = 4,
            /// <summary>
            /// It is a Eluent P&M Instrment
            /// </summary>
            EluentPM = 5
        }

        #endregion

        #endregion

        #region Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeTableUI"/> class.
        /// </summary>
        public TimeTableUI()
        {
            InitializeComponent();
            // Sets the same four-sided anchoring as InitializeComponent, so the grid resizes with
            // this control in both directions.
            timeTableUserCtrl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }
        #endregion
        #region Public Methods

        #region Devices Setting
        /// <summary>
        /// Creates the audit trail for changed properties
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="oldMethodSettings"></param>
        /// <param name="newMethodSettings"></param>
        /// <returns></returns>
        public IAuditTrail CreateAuditTrail(DeviceType deviceType, String oldMethodSettings,
                                                   String newMethodSettings)
        {
            // Works on throwaway business objects that share a new, empty ConfigurationObject. It
            // does not touch MethodBO, OuterMethod or Dirty, so it can run whether or not a method
            // is loaded in the editor.
            var configurationObject = new ConfigurationObject();
            // Returns null when the service yields no configuration for the fixed module ID.
            // CreateReport, GetTimetable and SetMethodSettings use the same ID.
            var config = BOService.Create((IServiceProvider)new ServiceProvider(), "G4227A");
            if (config == null)
            {
                return null;
            }

            var oldMethodTemp = BOService.Create(config.Config, configurationObject);
            bool schemaValidationError;
            // The schema validation flag is not examined here. The comparison uses whatever state
            // deserialization leaves in the method.
            oldMethodTemp.Method.TryDeserializeAndSchemaValidate(oldMethodSettings, out schemaValidationError);
            // A direct cast, so a business object of another type throws InvalidCastException
            // instead of returning null.
            FlexCubeMethodBO oldMethodBO = (FlexCubeMethodBO)oldMethodTemp;

            // A second, separate object from the same configuration, so the old and new states do
            // not share one method instance.
            var newMethodTemp = BOService.Create(config.Config, configurationObject);
            newMethodTemp.Method.TryDeserializeAndSchemaValidate(newMethodSettings, out schemaValidationError);
            FlexCubeMethodBO newMethodBO = (FlexCubeMethodBO)newMethodTemp;

            // The new object builds the audit trail and receives the old object first and the new
            // one second.
            return newMethodBO.CreateAuditTrail(oldMethodBO, newMethodBO);
        }

        /// <summary>
        /// Follows the same steps as CreateAuditTrail with one business object: fixed module ID,
        /// new configuration, deserialize, cast. It returns null only when no configuration is
        /// found.
        /// </summary>
        public IReport CreateReport(DeviceType deviceType, String methodSettings)
        {
            var configurationObject = new ConfigurationObject();
            var config = BOService.Create((IServiceProvider) new ServiceProvider(), "G4227A");
            if (config == null)
            {
                return null;
            }

            var methodTemp = BOService.Create(config.Config, configurationObject);
            bool schemaValidationError;
            // As in CreateAuditTrail, the schema validation flag is not checked before the report
            // is built.
            methodTemp.Method.TryDeserializeAndSchemaValidate(methodSettings, out schemaValidationError);
            FlexCubeMethodBO methodBO = (FlexCubeMethodBO)methodTemp;

            return methodBO.CreateReport(methodBO.Method);
        }

        /// <summary>
        /// Returns the serialized method, or an empty string when errors exist and force is false,
        /// or when serialization throws. MethodBO must already exist, created by SetMethodSettings
        /// or GetTimetable.
        /// </summary>
        public String GetMethodSettings(bool force = false)
        {
            // Runs WinForms validation on the active child control first, so input still being
            // typed reaches the method before it is checked.
            Validate();

            String methodSettings;
            List<BOValidationError> validationErrors = MethodBO.Method.Validate();
            // The list from Validate goes to ValidateFinal, and the count below is read only after
            // both calls.
            MethodBO.Method.ValidateFinal(validationErrors);

            if (validationErrors.Count > 0)
            {
                // Any error makes every IValidationResultClient in this control's tree refresh its
                // display, including when force then serializes anyway.
                SafeNotifyValidationResults(this);
            }

            // For example, two errors with force false give an empty string and leave Dirty as it
            // was. Two errors with force true return the XML and clear Dirty.
            if (validationErrors.Count == 0 || force)
            {
                try
                {
                    methodSettings = MethodBO.SerializeCurrentMethod();
                    // The returned text becomes the new baseline, so later edits are measured
                    // against what the caller received.
                    OuterMethod = methodSettings;
                    Dirty = false;
                }
                catch (Exception)
                {
                    // A serialization failure returns an empty string and leaves OuterMethod and
                    // Dirty unchanged.
                    methodSettings = string.Empty;
                }

            }
            else
            {
                methodSettings = string.Empty;
            }
            return methodSettings;
        }

        /// <summary>
        /// Creates a new MethodBO with its own ObjectChanged subscription and loads the XML through
        /// SafeSetMethodSettings, then returns the resulting timetable. This also replaces
        /// ConfigurationObject and rebinds the grid, so calling it changes what the editor shows.
        /// </summary>
        public MethodBaseTypeTimetable GetTimetable(DeviceType deviceType, String xmlMethodSettings, ConfigurationObject configurationObject)
        {
            MethodBaseTypeTimetable timetable = null;
            try
            {
                InitializeDefaultSettings("G4227A", configurationObject);
                SafeSetMethodSettings(deviceType, xmlMethodSettings, configurationObject);
                // Null-conditional access gives null when MethodBO or its Method is null, for
                // example when InitializeDefaultSettings returned early on a fresh instance.
                timetable=MethodBO?.Method?.Timetable;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the XML and the message and not rethrown. Callers
                // only see a null result.
                CustomLogger.AddDebugLog(string.Format("SetMethodSettings: Method:[{0}]; Error:[{1}]", xmlMethodSettings, ex.Message), LoggingPriorities.Highest);

            }

            return timetable;
        }

        /// <summary>
        /// Main entry point for loading a method into the editor. Each call replaces the business
        /// object through InitializeDefaultSettings and then loads the XML. Exceptions from either
        /// step are logged and not rethrown.
        /// </summary>
        public void SetMethodSettings(DeviceType deviceType, String xmlMethodSettings, ConfigurationObject configurationObject)
        {
            try
            {
                // Stored before the business object is created. SafeSetMethodSettings assigns the
                // same object again.
                ConfigurationObject = configurationObject;
                InitializeDefaultSettings("G4227A", configurationObject);
                SafeSetMethodSettings(deviceType, xmlMethodSettings, configurationObject);
            }
            catch (Exception ex)
            {
                CustomLogger.AddDebugLog(string.Format("SetMethodSettings: Method:[{0}]; Error:[{1}]", xmlMethodSettings, ex.Message), LoggingPriorities.Highest);

            }
        }

        #endregion

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the MethodChanged event
        /// </summary>
        protected virtual void RaiseMethodChanged()
        {
            // The null-conditional invoke makes raising the event with no subscribers a no-op.
            MethodChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts with six functions offered on every Flamingo. Each optional function is added
        /// when the configuration has the hardware or the timetable already holds an entry of
        /// exactly that type, so a loaded method keeps an editor for entries the configuration no
        /// longer supports.
        /// </summary>
        private List<TimetableFunctionMapping> GetFlamingoFunctionEnumStringList(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            List<TimetableFunctionMapping> timetableFunctionMappings = new List<TimetableFunctionMapping>
                    {
                        new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                        new TimetableFunctionMapping(typeof(Move), FlexCubeMethodResources.TT_Move),
                        new TimetableFunctionMapping(typeof(EventSet),  FlexCubeMethodResources.TT_EventSet),
                        new TimetableFunctionMapping(typeof(EventReset),  FlexCubeMethodResources.TT_EventReset),
                        new TimetableFunctionMapping(typeof(EventWait),  FlexCubeMethodResources.TT_EventWait),
                        new TimetableFunctionMapping(typeof(Wait),  FlexCubeMethodResources.TT_Wait),
                    };

            // For example, HasPeristalticPump false but one PeristalticPump entry in the timetable
            // still adds the function.
            if (configurationObject.HasPeristalticPump || TimetableEntryContainsObject(timetable, typeof(PeristalticPump)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(PeristalticPump), FlexCubeMethodResources.TT_PeristalticPump));
            }
            if (configurationObject.HasStirrer || TimetableEntryContainsObject(timetable, typeof(Stirrer)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(Stirrer), FlexCubeMethodResources.TT_Stirrer));
            }

            // Remote box functions come before dosino functions, which fixes their order in the
            // grid's list.
            AddRemoteBoxesTimeTableFunctions(timetable, configurationObject, timetableFunctionMappings);

            AddDosinosTimeTableFunctions(DeviceType.Flamingo, timetable, configurationObject, timetableFunctionMappings);

            return timetableFunctionMappings;
        }
        /// <summary>
        /// Returns the same sixteen entries in the same order for every configuration and
        /// timetable. Nothing here depends on the arguments.
        /// </summary>
        private static List<TimetableFunctionMapping> GetAliasFunctionEnumStringList(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            return new List<TimetableFunctionMapping>
                    {
                        new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                        new TimetableFunctionMapping(typeof(AliasMove), FlexCubeMethodResources.TT_Alias_Move),
                        new TimetableFunctionMapping(typeof(AliasInjectorSwitchPosition), FlexCubeMethodResources.TT_Alias_Injector),
                        new TimetableFunctionMapping(typeof(AliasSyringeSwitchPosition), FlexCubeMethodResources.TT_Alias_SyringeSwitch),
                        new TimetableFunctionMapping(typeof(AliasFullLoopInjection), FlexCubeMethodResources.TT_Alias_FullLoopInjection),
                        new TimetableFunctionMapping(typeof(AliasPartialLoopInjection), FlexCubeMethodResources.TT_Alias_PartialLoopInjection),
                        new TimetableFunctionMapping(typeof(AliasPickupLoopInjection), FlexCubeMethodResources.TT_Alias_PickupLoopInjection),
                        new TimetableFunctionMapping(typeof(AliasFill), FlexCubeMethodResources.TT_Alias_Fill),
                        new TimetableFunctionMapping(typeof(AliasEject), FlexCubeMethodResources.TT_Alias_Eject),
                        new TimetableFunctionMapping(typeof(AliasAspirate), FlexCubeMethodResources.TT_Alias_Aspirate),
                        new TimetableFunctionMapping(typeof(AliasWash), FlexCubeMethodResources.TT_Alias_Wash),
                        new TimetableFunctionMapping(typeof(AliasDispense), FlexCubeMethodResources.TT_Alias_Dispense),
                        new TimetableFunctionMapping(typeof(EventSet), FlexCubeMethodResources.TT_EventSet),
                        new TimetableFunctionMapping(typeof(EventReset), FlexCubeMethodResources.TT_EventReset),
                        new TimetableFunctionMapping(typeof(EventWait), FlexCubeMethodResources.TT_EventWait),
                        new TimetableFunctionMapping(typeof(Wait), FlexCubeMethodResources.TT_Wait),
                    };
        }
        /// <summary>
        /// MeasureSpectrum is offered only when SpectrumAcquisitionAllowed is true, which gives
        /// seven entries instead of six. Unlike the other optional functions, an existing
        /// MeasureSpectrum entry in the timetable does not bring it back.
        /// </summary>
        private static List<TimetableFunctionMapping> GetLumenFunctionEnumStringList(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            List<TimetableFunctionMapping> timetableFunctionMappings;
            if (configurationObject.SpectrumAcquisitionAllowed)
            {
                timetableFunctionMappings = new List<TimetableFunctionMapping>
                                                {
                                                    new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                                                    new TimetableFunctionMapping(typeof(MeasureAbsorbance), FlexCubeMethodResources.TT_MeasureAbsorbance),
                                                    new TimetableFunctionMapping(typeof(MeasureSpectrum), FlexCubeMethodResources.TT_MeasureSpectrum),
                                                    new TimetableFunctionMapping(typeof(EventSet), FlexCubeMethodResources.TT_EventSet),
                                                    new TimetableFunctionMapping(typeof(EventReset), FlexCubeMethodResources.TT_EventReset),
                                                    new TimetableFunctionMapping(typeof(EventWait), FlexCubeMethodResources.TT_EventWait),
                                                    new TimetableFunctionMapping(typeof(Wait), FlexCubeMethodResources.TT_Wait),
                                                };
            }
            else
            {
                timetableFunctionMappings = new List<TimetableFunctionMapping>
                                                {
                                                    new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                                                    new TimetableFunctionMapping(typeof(MeasureAbsorbance), FlexCubeMethodResources.TT_MeasureAbsorbance),
                                                    new TimetableFunctionMapping(typeof(EventSet), FlexCubeMethodResources.TT_EventSet),
                                                    new TimetableFunctionMapping(typeof(EventReset), FlexCubeMethodResources.TT_EventReset),
                                                    new TimetableFunctionMapping(typeof(EventWait), FlexCubeMethodResources.TT_EventWait),
                                                    new TimetableFunctionMapping(typeof(Wait), FlexCubeMethodResources.TT_Wait),
                                                };
            }
            
            return timetableFunctionMappings;
        }
        /// <summary>
        /// EmptyField comes first, then the functions that depend on hardware, then the four event
        /// and wait functions, then remote box and dosino functions. Each hardware function is
        /// added when its count is positive or the timetable already holds an entry of exactly that
        /// type.
        /// </summary>
        private List<TimetableFunctionMapping> GetVirgoFunctionEnumStringList(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            List<TimetableFunctionMapping> timetableFunctionMappings = new List<TimetableFunctionMapping>
                                                   {
                                                       new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                                                   };
            if (configurationObject.InjectorsCount > 0 || TimetableEntryContainsObject(timetable, typeof(Injector)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(Injector), FlexCubeMethodResources.TT_Injector));
            }
            if (configurationObject.PeristalticPumpsCount > 0 || TimetableEntryContainsObject(timetable, typeof(PeristalticMsm)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(PeristalticMsm), FlexCubeMethodResources.TT_PeristalticMsm));
            }
            if (configurationObject.ConductivityDetectorsCount > 0 || TimetableEntryContainsObject(timetable, typeof(MeasureConductivity)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(MeasureConductivity), FlexCubeMethodResources.TT_MeasureConductivity));
            }
            // MeasureCurrent and MeasureCharge both depend on AmperometricDetectorsCount. Each is
            // still kept on its own when only its own entry type is in the timetable.
            if (configurationObject.AmperometricDetectorsCount > 0 || TimetableEntryContainsObject(timetable, typeof(MeasureCurrent)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(MeasureCurrent), FlexCubeMethodResources.TT_MeasureCurrent));
            }
            if (configurationObject.AmperometricDetectorsCount > 0 || TimetableEntryContainsObject(timetable, typeof(MeasureCharge)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(MeasureCharge), FlexCubeMethodResources.TT_MeasureCharge));
            }
            // For example, PumpsCount 0 with a MeasurePressure entry already in the timetable
            // still offers MeasurePressure.
            if (configurationObject.PumpsCount > 0 || TimetableEntryContainsObject(timetable, typeof(MeasurePressure)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(MeasurePressure), FlexCubeMethodResources.TT_MeasurePressure));
            }
            if (configurationObject.MSMCount > 0 || TimetableEntryContainsObject(timetable, typeof(MsmStep)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(MsmStep), FlexCubeMethodResources.TT_MsmStep));
            }
            if (configurationObject.GradientPumpsCount > 0 || TimetableEntryContainsObject(timetable, typeof(StartGradient)))
            {
                timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(StartGradient), FlexCubeMethodResources.TT_StartGradient));
            }
            // These four are added for every Virgo, after the hardware-dependent functions and
            // before the remote box and dosino ones.
            timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(EventSet), FlexCubeMethodResources.TT_EventSet));
            timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(EventReset), FlexCubeMethodResources.TT_EventReset));
            timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(EventWait), FlexCubeMethodResources.TT_EventWait));
            timetableFunctionMappings.Add(new TimetableFunctionMapping(typeof(Wait), FlexCubeMethodResources.TT_Wait));

            AddRemoteBoxesTimeTableFunctions(timetable, configurationObject, timetableFunctionMappings);
            AddDosinosTimeTableFunctions(DeviceType.Virgo, timetable, configurationObject, timetableFunctionMappings);
            return timetableFunctionMappings;
        }
        /// <summary>
        /// Five fixed entries, whatever the configuration and timetable.
        /// </summary>
        private static List<TimetableFunctionMapping> GetEluentPMFunctionEnumStringList(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            return new List<TimetableFunctionMapping>
                    {
                        new TimetableFunctionMapping(typeof(EmptyField), FlexCubeMethodResources.TT_EmptyField),
                        new TimetableFunctionMapping(typeof(EventSet),  FlexCubeMethodResources.TT_EventSet),
                        new TimetableFunctionMapping(typeof(EventReset),  FlexCubeMethodResources.TT_EventReset),
                        new TimetableFunctionMapping(typeof(EventWait),  FlexCubeMethodResources.TT_EventWait),
                        new TimetableFunctionMapping(typeof(Wait),  FlexCubeMethodResources.TT_Wait),
                    };
        }

        /// <summary>
        /// Appends to the caller's list in place. Seven regular dosino functions are each added
        /// when the device has regular dosinos or the timetable holds that entry type.
        /// Dose-in-gradient support then adds DoseInGradient and makes sure Fill is present exactly
        /// once.
        /// </summary>
        private void AddDosinosTimeTableFunctions(DeviceType deviceType, MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject, List<TimetableFunctionMapping> timetableFunctionMappingList)
        {
            // The count depends on the device type. Only Flamingo and Virgo can give a positive
            // value.
            int dosinoCount = GetDosinoCount(deviceType, configurationObject);

            // One instance is used for the regular Fill entry, so that the Contains check below
            // searches for this same mapping object.
            TimetableFunctionMapping DosinoFillFunctionMapping = new TimetableFunctionMapping(typeof(Fill), FlexCubeMethodResources.TT_Dosino_Fill);

            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Aspirate)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Aspirate), FlexCubeMethodResources.TT_Dosino_Aspirate));
            }
            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Dose)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Dose), FlexCubeMethodResources.TT_Dosino_Dose));
            }
            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Eject)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Eject), FlexCubeMethodResources.TT_Dosino_Eject));
            }

            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Fill)))
            {
                timetableFunctionMappingList.Add(DosinoFillFunctionMapping);
            }
            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(ChangePort)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(ChangePort), FlexCubeMethodResources.TT_Dosino_ChangePort));
            }
            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Empty)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Empty), FlexCubeMethodResources.TT_Dosino_Empty));
            }
            if (dosinoCount > 0 || TimetableEntryContainsObject(timetable, typeof(Prepare)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Prepare), FlexCubeMethodResources.TT_Dosino_Prepare));
            }

            // For example, a Virgo with no Default MSB devices, one DoseInGradient device and no
            // Fill entry adds none of the seven above. This branch then adds Fill followed by
            // DoseInGradient.
            if (GetDoseInGradientCount(deviceType, configurationObject) > 0 || TimetableEntryContainsObject(timetable, typeof(DoseInGradient)))
            {
                // Prevents a second Fill entry when the regular dosino branch already added it.
                if (!timetableFunctionMappingList.Contains(DosinoFillFunctionMapping))
                {
                    timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(Fill), FlexCubeMethodResources.TT_Dosino_Fill));
                }
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(DoseInGradient), FlexCubeMethodResources.TT_Dosino_DoseInGradient));
            }
        }

        /// <summary>
        /// Flamingo uses the configured dosino count directly. Virgo counts only MSB devices of the
        /// Default type, so DoseInGradient and Regeneration devices do not enable the regular
        /// dosino functions. Any other device type gives 0. Example: Virgo devices Default,
        /// Default, Regeneration give 2.
        /// </summary>
        private int GetDosinoCount(DeviceType deviceType, ConfigurationObject configurationObject)
        {
            switch (deviceType)
            {
                case DeviceType.Flamingo:
                    return configurationObject.DosinosCount;
                case DeviceType.Virgo:
                    int regularDosinoCount = 0;
                    foreach (var msbDevice in configurationObject.MsbDevices)
                    {
                        switch (msbDevice.ConfigurationType)
                        {
                            case InstrumentMsbDevice.MsbDeviceType.Default:
                                regularDosinoCount++;
                                break;
                            case InstrumentMsbDevice.MsbDeviceType.DoseInGradient:
                                break;
                            case InstrumentMsbDevice.MsbDeviceType.Regeneration:
                                break;
                        }
                    }
                    return regularDosinoCount;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Counts like GetDosinoCount but for DoseInGradient devices. Flamingo and every other type
        /// except Virgo give 0. Example: Virgo devices Default, DoseInGradient, DoseInGradient give
        /// 2.
        /// </summary>
        private int GetDoseInGradientCount(DeviceType deviceType, ConfigurationObject configurationObject)
        {
            switch (deviceType)
            {
                case DeviceType.Flamingo:
                    return 0;
                case DeviceType.Virgo:
                    int doseInGradientCount = 0;
                    foreach (var msbDevice in configurationObject.MsbDevices)
                    {
                        switch (msbDevice.ConfigurationType)
                        {
                            case InstrumentMsbDevice.MsbDeviceType.DoseInGradient:
                                doseInGradientCount++;
                                break;
                            case InstrumentMsbDevice.MsbDeviceType.Default:
                                break;
                            case InstrumentMsbDevice.MsbDeviceType.Regeneration:
                                break;
                        }
                    }
                    return doseInGradientCount;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// SetLines and ScanLines are both tied to RemoteBoxesCount. Each is kept on its own when
        /// its entry type is already in the timetable.
        /// </summary>
        private static void AddRemoteBoxesTimeTableFunctions(MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject, List<TimetableFunctionMapping> timetableFunctionMappingList)
        {
            if (configurationObject.RemoteBoxesCount > 0 || TimetableEntryContainsObject(timetable, typeof(SetLines)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(SetLines),
                                                                              FlexCubeMethodResources.TT_SetLines));
            }
            if (configurationObject.RemoteBoxesCount > 0 || TimetableEntryContainsObject(timetable, typeof(ScanLines)))
            {
                timetableFunctionMappingList.Add(new TimetableFunctionMapping(typeof(ScanLines),
                                                                              FlexCubeMethodResources.TT_ScanLines));
            }
        }

        /// <summary>
        /// Matches by exact runtime type with GetType() ==, so an entry whose type derives from
        /// objectType does not count. A null timetable, a null entry collection or an empty
        /// collection all give false.
        /// </summary>
        private static bool TimetableEntryContainsObject(MethodBaseTypeTimetable timetable, Type objectType)
        {
            if (timetable?.TimetableEntry == null)
            {
                return false;
            }

            foreach (var timeTableEntry in timetable.TimetableEntry)
            {
                if (timeTableEntry.GetType() == objectType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the control tree depth-first. Each control is notified before its children, and
        /// every level, the root included, is checked for IValidationResultClient.
        /// </summary>
        private static void RecursiveNotifyValidationResults(Control c)
        {
            IValidationResultClient irvc = c as IValidationResultClient;
            if (irvc != null)
                irvc.NotifyValidationResults();
            //  Recursive call to all child controls of ctrl
            foreach (var v in c.Controls)
                RecursiveNotifyValidationResults((Control)v);
        }

        /// <summary>
        /// Initializes the default settings.
        /// </summary>
        /// <param name="moduleID">The module ID.</param>
        /// <param name="configurationObject"></param>
        private void InitializeDefaultSettings(String moduleID, ConfigurationObject configurationObject)
        {
            // create default setup for designer
            if (String.Compare(Process.GetCurrentProcess().ProcessName, "devenv", StringComparison.Ordinal) == 0)
            {
                // Inside a process named devenv no business object is created and nothing is
                // subscribed. MethodBO keeps its previous value, which is null on a new instance.
                return;
            }
            var config = BOService.Create((IServiceProvider)new ServiceProvider(), moduleID);
            if (config == null)
            {
                // Without a configuration MethodBO also keeps its previous value, so later loads
                // go into the earlier business object if one exists.
                return;
            }

            // Each call creates a new business object, even when MethodBO already holds one.
            var result = BOService.Create(config.Config, configurationObject);

            // The handler is attached before the object becomes MethodBO. From then on, every
            // ObjectChanged event of this method is routed to OnPotentialMethodChanged.
            result.Method.ObjectChanged += Method_ObjectChanged;

            MethodBO = (FlexCubeMethodBO)result;
        }

        private void Method_ObjectChanged(object sender, EventArgs e)
        {
            // All change notifications from the business object pass through here into the Dirty
            // check.
            OnPotentialMethodChanged();
        }

        /// <summary>
        /// Checks weather a settings change has happened and raises the MethodChanged event in that case
        /// </summary>
        private void OnPotentialMethodChanged()
        {
            // Validation, logging and the display refresh run on every change, even when Dirty
            // already stops the event.
            PerformBusinessValidation();

            // Once the editor is dirty, serialization and comparison are skipped. MethodChanged
            // therefore fires only for the first differing change until Dirty is cleared.
            if (Dirty)
            {
                return;
            }
            
            var newSettings = MethodBO.SerializeCurrentMethod();

            // For example, OuterMethod "A" and a new serialization "B" set Dirty true, raise the
            // event and make "B" the baseline. Equal text leaves Dirty false and raises nothing.
            Dirty = newSettings != OuterMethod;
            
            if (Dirty)
            {
                RaiseMethodChanged();
            }

            // A null serialization does not replace the baseline. Otherwise the baseline moves to
            // the new text.
            if (newSettings != null && newSettings != OuterMethod)
            {
                OuterMethod = newSettings;
            }
        }

        private void PerformBusinessValidation()
        {
            // Errors from Validate and from IsMethodConsistent are combined only for logging and
            // the display refresh. Nothing is returned and the change is not blocked.
            List<BOValidationError> validationErrors = MethodBO.Method.Validate();
            validationErrors.AddRange(MethodBO.IsMethodConsistent(MethodBO.Method));

            foreach (BOValidationError ve in validationErrors)
            {
                // Each value is written with the current UI culture followed by a semicolon. In an
                // English culture, values 1.5 and 2 give "1.5;2;", and a null Values list gives an
                // empty string.
                string valuesListAsString = string.Empty;
                if (ve.Values != null)
                {
                    foreach (double value in ve.Values)
                    {
                        valuesListAsString += value.ToString(CultureInfo.CurrentUICulture) + ";";
                    }
                }

                CustomLogger.AddDebugLog("OnPerformBusinessValidation: ModuleType:[" + MethodBO.Method.ModuleType +
                                         "]; Setting:[" + ve.Name + "]; Values:[" + valuesListAsString + "], Error:[" +
                                         ve.Text + "]", new[] { "TimeTableUI", "PerformBusinessValidation" }, LoggingPriorities.Normal);
            }

            // Refreshes the validation display for the whole control tree after logging, on the UI
            // thread when called from another thread.
            SafeNotifyValidationResults(this);
        }

        /// <summary>
        /// Lets SafeNotifyValidationResults call itself through Invoke on the UI thread.
        /// </summary>
        private delegate void SafeNotifyValidationResultsDelegate(Control control);

        /// <summary>
        /// This private function is called internally by SetMethodSettings and GetTimetable in 
        /// order to load the passed method settings and adopt the passed configuration object
        /// in the timetable editor.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="xmlMethodSettings"></param>
        /// <param name="configurationObject">New configuration object</param>
        private void SafeSetMethodSettings(DeviceType deviceType, String xmlMethodSettings, ConfigurationObject configurationObject)
        {
            // Assigned before the empty check, so a call with no XML still takes on the new
            // configuration.
            this.ConfigurationObject = configurationObject;

            // Null or empty XML keeps the current method and only rebuilds the function list and
            // the grid for the new configuration. Nothing is deserialized and Dirty is left as it
            // was.
            if (String.IsNullOrEmpty(xmlMethodSettings))
            {
                if (MethodBO?.Method != null)
                {
                    UpdateTimeTableEntryFunctions(deviceType, MethodBO.Method.Timetable, ConfigurationObject);
                }
                return;
            }

            // Runs the same call again on the UI thread with the same arguments, using the
            // synchronous Invoke. The repeated call assigns ConfigurationObject and checks for
            // empty XML again.
            if (InvokeRequired)
            {
                Invoke(new SetMethodSettingsDelegate(SafeSetMethodSettings), deviceType, xmlMethodSettings, configurationObject);
                return;
            }
            bool methodError = false;
            // While deserializing, each changed property would otherwise reach
            // OnPotentialMethodChanged. There it would be compared with the old OuterMethod and
            // mark the editor dirty during a load.
            MethodBO.Method.SuspendObjectChangedEvents();
            try
            {
                bool schemaValidationError;
                MethodBO.Method.TryDeserializeAndSchemaValidate(xmlMethodSettings, out schemaValidationError);
                
                // The baseline comes from the business object's own serialization, not from the
                // input XML. Formatting differences between the two therefore do not count as a
                // change.
                OuterMethod = MethodBO.SerializeCurrentMethod();
                UpdateTimeTableEntryFunctions(deviceType, MethodBO.Method.Timetable, ConfigurationObject);

                // Dirty is cleared only when deserialization, serialization and the grid update
                // all succeed.
                Dirty = false;
            }
            catch (Exception ex)
            {
                // Marks the failure so that the finally block runs the change check on whatever
                // state the method reached.
                methodError = true;
                CustomLogger.AddDebugLog(String.Format("Error: exception in MethodUIBase:SetMethodSettings({0})", xmlMethodSettings), new[] { "TimeTableUI", "SafeSetMethodSettings" }, LoggingPriorities.Normal);
                CustomLogger.AddExceptionLog(ex);
            }
            finally
            {
                // Resumed in finally so the method goes on raising ObjectChanged even after a
                // failed load.
                MethodBO.Method.ResumeObjectChangedEvents();

                if (methodError)
                {
                    // After a failure the partial state is compared with OuterMethod. Because
                    // OuterMethod may still be the previous baseline, this can set Dirty and raise
                    // MethodChanged.
                    OnPotentialMethodChanged();
                }
            }

            // Logged after both the success path and the failure path, but not after the early
            // returns above.
            CustomLogger.AddDebugLog(String.Format("SetMethodSettings: Method:[{0}]", xmlMethodSettings), new[] { "TimeTableUI", "SafeSetMethodSettings" }, LoggingPriorities.Normal);
        }

        /// <summary>
        /// Sets the timetable entry allowed functions and editors.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="timetable">The timetable.</param>
        /// <param name="configurationObject"></param>
        private void UpdateTimeTableEntryFunctions(DeviceType deviceType, MethodBaseTypeTimetable timetable, ConfigurationObject configurationObject)
        {
            // Builds the function list for the device, sets each entry's editor control type by
            // exact type match, gives the list to the grid, then binds the timetable. Entries
            // whose type matches none of the checks below keep whatever FunctionEditor they had.
            List<TimetableFunctionMapping> timetableFunctionMappings = null;
            switch (deviceType)
            {
                case DeviceType.Flamingo:
                    timetableFunctionMappings = GetFlamingoFunctionEnumStringList(timetable, configurationObject);
                    break;
                case DeviceType.Virgo:
                    timetableFunctionMappings = GetVirgoFunctionEnumStringList(timetable, configurationObject);
                    break;
                case DeviceType.Alias:
                    timetableFunctionMappings = GetAliasFunctionEnumStringList(timetable, configurationObject);
                    break;
                case DeviceType.Lumen:
                    timetableFunctionMappings = GetLumenFunctionEnumStringList(timetable, configurationObject);
                    break;
                case DeviceType.EluentPM:
                    timetableFunctionMappings = GetEluentPMFunctionEnumStringList(timetable, configurationObject);
                    break;
                default:
                    // C# does not depend on case order, so UnKnown below is still handled before
                    // this default, which catches only undefined enum values.
                    throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, null);
                case DeviceType.UnKnown:
                    // With UnKnown the list stays null, so SetFunctionList is skipped, but the
                    // configuration and timetable are still bound.
                    break;
            }

            if (timetableFunctionMappings != null)
            {
                foreach (var timetableFunctionMapping in timetableFunctionMappings)
                {
                    // Each check is a separate if and not else-if. All the types compared are
                    // different, so at most one matches per entry.
                    if (timetableFunctionMapping.FunctionType == typeof(EmptyField))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTEmptyField);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(StartGradient))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTStartGradient);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Injector))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTSelectStartPositionControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Move))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMoveControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(EventSet))
                    {
                        // EventSet and EventReset share the same editor control type.
                        timetableFunctionMapping.FunctionEditor = typeof(TTNameControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasureConductivity))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasureConductivity);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasureCurrent))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasureCurrent);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasureCharge))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasureCharge);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasurePressure))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasurePressure);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasureAbsorbance))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasureAbsorbance);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MeasureSpectrum))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMeasureSpectrum);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(EventReset))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTNameControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(EventWait))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTEventWaitControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(PeristalticMsm))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTPeristalticMsmControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(MsmStep))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTMsmStepControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(SetLines))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTSetLinesControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(ScanLines))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTScanLinesControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(PeristalticPump))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTPeristalticPumpControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Stirrer))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTStirrerControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(PumpForVolume))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTPumpForVolume);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(PumpForTime))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTPumpForTime);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Wait))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTWaitControl);
                    }

                    if (timetableFunctionMapping.FunctionType == typeof(Dose))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTDoseControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Aspirate))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAspirateControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Fill))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTFillControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(ChangePort))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTChangePortControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Eject))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTEjectControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Empty))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTEmptyControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(Prepare))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTPrepareControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(DoseInGradient))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTDoseInGradientControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasMove))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasMoveControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasInjectorSwitchPosition))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasInjectorSwitchPositionControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasSyringeSwitchPosition))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasSyringeSwitchPositionControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasFullLoopInjection))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasFullLoopInjectionControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasFill))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasFillControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasEject))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasEjectControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasAspirate))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasAspirateControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasWash))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasWashControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasDispense))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasDispenseControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasPartialLoopInjection))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasPartialLoopInjectionControl);
                    }
                    if (timetableFunctionMapping.FunctionType == typeof(AliasPickupLoopInjection))
                    {
                        timetableFunctionMapping.FunctionEditor = typeof(TTAliasPickupLoopInjectionControl);
                    }
                }
                // Called only when a list was built, so the grid's previous list stays for
                // UnKnown.
                timeTableUserCtrl1.SetFunctionList(timetableFunctionMappings);
            }
            // A null timetable leaves the method's current timetable in place. When the argument
            // is already MethodBO.Method.Timetable, the assignment changes nothing.
            if (timetable != null)
            {
                MethodBO.Method.Timetable = timetable;
            }
            // The configuration reaches the grid before the timetable data is bound.
            timeTableUserCtrl1.ConfigurationObject = configurationObject;
            // Binds from MethodBO, not from the parameter, so the grid gets the method's timetable
            // even when the parameter was null.
            timeTableUserCtrl1.SetData(MethodBO.Method.Timetable);
        }

        #endregion
        #region Delegates

        /// <summary>
        /// Has the same signature as SafeSetMethodSettings, so that method can call itself through
        /// Invoke.
        /// </summary>
        private delegate void SetMethodSettingsDelegate(DeviceType deviceType, String xmlMethodSettings, ConfigurationObject configurationObject);

        /// <summary>
        /// Called from GetMethodSettings and PerformBusinessValidation with this control as the
        /// root. The recursive walk runs only on the thread that owns the control.
        /// </summary>
        private void SafeNotifyValidationResults(Control control)
        {
            if (InvokeRequired)
            {
                Invoke(new SafeNotifyValidationResultsDelegate(SafeNotifyValidationResults), control);
                return;
            }

            RecursiveNotifyValidationResults(control);
        }


        #endregion

        #endregion

    }
}
