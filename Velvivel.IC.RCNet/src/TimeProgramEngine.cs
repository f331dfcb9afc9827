/*
 * Turns each device's XML timetable method into a TimeProgram of TimeProgramEntry steps and runs
 * every stored program on its own worker thread. DownloadSettings builds and stores one program
 * per device number. Start then creates one polling thread per program; each pass takes at most
 * one entry, updates shared named-event state or pauses for a Wait, and hands the entry to
 * TimeProgramEngineNotification subscribers on that thread. State changes reach subscribers on
 * thread-pool threads instead. All workers share one terminate event and end together: when every
 * program is done, after StopASAP, on Stop, or after an error. Initialize clears everything before
 * new downloads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Velvivel.IC.RCNet.TTEditor;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using log4net;

using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.Virgo.Method;
using Velvivel.IC.RCNet.Helper;
using Wait_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.Wait;
using DosinoDose_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose;
using DosinoAspirate_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate;
using DosinoFill_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill;
using DosinoEject_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject;
using DosinoChangePort_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort;
using DosinoEmpty_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty;
using DosinoPrepare_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare;
using DosinoDoseInGradient_T = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Owns the per-device programs and their worker threads and is entered from two sides: callers
    /// using DownloadSettings, Start, Stop and Initialize, and the worker threads, which themselves
    /// call SetTimeProgramEntryState, SetTimeProgramRunningState and, after an error, Stop. The
    /// collection lock is taken from both sides, while the thread table is locked only inside
    /// Start.
    /// </summary>
    internal class TimeProgramEngine : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Sleep in milliseconds between two passes of a worker. Each pass hands over at most one
        /// entry, so one device processes at most five entries per second (1000 / 200), and fewer
        /// when the pass itself takes time.
        /// </summary>
        private const int ProcessJobTimeout = 200;

        /// <summary>
        /// Device number to its program. DownloadSettings replaces entries and Initialize clears
        /// it. Dispose sets it to null, which is why it is not readonly and why Stop tests it for
        /// null.
        /// </summary>
        private Dictionary<int, TimeProgram> timeProgramCollection;

        /// <summary>
        /// Taken only by Start, around the check that no earlier worker is alive and the rebuild of
        /// timeProgramProcessors. Two overlapping Start calls therefore cannot both create threads:
        /// the second sees the first one's workers alive and returns false.
        /// </summary>
        private readonly object lockBackgroundWorkerObject = new object();
        /// <summary>
        /// Guards timeProgramCollection for the named-state and running-state updates, the store in
        /// DownloadSettings, Dispose, Start's re-initialization and Stop's notification loops.
        /// </summary>
        private readonly object lockTimeProgramCollection = new object();

        /// <summary>
        /// Device number to its worker thread, rebuilt by Start. Entries stay after their threads
        /// end, so Stop and CheckProcessorsThreadState keep reading the old threads until the next
        /// Start clears the table.
        /// </summary>
        private readonly Dictionary<int, Thread> timeProgramProcessors = new Dictionary<int, Thread>();
        /// <summary>
        /// Set by StopASAP and cleared only by Initialize; Start does not clear it. After StopASAP,
        /// a Start without Initialize therefore marks each program Finished at its first finish
        /// check, even with entries left.
        /// </summary>
        private readonly ManualResetEvent stopASAPEvent = new ManualResetEvent(false); 
        /// <summary>
        /// Shared stop flag for all workers, since DoWork loops only while it is clear. The finish
        /// check sets it when all programs are done or a stop was requested, and Stop sets it too;
        /// Start clears it just before starting threads, and Initialize clears it.
        /// </summary>
        private readonly ManualResetEvent terminate = new ManualResetEvent(false);
        #endregion

        #region Public Events

        /// <summary>
        /// Raised in two ways: synchronously on a worker thread with State Processing and the entry
        /// to execute, and on a thread-pool thread for Initialized, Finished and Cancelled. The
        /// empty initial delegate gives the event an invocation list even when nobody has
        /// subscribed.
        /// </summary>
        public event TimeProgramEngineEventHandler TimeProgramEngineNotification = delegate { };
        #endregion

        #region Constructors


        /// <summary>
        /// Only creates the empty collection; no thread runs until Start.
        /// </summary>
        public TimeProgramEngine()
        {
            InitializeTimeProgramEngine();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops all workers, then drops the programs through Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Applies a named event state to every device's program, not only the caller's. An
        /// EventSet or EventReset in one device's timetable thus reaches entries of the same name
        /// in all programs. Called from the workers in ProcessTimeProgram as well as publicly;
        /// exceptions are logged, not rethrown.
        /// </summary>
        public void SetTimeProgramEntryState(string name, TimeProgramEntry.EventState state)
        {
            try
            {
                Debug.Log("name=" + name + ", state=" + state);

                // The lock keeps DownloadSettings from changing the dictionary while this loop
                // walks it; a Dictionary enumeration throws InvalidOperationException if the
                // dictionary is modified underneath it.
                lock (lockTimeProgramCollection)
                {
                    foreach (KeyValuePair<int, TimeProgram> timeProgramToo in timeProgramCollection)
                    {
                        // TimeProgram takes the arguments in the opposite order, state then name.
                        // A false result only logs a warning, and the remaining programs are still
                        // updated.
                        if (!timeProgramToo.Value.SetTimeProgramEntryState(state, name))
                        {
                            Debug.LogWarning("SetTimeProgramEntryState(state=" + state + ", name=" + name + ") failed");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

        /// <summary>
        /// Marks the device's program ReadyToSend. A device number with no stored program is
        /// ignored, and errors are logged. The workers call this after event and Wait entries.
        /// </summary>
        internal void SetTimeProgramRunningState(int deviceNum)
        {
            try
            {
                lock(lockTimeProgramCollection)
                {
                    if(timeProgramCollection.ContainsKey(deviceNum))
                    {
                        timeProgramCollection[deviceNum].SetTimeProgramRunningState(TimeProgramEntry.ExecutionState.ReadyToSend);
                    }
                }
            }
            catch(Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }
        #endregion
        
        #region Private Methods

        /// <summary>
        /// Parses the XML method, converts its timetable into a new TimeProgram and stores it under
        /// deviceNum, replacing any earlier one. The program is stored only after every entry has
        /// converted. An unknown Function throws ArgumentException and leaves both the stored
        /// program and the notifications untouched. A missing or empty timetable stores nothing and
        /// reports Finished. downloadInfo is only logged. Runs on the caller's thread, and every
        /// exception reaches the caller.
        /// </summary>
        internal void DownloadSettings(int deviceNum, TimeTableUI.DeviceType deviceType, string xmlMethod, IRCDownloadInfo downloadInfo, TTEditor.ConfigurationObject ttEditorConfigurationObject)
        {
            Debug.Log("deviceNum=" + deviceNum + ", xmlMethod=" + xmlMethod + ", downloadInfo.DownloadOnly=" + downloadInfo.DownloadOnly + ", downloadInfo.InjectionLocation=" + downloadInfo.InjectionLocation);

            MethodDataObject methodDataObject;

            // An unparsable method throws RCFatalException before anything is built.
            if (!SerializableHelper.SetXml(out methodDataObject, xmlMethod))
                throw new RCFatalException("method xml is invalid. could not create the method");

            // Built aside and swapped in at the end, so a running worker keeps using the old
            // program until the swap and never reads a half-filled one.
            TimeProgram newTimeProgram = new TimeProgram(deviceNum);

            // An empty TimeTableMethod string takes the same path as an empty timetable: Finished
            // is reported and the stored program is kept.
            if (!string.IsNullOrEmpty(methodDataObject.TimeTableMethod))
            {
                TimeTableUI ttFactory = new TimeTableUI();

                // GetTimetable turns the timetable text into typed entry objects for this device
                // type. A null result takes the Finished path below.
                MethodBaseTypeTimetable methodBaseTypeTimetable = ttFactory.GetTimetable(deviceType, methodDataObject.TimeTableMethod, ttEditorConfigurationObject);

                if (methodBaseTypeTimetable != null && methodBaseTypeTimetable.TimetableEntry.Count > 0)
                {

                    // Entries are converted in timetable order and appended with
                    // AddTimeProgramEntry one by one.
                    foreach (TimeTableEntryBaseType timetableEntry in methodBaseTypeTimetable.TimetableEntry)
                    {
                        Debug.Log("timetableEntry.Function=" + timetableEntry.Function);
                        // Defaults shared by every case: State Reset, no start time, running state
                        // None, WaitTime 0 and the timetable's Parallel flag. Where a device is
                        // addressed by number, each case converts the timetable's 1-based Index to
                        // the 0-based Index used here; for example, Index 2 becomes 1.
                        TimeProgramEntry timeProgramEntry = new TimeProgramEntry { StartTime = DateTime.MinValue, State = TimeProgramEntry.EventState.Reset, RunningState = TimeProgramEntry.ExecutionState.None, DeviceNum = deviceNum, Parallel = timetableEntry.Parallel, WaitTime = 0 };

                        // The Function string is the full type name of the timetable entry, and
                        // each case casts to that type. Plain casts throw InvalidCastException
                        // when the object has another type. The Dosino cases use 'as' instead and
                        // skip such an entry without error.
                        switch (timetableEntry.Function)
                        {
                            // StartGradient carries no parameters and sets no Index.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.StartGradient":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.StartGradient;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // SetLines: Index 1 becomes 0. OutputSignal and PulseLength are passed
                            // on as given, without conversion.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.RemoteBoxSetLines;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines)timetableEntry).Index - 1;

                                TimeProgramEntryParameter setLinesParameter = new TimeProgramEntryParameter { Name = "OutputSignal", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines)timetableEntry).OutputSignal };
                                timeProgramEntry.Parameters.Add(setLinesParameter);
                                setLinesParameter = new TimeProgramEntryParameter { Name = "PulseLength", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines)timetableEntry).PulseLength };
                                timeProgramEntry.Parameters.Add(setLinesParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // ScanLines copies InputSignal, UseTimeOut and TimeOut as given. The
                            // timeout is not interpreted here.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.RemoteBoxScanLines;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines)timetableEntry).Index - 1;

                                TimeProgramEntryParameter scanLinesParameter = new TimeProgramEntryParameter { Name = "InputSignal", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines)timetableEntry).InputSignal };
                                timeProgramEntry.Parameters.Add(scanLinesParameter);
                                scanLinesParameter = new TimeProgramEntryParameter { Name = "UseTimeOut", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines)timetableEntry).UseTimeOut };
                                timeProgramEntry.Parameters.Add(scanLinesParameter);
                                scanLinesParameter = new TimeProgramEntryParameter { Name = "TimeOut", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines)timetableEntry).TimeOut };
                                timeProgramEntry.Parameters.Add(scanLinesParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // Starts as InjectorInject and switches to InjectorFill only when
                            // StartPosition is exactly 1. Any other value, such as 0 or 2, stays
                            // InjectorInject.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.Injector":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.InjectorInject;

                                var injector = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.Injector)timetableEntry;

                                timeProgramEntry.Index = injector.Index - 1;

                                if (injector.StartPosition == 1)
                                {
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.InjectorFill;
                                }

                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Move and every Alias case fix Index at 0 and do not read an index
                            // from the timetable entry.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.Move":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Move;

                                var move = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.Move)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter moveParameter = new TimeProgramEntryParameter { Name = "Vial", Value = move.Vial };
                                timeProgramEntry.Parameters.Add(moveParameter);
                                moveParameter = new TimeProgramEntryParameter { Name = "ExternalPosition", Value = move.ExternalPosition };
                                timeProgramEntry.Parameters.Add(moveParameter);
                                moveParameter = new TimeProgramEntryParameter { Name = "PositionType", Value = move.PositionType };
                                timeProgramEntry.Parameters.Add(moveParameter);
                                moveParameter = new TimeProgramEntryParameter { Name = "LiftPosition", Value = move.LiftPosition };
                                timeProgramEntry.Parameters.Add(moveParameter);
                                moveParameter = new TimeProgramEntryParameter { Name = "Depth", Value = move.Depth };
                                timeProgramEntry.Parameters.Add(moveParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Unlike the Virgo injector above, the start position is passed on as
                            // a parameter rather than choosing between two Function values.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.AliasInjectorSwitchPosition":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasInjectorSwitchPosition;

                                var switchPos = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector.AliasInjectorSwitchPosition)timetableEntry;

                                timeProgramEntry.Index = 0;

                                var switchPosParameter = new TimeProgramEntryParameter { Name = "StartPosition", Value = switchPos.StartPosition };
                                timeProgramEntry.Parameters.Add(switchPosParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Same shape as the injector switch above, with its own Function
                            // value.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasSyringeSwitchPosition":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasSyringeSwitchPosition;

                                var syringeSwitchPos = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasSyringeSwitchPosition)timetableEntry;

                                timeProgramEntry.Index = 0;

                                var syringeSwitchPosParameter = new TimeProgramEntryParameter { Name = "StartPosition", Value = syringeSwitchPos.StartPosition };
                                timeProgramEntry.Parameters.Add(syringeSwitchPosParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Six parameters, with Row and Column first. None of them is
                            // range-checked here.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.AliasMove":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasMove;

                                var aliasMove = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.AliasMove)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter aliasMoveParameter = new TimeProgramEntryParameter { Name = "Row", Value = aliasMove.Row };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                aliasMoveParameter = new TimeProgramEntryParameter { Name = "Column", Value = aliasMove.Column };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                aliasMoveParameter = new TimeProgramEntryParameter { Name = "NeedlePosition", Value = aliasMove.NeedlePosition };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                aliasMoveParameter = new TimeProgramEntryParameter { Name = "RackPosition", Value = aliasMove.RackPosition };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                aliasMoveParameter = new TimeProgramEntryParameter { Name = "PositionType", Value = aliasMove.PositionType };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                aliasMoveParameter = new TimeProgramEntryParameter { Name = "Depth", Value = aliasMove.Depth };
                                timeProgramEntry.Parameters.Add(aliasMoveParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Speed and port only. Unlike AliasAspirate and AliasDispense, no
                            // volume is passed.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasFill":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasFill;

                                var fill = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasFill)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter fillParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = fill.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(fillParameter);
                                fillParameter = new TimeProgramEntryParameter { Name = "SyringePort", Value = fill.SyringePort };
                                timeProgramEntry.Parameters.Add(fillParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // No parameters; the Function alone describes the step.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Wash.AliasWash":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasWash;

                                timeProgramEntry.Index = 0;

                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Passes both Volume and VolumeInput; which of them applies is not
                            // decided here.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasAspirate":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasAspirate;

                                var aspirate = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasAspirate)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter aspirateParameter = new TimeProgramEntryParameter { Name = "Volume", Value = aspirate.Volume };
                                timeProgramEntry.Parameters.Add(aspirateParameter);
                                aspirateParameter = new TimeProgramEntryParameter { Name = "VolumeInput", Value = aspirate.VolumeInput };
                                timeProgramEntry.Parameters.Add(aspirateParameter);
                                aspirateParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = aspirate.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(aspirateParameter);
                                aspirateParameter = new TimeProgramEntryParameter { Name = "SyringePort", Value = aspirate.SyringePort };
                                timeProgramEntry.Parameters.Add(aspirateParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Passes Volume without a VolumeInput parameter, unlike AliasAspirate.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasDispense":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasDispense;

                                var dispense = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasDispense)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter dispenseParameter = new TimeProgramEntryParameter { Name = "Volume", Value = dispense.Volume };
                                timeProgramEntry.Parameters.Add(dispenseParameter);
                                dispenseParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = dispense.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(dispenseParameter);
                                dispenseParameter = new TimeProgramEntryParameter { Name = "SyringePort", Value = dispense.SyringePort };
                                timeProgramEntry.Parameters.Add(dispenseParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Speed and port only, the same two parameters as AliasFill.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasEject":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasEject;

                                var eject = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasEject)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter ejectParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = eject.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(ejectParameter);
                                ejectParameter = new TimeProgramEntryParameter { Name = "SyringePort", Value = eject.SyringePort };
                                timeProgramEntry.Parameters.Add(ejectParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;

                            // The full-loop case has no VolumeInput or InjectionVolume parameter.
                            // The partial-loop and pickup-loop cases below add both.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.AliasFullLoopInjection":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasFullLoopInjection;

                                var fullLoopInj = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop.AliasFullLoopInjection)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter fullLoopInjParameter = new TimeProgramEntryParameter { Name = "RinsingVolume", Value = fullLoopInj.RinsingVolume };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                fullLoopInjParameter = new TimeProgramEntryParameter { Name = "NeedleHeight", Value = fullLoopInj.NeedleHeight };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                fullLoopInjParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = fullLoopInj.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                fullLoopInjParameter = new TimeProgramEntryParameter { Name = "AirSegment", Value = fullLoopInj.AirSegment };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                fullLoopInjParameter = new TimeProgramEntryParameter { Name = "HeadSpacePressure", Value = fullLoopInj.HeadSpacePressure };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                fullLoopInjParameter = new TimeProgramEntryParameter { Name = "WashAfterInjection", Value = fullLoopInj.WashAfterInjection };
                                timeProgramEntry.Parameters.Add(fullLoopInjParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Eight parameters. RinsingVolume, NeedleHeight, SyringeSpeed,
                            // AirSegment, HeadSpacePressure and WashAfterInjection use the same
                            // names as in the full-loop case.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.AliasPartialLoopInjection":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasPartialLoopInjection;

                                var partialLoopInj = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.AliasPartialLoopInjection)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter partialLoopInjParameter = new TimeProgramEntryParameter { Name = "VolumeInput", Value = partialLoopInj.VolumeInput };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "InjectionVolume", Value = partialLoopInj.InjectionVolume };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "RinsingVolume", Value = partialLoopInj.RinsingVolume };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "NeedleHeight", Value = partialLoopInj.NeedleHeight };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = partialLoopInj.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "AirSegment", Value = partialLoopInj.AirSegment };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "HeadSpacePressure", Value = partialLoopInj.HeadSpacePressure };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                partialLoopInjParameter = new TimeProgramEntryParameter { Name = "WashAfterInjection", Value = partialLoopInj.WashAfterInjection };
                                timeProgramEntry.Parameters.Add(partialLoopInjParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Uses TransportVolume where the partial-loop case uses RinsingVolume;
                            // the other seven names match that case.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.AliasPickupLoopInjection":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.AliasPickupLoopInjection;

                                var pickupLoopInj = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.AliasPickupLoopInjection)timetableEntry;

                                timeProgramEntry.Index = 0;

                                TimeProgramEntryParameter pickupInjParameter = new TimeProgramEntryParameter { Name = "VolumeInput", Value = pickupLoopInj.VolumeInput };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "InjectionVolume", Value = pickupLoopInj.InjectionVolume };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "TransportVolume", Value = pickupLoopInj.TransportVolume };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "NeedleHeight", Value = pickupLoopInj.NeedleHeight };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "SyringeSpeed", Value = pickupLoopInj.SyringeSpeed };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "AirSegment", Value = pickupLoopInj.AirSegment };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "HeadSpacePressure", Value = pickupLoopInj.HeadSpacePressure };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                pickupInjParameter = new TimeProgramEntryParameter { Name = "WashAfterInjection", Value = pickupLoopInj.WashAfterInjection };
                                timeProgramEntry.Parameters.Add(pickupInjParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Index 1 becomes 0. OnOff and Rate are passed as given.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.PeristalticMsm":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.PeristalticMsmOnOff;

                                var msm = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.PeristalticMsm)timetableEntry;

                                timeProgramEntry.Index = msm.Index - 1;

                                TimeProgramEntryParameter msmParameter = new TimeProgramEntryParameter { Name = "OnOff", Value = msm.OnOff };
                                timeProgramEntry.Parameters.Add(msmParameter);
                                msmParameter = new TimeProgramEntryParameter { Name = "Rate", Value = msm.Rate };
                                timeProgramEntry.Parameters.Add(msmParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // This case and the next three Measure cases carry only an Index,
                            // computed as Index - 1, and no parameters.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasureConductivity;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity)timetableEntry).Index - 1;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCurrent":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasureCurrent;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCurrent)timetableEntry).Index - 1;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCharge":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasureCharge;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCharge)timetableEntry).Index - 1;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.MeasurePressure":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasurePressure;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.MeasurePressure)timetableEntry).Index - 1;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // Absorbance is addressed by Channel rather than Index: Channel 1
                            // becomes Index 0.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureAbsorbance":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasureAbsorbance;
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureAbsorbance)timetableEntry).Channel - 1;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // MeasureSpectrum sets no Index, so Index keeps the value the
                            // TimeProgramEntry starts with.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureSpectrum":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MeasureSpectrum;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // The Flamingo pump and stirrer set no Index, unlike PeristalticMsm,
                            // which has the same OnOff and Rate parameters.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.PeristalticPump":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.PerPumpOnOff;

                                var per = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.PeristalticPump)timetableEntry;

                                TimeProgramEntryParameter perParameter = new TimeProgramEntryParameter { Name = "OnOff", Value = per.OnOff };
                                timeProgramEntry.Parameters.Add(perParameter);
                                perParameter = new TimeProgramEntryParameter { Name = "Rate", Value = per.Rate };
                                timeProgramEntry.Parameters.Add(perParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.Stirrer":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.StirrerOnOff;

                                var stirrer = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.Stirrer)timetableEntry;

                                TimeProgramEntryParameter stirrerParameter = new TimeProgramEntryParameter { Name = "OnOff", Value = stirrer.OnOff };
                                // Only this case logs its parameters as they are added.
                                Debug.Log(string.Format("new timeProgramEntryParameter. name={0}, value={1}", stirrerParameter.Name, stirrerParameter.Value));
                                timeProgramEntry.Parameters.Add(stirrerParameter);
                                stirrerParameter = new TimeProgramEntryParameter { Name = "Rate", Value = stirrer.Rate };
                                Debug.Log(string.Format("new timeProgramEntryParameter. name={0}, value={1}", stirrerParameter.Name, stirrerParameter.Value));
                                timeProgramEntry.Parameters.Add(stirrerParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;

                            // EventSet is the only case that stores State Set instead of Reset.
                            // Through SetTimeProgramEntryState, Name links it to EventWait and
                            // EventReset entries of the same name, in this device's program or
                            // another's.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventSet":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.EventSet;

                                var eventSet = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventSet)timetableEntry;

                                timeProgramEntry.Name = eventSet.Name;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Set;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventReset":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.EventReset;

                                var eventReset = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventReset)timetableEntry;

                                timeProgramEntry.Name = eventReset.Name;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;

                            // Stored with State Reset and the event name. ProcessTimeProgram does
                            // no waiting of its own for it; it only submits the entry once
                            // TimeProgram hands it out.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventWait":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.EventWait;

                                var eventWait = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventWait)timetableEntry;

                                timeProgramEntry.Name = eventWait.Name;
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // WaitTime is stored as given. ProcessTimeProgram later reads it by
                            // this exact name through ParseWaitParameters and pauses the program
                            // for that many minutes, so under any other name the pause would be 0.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.Wait":
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Wait;

                                var wait = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.Wait)timetableEntry;

                                TimeProgramEntryParameter whileParameter = new TimeProgramEntryParameter { Name = "WaitTime", Value = wait.WaitTime };
                                timeProgramEntry.Parameters.Add(whileParameter);
                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);

                                break;
                            // Index 1 becomes 0. ExecutionCondition and RegenerationTime are
                            // passed as given.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.MsmStep":
                                timeProgramEntry.Index = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.MsmStep)timetableEntry).Index - 1;

                                timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.MsmStep;

                                TimeProgramEntryParameter msmStepParameter = new TimeProgramEntryParameter { Name = "ExecutionCondition", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.MsmStep)timetableEntry).ExecutionCondition };
                                timeProgramEntry.Parameters.Add(msmStepParameter);
                                msmStepParameter = new TimeProgramEntryParameter { Name = "RegenerationTime", Value = ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.MsmStep)timetableEntry).RegenerationTime };
                                timeProgramEntry.Parameters.Add(msmStepParameter);
                                newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                break;
                            // Dosino entries keep two numbers: DeviceID is the 1-based Index as
                            // given, and Index is Index - 1, so Index 1 gives DeviceID 1 and Index
                            // 0. They also fix InstrumentID at 0 and set a Command string. Numbers
                            // are written as text with the invariant culture, so 2.5 becomes "2.5"
                            // whatever the machine's regional settings.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                                var dose = timetableEntry as DosinoDose_T;
                                // An object that is not a Dose is skipped without error, and no
                                // entry is added for it.
                                if (dose != null)
                                {
                                    timeProgramEntry.Index = dose.Index - 1;
                                    timeProgramEntry.DeviceID = dose.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Dose;
                                    timeProgramEntry.Command = "DosinoDose";
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Port", Value = dose.Port });
                                    // The timetable's Rate is passed under the name DosingRate
                                    // here, while the other Dosino cases use Rate.
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "DosingRate", Value = dose.Rate.ToString(CultureInfo.InvariantCulture) });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "FillingRate", Value = dose.FillingRate.ToString(CultureInfo.InvariantCulture) });
                                    // VolumeInput is passed under the name VolumeSelection and is
                                    // not converted to text.
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "VolumeSelection", Value = dose.VolumeInput });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Volume", Value = dose.Volume.ToString(CultureInfo.InvariantCulture) });
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Same shape as Dose without FillingRate, and here the rate keeps the
                            // name Rate.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                                var aspiratee = timetableEntry as DosinoAspirate_T;
                                if (aspiratee != null)
                                {
                                    timeProgramEntry.Index = aspiratee.Index - 1;
                                    timeProgramEntry.DeviceID = aspiratee.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Aspirate;
                                    timeProgramEntry.Command = "DosinoAspirate";
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Port", Value = aspiratee.Port });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Rate", Value = aspiratee.Rate.ToString(CultureInfo.InvariantCulture) });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "VolumeSelection", Value = aspiratee.VolumeInput });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Volume", Value = aspiratee.Volume.ToString(CultureInfo.InvariantCulture) });
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Port and Rate only; no volume is passed.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill":
                                var fille = timetableEntry as DosinoFill_T;
                                if (fille != null)
                                {
                                    timeProgramEntry.Index = fille.Index - 1;
                                    timeProgramEntry.DeviceID = fille.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Fill;
                                    timeProgramEntry.Command = "DosinoFill";
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Port", Value = fille.Port });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Rate", Value = fille.Rate.ToString(CultureInfo.InvariantCulture) });
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Same two parameters as Fill.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject":
                                var ejectt = timetableEntry as DosinoEject_T;
                                if (ejectt != null)
                                {
                                    timeProgramEntry.Index = ejectt.Index - 1;
                                    timeProgramEntry.DeviceID = ejectt.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Eject;
                                    timeProgramEntry.Command = "DosinoEject";
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Port", Value = ejectt.Port });
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Rate", Value = ejectt.Rate.ToString(CultureInfo.InvariantCulture) });
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Only the Port parameter.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort":
                                var changePort = timetableEntry as DosinoChangePort_T;
                                if (changePort != null)
                                {
                                    timeProgramEntry.Index = changePort.Index - 1;
                                    timeProgramEntry.DeviceID = changePort.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.ChangePort;
                                    timeProgramEntry.Command = "DosinoChangePort";
                                    timeProgramEntry.Parameters.Add(new TimeProgramEntryParameter { Name = "Port", Value = changePort.Port });
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Empty and Prepare carry no parameters; the Function and Command
                            // alone describe the step.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty":
                                var empty = timetableEntry as DosinoEmpty_T;
                                if (empty != null)
                                {
                                    timeProgramEntry.Index = empty.Index - 1;
                                    timeProgramEntry.DeviceID = empty.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Empty;
                                    timeProgramEntry.Command = "DosinoEmpty";
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare":
                                var prepare = timetableEntry as DosinoPrepare_T;
                                if (prepare != null)
                                {
                                    timeProgramEntry.Index = prepare.Index - 1;
                                    timeProgramEntry.DeviceID = prepare.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.Prepare;
                                    timeProgramEntry.Command = "DosinoPrepare";
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Its Command is "DoseInGradient", without the "Dosino" prefix the
                            // other Dosino commands use, and it carries no parameters.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient":
                                var doseInGradient = timetableEntry as DosinoDoseInGradient_T;
                                if (doseInGradient != null)
                                {
                                    timeProgramEntry.Index = doseInGradient.Index - 1;
                                    timeProgramEntry.DeviceID = doseInGradient.Index;
                                    timeProgramEntry.InstrumentID = 0;
                                    timeProgramEntry.DeviceNum = deviceNum;
                                    timeProgramEntry.State = TimeProgramEntry.EventState.Reset;
                                    timeProgramEntry.Function = TimeProgramEntry.TimeProgramFunction.DoseInGradient;
                                    timeProgramEntry.Command = "DoseInGradient";
                                    newTimeProgram.AddTimeProgramEntry(timeProgramEntry);
                                }
                                break;
                            // Thrown before the collection is touched, so the device keeps its
                            // previous program and gets no notification for this download.
                            default:
                                throw new ArgumentException("Unknown entry type '" + timetableEntry.Function + "'", "Function");
                        }
                    }

                    // Replace-or-add under the lock, so SetTimeProgramEntryState, Start and Stop
                    // do not enumerate the collection while it changes.
                    lock (lockTimeProgramCollection)
                    {
                        if (timeProgramCollection.ContainsKey(deviceNum))
                        {
                            timeProgramCollection[deviceNum] = newTimeProgram;
                        }
                        else
                        {
                            timeProgramCollection.Add(deviceNum, newTimeProgram);
                        }
                    }

                    // Sent on a thread-pool thread, so a subscriber may see Initialized after this
                    // method has returned.
                    NotifyTimeProgramEngineStateChange(deviceNum, TimeProgramEngineState.Initialized);
                    return;
                }
                else
                {
                    // With no entries nothing is stored. A program downloaded earlier for this
                    // device stays in the collection, and the next Start still runs it.
                    Debug.LogWarning("TimeTable.Entry Count is 0");
                    NotifyTimeProgramEngineStateChange(deviceNum, TimeProgramEngineState.Finished);
                    return;
                }
            }
            else
            {
                Debug.LogWarning("TimeTable is null or empty");
                NotifyTimeProgramEngineStateChange(deviceNum, TimeProgramEngineState.Finished);
                return;
            }
        }

        /// <summary>
        /// Only the explicit Dispose path does work. Stop runs first, so the workers are ended
        /// before the collection is cleared. Once the field is null, a second Dispose returns after
        /// Stop, and Stop skips its per-program loop.
        /// </summary>
        private void Dispose(bool disposeAll)
        {
            if (!disposeAll)
            {
                return;
            }

            Stop();

            lock (lockTimeProgramCollection)
            {
                if (timeProgramCollection == null)
                {
                    return;
                }
                else
                {
                    timeProgramCollection.Clear();
                    timeProgramCollection = null;
                }
            }
        }

        /// <summary>
        /// Worker body for one device: one ProcessTimeProgram pass, then a 200 ms sleep, until
        /// terminate is set. The device number is fixed for the thread, and program state is read
        /// from the shared collection again on every pass.
        /// </summary>
        private void DoWork(int deviceNumber)
        {
            try
            {
                // WaitOne(0) only tests the event and does not block. A worker whose program is
                // already Finished keeps looping here until terminate is set for all workers.
                while (!(terminate.WaitOne(0)))
                {
                    Debug.Log(Debug.Level.Detail, "Still Looping");
                    ProcessTimeProgram(deviceNumber);

                    // Once terminate is set, a worker leaves within one sleep plus the pass in
                    // progress, including any subscriber handler running on it. Stop aborts the
                    // thread if that takes longer than its 5000 ms join.
                    Thread.Sleep(ProcessJobTimeout);
                }

                Debug.Log("DoWork is about to finish [deviceNumber = " + deviceNumber + ", Terminated = true]");

            }
            catch (Exception ex)
            {
                // An exception that escapes ProcessTimeProgram's own handler ends only this
                // worker, and the others keep running.
                Debug.LogWarning(ex.Message);
            }
        }

        /// <summary>
        /// Leaves the collection empty and terminate clear; the constructor is its only caller.
        /// </summary>
        private void InitializeTimeProgramEngine()
        {
            terminate.Reset();
            timeProgramCollection = new Dictionary<int, TimeProgram>();
        }

        /// <summary>
        /// One pass for one device: takes at most one entry from its program, handles it, then runs
        /// the finish check. Event entries update the shared named state, and Wait entries pause
        /// only this device's program. Any exception stops every device through Stop, which then
        /// runs on this worker thread.
        /// </summary>
        private void ProcessTimeProgram(int deviceNumber)
        {
            Debug.Log(string.Format("deviceNumber={0}", deviceNumber));
            try
            {
                // Rechecked here, so a pass that begins just as terminate is set does no work.
                if (terminate.WaitOne(0))
                {
                    Debug.Log("end (terminated)");
                    return;
                }

                TimeProgram timeProgram;
                // A device with no stored program, for example after Initialize has cleared the
                // collection, does nothing on this pass.
                if (timeProgramCollection.TryGetValue(deviceNumber, out timeProgram))
                {
                    // A null entry means nothing is handed out on this pass; the finish check
                    // below still runs.
                    TimeProgramEntry timeProgramEntry = timeProgram.GetTimeProgramEntry();

                    if (timeProgramEntry != null)
                    {
                        Debug.Log("timeProgramEntry.Function=" + timeProgramEntry.Function);
                        switch (timeProgramEntry.Function)
                        {
                            case TimeProgramEntry.TimeProgramFunction.EventSet:
                                // The shared named state is updated before subscribers receive the
                                // entry, and ReadyToSend is set only after their handlers return.
                                // EventReset below follows the same order.
                                SetTimeProgramEntryState(timeProgramEntry.Name, TimeProgramEntry.EventState.Set);
                                SubmitTimeProgramEntry(deviceNumber, timeProgramEntry);
                                SetTimeProgramRunningState(timeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.EventReset:
                                SetTimeProgramEntryState(timeProgramEntry.Name, TimeProgramEntry.EventState.Reset);
                                SubmitTimeProgramEntry(deviceNumber, timeProgramEntry);
                                SetTimeProgramRunningState(timeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.EventWait:
                                // Unlike EventSet and EventReset, ReadyToSend is set before the
                                // entry is submitted, and no named state changes.
                                SetTimeProgramRunningState(timeProgramEntry.DeviceNum);
                                SubmitTimeProgramEntry(deviceNumber, timeProgramEntry);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Wait:
                                double waitTime;
                                // WaitTime is read in minutes. A value of 1.5 gives
                                // TimeSpan.FromMinutes(1.5), which is 90 seconds. A missing or
                                // unparsable value gives 0, a zero-length pause.
                                ParseWaitParameters(timeProgramEntry.Parameters, out waitTime);
                                SubmitTimeProgramEntry(deviceNumber, timeProgramEntry);
                                // The pause starts only after the subscriber's handler has
                                // returned, so time spent in the handler does not count toward the
                                // wait.
                                timeProgram.Pause(TimeSpan.FromMinutes(waitTime));
                                SetTimeProgramRunningState(timeProgramEntry.DeviceNum);
                                break;
                            default:
                                // Every device command lands here and is passed to subscribers
                                // with no local handling and no change of running state.
                                SubmitTimeProgramEntry(deviceNumber, timeProgramEntry);
                                break;
                        }
                    }
                    // Runs even when no entry was handed out, so a program found empty and
                    // unpaused on a later pass, for example after its pause ran out, is still
                    // detected as finished.
                    CheckTimeProgramFinishState(timeProgram, deviceNumber);
                }
            }
            catch (Exception ex)
            {
                // A failure on one device stops all of them. Stop sets terminate, sends Cancelled
                // and Finished for the devices, and joins the other workers but not this one.
                Stop();
                Debug.LogWarning(ex.Message);
            }
            Debug.Log("end");
        }

        /// <summary>
        /// Marks a device's program Finished when a stop was requested, or when it has no entries
        /// left and is not paused. A program already marked Finished is skipped, so its Finished
        /// notification is sent only once. A stop request marks every other program Finished too.
        /// When no other program is empty-and-unpaused pending, or a stop was requested, the shared
        /// terminate event is set and every worker leaves its loop.
        /// </summary>
        private void CheckTimeProgramFinishState(TimeProgram timeProgram, int deviceNumber)
        {
            Debug.Log(string.Format("deviceNumber={0}, timeProgram.IsPaused={1}, timeProgram.TimeProgramEngineState={2}", deviceNumber, timeProgram.IsPaused, timeProgram.TimeProgramEngineState));
            try
            {
                if (timeProgram.TimeProgramEngineState != TimeProgramEngineState.Finished)
                {
                    // Example: device 1 is empty and not paused, so it is marked Finished. If
                    // device 2 still has entries, the loop below sets allTimeProgramsAreFinished
                    // to false, and both workers keep running until device 2 is empty too. A
                    // program whose last entry was a Wait counts as finished only after its pause
                    // is over.
                    if (stopASAPEvent.WaitOne(0) || (timeProgram.IsEmpty() && !timeProgram.IsPaused))
                    {
                        Debug.Log(string.Format("This Time Program is Finished. deviceNumber={0}, stopASAPEvent.WaitOne(0)={1}, timeProgram.IsEmpty()={2}", deviceNumber, stopASAPEvent.WaitOne(0), timeProgram.IsEmpty()));

                        timeProgram.TimeProgramEngineState = TimeProgramEngineState.Finished;
                        NotifyTimeProgramEngineStateChange(deviceNumber, timeProgram.TimeProgramEngineState);

                        // Starts true and is cleared by any program that still has entries or is
                        // paused. The current program, just found empty and unpaused, leaves it
                        // true.
                        bool allTimeProgramsAreFinished = true;

                        foreach (KeyValuePair<int, TimeProgram> timeProgramToo in timeProgramCollection)
                        {
                            Debug.Log(string.Format("deviceNumber={0}, timeProgramToo.Value.IsPaused={1}", timeProgramToo.Key, timeProgramToo.Value.IsPaused));
                            if (!(stopASAPEvent.WaitOne(0)))
                            {
                                if (!timeProgramToo.Value.IsEmpty() || timeProgramToo.Value.IsPaused)
                                {
                                    allTimeProgramsAreFinished = false;
                                }
                            }
                            else if (timeProgramToo.Value.TimeProgramEngineState != TimeProgramEngineState.Finished)
                            {
                                // The terminate set below ends the other workers before their own
                                // finish check, so their programs are reported Finished here.
                                timeProgramToo.Value.TimeProgramEngineState = TimeProgramEngineState.Finished;
                                NotifyTimeProgramEngineStateChange(timeProgramToo.Key, timeProgramToo.Value.TimeProgramEngineState);
                            }
                        }

                        // Setting terminate ends every worker, including this one once its pass
                        // returns to DoWork.
                        if (allTimeProgramsAreFinished || stopASAPEvent.WaitOne(0))
                        {
                            Debug.Log(string.Format("Time Program processing will be terminated. allTimeProgramsAreFinished={0}, stopASAPEvent={1}", allTimeProgramsAreFinished, stopASAPEvent.WaitOne(0)));
                            terminate.Set();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error in the finish check also stops every device.
                Stop();
                Debug.LogWarning(ex.Message);
            }
        }

        /// <summary>
        /// Extracts a wait in minutes from an entry's parameters. Only parameters named exactly
        /// "WaitTime" count. If several of them parse, the last one wins; with none, the result is
        /// 0. The text goes through Misc.ReplaceDecimalPoint before double.TryParse, which parses
        /// with the current culture.
        /// </summary>
        public static void ParseWaitParameters(List<TimeProgramEntryParameter> parameters, out double waitTime)
        {
            waitTime = 0;

            foreach (TimeProgramEntryParameter parameter in parameters)
            {
                double parameterValue;

                // Value is turned into text with ToString first, so a value stored as a number and
                // one stored as text go through the same parse.
                if (parameter.Name == "WaitTime" && double.TryParse(Misc.ReplaceDecimalPoint(parameter.Value.ToString()), out parameterValue))
                {
                    waitTime = parameterValue;
                }
            }
        }

        /// <summary>
        /// Example: 1.5 minutes gives 90000. The int cast drops any fraction of a millisecond, so
        /// 0.00001 minutes, which is 0.6 ms, gives 0.
        /// </summary>
        private static int ConvertMinutesToMilliseconds(double minutes)
        {
            return (int) TimeSpan.FromMinutes(minutes).TotalMilliseconds;
        }

        /// <summary>
        /// Hands one entry to subscribers with State Processing, synchronously on the calling
        /// worker thread. The worker's pass, and with it this device's next entry, waits until
        /// every handler returns. An exception from a handler reaches ProcessTimeProgram and stops
        /// all devices.
        /// </summary>
        private void SubmitTimeProgramEntry(int deviceNumber, TimeProgramEntry timeProgramEntry)
        {
            // Copied to a local, so the invocation list that is tested is the same one that is
            // invoked, even if a subscriber is removed meanwhile.
            TimeProgramEngineEventHandler handler = TimeProgramEngineNotification;

            if (handler == null)
            {
                return;
            }
            Debug.LogFormat("timeProgramFunction={0}, EventName={1}", timeProgramEntry.Function, timeProgramEntry.Name);
            TimeProgramEngineEventHandlerArgs e = new TimeProgramEngineEventHandlerArgs { State = TimeProgramEngineState.Processing, DeviceNumber = deviceNumber, TimeProgramEntry = timeProgramEntry };

            handler(this, e);
        }
        
        #endregion

        #region Private Notification Methods

        /// <summary>
        /// Reports a state change for one device on a thread-pool thread and returns at once. Each
        /// call queues its own work item, so two notifications sent close together, such as
        /// Cancelled and then Finished from Stop, can reach subscribers in either order.
        /// </summary>
        private void NotifyTimeProgramEngineStateChange(int deviceNumber, TimeProgramEngineState newState)
        {
            Debug.Log(string.Format("deviceNumber={0}, newState={1}", deviceNumber, newState));
            TimeProgramEngineEventHandler handler = TimeProgramEngineNotification;

            if (handler == null)
            {
                return;
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                // Pool threads are reused and may already carry a name, so only an unnamed thread
                // is named.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "NotifyTimeprogramEngineStateChange";
                // deviceNumber and newState are captured as they were when the item was queued.
                handler(this, new TimeProgramEngineEventHandlerArgs { State = newState, DeviceNumber = deviceNumber });
            });
        }

        #endregion

        #region Public State Machine Methods
        /// <summary>
        /// Starts one worker thread per device that has a downloaded program. Every program is
        /// re-initialized first, so a program run before starts again from its first entry. Returns
        /// false, and starts nothing, when any thread from an earlier start is still alive.
        /// </summary>
        public bool Start()
        {
            bool bSuccess = true;
            try
            {
                // Programs are re-initialized under the collection lock before the alive check, so
                // this happens even when the start is then refused.
                lock (lockTimeProgramCollection)
                {
                    foreach (KeyValuePair<int, TimeProgram> timeProgramToo in timeProgramCollection)
                    {
                        timeProgramToo.Value.Initialize();
                    }
                }

                lock (lockBackgroundWorkerObject)
                {
                    // When the start is refused, the old threads stay in the table, so Stop can
                    // still find and join them.
                    if (CheckProcessorsThreadState())
                    {
                        timeProgramProcessors.Clear();
                        foreach (KeyValuePair<int, TimeProgram> timeProgramToo in timeProgramCollection)
                        {
                            // Copied into a local, so each lambda captures its own device number
                            // rather than a shared loop value.
                            int threadDeviceNumber = timeProgramToo.Key;

                            // One new, unstarted thread per stored program. A device downloaded
                            // after this point gets no worker until the next Start.
                            timeProgramProcessors.Add(threadDeviceNumber, new Thread(() => DoWork(threadDeviceNumber))
                                       {Name = string.Format("TimeProgram({0}) Processor", threadDeviceNumber)}) ;
                        }

                        // Cleared before any thread starts. A terminate left set by the previous
                        // run would make each new DoWork loop exit on its first test.
                        terminate.Reset();

                        foreach (KeyValuePair<int , Thread> timeProgramProcessorToo in timeProgramProcessors)
                        {
                            // The threads were just created, so only the Unstarted branch acts;
                            // the Running and Stopped branches only log.
                            switch (timeProgramProcessorToo.Value.ThreadState)
                            {
                                case System.Threading.ThreadState.Running:
                                    Debug.Log(string.Format("timeProgramProcessors[{0}] is Running", timeProgramProcessorToo.Key));
                                    break;
                                case System.Threading.ThreadState.Stopped:
                                    Debug.Log(string.Format("Starting TimeProgram({0}) is Stopped", timeProgramProcessorToo.Key));
                                    break;
                                case System.Threading.ThreadState.Unstarted:
                                    timeProgramProcessorToo.Value.Priority = ThreadPriority.Normal;
                                    Debug.Log(string.Format("Starting TimeProgram({0})", timeProgramProcessorToo.Key));
                                    timeProgramProcessorToo.Value.Start();
                                    break;
                            }
                            // Busy-waits, with no sleep and no time limit, until the thread
                            // reports alive.
                            while (!timeProgramProcessorToo.Value.IsAlive)
                            {
                            }
                            Debug.Log(string.Format("TimeProgram({0}) Processor is alive", timeProgramProcessorToo.Key));
                        }
                    }
                    else bSuccess = false;
                }
            }
            catch (Exception startException)
            {
                // Errors are only logged and bSuccess is not changed, so true can be returned
                // after a partial start.
                Debug.LogErrorFormat("{0}", startException);
            }

            return bSuccess;
        }

        /// <summary>
        /// Returns false if any worker is still alive. A worker sleeping between polls reports
        /// WaitSleepJoin rather than Running, so IsAlive is tested, not the ThreadState.
        /// </summary>
        private bool CheckProcessorsThreadState()
        {

            bool bSuccess = true;
            foreach (KeyValuePair<int, Thread> timeProgramProcessorToo in timeProgramProcessors)
            {
                if (timeProgramProcessorToo.Value.IsAlive)
                {
                    Debug.LogError(string.Format("timeProgramProcessors[{0}] is Running", timeProgramProcessorToo.Key));
                    bSuccess = false;
                }
                // This switch only logs and does not affect the result.
                switch (timeProgramProcessorToo.Value.ThreadState)
                {
                    case System.Threading.ThreadState.Stopped:
                        Debug.Log(string.Format("timeProgramProcessors[{0}] is Stopped", timeProgramProcessorToo.Key));
                        break;
                    case System.Threading.ThreadState.Unstarted:
                        Debug.Log(string.Format("timeProgramProcessors[{0}] is Unstarted", timeProgramProcessorToo.Key));
                        break;
                }
            }
            return bSuccess;

        }

        /// <summary>
        /// Prepares for a new set of downloads: stops any run, drops every program, and clears both
        /// terminate and the StopASAP request. Finished threads stay in timeProgramProcessors until
        /// the next Start, so a later Stop still sends Cancelled for their device numbers.
        /// </summary>
        public void Initialize()
        {
            Debug.Log(string.Empty);
            // Stop comes first, so the workers are ended before the collection they read is
            // cleared.
            Stop();
            timeProgramCollection.Clear();
            terminate.Reset();
            stopASAPEvent.Reset();
        }

        /// <summary>
        /// Only requests the stop and does not wait for it. The first device to reach its next
        /// finish check reports Finished for every device and sets terminate for all workers.
        /// </summary>
        public void StopASAP()
        {
            Debug.Log(string.Empty);
            stopASAPEvent.Set();
        }

        /// <summary>
        /// Ends all workers and reports the outcome. The first call while terminate is clear sets
        /// it, sends Cancelled and calls Resume for each device in the thread table, then joins
        /// each other live worker for up to 5000 ms and aborts it if it is still alive; with three
        /// stuck workers that can take 15 seconds. Every call then sends Finished for every stored
        /// program, including ones the finish check already reported.
        /// </summary>
        public void Stop()
        {
            Debug.Log(string.Empty);
            try
            {
                // The finish check also sets terminate. After a run that ended on its own, Stop
                // therefore skips Cancelled, Resume and the joins, and only sends Finished.
                if (!terminate.WaitOne(0))
                {
                    terminate.Set();

                    foreach (KeyValuePair<int, Thread> timeProgramProcessorToo in timeProgramProcessors)
                    {
                        // The lock covers only the notification and Resume. The join below runs
                        // outside it, so a worker that needs the collection lock during its
                        // current pass can still finish that pass.
                        lock (lockTimeProgramCollection)
                        {
                            NotifyTimeProgramEngineStateChange(timeProgramProcessorToo.Key, TimeProgramEngineState.Cancelled);
                            TimeProgram timeProgram;
                            if (timeProgramCollection != null && timeProgramCollection.TryGetValue(timeProgramProcessorToo.Key, out timeProgram))
                            {
                                // Called for each device in the thread table, whether paused or
                                // not; a device whose program has been removed is skipped.
                                timeProgram?.Resume();
                            }
                        }

                        // A worker that calls Stop after an error does not join or abort itself; it
                        // leaves its loop on its own once Stop returns.
                        if (timeProgramProcessorToo.Value != null && timeProgramProcessorToo.Value != Thread.CurrentThread && timeProgramProcessorToo.Value.IsAlive)
                        {
                            Debug.Log(string.Format(" -  timeProgramProcessors[{0}].Join({1})", timeProgramProcessorToo.Key, 5000));

                            // Join(5000) waits up to 5 seconds and returns false on timeout.
                            if (!(timeProgramProcessorToo.Value.Join(5000)))
                            {
                                Debug.LogError(string.Format(" -  timeProgramProcessors[{0}].Join({1}) failed to join after {2} msec", timeProgramProcessorToo.Key, 5000, 5000));
                            }

                            if (timeProgramProcessorToo.Value != null && timeProgramProcessorToo.Value.IsAlive)
                            {
                                Debug.Log(string.Format(" -  timeProgramProcessors[{0}].Abort()", timeProgramProcessorToo.Key));
                                // Reached only after the 5000 ms join has timed out; the aborted
                                // thread stays in the thread table.
                                timeProgramProcessorToo.Value.Abort();
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log("terminated = true");
                }

                lock (lockTimeProgramCollection)
                {
                    if (timeProgramCollection != null)
                    {
                        // Also covers programs that have no worker, for example ones downloaded
                        // after Start.
                        foreach (KeyValuePair<int, TimeProgram> timeProgramToo in timeProgramCollection)
                        {
                            Debug.Log(string.Format("Time Program {0} is finished", timeProgramToo.Key));
                            NotifyTimeProgramEngineStateChange(timeProgramToo.Key, TimeProgramEngineState.Finished);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so Dispose and Initialize go on after a failed
                // Stop.
                Debug.LogWarning(ex.Message);
            }
        }

        #endregion
    }

}
