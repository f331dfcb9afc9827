/*
 * Drives the autosampler tower for time-program and direct-control moves, and takes injection
 * requests from the host interface. PerformInjection copies the current and next injection from
 * the first injector into currentSampleInjectionType and nextSampleInjectionType, checks them
 * against the method, and then signals isInjectionInformationSet. The time-program Move waits on
 * that signal before it turns a sequence vial into a rack position. Both Move overloads first lift
 * the tower to 0, then move to a vial or swing to a configured external angle, and then lift to a
 * depth. Each Move then passes its outcome to ReportTimeProgramMoveState or
 * ReportDirectControlMoveState, which build a log message and raise it as an information or
 * warning event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;

namespace Velvivel.IC.RCNet.Flamingo
{
    // ControlIF

    /// <summary>
    /// This class implements the RCControl interface
    /// </summary>
    public partial class ControlIF :
        Agilent.RapidControl.ControlInterfaces.IRCControlAutosampler,
        ICustomEvents,
        ICustomControl
    {
        #region Private Methods

        #region Move

        /// <summary>
        /// The RC method uses this method to move the rack, stacker and transfer assemblies to use
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="rackPositionType"></param>
        /// <param name="rackPosition"> </param>
        /// <param name="liftPosition"> </param>
        /// <param name="parallel"></param>
        /// <param name="depth"> </param>
        private void Move(CancellationToken cancellationToken, RackPosition rackPositionType, int rackPosition, LiftPosition liftPosition, bool parallel, int depth)
        {
            // Logs the depth the caller passed in, before Home or Work below replace it.
            Debug.Log(1, $"rackPositionType={rackPositionType}, rackPosition={rackPosition}, liftPosition={liftPosition}, depth={depth}");
            // The lambdas built below capture this variable and update it. Each lift step checks
            // it, so a failed move or swing stops the lift that follows.
            OEMInterface.ReturnState result = OEMInterface.ReturnState.Ok;

            try
            {
                if (rackPositionType == RackPosition.VialFromSequence || rackPositionType == RackPosition.NextVialFromSequence || rackPositionType == RackPosition.VialFromSequencePlusOne)
                {
                    // Only the sequence-based position types wait here, because they need the vial
                    // from PerformInjection. VialFromMethod and ExternalPosition use rackPosition
                    // directly and never block.
                    var isInformationSetInTime = isInjectionInformationSet.WaitOne(WaitForInjectionInfoTimeout);
                    if (!isInformationSetInTime)
                    {
                        var abortMessage = $"Stopped waiting for injection information after {WaitForInjectionInfoTimeout} ms";
                        RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogAndAbortCurrentRunOnly, abortMessage, abortMessage, false);
                        // Returns without moving the tower and without a move report. Ending the
                        // run is requested only through the abort log code.
                        return;
                    }
                }

                // nextSampleInjectionType is set only when PerformInjection receives a
                // NextInjection, so a program that asks for the next vial without one aborts the
                // run here.
                if (rackPositionType == RackPosition.NextVialFromSequence && nextSampleInjectionType == null)
                {
                    IList<IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.TimeProgram, LogHelpers.LogActionType.TimeProgramMissingInformationNextVial, LogHelpers.ExecutionState.failed, paramList0, paramList1);
                    RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogAndAbortCurrentRunOnly, message, message, false);
                    return;
                }
                // VialFromSequencePlusOne also reads the current injection, so it needs the same
                // check as VialFromSequence.
                if ((rackPositionType == RackPosition.VialFromSequence || rackPositionType == RackPosition.VialFromSequencePlusOne)
                    && currentSampleInjectionType == null)
                {
                    IList<IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.TimeProgram, LogHelpers.LogActionType.TimeProgramMissingInformationVial, LogHelpers.ExecutionState.failed, paramList0, paramList1);
                    RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogAndAbortCurrentRunOnly, message, message, false);
                    return;
                }

                // Home always forces depth 0. Work takes the configured WorkPosition when it is
                // set and otherwise keeps the caller's depth. UserDefined keeps the caller's
                // depth. External positions may replace the Work depth again further down.
                if (liftPosition == LiftPosition.Home)
                {
                    depth = 0;
                }
                else if (liftPosition == LiftPosition.Work)
                {
                    if (configDataObject.Instrument.WorkPosition != null)
                    {
                        depth = (int)configDataObject.Instrument.WorkPosition;
                    }
                }

                // Steps are queued first and run later, so cancellation can be checked between
                // steps. usedRackPosition and externalPosition are captured by the lambdas: they
                // stay 0 and empty until the queued steps run, and they are reported afterwards.
                var actionList = new List<Action>();
                string externalPosition = string.Empty;
                int usedRackPosition = 0;

                if (!cancellationToken.IsCancellationRequested)
                {
                    // The lift goes to 0 before any horizontal move. If this fails, no steps are
                    // queued, so only the failed result is reported, and an unknown position type
                    // does not reach the default throw.
                    result = flamingoDevice.TowerLift(0);
                    if (result == OEMInterface.ReturnState.Ok)
                    {
                        switch (rackPositionType)
                        {
                            case RackPosition.VialFromSequence:
                                actionList.Add(() =>
                                {
                                    // int.Parse throws on a vial text that is not a number. The
                                    // catch below logs that exception and rethrows it. Example:
                                    // InjectionVial "12" moves the tower to position 12.
                                    usedRackPosition = int.Parse(currentSampleInjectionType.InjectionVial);
                                    result = flamingoDevice.TowerMove(usedRackPosition);
                                });
                                // The lambda captures depth itself rather than its value now, so
                                // it lifts to the depth that is current when the step runs.
                                actionList.Add(() =>
                                {
                                    if (result == OEMInterface.ReturnState.Ok)
                                        result = flamingoDevice.TowerLift(depth);
                                });
                                break;
                            case RackPosition.VialFromSequencePlusOne:
                                actionList.Add(() =>
                                {
                                    // Targets the vial after the sequence vial: InjectionVial "12"
                                    // gives usedRackPosition 13.
                                    usedRackPosition = int.Parse(currentSampleInjectionType.InjectionVial) + 1;
                                    result = flamingoDevice.TowerMove(usedRackPosition);
                                });
                                actionList.Add(() =>
                                {
                                    if (result == OEMInterface.ReturnState.Ok)
                                        result = flamingoDevice.TowerLift(depth);
                                });
                                break;
                            case RackPosition.NextVialFromSequence:
                                actionList.Add(() =>
                                {
                                    // Reads the vial of the next injection instead of the current
                                    // one. It was checked for null above.
                                    usedRackPosition = int.Parse(nextSampleInjectionType.InjectionVial);
                                    result = flamingoDevice.TowerMove(usedRackPosition);
                                });
                                actionList.Add(() =>
                                {
                                    if (result == OEMInterface.ReturnState.Ok)
                                        result = flamingoDevice.TowerLift(depth);
                                });
                                break;
                            case RackPosition.VialFromMethod:
                                actionList.Add(() =>
                                {
                                    // Takes the vial number from the method parameter unchanged.
                                    usedRackPosition = rackPosition;
                                    result = flamingoDevice.TowerMove(usedRackPosition);
                                });
                                actionList.Add(() =>
                                {
                                    if (result == OEMInterface.ReturnState.Ok)
                                        result = flamingoDevice.TowerLift(depth);
                                });
                                break;
                            // rackPosition 1 to 4 selects one configured external position. Any
                            // other value queues no swing and leaves externalPosition empty, but
                            // the lift and the status update below are still queued.
                            case RackPosition.ExternalPosition:
                                switch (rackPosition)
                                {
                                    case 1:
                                        // If no angle is configured, no swing is queued and
                                        // externalPosition stays empty, so the tower keeps its
                                        // current angle before the lift.
                                        if (configDataObject.Instrument.ExternalPositionRinsingRinseAngle != null)
                                        {
                                            actionList.Add(() => result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionRinsingRinseAngle));
                                            externalPosition = "Rinse";
                                        }

                                        // Only Work switches to the depth of this external
                                        // position. Home stays at 0, and UserDefined keeps the
                                        // caller's depth.
                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionRinsingRinseDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionRinsingRinseDepth;
                                            }
                                        }
                                        break;
                                    case 2:
                                        if (configDataObject.Instrument.ExternalPositionRinsingDisposalAngle != null)
                                        {
                                            actionList.Add(() => result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionRinsingDisposalAngle));
                                            externalPosition = "Disposal";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionRinsingDisposalDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionRinsingDisposalDepth;
                                            }
                                        }
                                        break;
                                    case 3:
                                        if (configDataObject.Instrument.ExternalPositionDilutionSpecialAngle != null)
                                        {
                                            actionList.Add(() => result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionDilutionSpecialAngle));
                                            externalPosition = "Special";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionDilutionSpecialDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionDilutionSpecialDepth;
                                            }
                                        }
                                        break;
                                    case 4:
                                        if (configDataObject.Instrument.ExternalPositionDilutionStandardAngle != null)
                                        {
                                            actionList.Add(() => result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionDilutionStandardAngle));
                                            externalPosition = "Standard";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionDilutionStandardDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionDilutionStandardDepth;
                                            }
                                        }
                                        break;
                                }

                                // This lift uses whatever depth the chosen case left, for example
                                // the configured rinse depth when rackPosition is 1 and the lift
                                // position is Work.
                                actionList.Add(() =>
                                    {
                                        if (result == OEMInterface.ReturnState.Ok)
                                            result = flamingoDevice.TowerLift(depth);
                                    });
                                // The status update is passed the name of the external position
                                // and runs only after a successful lift. The name can be empty
                                // when no angle was configured.
                                actionList.Add(() =>
                                    {
                                        if (result == OEMInterface.ReturnState.Ok)
                                            UpdateRackPositionStatus(externalPosition);
                                    });
                                break;
                            default:
                                // An unknown position type throws. The catch logs it and passes it
                                // on to the caller.
                                throw new ArgumentOutOfRangeException(nameof(rackPositionType), rackPositionType, null);
                        }
                    }

                    // Cancellation is checked before each step. Once it is set, the remaining
                    // steps are skipped and result keeps the outcome of the last step that ran.
                    foreach (Action action in actionList)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was cancelled");
                            break;
                        }

                        action();
                    }
                }
                // A cancelled move writes no move report. The reported depth is the final one
                // after any overrides. usedRackPosition is still 0 for external positions and when
                // the first lift failed.
                if (!cancellationToken.IsCancellationRequested)
                    ReportTimeProgramMoveState(rackPositionType, usedRackPosition, liftPosition, parallel, depth, result, externalPosition);
            }
            catch (Exception ex)
            {
                // The exception is logged here and rethrown with throw, which keeps its original
                // stack trace for the caller.
                Debug.LogError(1, $"{ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Builds the direct-control move log entry. A result of Ok gives succeeded with an
        /// information code; anything else gives failed with a warning code. Unlike the
        /// time-program report, it uses RackPositionType (Rack or ExternalPosition) and has no
        /// parallel flag.
        /// </summary>
        private void ReportDirectControlMoveState(RackPositionType rackPositionType, int rackPosition, LiftPosition liftPosition, int depth, OEMInterface.ReturnState result, string externalPosition)
        {
            LogHelpers.ExecutionState executionState = LogHelpers.ExecutionState.succeeded;
            Agilent.RapidControl.Types.ELogErrorCodes eventID = Agilent.RapidControl.Types.ELogErrorCodes.eLogInformationMessage;

            if (result != OEMInterface.ReturnState.Ok)
            {
                executionState = LogHelpers.ExecutionState.failed;
                eventID = Agilent.RapidControl.Types.ELogErrorCodes.eLogWarningMessage;
            }
            string paramRackPosition;
            switch (rackPositionType)
            {
                case RackPositionType.Rack:
                    // Example: Rack with vial 5 gives "Position type = Rack, Vial = 5, ".
                    paramRackPosition = "Position type = " + rackPositionType + ", Vial = " + rackPosition + ", ";
                    break;
                case RackPositionType.ExternalPosition:
                    // externalPosition is the name set by the caller's swing, or empty when no
                    // angle was configured or the position number was not 1 to 4.
                    paramRackPosition = "Position type = " + rackPositionType + ", External position = " + externalPosition + ", ";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rackPositionType), rackPositionType, null);
            }

            string paramLiftPosition;
            switch (liftPosition)
            {
                case LiftPosition.Home:
                case LiftPosition.Work:
                    paramLiftPosition = " Lift position = " + liftPosition;
                    break;
                case LiftPosition.UserDefined:
                    // The depth appears in the text only for UserDefined. Home and Work get their
                    // depth from a fixed value or the configuration.
                    paramLiftPosition = $" Lift position = {liftPosition}, Depth = {depth} mm";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(liftPosition), liftPosition, null);
            }

            // GetParamList takes positional arguments: the rack text goes second, the lift text
            // third and the device name ninth. The second list is all empty strings.
            IList<IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, paramRackPosition, paramLiftPosition, "", "", "", "", "", configDataObject.DeviceName, "");
            IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.DirectControl, LogHelpers.LogActionType.Move, executionState, paramList0, paramList1);
            // A failed move is raised with the warning code, not the abort code that Move uses
            // when injection information is missing.
            RaiseLogError(eventID, message, message, false);
            // Failed moves also go to the debug log with the same message text.
            if (executionState == LogHelpers.ExecutionState.failed)
                Debug.LogError(1, $"{message}");
        }

        /// <summary>
        /// Works like ReportDirectControlMoveState but takes the time-program position types and
        /// adds the parallel flag as ResponseValueYes or ResponseValueNo in the last slot.
        /// </summary>
        private void ReportTimeProgramMoveState(RackPosition rackPositionType, int rackPosition, LiftPosition liftPosition, bool parallel, int depth, OEMInterface.ReturnState result, string externalPosition)
        {
            LogHelpers.ExecutionState executionState = LogHelpers.ExecutionState.succeeded;
            Agilent.RapidControl.Types.ELogErrorCodes eventID = Agilent.RapidControl.Types.ELogErrorCodes.eLogInformationMessage;

            if (result != OEMInterface.ReturnState.Ok)
            {
                executionState = LogHelpers.ExecutionState.failed;
                eventID = Agilent.RapidControl.Types.ELogErrorCodes.eLogWarningMessage;
            }
            string paramRackPosition;
            switch (rackPositionType)
            {
                case RackPosition.ExternalPosition:
                    paramRackPosition = "Position type = " + rackPositionType + ", External position = " + externalPosition + ", ";
                    break;
                case RackPosition.VialFromSequence:
                case RackPosition.VialFromMethod:
                case RackPosition.NextVialFromSequence:
                case RackPosition.VialFromSequencePlusOne:
                    // All sequence and method cases report the resolved vial number. For example,
                    // VialFromSequencePlusOne with InjectionVial "12" is reported as Vial = 13.
                    paramRackPosition = "Position type = " + rackPositionType + ", Vial = " + rackPosition + ", ";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rackPositionType), rackPositionType, null);
            }

            string paramLiftPosition;
            switch (liftPosition)
            {
                case LiftPosition.Home:
                case LiftPosition.Work:
                    paramLiftPosition = " Lift position = " + liftPosition;
                    break;
                case LiftPosition.UserDefined:
                    paramLiftPosition = $" Lift position = {liftPosition}, Depth = {depth} mm";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(liftPosition), liftPosition, null);
            }
            // The parallel flag goes into the last argument slot. That slot is empty in the
            // direct-control report.
            IList<IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, paramRackPosition, paramLiftPosition, "", "", "", "", "", configDataObject.DeviceName, parallel ? ResponseValueYes : ResponseValueNo);
            IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.TimeProgram, LogHelpers.LogActionType.TimeProgramMove, executionState, paramList0, paramList1);
            RaiseLogError(eventID, message, message, false);
            if (executionState == LogHelpers.ExecutionState.failed)
                Debug.LogError(1, $"{message}");
        }

        /// <summary>
        /// Direct-control move that runs right away, with no queue and no cancellation check. depth
        /// is passed by ref, so the caller gets back the depth that was actually used. index
        /// selects the entry in manualControlExecutedList that is cleared once the move has been
        /// reported.
        /// </summary>
        private void Move(int index, RackPositionType rackPositionType, int rackPosition, LiftPosition liftPosition, ref int depth)
        {
            Debug.Log(1, $"rackPositionType={rackPositionType}, rackPosition={rackPosition}, liftPosition={liftPosition}, depth={depth}");

            try
            {
                // With no device, the method only writes a debug error. It sends no report and
                // leaves the manualControlExecutedList entry as it was.
                if (flamingoDevice != null)
                {
                    if (liftPosition == LiftPosition.Home)
                    {
                        depth = 0;
                    }
                    else if (liftPosition == LiftPosition.Work)
                    {
                        if (configDataObject.Instrument.WorkPosition != null)
                        {
                            depth = (int)configDataObject.Instrument.WorkPosition;
                        }
                    }

                    string externalPosition = string.Empty;

                    OEMInterface.ReturnState result;
                    switch (rackPositionType)
                    {
                        case RackPositionType.Rack:

                            // The tower is lifted to 0 before moving. Each later call runs only if
                            // the one before it returned Ok.
                            result = flamingoDevice.TowerLift(0);
                            if (result == OEMInterface.ReturnState.Ok)
                            {
                                result = flamingoDevice.TowerMove(rackPosition);
                                if (result == OEMInterface.ReturnState.Ok)
                                    result = flamingoDevice.TowerLift(depth);
                            }
                            break;

                        case RackPositionType.ExternalPosition:

                            result = flamingoDevice.TowerLift(0);

                            if (result == OEMInterface.ReturnState.Ok)
                            {
                                // A position number outside 1 to 4 swings nothing, so result keeps
                                // the Ok from the first lift and the code still lifts to depth.
                                switch (rackPosition)
                                {
                                    case 1:
                                        if (configDataObject.Instrument.ExternalPositionRinsingRinseAngle != null)
                                        {
                                            result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionRinsingRinseAngle);
                                            externalPosition = "Rinse";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionRinsingRinseDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionRinsingRinseDepth;
                                            }
                                        }
                                        break;
                                    case 2:
                                        if (configDataObject.Instrument.ExternalPositionRinsingDisposalAngle != null)
                                        {
                                            result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionRinsingDisposalAngle);
                                            externalPosition = "Disposal";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionRinsingDisposalDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionRinsingDisposalDepth;
                                            }
                                        }
                                        break;
                                    case 3:
                                        if (configDataObject.Instrument.ExternalPositionDilutionSpecialAngle != null)
                                        {
                                            result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionDilutionSpecialAngle);
                                            externalPosition = "Special";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionDilutionSpecialDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionDilutionSpecialDepth;
                                            }
                                        }
                                        break;
                                    case 4:
                                        if (configDataObject.Instrument.ExternalPositionDilutionStandardAngle != null)
                                        {
                                            result = flamingoDevice.TowerSwing((double)configDataObject.Instrument.ExternalPositionDilutionStandardAngle);
                                            externalPosition = "Standard";
                                        }

                                        if (liftPosition == LiftPosition.Work)
                                        {
                                            if (configDataObject.Instrument.ExternalPositionDilutionStandardDepth != null)
                                            {
                                                depth = (int)configDataObject.Instrument.ExternalPositionDilutionStandardDepth;
                                            }
                                        }
                                        break;
                                }

                                // UpdateRackPositionStatus here depends on the swing result (or
                                // the first lift result), not on the result of the TowerLift call
                                // just before it.
                                if (result == OEMInterface.ReturnState.Ok)
                                {
                                    result = flamingoDevice.TowerLift(depth);
                                    UpdateRackPositionStatus(externalPosition);
                                }
                            }
                            break;

                        default:
                            throw new ArgumentOutOfRangeException(nameof(rackPositionType), rackPositionType, null);
                    }

                    // The report is sent whether the move succeeded or failed. It includes the
                    // depth after the Home, Work and external overrides.
                    ReportDirectControlMoveState(rackPositionType, rackPosition, liftPosition, depth, result, externalPosition);

                    // The entry is cleared only after a normal finish. If an exception is thrown
                    // above, it stays as it was.
                    manualControlExecutedList[index] = false;
                }
                else
                {
                    Debug.LogError(1, $"flamingoDevice == null");
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex.Message}");
                throw;
            }
        }
        #endregion

        #endregion


        #region Implementation of IRCControlAutosampler

        /// <summary>
        /// The interface will call this method to tell the device to perform an injection
        /// </summary>
        /// <param name="injectInfo"></param>
        public void PerformInjection(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectInfo)
        {
            // Marks entry into the method in the debug log.
            Debug.Log(1, string.Empty);

            try
            {
                // PresetInjectionInfo runs before anything else reads injectInfo.
                this.PresetInjectionInfo(injectInfo);  // parse injection information

                var isAborted = false;
                // aborted is read once under DataObjectLock. The copy taken here later decides
                // whether the InjectionStarted message is raised.
                lock (DataObjectLock) isAborted = aborted;

                // Several injectors raise an abort log entry, but processing continues with only
                // the first injector.
                if (injectInfo.Injectors.Length > 1)
                {
                    IList<IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.RunningEngine, LogHelpers.LogActionType.MultipleInjectorsNotSupported, LogHelpers.ExecutionState.failed, paramList0, paramList1);
                    RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogAndAbortCurrentRunOnly, message, message, false);
                }

                // An empty Injectors array throws here, and the catch logs and rethrows it. If
                // Injection is null, nothing is stored and the event is not signalled, so a
                // time-program Move for a sequence vial would wait until it times out.
                if (injectInfo.Injectors[0].Injection != null)
                {
                    Debug.Log(1, $"Current Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, InjectionVial={injectInfo.Injectors[0].Injection.InjectionVial}, InjectionVolume={injectInfo.Injectors[0].Injection.InjectionVolume}, OnSampleIDMismatch={injectInfo.Injectors[0].Injection.OnSampleIDMismatch}, SampleID={injectInfo.Injectors[0].Injection.SampleID}, VolumeSpecified={injectInfo.Injectors[0].Injection.VolumeSpecified}");

                    // For the EXTERNAL injector type, no injection data is stored and the event is
                    // not signalled. The run-state request below is skipped for it too.
                    if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
                    {
                        // The helper copy is stored so that the volume can be rescaled without
                        // changing the object passed by the interface.
                        currentSampleInjectionType = Velvivel.IC.RCNet.Helper.RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].Injection);

                        // The stored volume is divided by 1000: a value of 20 becomes 0.02.
                        currentSampleInjectionType.InjectionVolume = currentSampleInjectionType.InjectionVolume / 1000d;

                        // The internal source is used only when the injector type ID equals the
                        // configured InjectorID.
                        useInternalInjectionSource = injectInfo.Injectors[0].InjectorTypeID == configDataObject.InjectorID;

                        // When no NextInjection is given, this branch is skipped and
                        // nextSampleInjectionType keeps whatever value it already had.
                        if (injectInfo.Injectors[0].NextInjection != null)
                        {
                            Debug.Log(1, $"Next    Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, InjectionVial={injectInfo.Injectors[0].NextInjection.InjectionVial}, InjectionVolume={injectInfo.Injectors[0].NextInjection.InjectionVolume}, OnSampleIDMismatch={injectInfo.Injectors[0].NextInjection.OnSampleIDMismatch}, SampleID={injectInfo.Injectors[0].NextInjection.SampleID}, VolumeSpecified={injectInfo.Injectors[0].NextInjection.VolumeSpecified}");

                            nextSampleInjectionType = Velvivel.IC.RCNet.Helper.RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].NextInjection);

                            nextSampleInjectionType.InjectionVolume = nextSampleInjectionType.InjectionVolume / 1000d;
                        } 
                        
                        // The waiting Move is released only if the method check passes. On
                        // failure, the run abort is raised and the event stays unset, so a
                        // sequence-based Move would time out.
                        if(CheckMethodAgainstInjectionInfo(out string abortMessage))
                        {
                            isInjectionInformationSet.Set();
                        } else
                        {
                            RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogAndAbortCurrentRunOnly, abortMessage, abortMessage, false);
                        }
                        
                    }
                }

                // The run state is changed and the run started only for injector types other than
                // EXTERNAL and only when the device is not already in eRInjecting.
                if (BasicState.RunState != Agilent.RapidControl.Types.EDeviceRunStates.eRInjecting && injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
                {
                    // Only send if not ready to start injection, otherwise we enter an infinite loop.
                    RequestRunStateChange(Agilent.RapidControl.Types.EDeviceRunStates.eRInjecting);

                    // ONLY REPORT THE INJECTION START FOR NONE EXTERNAL INJECTIONS
                    if(!isAborted)
                    {
                        // The InjectionStarted message carries the device name in the first
                        // argument slot and is raised as information. It is skipped when the run
                        // was aborted at the time of the snapshot above.
                        IList < IList<string>> paramList0 = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                        IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        string message = LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.RunningEngine, LogHelpers.LogActionType.InjectionStarted, LogHelpers.ExecutionState.succeeded, paramList0, paramList1);
                        RaiseLogError(Agilent.RapidControl.Types.ELogErrorCodes.eLogInformationMessage, message, message, false);
                    }

                    // StartRun is called after the request to switch the run state to eRInjecting.
                    // It runs even when the start message was skipped.
                    StartRun();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex.Message}");
                throw;
            }

            // Written only when no exception occurred; an exception is logged in the catch and
            // passed on before this line.
            Debug.Log(1, $"end");
        }
        #endregion
    }
}
