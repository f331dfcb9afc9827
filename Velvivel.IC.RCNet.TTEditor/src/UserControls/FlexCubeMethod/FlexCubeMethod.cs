/*
 * Holds the settings of one timetable method as a fixed set of nested step-settings objects. Each
 * object is built and registered in both constructors, and most are exposed through a property
 * that calls OnPropertyChanged when a different instance is assigned. The first constructor builds
 * plain parts for a given data type. The second builds each part from the matching parts of lower,
 * upper, full-default and default methods, so limits and defaults have the same shape as the
 * method itself. Only the pump gets extra handling: the m_pumpValid flag is set by copying,
 * deserialising and adaptation, and the consistency check reads it. Two static lists supply the
 * selectable timetable step types and the solvent channels for data binding.
 */
using System;
using System.Collections.Generic;



using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;



using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;



using Velvivel.IC.RCNet.TTEditor.UserControls.Method;



using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;



using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector;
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
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Implements business logic for the Method part of an TTEditor Configuration.
    /// </summary>
    public sealed class FlexCubeMethod : LCMethodBaseType, IFlexCubeMethod
    {
        /// <summary>
        /// Settings object for the device injector step. Both constructors assign it with new, so
        /// it is non-null right after construction, like every other nested field here.
        /// </summary>
        private Virgo.Injector.InjectorType m_injectorTypeField;
        private Flamingo.Move.MoveType m_moveTypeField;
        /// <summary>
        /// Alias step fields hold the settings for the alias steps. Each one has a matching
        /// property and a construction-plus-registration line in both constructors, and all of them
        /// must be kept in step when an alias is added or removed.
        /// </summary>
        private AliasMoveType m_moveAliasTypeField;
        private AliasFillType m_fillAliasTypeField;
        private AliasWashType m_washAliasTypeField;
        private AliasEjectType m_ejectAliasTypeField;    
        private AliasAspirateType m_aspirateAliasTypeField;
        private AliasDispenseType m_dispenseAliasTypeField;

        /// <summary>
        /// Settings for the three loop-injection alias steps: full, partial and pickup. Each has
        /// its own class and property.
        /// </summary>
        private AliasFullLoopInjectionType m_aliasFullLoopInjectionField;
        private AliasPartialLoopInjectionType m_aliasPartialLoopInjectionField;
        private AliasPickupLoopInjectionType m_aliasPickupLoopInjectionField;

        /// <summary>
        /// These two fields are read by their own setters as the gate for assignment, so their
        /// non-null state after construction matters for the setters to work.
        /// </summary>
        private AliasInjectorSwitchPositionType m_aliasInjectorTypeField;
        private AliasSyringeSwitchPositionType m_aliasSyringeTypeField;


        /// <summary>
        /// EventSet and EventReset share the EventType class but get separate instances, so their
        /// settings stay independent while the two fields refer to different objects.
        /// </summary>
        private Events.EventType m_eventSetTypeField;
        private Events.EventType m_eventResetTypeField;
        /// <summary>
        /// Event-wait settings use their own EventWaitType class and are separate from the general
        /// Wait settings in m_waitTypeField.
        /// </summary>
        private Events.EventWaitType m_eventWaitTypeField;
        private General.WaitType m_waitTypeField;
        /// <summary>
        /// Gradient and measurement settings follow. Each detector or pump measurement step has its
        /// own settings class and field.
        /// </summary>
        private Virgo.Gradient.StartGradientType m_startGradientTypeField;
        private Virgo.ConductivityDetector.MeasureConductivityType m_measureConductivityTypeField;
        private Virgo.AmperometricDetector.MeasureCurrentType m_measureCurrentTypeField;
        private Virgo.AmperometricDetector.MeasureChargeType m_measureChargeTypeField;
        private Virgo.Pump.MeasurePressureType m_measurePressureTypeField;
        private Lumen.AbsorbanceDetector.MeasureAbsorbanceType m_measureAbsorbanceTypeField;
        private Lumen.AbsorbanceDetector.MeasureSpectrumType m_measureSpectrumTypeField;
        private RemoteBox.SetLinesType m_setLinesTypeField;
        private RemoteBox.ScanLinesType m_scanLinesTypeField;
        /// <summary>
        /// Two peristaltic settings classes from different namespaces; GetFunctionEnumStringList
        /// maps them to two different step types.
        /// </summary>
        private Virgo.PeristalticPump.PeristalticMsmType m_peristalticMsmField;
        private Flamingo.PeristalticPump.PeristalticPumpType m_peristalticPumpField;
        private Flamingo.Stirrer.StirrerType m_stirrerField;
        private Virgo.MSM.MsmStepType m_msmStepField;
        /// <summary>
        /// The pump settings are the only nested part that OnCopyFrom, OnCopyFromSerializer and
        /// OnCopyToSerializer handle by name; those overrides do not touch any other nested part.
        /// </summary>
        private FlexCubePumpType m_pumpField;

        /// <summary>
        /// Dosino step settings: eight parts, each with its own class, property and step type in
        /// the timetable function list.
        /// </summary>
        private Dosino.DoseType m_doseTypeField;
        private Dosino.AspirateType m_aspirateTypeField;
        private Dosino.FillType m_fillTypeField;
        private Dosino.EjectType m_ejectTypeField;
        private Dosino.ChangePortType m_changePortTypeField;
        private Dosino.EmptyType m_emptyTypeField;
        private Dosino.PrepareType m_prepareTypeField;
        private Dosino.DoseInGradientType m_doseInGradientTypeField;
        /// <summary>
        /// Whether the method currently has pump data. Neither constructor sets it, so it starts
        /// false. OnCopyFrom copies it from the source, OnCopyFromSerializer sets it from whether
        /// the serialised pump is non-null, and OnAdaptToConfig sets it true.
        /// OnIsConsistentWithConfig passes it as the pump's availability.
        /// </summary>
        private bool m_pumpValid;
   

        #region Nested Object Properties

        /// <summary>
        /// Gets/sets the move step settings. The setter stores null like any other value, because
        /// ReferenceEquals only compares the current and new references.
        /// </summary>
        public Flamingo.Move.MoveType Move
        {
            get { return m_moveTypeField; }
            set
            {
                // Notification is raised only when a different instance is assigned. Changes
                // inside the nested object are not reported under this property name.
                if (!Object.ReferenceEquals(m_moveTypeField, value))
                {
                    // The field is updated before OnPropertyChanged, so handlers that read Move
                    // during the notification see the new instance.
                    m_moveTypeField = value;
                    // The property name is passed as a plain string that the compiler does not
                    // check, so renaming the property needs this literal changed too.
                    OnPropertyChanged("Move");
                }
            }
        }

        /// <summary>
        /// Gets/sets the alias move step settings, with the same replace-and-notify rule as Move.
        /// </summary>
        public AliasMoveType AliasMove
        {
            get { return m_moveAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_moveAliasTypeField, value))
                {
                    m_moveAliasTypeField = value;
                    OnPropertyChanged("AliasMove");
                }
            }
        }

        /// <summary>Gets/sets data of the AliasFillType </summary>
        public AliasFillType AliasFill
        {
            get { return m_fillAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_fillAliasTypeField, value))
                {
                    m_fillAliasTypeField = value;
                    OnPropertyChanged("AliasFill");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasWashType </summary>
        public AliasWashType AliasWash
        {
            get { return m_washAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_washAliasTypeField, value))
                {
                    m_washAliasTypeField = value;
                    OnPropertyChanged("AliasWash");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasEjectType </summary>
        public AliasEjectType AliasEject
        {
            get { return m_ejectAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_ejectAliasTypeField, value))
                {
                    m_ejectAliasTypeField = value;
                    OnPropertyChanged("AliasEject");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasDispenseType </summary>
        public AliasDispenseType AliasDispense
        {
            get { return m_dispenseAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_dispenseAliasTypeField, value))
                {
                    m_dispenseAliasTypeField = value;
                    OnPropertyChanged("AliasDispense");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasAspirateType </summary>
        public AliasAspirateType AliasAspirate
        {
            get { return m_aspirateAliasTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_aspirateAliasTypeField, value))
                {
                    m_aspirateAliasTypeField = value;
                    OnPropertyChanged("AliasAspirate");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasFullLoopInjectionType </summary>
        public AliasFullLoopInjectionType AliasFullLoopInjection
        {
            get { return m_aliasFullLoopInjectionField; }
            set
            {
                if (!Object.ReferenceEquals(m_aliasFullLoopInjectionField, value))
                {
                    m_aliasFullLoopInjectionField = value;
                    OnPropertyChanged("AliasFullLoopInjection");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasPartialLoopInjectionType </summary>
        public AliasPartialLoopInjectionType AliasPartialLoopInjection
        {
            get { return m_aliasPartialLoopInjectionField; }
            set
            {
                if (!Object.ReferenceEquals(m_aliasPartialLoopInjectionField, value))
                {
                    m_aliasPartialLoopInjectionField = value;
                    OnPropertyChanged("AliasPartialLoopInjection");
                }
            }
        }
        /// <summary>Gets/sets data of the AliasPickupLoopInjectionType </summary>
        public AliasPickupLoopInjectionType AliasPickupLoopInjection
        {
            get { return m_aliasPickupLoopInjectionField; }
            set
            {
                if (!Object.ReferenceEquals(m_aliasPickupLoopInjectionField, value))
                {
                    m_aliasPickupLoopInjectionField = value;
                    OnPropertyChanged("AliasPickupLoopInjection");
                }
            }
        }
        /// <summary>
        /// Gets/sets the device injector step settings. This is separate from
        /// AliasInjectorSwitchPosition, which uses a different setter rule.
        /// </summary>
        public Virgo.Injector.InjectorType Injector
        {
            get { return m_injectorTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_injectorTypeField, value))
                {
                    m_injectorTypeField = value;
                    OnPropertyChanged("Injector");
                }
            }
        }
        /// <summary>
        /// Gets/sets the injector switch-position alias settings. Both constructors create the
        /// backing field, so the first assignment after construction passes the null test.
        /// </summary>
        public AliasInjectorSwitchPositionType AliasInjectorSwitchPosition
        {
            get { return m_aliasInjectorTypeField; }
            set
            {
                // Unlike the reference-equality setters, this one assigns whenever the current
                // field is non-null. Assigning the same instance therefore still raises
                // PropertyChanged.
                if (m_aliasInjectorTypeField != null)
                {
                    m_aliasInjectorTypeField = value;
                    OnPropertyChanged("AliasInjectorSwitchPosition");
                }
            }
        }
        /// <summary>
        /// Gets/sets the syringe switch-position alias settings. The backing field is created in
        /// both constructors, so the first assignment after construction passes the null test.
        /// </summary>
        public AliasSyringeSwitchPositionType AliasSyringeSwitchPosition
        {
            get { return m_aliasSyringeTypeField; }
            set
            {
                // Same rule as AliasInjectorSwitchPosition: assignment and notification depend
                // only on the current field being non-null.
                if (m_aliasSyringeTypeField != null)
                {
                    m_aliasSyringeTypeField = value;
                    OnPropertyChanged("AliasSyringeSwitchPosition");
                }
            }
        }        
        /// <summary>
        /// Gets/sets the event-set step settings. Its partner EventReset uses the same EventType
        /// class but is backed by its own field.
        /// </summary>
        public Events.EventType EventSet
        {
            get { return m_eventSetTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_eventSetTypeField, value))
                {
                    m_eventSetTypeField = value;
                    OnPropertyChanged("EventSet");
                }
            }
        }

        /// <summary>
        /// Gets/sets the start-gradient step settings.
        /// </summary>
        public Virgo.Gradient.StartGradientType StartGradient
        {
            get { return m_startGradientTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_startGradientTypeField, value))
                {
                    m_startGradientTypeField = value;
                    OnPropertyChanged("StartGradient");
                }
            }
        }

        /// <summary>
        /// Gets/sets the conductivity measurement settings. This and the following measure
        /// properties each wrap one measurement step and use the same replace-and-notify rule.
        /// </summary>
        public Virgo.ConductivityDetector.MeasureConductivityType MeasureConductivity
        {
            get { return m_measureConductivityTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measureConductivityTypeField, value))
                {
                    m_measureConductivityTypeField = value;
                    OnPropertyChanged("MeasureConductivity");
                }
            }
        }

        public Virgo.AmperometricDetector.MeasureCurrentType MeasureCurrent
        {
            get { return m_measureCurrentTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measureCurrentTypeField, value))
                {
                    m_measureCurrentTypeField = value;
                    OnPropertyChanged("MeasureCurrent");
                }
            }
        }

        public Virgo.AmperometricDetector.MeasureChargeType MeasureCharge
        {
            get { return m_measureChargeTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measureChargeTypeField, value))
                {
                    m_measureChargeTypeField = value;
                    OnPropertyChanged("MeasureCharge");
                }
            }
        }

        public Virgo.Pump.MeasurePressureType MeasurePressure
        {
            get { return m_measurePressureTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measurePressureTypeField, value))
                {
                    m_measurePressureTypeField = value;
                    OnPropertyChanged("MeasurePressure");
                }
            }
        }

        public Lumen.AbsorbanceDetector.MeasureAbsorbanceType MeasureAbsorbance
        {
            get { return m_measureAbsorbanceTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measureAbsorbanceTypeField, value))
                {
                    m_measureAbsorbanceTypeField = value;
                    OnPropertyChanged("MeasureAbsorbance");
                }
            }
        }

        public Lumen.AbsorbanceDetector.MeasureSpectrumType MeasureSpectrum
        {
            get { return m_measureSpectrumTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_measureSpectrumTypeField, value))
                {
                    m_measureSpectrumTypeField = value;
                    OnPropertyChanged("MeasureSpectrum");
                }
            }
        }

        /// <summary>
        /// Gets/sets the event-reset step settings, held apart from EventSet even though both use
        /// EventType.
        /// </summary>
        public Events.EventType EventReset
        {
            get { return m_eventResetTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_eventResetTypeField, value))
                {
                    m_eventResetTypeField = value;
                    OnPropertyChanged("EventReset");
                }
            }
        }		

        /// <summary>
        /// Gets/sets the event-wait step settings.
        /// </summary>
        public Events.EventWaitType EventWait
        {
            get { return m_eventWaitTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_eventWaitTypeField, value))
                {
                    m_eventWaitTypeField = value;
                    OnPropertyChanged("EventWait");
                }
            }
        }

        /// <summary>
        /// Gets/sets the general wait step settings. This is distinct from EventWait, which has its
        /// own settings class.
        /// </summary>
        public General.WaitType Wait
        {
            get { return m_waitTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_waitTypeField, value))
                {
                    m_waitTypeField = value;
                    OnPropertyChanged("Wait");
                }
            }
        }

        /// <summary>
        /// Gets/sets the peristaltic settings from the Virgo namespace. PeristalticPump further
        /// down is a different class from the Flamingo namespace.
        /// </summary>
        public Virgo.PeristalticPump.PeristalticMsmType PeristalticMsm
        {
            get { return m_peristalticMsmField; }
            set
            {
                if (!Object.ReferenceEquals(m_peristalticMsmField, value))
                {
                    m_peristalticMsmField = value;
                    OnPropertyChanged("PeristalticMsm");
                }
            }
        }

        /// <summary>
        /// Gets/sets the set-lines step settings. ScanLines below is a separate part from the same
        /// namespace.
        /// </summary>
        public RemoteBox.SetLinesType SetLines
        {
            get { return m_setLinesTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_setLinesTypeField, value))
                {
                    m_setLinesTypeField = value;
                    OnPropertyChanged("SetLines");
                }
            }
        }

        public RemoteBox.ScanLinesType ScanLines
        {
            get { return m_scanLinesTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_scanLinesTypeField, value))
                {
                    m_scanLinesTypeField = value;
                    OnPropertyChanged("ScanLines");
                }
            }
        }

        /// <summary>
        /// Gets/sets the Dosino dose step settings. This and the seven Dosino properties after it
        /// share the same setter pattern.
        /// </summary>
        public Dosino.DoseType Dose
        {
            get { return m_doseTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_doseTypeField, value))
                {
                    m_doseTypeField = value;
                    OnPropertyChanged("Dose");
                }
            }
        }

        public Dosino.AspirateType Aspirate
        {
            get { return m_aspirateTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_aspirateTypeField, value))
                {
                    m_aspirateTypeField = value;
                    OnPropertyChanged("Aspirate");
                }
            }
        }

        public Dosino.FillType Fill
        {
            get { return m_fillTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_fillTypeField, value))
                {
                    m_fillTypeField = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        public Dosino.EjectType Eject
        {
            get { return m_ejectTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_ejectTypeField, value))
                {
                    m_ejectTypeField = value;
                    OnPropertyChanged("Eject");
                }
            }
        }

        public Dosino.ChangePortType ChangePort
        {
            get { return m_changePortTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_changePortTypeField, value))
                {
                    m_changePortTypeField = value;
                    OnPropertyChanged("ChangePort");
                }
            }
        }

        public Dosino.EmptyType Empty
        {
            get { return m_emptyTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_emptyTypeField, value))
                {
                    m_emptyTypeField = value;
                    OnPropertyChanged("Empty");
                }
            }
        }

        public Dosino.PrepareType Prepare
        {
            get { return m_prepareTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_prepareTypeField, value))
                {
                    m_prepareTypeField = value;
                    OnPropertyChanged("Prepare");
                }
            }
        }

        /// <summary>
        /// Gets/sets the Dosino dose-in-gradient settings. It is kept apart from Dose and also has
        /// its own entry in the timetable function list.
        /// </summary>
        public Dosino.DoseInGradientType DoseInGradient
        {
            get { return m_doseInGradientTypeField; }
            set
            {
                if (!Object.ReferenceEquals(m_doseInGradientTypeField, value))
                {
                    m_doseInGradientTypeField = value;
                    OnPropertyChanged("DoseInGradient");
                }
            }
        }

        /// <summary>
        /// Gets/sets the Flamingo peristaltic pump settings.
        /// </summary>
        public Flamingo.PeristalticPump.PeristalticPumpType PeristalticPump
        {
            get { return m_peristalticPumpField; }
            set
            {
                if (!Object.ReferenceEquals(m_peristalticPumpField, value))
                {
                    m_peristalticPumpField = value;
                    OnPropertyChanged("PeristalticPump");
                }
            }
        }

        /// <summary>
        /// Gets/sets the stirrer step settings.
        /// </summary>
        public Flamingo.Stirrer.StirrerType Stirrer
        {
            get { return m_stirrerField; }
            set
            {
                if (!Object.ReferenceEquals(m_stirrerField, value))
                {
                    m_stirrerField = value;
                    OnPropertyChanged("Stirrer");
                }
            }
        }

        /// <summary>
        /// Gets/sets the MSM step settings.
        /// </summary>
        public Virgo.MSM.MsmStepType MsmStep
        {
            get { return m_msmStepField; }
            set
            {
                if (!Object.ReferenceEquals(m_msmStepField, value))
                {
                    m_msmStepField = value;
                    OnPropertyChanged("MsmStep");
                }
            }
        }

        /// <summary>
        /// Gets/sets the pump settings. Assigning a new instance notifies but leaves m_pumpValid
        /// unchanged, so the consistency result still comes from the last copy, deserialisation or
        /// adaptation.
        /// </summary>
        public FlexCubePumpType Pump
        {
            get { return m_pumpField; }
            set
            {
                // OnAdaptToConfig, OnCopyFrom, OnCopyFromSerializer and OnCopyToSerializer all
                // dereference Pump, so it must be non-null whenever they run.
                if (!Object.ReferenceEquals(m_pumpField, value))
                {
                    m_pumpField = value;
                    OnPropertyChanged("Pump");
                }
            }
        }

        /// <inheritdoc/>
        IFlexCubePumpType IFlexCubeMethod.Pump
        {
            // The explicit interface member exposes the same Pump instance as the public property,
            // without a setter.
            get { return m_pumpField; }
        }




        #endregion

        #region Public (In Interface) Properties



        /// <returns>Returns a reference of the containing config.</returns>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public FlexCubeConfig.FlexCubeConfig Configuration
        {
            // If base.Configuration is null, the cast yields null rather than throwing; only a
            // non-null configuration of another type throws InvalidCastException.
            get
            {
                // The base configuration is cast through object to the concrete config type. It
                // throws if this method is attached to a different configuration type.
                return (FlexCubeConfig.FlexCubeConfig)(object)base.Configuration;
            }
        }

        /// <inheritdoc/>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod LowerLimit
        {
            // A null base lower limit yields null here; a non-null value that is not a
            // FlexCubeMethod throws InvalidCastException.
            get
            {
                // The new typed accessors cast the base values through object. The attributes keep
                // them out of reports and limit checks.
                return (FlexCubeMethod)(object)base.LowerLimit;
            }
        }

        /// <inheritdoc/>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod UpperLimit
        {
            // Same cast rule as LowerLimit, applied to the base upper limit.
            get
            {
                return (FlexCubeMethod)(object)base.UpperLimit;
            }
        }

        /// <inheritdoc/>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod FullDefault
        {
            // OnAdaptToConfig and OnCopyFromSerializer read FullDefault.Pump, so on those paths
            // this getter must return a non-null FlexCubeMethod.
            get
            {
                return (FlexCubeMethod)(object)base.FullDefault;
            }
        }

        /// <inheritdoc/>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod Default
        {
            // Same cast rule as LowerLimit, applied to the base default.
            get
            {
                return (FlexCubeMethod)(object)base.Default;
            }
        }
        /// <inheritdoc/>
        [IncludeIntoReport(false), NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            // Same cast rule, applied to the base root. CreateTimeTable casts its root argument to
            // FlexCubeMethod in the same way.
            get
            {
                return (FlexCubeMethod)(object)base.Root;
            }
        }

        #endregion
        #region Construction and Destruction

        /// <summary>
        /// Creates a new instance (called by the factory in the container)
        /// </summary>
        /// <param name="container">Main object-container</param>
        /// <param name="configuration">Configuration which is the parent of this config part</param>
        /// <param name="type">Type of this instance.</param>
        internal FlexCubeMethod(IServiceProvider serviceProvider, IMethodContainerBase container, IConfiguration configuration, MethodPart.DataType type)
            : base(serviceProvider, container, configuration, type)
        {
            // Every nested step object is created with this method as owner and registered.
            // RegisterNestedObject is needed for each one, or that part drops out of whatever the
            // base class does with registered objects.
            m_moveTypeField = new Flamingo.Move.MoveType(this, type);
            RegisterNestedObject(m_moveTypeField);
            // Each part receives the same DataType as the method, so all nested parts of one
            // instance share its data kind.
            m_injectorTypeField = new Virgo.Injector.InjectorType(this, type);
            RegisterNestedObject(m_injectorTypeField);
            // EventSet and EventReset are built by two identical calls, which give two separate
            // EventType instances.
            m_eventSetTypeField = new Events.EventType(this, type);
            RegisterNestedObject(m_eventSetTypeField);
            m_eventResetTypeField = new Events.EventType(this, type);
            RegisterNestedObject(m_eventResetTypeField);
            // Event-wait and general wait parts are separate objects of different classes.
            m_eventWaitTypeField = new Events.EventWaitType(this, type);
            RegisterNestedObject(m_eventWaitTypeField);
            m_waitTypeField = new General.WaitType(this, type);
            RegisterNestedObject(m_waitTypeField);
            // Gradient, detector and pressure measurement parts. They are built in the same order
            // as in the second constructor, which makes the two lists easy to compare line by
            // line.
            m_startGradientTypeField = new Virgo.Gradient.StartGradientType(this, type);
            RegisterNestedObject(m_startGradientTypeField);
            m_measureConductivityTypeField = new Virgo.ConductivityDetector.MeasureConductivityType(this, type);
            RegisterNestedObject(m_measureConductivityTypeField);
            m_measureCurrentTypeField = new Virgo.AmperometricDetector.MeasureCurrentType(this, type);
            RegisterNestedObject(m_measureCurrentTypeField);
            m_measureChargeTypeField = new Virgo.AmperometricDetector.MeasureChargeType(this, type);
            RegisterNestedObject(m_measureChargeTypeField);
            m_measurePressureTypeField = new Virgo.Pump.MeasurePressureType(this, type);
            RegisterNestedObject(m_measurePressureTypeField);
            m_measureAbsorbanceTypeField = new Lumen.AbsorbanceDetector.MeasureAbsorbanceType(this, type);
            RegisterNestedObject(m_measureAbsorbanceTypeField);
            m_measureSpectrumTypeField = new Lumen.AbsorbanceDetector.MeasureSpectrumType(this, type);
            RegisterNestedObject(m_measureSpectrumTypeField);
            // Virgo peristaltic part, then the two remote-box line parts.
            m_peristalticMsmField = new Virgo.PeristalticPump.PeristalticMsmType(this, type);
            RegisterNestedObject(m_peristalticMsmField);
            m_setLinesTypeField = new RemoteBox.SetLinesType(this, type);
            RegisterNestedObject(m_setLinesTypeField);
            m_scanLinesTypeField = new RemoteBox.ScanLinesType(this, type);
            RegisterNestedObject(m_scanLinesTypeField);
            // The eight Dosino parts, each with its own instance.
            m_doseTypeField = new Dosino.DoseType(this, type);
            RegisterNestedObject(m_doseTypeField);
            m_aspirateTypeField = new Dosino.AspirateType(this, type);
            RegisterNestedObject(m_aspirateTypeField);
            m_fillTypeField = new Dosino.FillType(this, type);
            RegisterNestedObject(m_fillTypeField);
            m_ejectTypeField = new Dosino.EjectType(this, type);
            RegisterNestedObject(m_ejectTypeField);
            m_changePortTypeField = new Dosino.ChangePortType(this, type);
            RegisterNestedObject(m_changePortTypeField);
            m_emptyTypeField = new Dosino.EmptyType(this, type);
            RegisterNestedObject(m_emptyTypeField);
            m_prepareTypeField = new Dosino.PrepareType(this, type);
            RegisterNestedObject(m_prepareTypeField);
            m_doseInGradientTypeField = new Dosino.DoseInGradientType(this, type);
            RegisterNestedObject(m_doseInGradientTypeField);
            // Flamingo peristaltic pump and stirrer parts, followed by the MSM step.
            m_peristalticPumpField = new Flamingo.PeristalticPump.PeristalticPumpType(this, type);
            RegisterNestedObject(m_peristalticPumpField);
            m_stirrerField = new Flamingo.Stirrer.StirrerType(this, type);
            RegisterNestedObject(m_stirrerField);
            m_msmStepField = new Virgo.MSM.MsmStepType(this, type);
            RegisterNestedObject(m_msmStepField);
            // Pump is registered like the others, but its copying and serialising are also handled
            // explicitly in the overrides below.
            m_pumpField = new FlexCubePumpType(this, type);
            // This constructor does not set m_pumpValid, so the flag stays false until a copy,
            // deserialisation or adaptation sets it.
            RegisterNestedObject(m_pumpField);


            // The alias step objects are built the same way as the device steps; each new alias
            // field needs both construction and registration here.
            m_moveAliasTypeField = new AliasMoveType(this, type);
            // The six syringe, move and wash alias parts, built and registered with the same data
            // type as the device parts.
            RegisterNestedObject(m_moveAliasTypeField);
            m_fillAliasTypeField = new AliasFillType(this, type);
            RegisterNestedObject(m_fillAliasTypeField);
            m_washAliasTypeField = new AliasWashType(this, type);
            RegisterNestedObject(m_washAliasTypeField);
            m_ejectAliasTypeField = new AliasEjectType(this, type);
            RegisterNestedObject(m_ejectAliasTypeField);
            m_aspirateAliasTypeField = new AliasAspirateType(this, type);
            RegisterNestedObject(m_aspirateAliasTypeField);
            m_dispenseAliasTypeField = new AliasDispenseType(this, type);
            RegisterNestedObject(m_dispenseAliasTypeField);


            // The switch-position aliases are created non-null here. Their setters depend on that,
            // because they only assign while the field is non-null.
            m_aliasInjectorTypeField = new AliasInjectorSwitchPositionType(this, type);
            RegisterNestedObject(m_aliasInjectorTypeField);
            m_aliasSyringeTypeField = new AliasSyringeSwitchPositionType(this,type);
            RegisterNestedObject(m_aliasSyringeTypeField);

            // The three loop-injection alias parts. Each needs a matching line in the second
            // constructor.
            m_aliasFullLoopInjectionField = new AliasFullLoopInjectionType(this, type);
            RegisterNestedObject(m_aliasFullLoopInjectionField);
            m_aliasPartialLoopInjectionField = new AliasPartialLoopInjectionType(this, type);
            RegisterNestedObject(m_aliasPartialLoopInjectionField);
            m_aliasPickupLoopInjectionField = new AliasPickupLoopInjectionType(this, type);
            RegisterNestedObject(m_aliasPickupLoopInjectionField);
            
        }

        /// <summary>
        /// Creates a new instance with properties having different values. This constructor is used only internally from IMethodContainer if instantiate for limits or default is needed.
        /// </summary>
        /// <param name="container">Main object-container</param>
        /// <param name="configuration">Configuration which is the parent of this configuration part</param>
        /// <param name="lower">Lower limit of the object to instantiate. Must not be null.</param>
        /// <param name="upper">Upper limit of the object to instanciate. If null, it's property has value of the lower limit..</param>
        /// <param name="fullDefault">Value of the Fulldefault property. If null, it's property refers the instance itself.</param>
        /// <param name="defaultData">Value of the Default property. If null, it's property refers the instance itself.</param>
        internal FlexCubeMethod(IServiceProvider serviceProvider, IMethodContainerBase container, IConfiguration configuration, FlexCubeMethod lower, FlexCubeMethod upper,
                         FlexCubeMethod fullDefault, FlexCubeMethod defaultData)
            : base(serviceProvider, container, configuration, lower, upper, fullDefault, defaultData)
        {
            // In the limits and defaults constructor, each nested object receives the matching
            // part of lower, upper, fullDefault and defaultData. The ?. operator passes null for
            // each one not supplied, and the nested constructor decides the fallback.
            m_moveTypeField = new Flamingo.Move.MoveType(this, lower?.Move, upper?.Move, fullDefault?.Move, defaultData?.Move);
            // lower?.Move reads the Move property of an existing instance, so the limit and
            // default methods must be fully constructed before this one. If lower is null, the
            // whole expression is null without reading anything.
            RegisterNestedObject(m_moveTypeField);
            m_injectorTypeField = new Virgo.Injector.InjectorType(this, lower?.Injector, upper?.Injector, fullDefault?.Injector, defaultData?.Injector);
            RegisterNestedObject(m_injectorTypeField);
            // EventSet reads EventSet from each source and EventReset reads EventReset, so the two
            // event parts get their own limits and defaults even though they share a class.
            m_eventSetTypeField = new Events.EventType(this, lower?.EventSet, upper?.EventSet, fullDefault?.EventSet, defaultData?.EventSet);
            RegisterNestedObject(m_eventSetTypeField);
            m_eventResetTypeField = new Events.EventType(this, lower?.EventReset, upper?.EventReset, fullDefault?.EventReset, defaultData?.EventReset);
            RegisterNestedObject(m_eventResetTypeField);
            m_eventWaitTypeField = new Events.EventWaitType(this, lower?.EventWait, upper?.EventWait, fullDefault?.EventWait, defaultData?.EventWait);
            RegisterNestedObject(m_eventWaitTypeField);
            // Each part takes its four sources from the property of the same name. A part mapped
            // to the wrong property would take limits of a different step.
            m_waitTypeField = new General.WaitType(this, lower?.Wait, upper?.Wait, fullDefault?.Wait, defaultData?.Wait);
            RegisterNestedObject(m_waitTypeField);
            m_startGradientTypeField = new Virgo.Gradient.StartGradientType(this, lower?.StartGradient, upper?.StartGradient, fullDefault?.StartGradient, defaultData?.StartGradient);
            RegisterNestedObject(m_startGradientTypeField);
            m_measureConductivityTypeField = new Virgo.ConductivityDetector.MeasureConductivityType(this, lower?.MeasureConductivity, upper?.MeasureConductivity, fullDefault?.MeasureConductivity, defaultData?.MeasureConductivity);
            RegisterNestedObject(m_measureConductivityTypeField);
            m_measureCurrentTypeField = new Virgo.AmperometricDetector.MeasureCurrentType(this, lower?.MeasureCurrent, upper?.MeasureCurrent, fullDefault?.MeasureCurrent, defaultData?.MeasureCurrent);
            RegisterNestedObject(m_measureCurrentTypeField);
            m_measureChargeTypeField = new Virgo.AmperometricDetector.MeasureChargeType(this, lower?.MeasureCharge, upper?.MeasureCharge, fullDefault?.MeasureCharge, defaultData?.MeasureCharge);
            RegisterNestedObject(m_measureChargeTypeField);
            m_measurePressureTypeField = new Virgo.Pump.MeasurePressureType(this, lower?.MeasurePressure, upper?.MeasurePressure, fullDefault?.MeasurePressure, defaultData?.MeasurePressure);
            RegisterNestedObject(m_measurePressureTypeField);
            m_measureAbsorbanceTypeField = new Lumen.AbsorbanceDetector.MeasureAbsorbanceType(this, lower?.MeasureAbsorbance, upper?.MeasureAbsorbance, fullDefault?.MeasureAbsorbance, defaultData?.MeasureAbsorbance);
            RegisterNestedObject(m_measureAbsorbanceTypeField);
            m_measureSpectrumTypeField = new Lumen.AbsorbanceDetector.MeasureSpectrumType(this, lower?.MeasureSpectrum, upper?.MeasureSpectrum, fullDefault?.MeasureSpectrum, defaultData?.MeasureSpectrum);
            RegisterNestedObject(m_measureSpectrumTypeField);
            m_peristalticMsmField = new Virgo.PeristalticPump.PeristalticMsmType(this, lower?.PeristalticMsm, upper?.PeristalticMsm, fullDefault?.PeristalticMsm, defaultData?.PeristalticMsm);
            RegisterNestedObject(m_peristalticMsmField);
            m_setLinesTypeField = new RemoteBox.SetLinesType(this, lower?.SetLines, upper?.SetLines, fullDefault?.SetLines, defaultData?.SetLines);
            RegisterNestedObject(m_setLinesTypeField);
            m_scanLinesTypeField = new RemoteBox.ScanLinesType(this, lower?.ScanLines, upper?.ScanLines, fullDefault?.ScanLines, defaultData?.ScanLines);
            RegisterNestedObject(m_scanLinesTypeField);
            // Dosino parts built from the matching Dosino properties of each source.
            m_doseTypeField = new Dosino.DoseType(this, lower?.Dose, upper?.Dose, fullDefault?.Dose, defaultData?.Dose);
            RegisterNestedObject(m_doseTypeField);
            m_aspirateTypeField = new Dosino.AspirateType(this, lower?.Aspirate, upper?.Aspirate, fullDefault?.Aspirate, defaultData?.Aspirate);
            RegisterNestedObject(m_aspirateTypeField);
            m_fillTypeField = new Dosino.FillType(this, lower?.Fill, upper?.Fill, fullDefault?.Fill, defaultData?.Fill);
            RegisterNestedObject(m_fillTypeField);
            m_ejectTypeField = new Dosino.EjectType(this, lower?.Eject, upper?.Eject, fullDefault?.Eject, defaultData?.Eject);
            RegisterNestedObject(m_ejectTypeField);
            m_changePortTypeField = new Dosino.ChangePortType(this, lower?.ChangePort, upper?.ChangePort, fullDefault?.ChangePort, defaultData?.ChangePort);
            RegisterNestedObject(m_changePortTypeField);
            m_emptyTypeField = new Dosino.EmptyType(this, lower?.Empty, upper?.Empty, fullDefault?.Empty, defaultData?.Empty);
            RegisterNestedObject(m_emptyTypeField);
            m_prepareTypeField = new Dosino.PrepareType(this, lower?.Prepare, upper?.Prepare, fullDefault?.Prepare, defaultData?.Prepare);
            RegisterNestedObject(m_prepareTypeField);
            m_doseInGradientTypeField = new Dosino.DoseInGradientType(this, lower?.DoseInGradient, upper?.DoseInGradient, fullDefault?.DoseInGradient, defaultData?.DoseInGradient);
            RegisterNestedObject(m_doseInGradientTypeField);
            m_peristalticPumpField = new Flamingo.PeristalticPump.PeristalticPumpType(this, lower?.PeristalticPump, upper?.PeristalticPump, fullDefault?.PeristalticPump, defaultData?.PeristalticPump);
            RegisterNestedObject(m_peristalticPumpField);
            m_stirrerField = new Flamingo.Stirrer.StirrerType(this, lower?.Stirrer, upper?.Stirrer, fullDefault?.Stirrer, defaultData?.Stirrer);
            RegisterNestedObject(m_stirrerField);
            m_msmStepField = new Virgo.MSM.MsmStepType(this, lower?.MsmStep, upper?.MsmStep, fullDefault?.MsmStep, defaultData?.MsmStep);
            RegisterNestedObject(m_msmStepField);
            // The pump gets its limits and defaults like the other parts. m_pumpValid is again
            // left at its default false here.
            m_pumpField = new FlexCubePumpType(this, lower?.Pump, upper?.Pump, fullDefault?.Pump, defaultData?.Pump);
            RegisterNestedObject(m_pumpField);

            // The alias parts follow the same pattern; a new alias property needs a matching line
            // here and in the other constructor.
            m_moveAliasTypeField = new AliasMoveType(this, lower?.AliasMove, upper?.AliasMove, fullDefault?.AliasMove, defaultData?.AliasMove);
            // Alias parts built from the matching alias properties of each source method.
            RegisterNestedObject(m_moveAliasTypeField);
            m_fillAliasTypeField = new AliasFillType(this, lower?.AliasFill, upper?.AliasFill, fullDefault?.AliasFill, defaultData?.AliasFill);
            RegisterNestedObject(m_fillAliasTypeField);
            m_washAliasTypeField = new AliasWashType(this, lower?.AliasWash, upper?.AliasWash, fullDefault?.AliasWash, defaultData?.AliasWash);
            RegisterNestedObject(m_washAliasTypeField);
            m_ejectAliasTypeField = new AliasEjectType(this, lower?.AliasEject, upper?.AliasEject, fullDefault?.AliasEject, defaultData?.AliasEject);
            RegisterNestedObject(m_ejectAliasTypeField);
            m_aspirateAliasTypeField = new AliasAspirateType(this, lower?.AliasAspirate, upper?.AliasAspirate, fullDefault?.AliasAspirate, defaultData?.AliasAspirate);
            RegisterNestedObject(m_aspirateAliasTypeField);
            m_dispenseAliasTypeField = new AliasDispenseType(this, lower?.AliasDispense, upper?.AliasDispense, fullDefault?.AliasDispense, defaultData?.AliasDispense);
            RegisterNestedObject(m_dispenseAliasTypeField);
            // The switch-position aliases are created here as well, so their null-gated setters
            // can assign on instances built by this constructor.
            m_aliasInjectorTypeField = new AliasInjectorSwitchPositionType(this, lower?.AliasInjectorSwitchPosition, upper?.AliasInjectorSwitchPosition, fullDefault?.AliasInjectorSwitchPosition, defaultData?.AliasInjectorSwitchPosition);
            RegisterNestedObject(m_aliasInjectorTypeField);
            m_aliasSyringeTypeField = new AliasSyringeSwitchPositionType(this, lower?.AliasSyringeSwitchPosition, upper?.AliasSyringeSwitchPosition, fullDefault?.AliasSyringeSwitchPosition, defaultData?.AliasSyringeSwitchPosition);
            RegisterNestedObject(m_aliasSyringeTypeField);
            // Loop-injection aliases, matching the three lines at the end of the first
            // constructor.
            m_aliasFullLoopInjectionField = new AliasFullLoopInjectionType(this, lower?.AliasFullLoopInjection, upper?.AliasFullLoopInjection, fullDefault?.AliasFullLoopInjection, defaultData?.AliasFullLoopInjection);
            RegisterNestedObject(m_aliasFullLoopInjectionField);
            m_aliasPartialLoopInjectionField = new AliasPartialLoopInjectionType(this, lower?.AliasPartialLoopInjection, upper?.AliasPartialLoopInjection, fullDefault?.AliasPartialLoopInjection, defaultData?.AliasPartialLoopInjection);
            RegisterNestedObject(m_aliasPartialLoopInjectionField);
            m_aliasPickupLoopInjectionField = new AliasPickupLoopInjectionType(this, lower?.AliasPickupLoopInjection, upper?.AliasPickupLoopInjection, fullDefault?.AliasPickupLoopInjection, defaultData?.AliasPickupLoopInjection);
            RegisterNestedObject(m_aliasPickupLoopInjectionField);
        }

        /// <inheritdoc/>
        protected override MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodPart.DataType type)
        {
            // root must be a FlexCubeMethod, because the timetable is built for this method type
            // only.
            return new FlexCubeTimetable(((FlexCubeMethod)(object)(root)), type);
        }

		/// <inheritdoc/>
        protected override MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper, MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData)
        {
            // All limit and default timetables must be FlexCubeTimetable instances, or the casts
            // throw. Null arguments pass through the casts unchanged.
            return new FlexCubeTimetable(((FlexCubeMethod)(object)(root)), (FlexCubeTimetable)(object)lower, (FlexCubeTimetable)(object)upper, (FlexCubeTimetable)(object)fullDefault, (FlexCubeTimetable)(object)defaultData);
        }

        #endregion


        #region Static Methods

        /// <summary>
        /// Returns the timetable functions offered for this method, one mapping from step type to
        /// display text each. The configuration argument is not read, so the list is the same for
        /// every configuration.
        /// </summary>
        public static List<TimetableFunctionMapping> GetFunctionEnumStringList(FlexCubeConfig.FlexCubeConfig configuration)
        {

            // A step type missing from this list cannot be chosen in the timetable. The list order
            // is the order shown.
            return new List<TimetableFunctionMapping>()
            {
               
                new TimetableFunctionMapping(typeof(General.EmptyField), FlexCubeMethodResources.TT_EmptyField),
                new TimetableFunctionMapping(typeof(Virgo.Injector.Injector), FlexCubeMethodResources.TT_Injector),
                new TimetableFunctionMapping(typeof(Flamingo.Move.Move), FlexCubeMethodResources.TT_Move),
                new TimetableFunctionMapping(typeof(RemoteBox.SetLines), FlexCubeMethodResources.TT_SetLines),
                new TimetableFunctionMapping(typeof(RemoteBox.ScanLines), FlexCubeMethodResources.TT_ScanLines),                
                new TimetableFunctionMapping(typeof(Virgo.PeristalticPump.PeristalticMsm), FlexCubeMethodResources.TT_PeristalticMsm),
                new TimetableFunctionMapping(typeof(Flamingo.PeristalticPump.PeristalticPump), FlexCubeMethodResources.TT_PeristalticPump),
                new TimetableFunctionMapping(typeof(Flamingo.Stirrer.Stirrer), FlexCubeMethodResources.TT_Stirrer),
                new TimetableFunctionMapping(typeof(Virgo.MSM.MsmStep), FlexCubeMethodResources.TT_MsmStep),
                new TimetableFunctionMapping(typeof(Virgo.ConductivityDetector.MeasureConductivity), FlexCubeMethodResources.TT_MeasureConductivity),
                new TimetableFunctionMapping(typeof(Virgo.AmperometricDetector.MeasureCurrent), FlexCubeMethodResources.TT_MeasureCurrent),
                new TimetableFunctionMapping(typeof(Virgo.AmperometricDetector.MeasureCharge), FlexCubeMethodResources.TT_MeasureCharge),
                new TimetableFunctionMapping(typeof(Virgo.Pump.MeasurePressure), FlexCubeMethodResources.TT_MeasurePressure),
                new TimetableFunctionMapping(typeof(Lumen.AbsorbanceDetector.MeasureAbsorbance), FlexCubeMethodResources.TT_MeasureAbsorbance),
                new TimetableFunctionMapping(typeof(Lumen.AbsorbanceDetector.MeasureSpectrum), FlexCubeMethodResources.TT_MeasureSpectrum),
                new TimetableFunctionMapping(typeof(Events.EventSet), FlexCubeMethodResources.TT_EventSet),
                new TimetableFunctionMapping(typeof(Events.EventReset), FlexCubeMethodResources.TT_EventReset),
                new TimetableFunctionMapping(typeof(Events.EventWait), FlexCubeMethodResources.TT_EventWait),
                new TimetableFunctionMapping(typeof(General.Wait), FlexCubeMethodResources.TT_Wait),
                new TimetableFunctionMapping(typeof(Virgo.Gradient.StartGradient), FlexCubeMethodResources.TT_StartGradient),
                new TimetableFunctionMapping(typeof(Aspirate), FlexCubeMethodResources.TT_Dosino_Aspirate),
                new TimetableFunctionMapping(typeof(ChangePort), FlexCubeMethodResources.TT_Dosino_ChangePort),
                new TimetableFunctionMapping(typeof(Dose), FlexCubeMethodResources.TT_Dosino_Dose),
                new TimetableFunctionMapping(typeof(Eject), FlexCubeMethodResources.TT_Dosino_Eject),
                new TimetableFunctionMapping(typeof(Empty), FlexCubeMethodResources.TT_Dosino_Empty),
                new TimetableFunctionMapping(typeof(Fill), FlexCubeMethodResources.TT_Dosino_Fill),
                new TimetableFunctionMapping(typeof(Prepare), FlexCubeMethodResources.TT_Dosino_Prepare),
                new TimetableFunctionMapping(typeof(DoseInGradient), FlexCubeMethodResources.TT_Dosino_DoseInGradient),
                new TimetableFunctionMapping(typeof(Alias.AliasMove.AliasMove), FlexCubeMethodResources.TT_Alias_Move),
                new TimetableFunctionMapping(typeof(AliasInjectorSwitchPosition), FlexCubeMethodResources.TT_Alias_Injector),
                new TimetableFunctionMapping(typeof(AliasSyringeSwitchPosition), FlexCubeMethodResources.TT_Alias_SyringeSwitch),
                new TimetableFunctionMapping(typeof(AliasFullLoopInjection), FlexCubeMethodResources.TT_Alias_FullLoopInjection),
                new TimetableFunctionMapping(typeof(AliasPartialLoopInjection), FlexCubeMethodResources.TT_Alias_PartialLoopInjection),
                new TimetableFunctionMapping(typeof(AliasPickupLoopInjection),FlexCubeMethodResources.TT_Alias_PickupLoopInjection),
                new TimetableFunctionMapping(typeof(Alias.Syringe.AliasFill),FlexCubeMethodResources.TT_Alias_Fill),
                new TimetableFunctionMapping(typeof(Alias.Syringe.AliasEject),FlexCubeMethodResources.TT_Alias_Eject),
                new TimetableFunctionMapping(typeof(Alias.Syringe.AliasDispense), FlexCubeMethodResources.TT_Alias_Dispense),
                new TimetableFunctionMapping(typeof(Alias.Syringe.AliasAspirate), FlexCubeMethodResources.TT_Alias_Aspirate),
                new TimetableFunctionMapping(typeof(Alias.Wash.AliasWash), FlexCubeMethodResources.TT_Alias_Wash),
            };
        }

        #endregion  static methods.

        #region DataBinding Enum Value Lists

        /// <summary>
        /// Only channels A and B are offered. A value of SolventChannelEnum not listed here has no
        /// display entry.
        /// </summary>
        public static List<DataBindingHelper.EnumerationValue> GetSolventChannelStringList()
        {

            // A new list is built on each call, so a caller can change its copy without affecting
            // other callers. The entry order, A then B, is the order bound controls receive.
            return new List<DataBindingHelper.EnumerationValue>()
            {
                new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_SolventChanelEnum_Channel_A,SolventChannelEnum.Channel_A),
                new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_SolventChanelEnum_Channel_B,SolventChannelEnum.Channel_B),               

            };
        }

        #endregion  

        #region Method part overrides

        /// <inheritdoc/>
        protected override ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            // The base checks run first, so the pump check only adds to the inconsistencies and
            // resolution the base has already collected.
            ResolutionEnum resolution = base.OnIsConsistentWithConfig(inconsistencies);
            // The pump is always required here, so the result depends only on m_pumpValid. If the
            // flag is false, the method is reported as missing the pump, and that is automatically
            // resolvable.
            XCheckAssembly("Pump", FlexCubeMethodResources.Property_Pump, true, m_pumpValid, inconsistencies, ref resolution);
            // With m_pumpValid true and required fixed to true, neither the missing nor the
            // unnecessary condition holds for the pump, so resolution is left as the base checks
            // set it.
            return resolution;
        }

        /// <inheritdoc/>
        protected override void OnAdaptToConfig()
        {
            // Base adaptation runs first, so the base parts are adapted before the pump is filled.
            // FullDefault must be non-null for the copy below.
            base.OnAdaptToConfig();
            // A method whose pump was reported missing gets the full default pump settings and is
            // then marked as having a pump.
            if (!m_pumpValid)
            {
                // CopyFrom fills the existing Pump instance, so bindings to Pump stay attached.
                Pump.CopyFrom(FullDefault.Pump);
                // The flag is set only after the copy returns. If CopyFrom throws, the flag stays
                // false and the next consistency check still reports the pump as missing.
                m_pumpValid = true;
            }
            else if (m_pumpValid)
            {
                // Here the flag is already true and stays true; the existing pump settings are
                // left as they are.
                m_pumpValid = true;
            }
        }

        /// <inheritdoc/>
        protected override object CreateSerializerObject()
        {
            // The object type returned here must match the casts in OnCopyToSerializer and
            // OnCopyFromSerializer.
            return new SerializerFlexCubeMethod();
        }

        /// <inheritdoc/>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base copy runs before the cast below. A src that is not a FlexCubeMethod
            // therefore leaves the base part already copied when the InvalidCastException is
            // thrown.
            base.OnCopyFrom(src);
            // src must be a FlexCubeMethod; any other type makes this cast throw
            // InvalidCastException.
            FlexCubeMethod methodSrc = (FlexCubeMethod)src;
            // The presence flag is copied together with the pump data, so a copied method reports
            // the same consistency result as its source.
            m_pumpValid = methodSrc.m_pumpValid;
            // Pump is copied into the existing nested object rather than replaced, which keeps its
            // RegisterNestedObject registration and the reference held by IFlexCubeMethod.Pump.
            Pump.CopyFrom(methodSrc.Pump);
        }

        /// <inheritdoc/>
        protected override void OnCopyFromSerializer(object serObject)
        {
            // The base fields are read before the cast below, so a wrong serialiser object leaves
            // them already read when it throws. Example: serialised data without a pump element
            // gives serMethod.Pump null, so m_pumpValid becomes false and the next consistency
            // check reports the pump missing.
            base.OnCopyFromSerializer(serObject);
            // serObject must be the SerializerFlexCubeMethod produced by CreateSerializerObject,
            // or the cast throws.
            SerializerFlexCubeMethod serMethod = (SerializerFlexCubeMethod)serObject;
            // The pump counts as present only when the serialised data carried a pump element.
            // This flag later drives the missing and unnecessary checks in
            // OnIsConsistentWithConfig.
            m_pumpValid = serMethod.Pump != null;
            // With infrastructure data, the pump is taken as serialised. Otherwise FromSerObject
            // also gets the full default pump and the presence flag, so it has something to use
            // when the element was absent.
            if (ContainsInfrastructureData)
            {
                // This path passes no fallback, so whatever serMethod.Pump holds, including null,
                // goes straight to FromSerObject.
                BusinessObject.FromSerObject(Pump, serMethod.Pump);
            }
            else
            {
                // FullDefault.Pump is the fallback for a method read without infrastructure data.
                // FullDefault must already be set up when deserialisation runs.
                BusinessObject.FromSerObject(Pump, serMethod.Pump, FullDefault.Pump, m_pumpValid);
            }
        }

        /// <inheritdoc/>
        protected override void OnCopyToSerializer(object serObj)
        {
            // The base fields are written first. The pump is then serialised into its own
            // SerializerFlexCubePumpType element.
            base.OnCopyToSerializer(serObj);
            ((SerializerFlexCubeMethod)(serObj)).Pump = BusinessObject.ToSerObject<SerializerFlexCubePumpType>(Pump, true);
        }

        #endregion

        #region Consistency checks

        /// <summary>
        /// Runs the missing check and the unnecessary check for one part. Each call updates result
        /// in place with its own resolution level.
        /// </summary>
        private void XCheckAssembly(string propertyName, string localizedObjectName, bool required, bool available, IList<BOValidationError> inconsistencies, ref ResolutionEnum result)
        {
            // A required part that is not available is reported as automatically resolvable;
            // OnAdaptToConfig can supply it.
            base.CheckIfMissing(propertyName, localizedObjectName, required, available, inconsistencies, ref result, ResolutionEnum.AutomaticallyResolvable);
            // A part that is available but not required needs manual resolution.
            base.CheckIfUnnecessary(propertyName, localizedObjectName, required, available, inconsistencies, ref result, ResolutionEnum.ManualResolutionRequired);
        }

        #endregion
    }
}
