/*
 * Adapts the general LC timetable to FlexCube methods by narrowing the root, limit and default
 * accessors to FlexCube types and by supplying the FlexCube-specific entry factories. Function
 * mappings come from the owning method's configuration. The two OnCreateTimeTableEntry overloads
 * turn a requested entry Type into a new entry: one builds a standalone entry for a DataType, the
 * other builds an entry tied to lower, upper, full-default and default counterparts.
 * OnGetTimeTableEntryTypeFromSerializer converts a serializer class into the entry Type those
 * factories accept. All three methods cover the same 41 entry types and hand anything else to the
 * base class, so a new entry type needs a branch in each of them.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Sealed timetable whose entries are FlexCube method steps; it adds no fields and keeps all
    /// state in LCTimetable, only reinterpreting it and extending the entry-type dispatch.
    /// </summary>
    public sealed class FlexCubeTimetable : LCTimetable
    {
        /// <summary>
        /// Hides the base Root with a FlexCube-typed view by casting base.Root. Because this is
        /// "new" and not an override, code holding an LCTimetable reference still gets the
        /// base-typed property. A null root passes through the cast as null, while a root of any
        /// other type would make the cast throw InvalidCastException.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeMethod Root
        {
            get
            {
                // Both constructors accept only a FlexCubeMethod root, which is what the cast
                // relies on.
                return (FlexCubeMethod)base.Root;
            }
        }

        /// <summary>
        /// Typed view of the base LowerLimit, obtained by a direct cast. It throws
        /// InvalidCastException if the base holds a limit object that is not a FlexCubeTimetable,
        /// and returns null when the base value is null.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeTimetable LowerLimit
        {
            get
            {
                return (FlexCubeTimetable)base.LowerLimit;
            }
        }

        /// <summary>
        /// Typed view of the base UpperLimit, cast the same way as LowerLimit. It carries the same
        /// report and limit-check attributes as the other accessors in this class.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeTimetable UpperLimit
        {
            get
            {
                return (FlexCubeTimetable)base.UpperLimit;
            }
        }

        /// <summary>
        /// Typed view of the base FullDefault timetable, obtained by a direct cast and returning
        /// null when the base value is null.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeTimetable FullDefault
        {
            get
            {
                return (FlexCubeTimetable)base.FullDefault;
            }
        }

        /// <summary>
        /// Typed view of the base Default timetable. Like the other four accessors, it hides rather
        /// than overrides the base member.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeTimetable Default
        {
            get
            {
                return (FlexCubeTimetable)base.Default;
            }
        }

        /// <summary>
        /// The constructors are internal, so only code in this assembly can create FlexCube
        /// timetables. This first form takes just the root and a DataType and has no linked limit
        /// or default timetables.
        /// </summary>
        internal FlexCubeTimetable(FlexCubeMethod root, DataType type) : base(root, type) { }
        /// <summary>
        /// This second form passes FlexCube-typed lower, upper, full-default and default timetables
        /// to the base, matching the types the hiding accessors above cast back to.
        /// </summary>
        internal FlexCubeTimetable(FlexCubeMethod root, FlexCubeTimetable lower, FlexCubeTimetable upper,
            FlexCubeTimetable fullDefault, FlexCubeTimetable defaultData) : base(root, lower, upper, fullDefault, defaultData) { }

        /// <summary>
        /// Asks the static FlexCubeMethod.GetFunctionEnumStringList for the mappings, using the
        /// current Root's configuration. Nothing is stored here, so each call reflects the
        /// configuration at that moment. If Root is null, reading Configuration throws
        /// NullReferenceException.
        /// </summary>
        public override List<TimetableFunctionMapping> GetFunctionMappings()
        {
            return FlexCubeMethod.GetFunctionEnumStringList(Root.Configuration);
        }

        /// <summary>
        /// Factory for a standalone entry. Each branch compares t with a concrete type for exact
        /// equality, so a subclass of a listed type matches none of them and falls through to the
        /// base. For example, t == typeof(Wait) yields new Wait(root, type). Because the compared
        /// types are distinct, the order of the branches does not change the result.
        /// </summary>
        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, DataType type)
        {
            // An EmptyField request is tested first here. EmptyField is a different type from
            // Empty, which is handled further down by its own branch.
            if (t == typeof(EmptyField))
            {
                return new EmptyField(root, type);
            }
            else if (t == typeof(StartGradient))
            {
                return new StartGradient(root, type);
            }
            else if (t == typeof(Injector))
            {
                return new Injector(root, type);
            }
            else if (t == typeof(Move))
            {
                return new Move(root, type);
            }
            else if (t == typeof(EventSet))
            {
                return new EventSet(root, type);
            }
            else if (t == typeof(MeasureConductivity))
            {
                return new MeasureConductivity(root, type);
            }
            else if (t == typeof(MeasureCurrent))
            {
                return new MeasureCurrent(root, type);
            }
            else if (t == typeof(MeasureCharge))
            {
                return new MeasureCharge(root, type);
            }
            else if (t == typeof(MeasurePressure))
            {
                return new MeasurePressure(root, type);
            }
            else if (t == typeof(MeasureAbsorbance))
            {
                return new MeasureAbsorbance(root, type);
            }
            else if (t == typeof(MeasureSpectrum))
            {
                return new MeasureSpectrum(root, type);
            }
            else if (t == typeof(EventReset))
            {
                return new EventReset(root, type);
            }
            else if (t == typeof(EventWait))
            {
                return new EventWait(root, type);
            }
            else if (t == typeof(Wait))
            {
                return new Wait(root, type);
            }
            else if (t == typeof(SetLines))
            {
                return new SetLines(root, type);
            }
            else if (t == typeof(ScanLines))
            {
                return new ScanLines(root, type);
            }
            else if (t == typeof(PeristalticMsm))
            {
                return new PeristalticMsm(root, type);
            }
            else if (t == typeof(PeristalticPump))
            {
                return new PeristalticPump(root, type);
            }
            else if (t == typeof(Stirrer))
            {
                return new Stirrer(root, type);
            }
            else if (t == typeof(Virgo.MSM.MsmStep))
            {
                return new Virgo.MSM.MsmStep(root, type);
            }
            else if (t == typeof(PumpForVolume))
            {
                return new PumpForVolume(root, type);
            }
            else if (t == typeof(PumpForTime))
            {
                return new PumpForTime(root, type);
            }
            else if (t == typeof(Dose))
            {
                return new Dose(root, type);
            }
            else if (t == typeof(Aspirate))
            {
                return new Aspirate(root, type);
            }
            else if (t == typeof(Fill))
            {
                return new Fill(root, type);
            }
            else if (t == typeof(Eject))
            {
                return new Eject(root, type);
            }
            else if (t == typeof(ChangePort))
            {
                return new ChangePort(root, type);
            }
            else if (t == typeof(Empty))
            {
                return new Empty(root, type);
            }
            else if (t == typeof(Prepare))
            {
                return new Prepare(root, type);
            }
            else if (t == typeof(DoseInGradient))
            {
                return new DoseInGradient(root, type);
            }
            else if (t == typeof(AliasMove))
            {
                return new AliasMove(root, type);
            }
            else if (t == typeof(AliasInjectorSwitchPosition))
            {
                return new AliasInjectorSwitchPosition(root, type);
            }
            else if (t == typeof(AliasSyringeSwitchPosition))
            {
                return new AliasSyringeSwitchPosition(root, type);
            }
            else if (t == typeof(AliasWash))
            {
                return new AliasWash(root, type);
            }
            else if (t == typeof(AliasFullLoopInjection))
            {
                return new AliasFullLoopInjection(root, type);
            }
            else if (t == typeof(AliasPartialLoopInjection))
            {
                return new AliasPartialLoopInjection(root, type);
            }
            else if (t == typeof(AliasPickupLoopInjection))
            {
                return new AliasPickupLoopInjection(root, type);
            }
            else if (t == typeof(AliasFill))
            {
                return new AliasFill(root, type);
            }
            else if (t == typeof(AliasEject))
            {
                return new AliasEject(root, type);
            }
            else if (t == typeof(AliasAspirate))
            {
                return new AliasAspirate(root, type);
            }
            else if (t == typeof(AliasDispense))
            {
                return new AliasDispense(root, type);
            }
            else
            {
                // Any type not listed above, including subclasses of listed types, is left to
                // LCTimetable's own factory. Whatever it returns or throws for an unknown type is
                // passed straight back to the caller.
                return base.OnCreateTimeTableEntry(t, root, type);
            }
        }

        /// <summary>
        /// Factory for an entry linked to counterpart entries. The lower, upper, fullDefault and
        /// defaultData arguments are passed unchanged to the new entry's constructor, and no type
        /// check is done on them here. The set of 41 types matches the other overload, but the
        /// order differs: the Event and Wait entries come before the measurements.
        /// </summary>
        protected override TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, TimeTableEntryBaseType lower, TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
        {
            if (t == typeof(EmptyField))
            {
                // Each branch builds the concrete type named in t. The four related entries are
                // presumably already of the same entry kind, but nothing here casts or verifies
                // them.
                return new EmptyField(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(StartGradient))
            {
                return new StartGradient(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Injector))
            {
                return new Injector(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Move))
            {
                return new Move(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(EventSet))
            {
                return new EventSet(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(EventReset))
            {
                return new EventReset(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(EventWait))
            {
                return new EventWait(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Wait))
            {
                return new Wait(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasureConductivity))
            {
                return new MeasureConductivity(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasureCurrent))
            {
                return new MeasureCurrent(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasureCharge))
            {
                return new MeasureCharge(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasurePressure))
            {
                return new MeasurePressure(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasureAbsorbance))
            {
                return new MeasureAbsorbance(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(MeasureSpectrum))
            {
                return new MeasureSpectrum(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(SetLines))
            {
                return new SetLines(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(ScanLines))
            {
                return new ScanLines(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(PeristalticMsm))
            {
                return new PeristalticMsm(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(PeristalticPump))
            {
                return new PeristalticPump(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Stirrer))
            {
                return new Stirrer(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Virgo.MSM.MsmStep))
            {
                // As in the first factory, the qualified MsmStep name keeps this branch in line
                // with the serializer mapping.
                return new Virgo.MSM.MsmStep(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(PumpForVolume))
            {
                return new PumpForVolume(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(PumpForTime))
            {
                return new PumpForTime(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Dose))
            {
                return new Dose(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Aspirate))
            {
                return new Aspirate(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Fill))
            {
                return new Fill(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Eject))
            {
                return new Eject(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(ChangePort))
            {
                return new ChangePort(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Empty))
            {
                return new Empty(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(Prepare))
            {
                return new Prepare(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(DoseInGradient))
            {
                return new DoseInGradient(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasMove))
            {
                return new AliasMove(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasInjectorSwitchPosition))
            {
                return new AliasInjectorSwitchPosition(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasSyringeSwitchPosition))
            {
                return new AliasSyringeSwitchPosition(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasWash))
            {
                return new AliasWash(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasFullLoopInjection))
            {
                return new AliasFullLoopInjection(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasPartialLoopInjection))
            {
                return new AliasPartialLoopInjection(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasPickupLoopInjection))
            {
                return new AliasPickupLoopInjection(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasFill))
            {
                return new AliasFill(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasEject))
            {
                return new AliasEject(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasAspirate))
            {
                return new AliasAspirate(root, lower, upper, fullDefault, defaultData);
            }
            else if (t == typeof(AliasDispense))
            {
                return new AliasDispense(root, lower, upper, fullDefault, defaultData);
            }
            else
            {
                // Unlisted types go to the base linked-entry factory with all four related entries
                // unchanged.
                return base.OnCreateTimeTableEntry(t, root, lower, upper, fullDefault, defaultData);
            }
        }

        /// <summary>
        /// Translates a serializer class into the entry Type that the factories above construct. It
        /// returns a Type, not an instance, so the caller still has to pass the result to a factory
        /// to get an entry. For example, typeof(SerializerWait) maps to typeof(Wait), which the
        /// first factory then turns into new Wait(root, type).
        /// </summary>
        protected override Type OnGetTimeTableEntryTypeFromSerializer(Type t)
        {
            // Each SerializerX maps to the entry type X by exact type equality. A serializer type
            // that is not listed, or a subclass of a listed one, goes to the base mapping at the
            // end.
            if (t == typeof(SerializerEmptyField))
            {
                return typeof(EmptyField);
            }
            else if (t == typeof(SerializerStartGradient))
            {
                return typeof(StartGradient);
            }
            else if (t == typeof(SerializerInjector))
            {
                return typeof(Injector);
            }
            else if (t == typeof(SerializerMove))
            {
                return typeof(Move);
            }
            else if (t == typeof(SerializerEventSet))
            {
                return typeof(EventSet);
            }
            else if (t == typeof(SerializerMeasureConductivity))
            {
                return typeof(MeasureConductivity);
            }
            else if (t == typeof(SerializerMeasureCurrent))
            {
                return typeof(MeasureCurrent);
            }
            else if (t == typeof(SerializerMeasureCharge))
            {
                return typeof(MeasureCharge);
            }
            else if (t == typeof(SerializerMeasurePressure))
            {
                return typeof(MeasurePressure);
            }
            else if (t == typeof(SerializerMeasureAbsorbance))
            {
                return typeof(MeasureAbsorbance);
            }
            else if (t == typeof(SerializerMeasureSpectrum))
            {
                return typeof(MeasureSpectrum);
            }
            else if (t == typeof(SerializerEventReset))
            {
                return typeof(EventReset);
            }
            else if (t == typeof(SerializerEventWait))
            {
                return typeof(EventWait);
            }
            else if (t == typeof(SerializerWait))
            {
                return typeof(Wait);
            }
            else if (t == typeof(SerializerSetLines))
            {
                return typeof(SetLines);
            }
            else if (t == typeof(SerializerScanLines))
            {
                return typeof(ScanLines);
            }
            else if (t == typeof(SerializerPeristalticMsm))
            {
                return typeof(PeristalticMsm);
            }
            else if (t == typeof(SerializerPeristalticPump))
            {
                return typeof(PeristalticPump);
            }
            else if (t == typeof(SerializerStirrer))
            {
                return typeof(Stirrer);
            }
            else if (t == typeof(SerializerMsmStep))
            {
                // SerializerMsmStep resolves to the qualified MsmStep type, which is exactly the
                // type the factories compare against.
                return typeof(Virgo.MSM.MsmStep);
            }
            else if (t == typeof(SerializerPumpForVolume))
            {
                return typeof(PumpForVolume);
            }
            else if (t == typeof(SerializerPumpForTime))
            {
                return typeof(PumpForTime);
            }
            else if (t == typeof(SerializerDose))
            {
                return typeof(Dose);
            }
            else if (t == typeof(SerializerAspirate))
            {
                return typeof(Aspirate);
            }
            else if (t == typeof(SerializerFill))
            {
                return typeof(Fill);
            }
            else if (t == typeof(SerializerEject))
            {
                return typeof(Eject);
            }
            else if (t == typeof(SerializerChangePort))
            {
                return typeof(ChangePort);
            }
            else if (t == typeof(SerializerEmpty))
            {
                return typeof(Empty);
            }
            else if (t == typeof(SerializerPrepare))
            {
                return typeof(Prepare);
            }
            else if (t == typeof(SerializerDoseInGradient))
            {
                return typeof(DoseInGradient);
            }
            else if (t == typeof(SerializerAliasWash))
            {
                return typeof(AliasWash);
            }
            else if (t == typeof(SerializerAliasFill))
            {
                return typeof(AliasFill);
            }
            else if (t == typeof(SerializerAliasEject))
            {
                return typeof(AliasEject);
            }
            else if (t == typeof(SerializerAliasAspirate))
            {
                return typeof(AliasAspirate);
            }
            else if (t == typeof(SerializerAliasDispense))
            {
                return typeof(AliasDispense);
            }
            else if (t == typeof(SerializerAliasMove))
            {
                return typeof(AliasMove);
            }
            else if (t == typeof(SerializerAliasInjectorSwitchPosition))
            {
                return typeof(AliasInjectorSwitchPosition);
            }
            else if (t == typeof(SerializerAliasSyringeSwitchPosition))
            {
                return typeof(AliasSyringeSwitchPosition);
            }
            else if (t == typeof(SerializerAliasFullLoopInjection))
            {
                return typeof(AliasFullLoopInjection);
            }
            else if (t == typeof(SerializerAliasPartialLoopInjection))
            {
                return typeof(AliasPartialLoopInjection);
            }
            else if (t == typeof(SerializerAliasPickupLoopInjection))
            {
                return typeof(AliasPickupLoopInjection);
            }
            // The if chain has no final else, so this return covers every serializer type that was
            // not matched. Its result comes from LCTimetable's own serializer-to-entry mapping.
            return base.OnGetTimeTableEntryTypeFromSerializer(t);
        }
    }
}
