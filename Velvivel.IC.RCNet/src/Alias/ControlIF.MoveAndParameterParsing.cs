/*
 * Drives the autosampler's needle and sample rack and turns parameter lists into typed settings.
 * The time-program Move works out its target from the current or next sample's injection vial, or
 * from an explicit rack, wash or waste choice. It queues the device calls as actions and runs them
 * in order, checking for cancellation before each one, then reports the outcome. The
 * direct-control Move builds a rack position string from command parameters in the order they
 * arrive, then raises, moves and lowers the needle under DataObjectLock. A successful rack move is
 * written to entry 0 of SafeStatusDataObject.AliasModuleStatusList. The Parse helpers fill out
 * parameters from time-program entries by name, keeping defaults for names that are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Velvivel.IC.Method.Instruments.Modules;

using Agilent.RapidControl;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ContainerConfig;


using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Helper;

using Velvivel.IC.RCNet.LogHelpers;

using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;



namespace Velvivel.IC.RCNet.Alias
{
    public partial class ControlIF : 
        //      ------------------------------------------------------------------
        //      From Agilent interfaces:
        //      ------------------------------------------------------------------
        IRCControlAutosampler,
        IRCControlIFBase,               // - Instrument identification, instance management, shutdown
        IRCControlIFBaseEvents,         // - events for status messages, log entries, and async to control interface methods
        IRCIFBase,
        IRCControlDeviceStatus,         // - affects state machine of the control module
        IRCControlDeviceActivityState,  // - state machine of the control device itself, enables to update status dialogue lines
        IRCControlRun,                  // - executes a command. used by the run control during an analysis.
        IRCControlBasicRunStatesEvents, // - if the device has run control interface - execution report
        //      ------------------------------------------------------------------
        IRCControlDeviceControl,        // - enables device control in state device failure or/and sample rack left.
        IRCControlPreSequencePhase,     // - Execution of system or chemstation command before sequence begins.
        IRCControlPostSequencePhase,    // - Execution of system or chemstation command after sequence ends or aborts.
        IRCControlExtendRun,            // - Allows to check if the device is performing a run.
        IRCControlPretreatUpload,       // - Provides support for the pretreatment upload to the device.
        IRCControlMethodUpload,         // - upload and download of canned method
        //      ------------------------------------------------------------------
        IRCControlBasicStates,          // - basic state management from/to the GUI interface, plus log access facility
        IRCControlBasicStateInfoEvents, // - only raised to show new status in GUI bound to the state getters
        IRCControlInjectionInfo,        // - support for the device coordination between pump and autosampler. Not regularly used
        IRCResourcesProvider,           // - enables the device to provide counters to the system ressource management
        IRCControlDeviceGroupRuntime,   // - only used in the PostDataAcquisition phase for bootla replacement purposes by the device editor dependent bootlatest.xml
        //      ------------------------------------------------------------------
        IRCAutoConfigControlIF,
        IRCAutoConfigControlIFBaseEvents,
        IRCPostAutoConfigIF,
        IRCControlIFSampleExtension,
        //      ------------------------------------------------------------------

        //      From .NET:
        //      ------------------------------------------------------------------
        System.IDisposable,

        //      ------------------------------------------------------------------
        //      From Lumen.Alias.ConfigControl:
        //      ------------------------------------------------------------------
        ICustomEvents,

        ICustomControl,

        IRCControlAnalyticalResults,
        IRCControlSampleContainerDevice,
        IRCControlSampleContainerDeviceEvents,
        IRCSampleContainerDeviceConsumer
    {
        #region METHODS
        //      ----------------------------------------------------------------

        /// <summary>
        /// Wait the completation of moving the needle, install the move action of MoveTimeProgramEntry
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="rackPositionType"></param>
        /// <param name="rackType"></param>
        /// <param name="rackRow"></param>
        /// <param name="rackCol"></param>
        /// <param name="needlePosition"></param>
        /// <param name="depth"></param>
        private void Move(CancellationToken cancellationToken, AliasPositionType rackPositionType, string rackType,
            string rackRow, int rackCol, NeedlePosition needlePosition, float depth)
        {
            // Runs one time-program move. It checks the instrument, checks the injection
            // information for sequence-based targets, raises the needle, builds a list of deferred
            // device calls for the chosen target, runs them, and reports the result. Every early
            // return before the action loop skips ReportTimeProgramMoveState. Unlike the
            // direct-control overload, it does not take DataObjectLock.
            Debug.Log(1, string.Empty);

            bool res = false;
            string rackPosition = string.Empty;

            // A failed instrument ends the move with only a debug error: nothing is raised through
            // RaiseLogError and no move state is reported.
            if (this.aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", this.aliasDevice.IsInstrumentFailed));
                return;
            }

            try
            {
                // This switch only checks the three sequence-based target types. Wash, Waste, Rack
                // and any other value skip it without checks and go straight to building the
                // action list.
                switch (rackPositionType)
                {
                    case AliasPositionType.VialFromSequence:
                    case AliasPositionType.VialFromSequencePlusOne:
                    case AliasPositionType.NextVialFromSequence:
                        // Blocks until the injection information event is signalled or
                        // WaitForInjectionInfoTimeout passes. On timeout the warning is logged
                        // under LogExecutionType.DirectControl with AliasWrongInjectionSource,
                        // while the two missing-vial warnings below use TimeProgram.
                        if (setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                        {
                            Debug.Log(1, "Wait InjectionInformationCompleted passed");
                            if (rackPositionType == AliasPositionType.VialFromSequence ||
                                rackPositionType == AliasPositionType.VialFromSequencePlusOne)
                            {
                                // VialFromSequence and VialFromSequencePlusOne both read
                                // currentSampleInjectionType.InjectionVial later. A null here is
                                // reported as a warning and the move stops before any device call.
                                if (this.currentSampleInjectionType == null)
                                {
                                    var logExInfo = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                                    var parameters = LogHelper.Instance.GetParamList();
                                    var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                        LogActionType.TimeProgramMissingInformationVial, ExecutionState.failed, logExInfo,
                                        parameters);
                                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage, false);
                                    return;
                                }
                            }

                            // NextVialFromSequence reads nextSampleInjectionType instead, so only
                            // that field is checked for this type.
                            if (rackPositionType == AliasPositionType.NextVialFromSequence &&
                                this.nextSampleInjectionType == null)
                            {
                                var logExInfo = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                                var parameters = LogHelper.Instance.GetParamList();
                                var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                    LogActionType.TimeProgramMissingInformationNextVial, ExecutionState.failed, logExInfo,
                                    parameters);
                                RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage, false);
                                return;
                            }
                        }
                        else
                        {
                            var logExInfo = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                            var parameters = LogHelper.Instance.GetParamList();
                            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                                LogActionType.AliasWrongInjectionSource, ExecutionState.failed, logExInfo, parameters);
                            RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage, false);
                            return;
                        }
                        break;

                }


                // Device calls are collected as lambdas so cancellation can be checked between
                // them. Every lambda assigns the shared local res, and the rack lambdas read the
                // captured rackPosition when they run, not when they are added.
                var actionList = new List<Action>();
                if (!cancellationToken.IsCancellationRequested)
                {
                    // The needle is raised at once, outside the action list. If this fails the
                    // list stays empty, res stays false, and the report below records the failure
                    // for the requested target.
                    res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top);
                    if (res)
                    {
                        switch (rackPositionType)
                        {
                            case AliasPositionType.VialFromSequence:
                                // The vial name from the current sample is used as given, with no
                                // check of its format here.
                                rackPosition = this.currentSampleInjectionType.InjectionVial;
                                actionList.Add(() =>
                                {
                                    res = this.aliasDevice.SetRackPosition(rackPosition);
                                    // The status entry is only updated after SetRackPosition
                                    // succeeds, so a failed move leaves the last good rack
                                    // position showing.
                                    if (res) this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = rackPosition;
                                });

                                // Only Top and Bottom add a needle step. Any other NeedlePosition
                                // value leaves just the rack move in the list.
                                switch (needlePosition)
                                {
                                    case NeedlePosition.Top:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top));
                                        Debug.Log(1,
                                            string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                                rackPositionType,
                                                rackPosition));
                                        break;
                                    case NeedlePosition.Bottom:
                                        // The height is set before the needle is lowered, so
                                        // SetNeedlePosition(Bottom) works with the requested
                                        // depth. If the height call fails, the loop stops before
                                        // lowering.
                                        actionList.Add(() => res = this.aliasDevice.SetNeedleHeight(depth));
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));
                                        Debug.Log(1,
                                            string.Format(
                                                "rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Work, depth={2}",
                                                rackPositionType, rackPosition, depth));
                                        break;
                                }
                                break;
                            case AliasPositionType.VialFromSequencePlusOne:
                                rackPosition = this.currentSampleInjectionType.InjectionVial;
                                // PlusOneLocation writes its result back into rackPosition through
                                // the out parameter, using the rack layout in configDataObject.
                                // The vial read from the sample is then replaced by the location
                                // the helper gives.
                                bool result = AliasRackHelper.PlusOneLocation(rackPosition, this.configDataObject, out rackPosition);
                                Debug.Log(1, string.Format("AliasRackHelper.PlusOneLocation returns {0}", result));
                                // When no plus-one location exists, the warning includes
                                // rackPosition as the helper left it, and the move stops with the
                                // needle already raised and no report.
                                if (!result)
                                {
                                    var logExInfo =
                                        LogHelper.Instance.GetParamList(null, rackPosition, "", "", "", "", "", "", configDataObject.DeviceName, "");
                                    var parameters = LogHelper.Instance.GetParamList();
                                    var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                        LogActionType.TimeProgramAliasInvalidPlusOneLocation, ExecutionState.failed,
                                        logExInfo, parameters);
                                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage, false);
                                    return;
                                }

                                actionList.Add(() =>
                                {
                                    res = this.aliasDevice.SetRackPosition(rackPosition);
                                    if (res) this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = rackPosition;
                                });

                                switch (needlePosition)
                                {
                                    case NeedlePosition.Top:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top));
                                        Debug.Log(1,
                                            string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                                rackPositionType,
                                                rackPosition));
                                        break;
                                    case NeedlePosition.Bottom:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedleHeight(depth));
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));

                                        Debug.Log(1,
                                            string.Format(
                                                "rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Work, depth={2}",
                                                rackPositionType, rackPosition, depth));
                                        break;
                                }
                                Debug.Log(1,
                                    string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                        rackPositionType, rackPosition));
                                break;
                            case AliasPositionType.NextVialFromSequence:
                                // Same steps as VialFromSequence, but with the next sample's vial,
                                // already checked as non-null above.
                                rackPosition = this.nextSampleInjectionType.InjectionVial;
                                actionList.Add(() =>
                                {
                                    res = this.aliasDevice.SetRackPosition(rackPosition);
                                    if (res) this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = rackPosition;
                                });

                                switch (needlePosition)
                                {
                                    case NeedlePosition.Top:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top));
                                        Debug.Log(1,
                                            string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                                rackPositionType,
                                                rackPosition));
                                        break;
                                    case NeedlePosition.Bottom:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedleHeight(depth));
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));
                                        Debug.Log(1,
                                            string.Format(
                                                "rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Work, depth={2}",
                                                rackPositionType, rackPosition, depth));
                                        break;
                                }
                                Debug.Log(1,
                                    string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                        rackPositionType, rackPosition));
                                break;
                            case AliasPositionType.Wash:
                                // Wash and Waste ignore the needlePosition argument and always go
                                // to the station and then down. The depth is only logged here and
                                // is never sent to the device.
                                actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Wash));
                                actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));
                                Debug.Log(1,
                                    string.Format(
                                        "rackPositionType={0}, actual NeedlePosition=Work, depth={1}", rackPositionType,
                                         depth));
                                break;
                            case AliasPositionType.Waste:
                                actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Waste));
                                actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));
                                Debug.Log(1,
                                    string.Format(
                                        "rackPositionType={0}, actual NeedlePosition=Work, depth={1}", rackPositionType,
                                         depth));
                                break;
                            case AliasPositionType.Rack:
                                // The rack type letter, the row and the column number are joined
                                // with string concatenation. For example, "L" + "B" + 3 gives
                                // "LB3". With an empty rackType, the string starts with the row.
                                rackPosition = rackType + rackRow + rackCol;
                                actionList.Add(() =>
                                {
                                    res = this.aliasDevice.SetRackPosition(rackPosition);
                                    if (res) this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = rackPosition;
                                });

                                switch (needlePosition)
                                {
                                    case NeedlePosition.Top:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top));
                                        Debug.Log(1,
                                            string.Format("rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Home",
                                                rackPositionType,
                                                rackPosition));
                                        break;
                                    case NeedlePosition.Bottom:
                                        actionList.Add(() => res = this.aliasDevice.SetNeedleHeight(depth));
                                        actionList.Add(() => res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom));
                                        Debug.Log(1,
                                            string.Format(
                                                "rackPositionType={0}, actual rackPosition={1}, NeedlePosition=Work, depth={2}",
                                                rackPositionType, rackPosition, depth));
                                        break;
                                }
                                break;
                            default:
                                // The throw is caught by the handler below, logged, and rethrown,
                                // so an unknown target type reaches the caller after the needle
                                // has already been raised.
                                throw new ArgumentOutOfRangeException("rackPositionType", rackPositionType, null);
                        }
                    }

                    // The first action that fails stops the remaining ones, so res keeps that
                    // failure and the needle is not lowered after a failed rack or station move.
                    foreach (Action action in actionList)
                    {
                        // Cancellation is only seen between actions, so a device call already
                        // running finishes. Actions that already ran are not undone.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();
                        if (!res) break;
                    }
                }

                // A cancelled move sends no report, even when some actions already succeeded.
                // Depth is sent with one decimal place, for example 6f becomes "6.0" under a
                // culture that uses a point as its decimal sign.
                if (!cancellationToken.IsCancellationRequested)
                    ReportTimeProgramMoveState(res, LogExecutionType.TimeProgram, rackPositionType, needlePosition, rackPosition, depth.ToString("F1"));
            }
            catch (Exception e)
            {
                // Any exception from the device calls or the status list is logged and then
                // rethrown with throw;, which keeps the original stack trace for the caller.
                Debug.LogError(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Send the move command to module driver to install the move of DirectControl
        /// </summary>
        /// <param name="directCommand"></param>
        private void Move(DirectCommand directCommand)
        {
            // Runs a direct-control move from a DirectCommand. It reads each parameter into local
            // settings, moves to the rack or a station, then sets the needle to home or work and
            // reports the result once. All device calls happen inside DataObjectLock.
            Debug.Log(1, string.Empty);


            // With no device the command is dropped after a debug error and nothing is reported.
            if (aliasDevice == null)
            {
                Debug.LogError(1, "aliasDevice == null");
                return;
            }

            bool res = false;
            // The lock makes this move wait for, and block, other code that holds DataObjectLock.
            // An exception from a cast below leaves the lock released by the lock statement.
            lock (DataObjectLock)
            {
                // A null Params makes the null-conditional comparison false, the same as an empty
                // list, so neither case moves the device or reports anything.
                if (directCommand.Params?.Count > 0)
                {
                    int moveRackPositionType = -1; // 0 = Plate, 1 = Wash, 2 = Waste
                    NeedlePosition needlePos = NeedlePosition.Top;
                    int needlePosition = 0; //0 = Home, 1 = Work;

                    StringBuilder rackPosition = new StringBuilder();
                    int column = 0;
                    // This default of 6.0 is used when no MoveNeedleDepth parameter is given. It
                    // matches the default in ParseMoveParameters.
                    float depth = 6.0f;
                    PlatePosition platePosition = default(PlatePosition);
                    string row = string.Empty;

                    // Parameters are handled in list order, and the plate, row and column parts
                    // are appended to rackPosition as they arrive. So the list order decides the
                    // position string. Parameter IDs not listed below are ignored.
                    foreach (CommandParam commandParam in directCommand.Params)
                    {
                        switch ((AliasDevicePropertySet)commandParam.ID)
                        {
                            case AliasDevicePropertySet.MoveRackPositionType:
                                // This is an unboxing cast, so Value must hold a boxed int. Any
                                // other type throws InvalidCastException.
                                moveRackPositionType = (int)commandParam.Value;

                                // 0 keeps needlePos at Top. 1 and 2 pick the wash and waste
                                // stations. Values outside 0 to 2 also leave needlePos at Top.
                                switch (moveRackPositionType)
                                {
                                    case 0:
                                        break;
                                    case 1:
                                        needlePos = NeedlePosition.Wash;
                                        break;
                                    case 2:
                                        needlePos = NeedlePosition.Waste;
                                        break;
                                }
                                break;
                            case AliasDevicePropertySet.MovePlatePosition:
                                // Calling ToString on a null Value throws here, before the
                                // empty-string check is reached.
                                if (!string.IsNullOrEmpty(commandParam.Value.ToString()))
                                {
                                    // Enum.Parse accepts a member name or a numeric string and
                                    // throws on anything else. Every parsed value other than Left
                                    // is appended as "R".
                                    platePosition = (PlatePosition)Enum.Parse(typeof(PlatePosition), commandParam.Value.ToString());
                                    rackPosition.Append(platePosition == PlatePosition.Left ? "L" : "R"); 
                                }
                                    
                                break;
                            case AliasDevicePropertySet.MoveRackRow:
                                // The row string is appended as given. A null row adds nothing to
                                // the builder.
                                row = (string)commandParam.Value;
                                rackPosition.Append(row);
                                break;
                            case AliasDevicePropertySet.MoveRackColumn:
                                column = (int)commandParam.Value;
                                // Append(int) writes the column in decimal. For example, Left, "C"
                                // and 12 in that order give "LC12".
                                rackPosition.Append(column);
                                break;
                            case AliasDevicePropertySet.MoveNeedlePosition:
                                needlePosition = (int)commandParam.Value;
                                break;
                            case AliasDevicePropertySet.MoveNeedleDepth:
                                // Value must hold a boxed float. A boxed double or int throws
                                // InvalidCastException.
                                depth = (float)commandParam.Value;
                                break;
                        }
                    }

                    // Every value other than 0 takes the station branch, including the initial -1
                    // when no MoveRackPositionType parameter came. In that case needlePos is still
                    // Top, so the needle is raised twice and then lowered.
                    if (moveRackPositionType != 0)
                    {
                        // Each step only runs when the one before it succeeded, so res holds the
                        // first failure.
                        res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top);
                        if (res)
                        {
                            res = this.aliasDevice.SetNeedlePosition(needlePos);
                            if (res)
                            {
                                res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom);
                            }
                        }
                    }
                    else
                    {
                        // Plate moves raise the needle and then send the assembled string. If no
                        // plate, row or column parameter came, the string is empty.
                        res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Top);
                        if (res)
                        {
                            res = this.aliasDevice.SetRackPosition(rackPosition.ToString());
                            // Entry 0 of the status list is only updated after a successful rack
                            // move, and ToString is called again to get the same text.
                            if (res) this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = rackPosition.ToString();
                        }
                    }

                    //To change needle position when "Position" in command is "Home", because "Position" should be only for position of rack 
                    string needlePositionStr = string.Empty;
                    // The needle step only runs when the rack or station step succeeded, so a
                    // failure there is kept in res. A needlePosition other than 0 or 1 leaves res
                    // from before and an empty needlePositionStr.
                    switch(needlePosition)
                    {
                        case 0:
                            // The && skips the device call when res is already false.
                            // needlePositionStr is set to the home command either way, so the
                            // report names home even for a failed move.
                            res = res && this.aliasDevice.SetNeedlePosition(NeedlePosition.Top);
                            needlePositionStr = DirectControlCmdHome;
                            break;
                        case 1:
                            // If the height call fails, needlePositionStr stays empty and the
                            // needle is not lowered.
                            res = res && this.aliasDevice.SetNeedleHeight(depth);
                            if (res)
                            {
                                res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Bottom);
                                needlePositionStr = "Work";
                            }
                            break;
                    }

                    // Sent once for every command that has at least one parameter, whatever the
                    // branch and result. Depth is sent with one decimal place.
                    ReportDirectControlMoveState(res, LogExecutionType.DirectControl, moveRackPositionType,
                        needlePositionStr, platePosition, row, column, depth.ToString("F1"));
                }
            }
        }

        /// <summary>
        /// Exchange needle to exchange needle
        /// </summary>
        private void NeedleToNeedleExchange()
        {
            // Sends the needle to the exchange position under DataObjectLock. It returns nothing,
            // and the result only reaches the debug log.
            Debug.Log(1, string.Empty);

            // A missing device ends the call without any log entry.
            if (aliasDevice == null) return;
            bool res = false;
            lock (DataObjectLock)
            {
                res = this.aliasDevice.SetNeedlePosition(NeedlePosition.Exchange);
                if (!res)
                {
                    // A failure is only written to the debug log. No RaiseLogError call and no
                    // state report follow.
                    Debug.LogError(0, "Failed SetNeedlePosition(Exchange)");
                }
            }
        }



        // Reads full-loop injection settings from a time-program entry's name/value list. Names
        // are compared with ordinal, case-sensitive ==, and unknown names are ignored. A repeated
        // name takes its last value. Values are converted through ToString, so each Value must
        // print in a form that int.Parse, bool.Parse, float.Parse or Enum.Parse accepts. The first
        // value that fails to parse ends the loop: fields set before it keep their parsed values,
        // the rest keep their defaults, and the error is only logged. A null list is handled the
        // same way.
        private void ParseFullLoopInjectionParameters(List<TimeProgramEntryParameter> parameters, out int rinsingVolume,out bool airSegment, out bool headSpacePressure, out bool washAfterInjection, out SyringeSpeed syringeSpeed, out float needleHeight)
        {
            // Defaults used for any parameter absent from the entry: rinsing volume 30, syringe
            // speed Normal, needle height 2.
            rinsingVolume = 30;
            airSegment = false;
            headSpacePressure = false;
            washAfterInjection = false;
            syringeSpeed = SyringeSpeed.Normal;
            needleHeight = 2f;

            try
            {
                foreach (TimeProgramEntryParameter tmp in parameters)
                {
                    if (tmp.Name == "RinsingVolume")
                    {
                        // int.Parse uses the current culture and throws FormatException or
                        // OverflowException, for example on "30.5" or on a number above
                        // int.MaxValue.
                        rinsingVolume = int.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "AirSegment")
                    {
                        // bool.Parse accepts "True" or "False" in any letter case, with
                        // surrounding whitespace. "1" or "0" throws.
                        airSegment = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "SyringeSpeed")
                    {
                        // Enum.Parse is case-sensitive here and also accepts numeric strings. A
                        // number that matches no member still parses to that value.
                        syringeSpeed = (SyringeSpeed)System.Enum.Parse(typeof(SyringeSpeed), tmp.Value.ToString());
                    }
                    else if (tmp.Name == "HeadSpacePressure")
                    {
                        headSpacePressure = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "WashAfterInjection")
                    {
                        washAfterInjection = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "NeedleHeight")
                    {
                        // float.Parse follows the current culture's decimal separator, so the same
                        // text can give different numbers on machines with different culture
                        // settings.
                        needleHeight = float.Parse(tmp.Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is swallowed, so the caller gets the out values as they stood when
                // parsing stopped.
                Debug.LogError(1, e.Message);
            }

        }

        // Reads the injector start position from a time-program entry. There is no try block here,
        // so a null list or a name Enum.Parse cannot match throws to the caller. The default
        // MaintainCurrent is kept when no StartPosition entry exists, and a repeated entry takes
        // its last value.
        private void ParseInjectorParameters(
            List<TimeProgramEntryParameter> parameters,
            out InjectorStartPosition injectorPosition)
        {
            injectorPosition = InjectorStartPosition.MaintainCurrent;
            foreach (var param in parameters)
            {
                if (param.Name == "StartPosition")
                {
                    injectorPosition =
                        (InjectorStartPosition)
                        Enum.Parse(typeof(InjectorStartPosition), param.Value.ToString());
                }
            }
        }

        // Reads a move entry into the values the time-program Move overload takes: target type,
        // rack letter, row, column, needle position and depth. Defaults are a sequence vial, an
        // empty rack and row, column 0, a raised needle and depth 6.0. Like the other injection
        // parsers, the first value that fails to parse stops the loop, and the error is only
        // logged.
        private void ParseMoveParameters(List<TimeProgramEntryParameter> parameters, out AliasPositionType positionType, out string rackType, out string rackRow, out int rackCol, out NeedlePosition needlePosition, out float needleDepth)
        {
            positionType = AliasPositionType.VialFromSequence;
            rackRow = string.Empty;
            rackCol = 0;
            rackType = string.Empty;
            needleDepth = 6.0f;
            needlePosition = NeedlePosition.Top;
                
            try
            {
                foreach (TimeProgramEntryParameter tmp in parameters)
                {
                    if (tmp.Name == "RackPosition")
                    {
                        // Only 0 and 1 map to "L" and "R". Any other number leaves rackType as it
                        // was, which gives an empty prefix in the joined rack position.
                        int tmpValue = int.Parse(tmp.Value.ToString());
                        if(tmpValue == 0)
                        {
                            rackType = "L";
                        }
                        else if (tmpValue == 1)
                        {
                            rackType = "R";
                        }
                    }
                    else if (tmp.Name == "Row")
                    {
                        // The row is taken as text with no check, so an empty Value gives an empty
                        // row part.
                        rackRow = tmp.Value.ToString();
                    }
                    else if (tmp.Name == "PositionType")
                    {
                        // An unknown PositionType name throws, and the catch below leaves
                        // VialFromSequence or an earlier parsed value in place for the rest of the
                        // move.
                        positionType = (AliasPositionType)Enum.Parse(typeof(AliasPositionType), tmp.Value.ToString());
                    }
                    else if (tmp.Name == "Column")
                    {
                        // Negative or very large columns pass through unchanged. They are only
                        // joined into the position string later.
                        rackCol = int.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "NeedlePosition")
                    {
                        // Only 0 and 1 map to Top and Bottom. Other numbers keep the previous
                        // needlePosition, which is Top by default.
                        int tmpValue = int.Parse(tmp.Value.ToString());
                        if (tmpValue == 0)
                        {
                            needlePosition = NeedlePosition.Top;
                        }
                        else if (tmpValue == 1)
                        {
                            needlePosition = NeedlePosition.Bottom;
                        }
                    }
                    else if (tmp.Name == "Depth")
                    {
                        // Depth is parsed with the current culture, the same as NeedleHeight in
                        // the injection parsers.
                        needleDepth = float.Parse(tmp.Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Any parse failure is only logged, so Move still runs with the mix of parsed and
                // default values.
                Debug.LogError(1, e.Message);
            }
        }

        // Reads partial-loop injection settings. It matches the full-loop parser but adds
        // InjectionVolume, default 0, and VolumeInput, default FromMethod. Both use the same name
        // matching, last-value-wins and stop-on-first-failure rules.
        private void ParsePartialLoopInjectionParameters(List<TimeProgramEntryParameter> parameters, out TTAliasInjectionVolumeInput injectionVolumeInput, out int injectionVolume, out int rinsingVolume, out bool airSegment, out bool headSpacePressure,out bool washAfterInjection, out SyringeSpeed syringeSpeed, out float needleHeight)
        {
            injectionVolume = 0;
            rinsingVolume = 30;
            injectionVolumeInput = TTAliasInjectionVolumeInput.FromMethod;
            airSegment = false;
            headSpacePressure = false;
            washAfterInjection = false;
            syringeSpeed = SyringeSpeed.Normal;
            needleHeight = 2f;

            try
            {
                foreach (TimeProgramEntryParameter tmp in parameters)
                {
                    // InjectionVolume and VolumeInput are tested with separate ifs before the
                    // else-if chain. Since each name matches only one branch, the result is the
                    // same as a single chain.
                    if (tmp.Name == "InjectionVolume")
                    {
                        injectionVolume = int.Parse(tmp.Value.ToString());
                    }
                    if (tmp.Name == "VolumeInput")
                    {
                        // Enum.Parse throws on an unknown name, and the catch then leaves the
                        // remaining fields at their defaults.
                        injectionVolumeInput = (TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), tmp.Value.ToString());
                    }
                    if (tmp.Name == "RinsingVolume")
                    {
                        rinsingVolume = int.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "AirSegment")
                    {
                        airSegment = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "SyringeSpeed")
                    {
                        syringeSpeed = (SyringeSpeed)System.Enum.Parse(typeof(SyringeSpeed), tmp.Value.ToString());
                    }
                    else if (tmp.Name == "HeadSpacePressure")
                    {
                        headSpacePressure = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "WashAfterInjection")
                    {
                        washAfterInjection = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "NeedleHeight")
                    {
                        needleHeight = float.Parse(tmp.Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is swallowed, and the out values keep whatever was set before the
                // failure.
                Debug.LogError(1, e.Message);
            }
        }
       
        // Reads pickup-loop injection settings. It matches the partial-loop parser except that
        // TransportVolume, default 30, takes the place of RinsingVolume. Any RinsingVolume entry
        // is ignored here.
        private void ParsePickupLoopInjectionParameters(List<TimeProgramEntryParameter> parameters, out TTAliasInjectionVolumeInput injectionVolumeInput, out int injectionVolume, out int transportVolume, out bool airSegment, out bool headSpacePressure, out bool washAfterInjection, out SyringeSpeed syringeSpeed, out float needleHeight)
        {
            injectionVolume = 0;
            transportVolume = 30;
            injectionVolumeInput = TTAliasInjectionVolumeInput.FromMethod;
            airSegment = false;
            headSpacePressure = false;
            washAfterInjection = false;
            syringeSpeed = SyringeSpeed.Normal;
            needleHeight = 2f;

            try
            {
                foreach (TimeProgramEntryParameter tmp in parameters)
                {
                    if (tmp.Name == "InjectionVolume")
                    {
                        injectionVolume = int.Parse(tmp.Value.ToString());
                    }
                    if (tmp.Name == "VolumeInput")
                    {
                        injectionVolumeInput = (TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), tmp.Value.ToString());
                    }
                    if (tmp.Name == "TransportVolume")
                    {
                        // Parsed with int.Parse, so a decimal or out-of-range value throws and
                        // ends the loop.
                        transportVolume = int.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "AirSegment")
                    {
                        airSegment = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "SyringeSpeed")
                    {
                        syringeSpeed = (SyringeSpeed)System.Enum.Parse(typeof(SyringeSpeed), tmp.Value.ToString());
                    }
                    else if (tmp.Name == "HeadSpacePressure")
                    {
                        headSpacePressure = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "WashAfterInjection")
                    {
                        washAfterInjection = bool.Parse(tmp.Value.ToString());
                    }
                    else if (tmp.Name == "NeedleHeight")
                    {
                        needleHeight = float.Parse(tmp.Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is only logged, so the caller cannot tell parsed values from defaults.
                Debug.LogError(1, e.Message);
            }
        }
        //      ----------------------------------------------------------------
        #endregion
    }
}
