/*
 * Describes one step of a time program as a mutable record: the function to run, the device it
 * targets, a list of named parameters, and fields for timing, event state and run state. The type
 * has no behaviour beyond its constructor, which gives most properties a known starting value.
 * Nested enums fix the allowed values for the function, the event state and the execution state.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet
{
    public class TimeProgramEntry
    {
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order, so EventSet is 0 and
        /// DoseInGradient is 40. Inserting or reordering members shifts the number of every later
        /// member.
        /// </summary>
        public enum TimeProgramFunction
        {
            EventSet,
            EventReset,
            EventWait,
            InjectorFill,
            PerPumpOnOff,
            PerPumpRate,
            Move,
            InjectorInject,
            MeasureConductivity,
            MeasureCurrent,
            MeasureCharge,
            MeasureSpectrum,
            MeasurePressure,
            PeristalticMsmOnOff,
            PeristalticMsmRate,
            RemoteBoxSetLines,
            RemoteBoxScanLines,
            MsmStep,
            Wait,
            StirrerOnOff,
            Dose,
            Aspirate,
            Fill,
            Eject,
            ChangePort,
            Empty,
            Prepare,
            AliasMove,
            AliasDispense,
            AliasAspirate,
            AliasFill,
            AliasEject,
            AliasFullLoopInjection,
            AliasPartialLoopInjection,
            AliasPickupLoopInjection,
            AliasInjectorSwitchPosition,
            AliasWash,
            AliasSyringeSwitchPosition,
            MeasureAbsorbance,
            StartGradient,
            DoseInGradient
        }

        /// <summary>
        /// Comment, Name and Parameters start non-null. DeviceNum, InstrumentID and Command are not
        /// assigned here, so they start as 0, 0 and null.
        /// </summary>
        public TimeProgramEntry()
        {
            Comment = string.Empty;
            StartTime = DateTime.MinValue;
            Function = TimeProgramFunction.EventReset;
            DeviceID = 0;
            Index = 0;
            Name = string.Empty;
            State = EventState.Reset;
            Parameters = new List<TimeProgramEntryParameter>();
            RunningState = ExecutionState.None;
            Parallel = false;
            ID = Guid.Empty;
            WaitTime = 0.0;
        }
        public string Comment
        {
            get;
            set;
        }
        public TimeProgramFunction Function
        {
            get;
            set;
        }
        public int DeviceNum
        {
            get;
            set;
        }
        public int InstrumentID
        {
            get;
            set;
        }
        public int DeviceID
        {
            get;
            set;
        }
        public int Index
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }


        /// <summary>
        /// Starts as an empty list from the constructor, but the setter accepts any list, including
        /// null.
        /// </summary>
        public List<TimeProgramEntryParameter> Parameters
        {
            get;
            set;
        }
        /// <summary>
        /// Reset is the first member, so it is also default(EventState).
        /// </summary>
        public enum EventState
        {
            Reset,
            Set
        }
        public EventState State
        {
            get;
            set;
        }
        public double WaitTime
        {
            get;
            set;
        }
        public DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike Comment and Name, this string is not set by the constructor and stays null until
        /// assigned.
        /// </summary>
        public string Command
        {
            get;
            set;
        }

        /// <summary>
        /// None is 0, so it is both the constructor's choice and default(ExecutionState).
        /// </summary>
        public enum ExecutionState
        {
            None,
            ReadyToSend
        }
        public ExecutionState RunningState
        {
            get;
            set;
        }
        public bool Parallel
        {
            get;
            set;
        }
        /// <summary>
        /// Starts as Guid.Empty, and this class never generates a new Guid.
        /// </summary>
        public Guid ID
        {
            get;
            set;
        }
    }
}
