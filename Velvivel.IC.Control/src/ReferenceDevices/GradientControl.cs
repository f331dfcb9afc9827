/*
 * Drives a set of up to four pumps, addressed by pump index, as one gradient system that mixes
 * eluents A to D, and runs timed gradient programs on it through the shared MainThread.
 * InitializeGradientControl stores the Gradient and must be called first, because the private
 * helpers read mGradient without checking it; GradientProgram, GradientSetFlow and GradientOnOff
 * then act on that state. Each device setting is written with MainThread.SetItem, while pump
 * on/off switching and trace items go out as packets. A packet is finished when MainThread raises
 * PacketCompletedReporter for it, which wakes the caller through a per-packet handler.
 * GradientOnOff and Stop signal a shared event that aborts a running program between its timed
 * lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;
using static Velvivel.IC.Control.Common.ICid;
using Packet = Velvivel.IC.Control.Communication.Packet;
using ModulePump = Velvivel.IC.Method.Instruments.Modules.Pump;
using Curve = Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.Curve;

namespace Velvivel.IC.Control.ReferenceDevices
{
    /// <summary>
    /// Owns the gradient state for one MainThread: the configured Gradient, the last eluent split
    /// sent, a lazily created Pump helper, and the list of packets still waiting for completion.
    /// Public-facing calls take mLockObject; because the Monitor lock is reentrant, the nested
    /// helpers that lock it again on the same thread do not block.
    /// </summary>
    internal class GradientControl : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and used for every SetItem, GetItem and packet submission;
        /// every public entry point checks it for null.
        /// </summary>
        private readonly MainThread mMainThread;
        /// <summary>
        /// Assigned by InitializeGradientControl and read without a null check by
        /// InitializeAllGradientPumps, StartAllGradientPumps and InitializeGradientPump, so those
        /// paths need a prior successful initialisation.
        /// </summary>
        private Gradient mGradient;
        /// <summary>
        /// Created on first use by PumpOnOff and disposed in Dispose.
        /// </summary>
        private Pump mGradientPump;
        // The last eluent percentage used allows pump to restart at the eluent state when it was stopped
        private int mLastEluentAPercentage;
        /// <summary>
        /// Seeded from the Gradient start percentages, then overwritten by RunGradientLine with
        /// each line's percentages; GradientSetFlow reads these to re-initialise the pumps.
        /// </summary>
        private int mLastEluentBPercentage;
        private int mLastEluentCPercentage;
        private int mLastEluentDPercentage;
        /// <summary>
        /// Serialises every command sequence so that the steps for one pump are not interleaved
        /// with another caller's. GradientProgram holds it for the whole run, including the timed
        /// waits.
        /// </summary>
        private readonly object mLockObject = new object();
        /// <summary>
        /// Manual-reset abort signal. GradientProgram resets it at the start, and Stop or
        /// GradientOnOff set it; once set it stays signalled until the next Reset, so every later
        /// Wait in the same program returns at once as an abort.
        /// </summary>
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);

        /// <summary>
        /// Handlers for packets that have been submitted and not yet removed, matched to
        /// completions by packet ID; created on first use and set back to null on release.
        /// </summary>
        private ArrayList mPacketHandlerArray;
        /// <summary>
        /// Guards mPacketHandlerArray on its own, apart from mLockObject, so OnPacketCompleted can
        /// match completions while a command sequence holds mLockObject and waits in ProcessPacket.
        /// </summary>
        private readonly Object lockPacketArrayHandler = new Object();

        /// <summary>
        /// Subscribes to packet completions right away so that packets sent later by this instance
        /// can be matched; any exception is logged and the object is left partly built.
        /// </summary>
        internal GradientControl(MainThread mainThread)
        {
            try
            {
                mMainThread = mainThread;

                // Dispose must remove this handler, or the MainThread event keeps the instance
                // reachable and it keeps receiving completions.
                mMainThread.PacketCompletedReporter += OnPacketCompleted;
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Tears down in an order that avoids hung waits: pending packet waiters are released
        /// first, then the completion handler is removed, then the Pump helper and the abort event
        /// are disposed. Exceptions are logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Signals every pending reply event so that any thread still in ProcessPacket
                // returns instead of waiting for its timeout.
                ReleasePacketHandlerArray();

                if (mMainThread != null)
                {
                    mMainThread.PacketCompletedReporter -= OnPacketCompleted;
                }

                if (mGradientPump != null)
                {
                    mGradientPump.Dispose();
                }

                if (mWait != null)
                {
                    mWait.Dispose();
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }

        #endregion

        /// <summary>
        /// Switches each configured pump on or off, A and B when present, and C and D only when
        /// NumberOfPumps exceeds 2, stopping at the first result that is not Ok. Returns
        /// InvalidAction when MainThread or the Gradient is missing, or when no pump is configured.
        /// </summary>
        internal ReturnState GradientOnOff(int device, OnOff onOff)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                // Set before taking the lock: a running GradientProgram holds mLockObject while it
                // waits, so signalling first lets that program abort and release the lock instead
                // of this call blocking until the program ends.
                mWait.Set();

                lock (mLockObject)
                {

                    if (mMainThread != null)
                    {
                        if (mGradient != null)
                        {
                            if (mGradient.PumpA != null)
                            {
                                // PumpsOnOff switches the single pump and then sends the gradient
                                // action packet, so with several pumps that packet goes out once
                                // per pump.
                                result = PumpsOnOff(device, mGradient.PumpA.Index, onOff);

                                if (result != ReturnState.Ok)
                                    return result;
                            }
                            if (mGradient.PumpB != null)
                            {
                                result = PumpsOnOff(device, mGradient.PumpB.Index, onOff);

                                if (result != ReturnState.Ok)
                                    return result;
                            }

                            if (mGradient.NumberOfPumps > 2 && mGradient.PumpC != null)
                            {
                                result = PumpsOnOff(device, mGradient.PumpC.Index, onOff);

                                if (result != ReturnState.Ok)
                                    return result;
                            }

                            if (mGradient.NumberOfPumps > 2 && mGradient.PumpD != null)
                            {
                                result = PumpsOnOff(device, mGradient.PumpD.Index, onOff);

                                if (result != ReturnState.Ok)
                                    return result;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Runs a list of gradient lines against a clock started at entry, each line's Time being
        /// minutes from that start. For each line it waits until that time, initialises the pumps
        /// on the first line, sends a Step line at once, and if the next line is not a Step it
        /// starts the ramp to it now, taking the time gap as the ramp length. An abort during a
        /// wait ends the loop; an empty list leaves the result InvalidAction.
        /// </summary>
        internal ReturnState GradientProgram(BindingList<GradientLine> gradientLines)
        {
            Debug.GetInstance().Log(1, "start");

            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        // Both this start time and the clock in Wait use UTC, so elapsed time is
                        // not affected by local clock changes such as daylight saving.
                        var time = DateTime.Now.ToUniversalTime();

                        // Clears any abort left over from an earlier Stop; without this the first
                        // Wait would return as aborted at once.
                        mWait.Reset();

                        for (int i = 0; i < gradientLines.Count; i++)
                        {
                            // Example: with the start taken at 10:00:00 and a line at Time 2.5,
                            // the call at 10:00:30 waits two minutes; a Stop during that wait
                            // makes it return false and the program ends here.
                            if (!Wait(time, gradientLines[i].Time))
                            {
                                Debug.GetInstance().Log(1, "Aborting Gradient Program");
                                break;
                            }

                            if (i == 0)
                            {
                                // Only the first line sets up the pumps in time-table mode; a
                                // failure here returns at once, skipping the final log.
                                result = InitializeGradientTT(gradientLines[i]);

                                if (result != ReturnState.Ok)
                                    return result;
                            }

                            if (gradientLines[i].Curve == Curve.Step)
                            {
                                // A Step line is sent with a ramp of 0.010 minutes, which
                                // StartGradientPump turns into a time delta of 60, so the new
                                // split takes effect almost at once.
                                result = RunGradientLine(gradientLines[i], 0.010f); // Run step immediately
                                
                                if (result != ReturnState.Ok)
                                    break;
                            }
                            // The ramp toward the next line is started at the current line's time.
                            // Example: lines at 0 and 10 minutes, the second one Linear, give
                            // RunGradientLine(second line, 10) at minute 0, so the pumps spend ten
                            // minutes moving to the second line's split; when the loop reaches
                            // minute 10 that line has no successor and nothing more is sent.
                            if (i < gradientLines.Count - 1)
                            {
                                if (gradientLines[i + 1].Curve != Curve.Step)
                                {
                                    var stepTimeMinutes = gradientLines[i + 1].Time - gradientLines[i].Time;
                                    result = RunGradientLine(gradientLines[i + 1], stepTimeMinutes);

                                    if (result != ReturnState.Ok)
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Changes the total flow of a running gradient without changing its composition: the pump
        /// control list is sent again and each pump is re-initialised with the new flow and the
        /// last percentages sent. Does nothing and returns InvalidAction when no Gradient is set.
        /// </summary>
        internal ReturnState GradientSetFlow(int deviceID, float flow)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mGradient != null)
                    {
                        // The control list is first sent to pump A's index with the bit mask of
                        // pumps taking part, then every pump is re-initialised with the new total
                        // flow and the last percentages used.
                        result = SetPumpGradientControlPumpList(deviceID, mGradient.PumpA.Index, GetGradientPumpControlList(mGradient));

                        if (result != ReturnState.Ok)
                            return result;


                        // The pressure limits passed as -1 make InitializeGradientPump skip the
                        // limit writes, so limits already on the device are left as they are.
                        result = InitializeAllGradientPumps(flow);
                        if (result != ReturnState.Ok)
                            return result;
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Stores the Gradient, resets the remembered eluent split to its start percentages, sends
        /// the pump control list and initialises all pumps. Passing null clears the stored Gradient
        /// and returns InvalidAction.
        /// </summary>
        internal ReturnState InitializeGradientControl(int device, Gradient gradient)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        mGradient = gradient;

                        if (mGradient != null)
                        {
                            mLastEluentAPercentage = mGradient.EluentAStartPercentage;
                            mLastEluentBPercentage = mGradient.EluentBStartPercentage;
                            mLastEluentCPercentage = mGradient.EluentCStartPercentage;
                            mLastEluentDPercentage = mGradient.EluentDStartPercentage;

                            // First pump in the control list must be used when we set the control list that includes itself
                            result = SetPumpGradientControlPumpList(device, mGradient.PumpA.Index, 0);
                            // The list is cleared with 0 before the real bit mask is sent, so the
                            // device always starts from an empty list.
                            if (result != ReturnState.Ok)
                                return result;

                            // Example: if pumps at positions 0 and 1 in AllPumps are part of the
                            // gradient, the mask sent is 3.
                            result = SetPumpGradientControlPumpList(device, mGradient.PumpA.Index, GetGradientPumpControlList(mGradient));
                            if (result != ReturnState.Ok)
                                return result;

                            // This overload uses the Gradient's own Flow, start percentages and
                            // pressure limits, unlike the one GradientSetFlow calls.
                            result = InitializeAllGradientPumps();
                            if (result != ReturnState.Ok)
                                return result;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Requests an abort of a running gradient program without taking the lock; the program
        /// notices it only while waiting for a line's time, not inside a command sequence.
        /// </summary>
        internal void Stop()
        {
            Debug.GetInstance().Log(1, "start");
            try
            {
                mWait.Set();
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Builds a gradient on/off packet for one pump index: the trace item commands with a fixed
        /// value, and for index 0 also the gradient action command. For GO and STOP a
        /// post-condition on ID_ON_OFF with a timeout of 10 is attached to both the command and the
        /// packet, so the packet completes only when that item reaches the expected state. On an
        /// exception the packet may be returned half built.
        /// </summary>
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType)
        {
            Packet packet = null;
            try
            {
                // Create Packet
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };

                // A new Guid is assigned after construction; ProcessPacket and the completion
                // callback use this ID to find the packet's handler.
                packet.ID = Guid.NewGuid();

                // Trace items (1=On 2=Off)
                const int SETTYPE = 1;
                const Command.ITEM_TYPE ITEMTYPE = Command.ITEM_TYPE.TRACE_ITEM;
                const int VALUE = 0x700;
                // Adds the eight trace item commands before any action command, so they come first
                // in the packet's command list.
                SetTraceItems(packet, device, index, SETTYPE, Command.COMMAND_TYPE.SET, ITEMTYPE, VALUE.ToString(CultureInfo.InvariantCulture));

                // Action
                if (index == 0)
                {
                    // The action command is only built for index 0; PumpsOnOff always passes 0, so
                    // for any other index the packet carries only trace item commands.
                    const int SETTING_TYPE = 1;
                    const Command.ITEM_TYPE ITEM_TYPE = Command.ITEM_TYPE.CONTROL_ITEM;
                    var actionValue = (int)actionType;

                    var command = CommonDecl.CreateCommand(device, index, BUILDid.ID_GRADIENT_ACTION, null, null, SETTING_TYPE, Command.COMMAND_TYPE.SET, ITEM_TYPE, actionValue.ToString(CultureInfo.InvariantCulture), "");

                    // GO expects ID_ON_OFF to read greater than 0 after the action.
                    if (actionType == COMMONid.ACTION_TYPE.GO)
                    {
                        var condition = new CommonDecl.Condition
                                {
                                    Index = index,
                                    ItemID = (int)IC_PUMP_GRADIENT.ID_ON_OFF,
                                    ServiceID = 8,
                                    DesiredValue = 0.ToString(CultureInfo.InvariantCulture),
                                    CompareOperator = CommonDecl.CompareOperator.Greater,
                                    TimeOut = 10,
                                    ValueType = CommonDecl.Valuetype.Integer
                                };

                        command.PostConditions = new List<CommonDecl.Condition> { condition };
                        packet.PostConditions.Add(condition);
                    }

                    // STOP expects ID_ON_OFF to read exactly 0. Any other action type gets no
                    // post-condition.
                    if (actionType == COMMONid.ACTION_TYPE.STOP)
                    {
                        var condition = new CommonDecl.Condition
                                {
                                    Index = index,
                                    ItemID = (int)IC_PUMP_GRADIENT.ID_ON_OFF,
                                    ServiceID = 8,
                                    DesiredValue = 0.ToString(CultureInfo.InvariantCulture),
                                    CompareOperator = CommonDecl.CompareOperator.Equal,
                                    TimeOut = 10,
                                    ValueType = CommonDecl.Valuetype.Integer
                                };

                        command.PostConditions = new List<CommonDecl.Condition> { condition };
                        packet.PostConditions.Add(condition);
                    }

                    // Add the command to the first pump
                    packet.Commands.Add(command);
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            return packet;
        }

        /// <summary>
        /// Builds an empty packet for the given device and index with a fresh ID; callers add
        /// commands. Returns null only if construction throws.
        /// </summary>
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
        {
            Packet packet = null;
            try
            {
                // Create Packet
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = device,
                    Index = index,
                    StartTime = 0,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };

                packet.ID = Guid.NewGuid();
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            return packet;
        }

        /// <summary>
        /// Builds a bit mask of the pumps taking part, bit i set for AllPumps[i]. Example: pumps 0
        /// and 2 taking part give 1 + 4 = 5; with none taking part the result is 0.
        /// </summary>
        private static int GetGradientPumpControlList(Gradient gradient)
        {
            int gradientPumpList = 0;

            for (int i = 0; i < gradient.AllPumps.Count; i++)
            {
                if (gradient.AllPumps[i].IsPartOfGradient)
                {
                    // Math.Pow returns a double, and the cast to int is exact for the small
                    // exponents that a pump index gives.
                    gradientPumpList += (int)Math.Pow(2, i); // Bit mask pumpindex
                }
            }

            return gradientPumpList;
        }

        /// <summary>
        /// Maps a program curve onto the device's two curve families: Step, Linear and every Convex
        /// curve use KONVEX, every Concave curve uses KONKAV. Any curve value not listed also falls
        /// back to KONVEX.
        /// </summary>
        private static IC_PUMP_GRADIENTHIGH_TYPE GetPumpGradientCurve(Curve curve)
        {
            IC_PUMP_GRADIENTHIGH_TYPE result = IC_PUMP_GRADIENTHIGH_TYPE.KONVEX;

            switch (curve)
            {
                case Curve.Step:
                case Curve.Linear:
                    result = IC_PUMP_GRADIENTHIGH_TYPE.KONVEX;
                    break;

                case Curve.Convex9:
                case Curve.Convex13:
                case Curve.Convex17:
                case Curve.Convex20:
                    result = IC_PUMP_GRADIENTHIGH_TYPE.KONVEX;
                    break;

                case Curve.Concave1:
                case Curve.Concave4:
                case Curve.Concave13:
                case Curve.Concave22:
                    result = IC_PUMP_GRADIENTHIGH_TYPE.KONKAV;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gives the shape factor sent as ID_VT, paired so that one Convex and one Concave curve
        /// share each value: Step and Linear 1.00, Convex9 and Concave1 0.75, Convex13 and Concave4
        /// 0.50, Convex17 and Concave13 0.25, Convex20 and Concave22 0.0. Unlisted curves keep 1.
        /// </summary>
        private static float GetPumpGradientCurveType(Curve curve)
        {
            float result = 1;

            switch (curve)
            {
                case Curve.Step:
                case Curve.Linear:
                    result = 1.00f;
                    break;

                case Curve.Convex9:
                case Curve.Concave1:
                    result = 0.75f;
                    break;

                case Curve.Convex13:
                case Curve.Concave4:
                    result = 0.50f;
                    break;

                case Curve.Convex17:
                case Curve.Concave13:
                    result = 0.25f;
                    break;

                case Curve.Convex20:
                case Curve.Concave22:
                    result = 0.0f;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Computes one pump's share of the line's flow from its eluent percentage, position 0 to 3
        /// picking A to D. Example: a line flow of 4 with 25 percent eluent B at position 1 gives
        /// 1. A position outside 0 to 3 gives 0.
        /// </summary>
        private static float GetPumpGradientHighVT(GradientLine gradientLine, int position)
        {
            float result = 0;

            switch (position)
            {
                case 0:
                    result = gradientLine.Flow * gradientLine.EluentAPercentage / 100;
                    break;
                case 1:
                    result = gradientLine.Flow * gradientLine.EluentBPercentage / 100;
                    break;
                case 2:
                    result = gradientLine.Flow * gradientLine.EluentCPercentage / 100;
                    break;
                case 3:
                    result = gradientLine.Flow * gradientLine.EluentDPercentage / 100;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Adds one command per trace setting, eight in all, each with the same type and value, to
        /// the packet's command list. The value is the caller's string: CreatePacket sends a fixed
        /// value and SetTraceItemsOnOff sends the on/off number.
        /// </summary>
        private static void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value)
        {
            // Only logs the set type; the commands themselves always use the setType passed in.
            Debug.GetInstance().LogFormat(1, "setType: {0}", (OnOff)setType);

            try
            {
                int setting = (int)IC_PUMP_GRADIENT.ID_ON_OFF;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = 11148;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = 11103;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = 11107;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = 11112;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = 11113;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = (int)IC_PUMP_GRADIENT.ID_TOTAL_FLOW;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));

                setting = (int)IC_PUMP_GRADIENT.ID_VT;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, setting, null, null, setType, type, itemType, value, ""));
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Puts every configured pump into its start state: the gradient action is stopped first,
        /// then each pump gets its start percentage of the Gradient's Flow and its pressure limits,
        /// then the gradient action is started on pump A's index. Pump C is set only when
        /// NumberOfPumps exceeds 2 and pump D only when it exceeds 3.
        /// </summary>
        private ReturnState InitializeAllGradientPumps()
        {
            // A failed stop is only logged and initialisation goes on, so a gradient that was not
            // running does not block setup.
            var result = PumpGradientOnOff(mGradient.DeviceID, mGradient.PumpA.Index, OnOff.Off);
            if (result != ReturnState.Ok)
            {
                Debug.GetInstance().LogError(1, String.Format("PumpGradientOnOff({0}, 0, OnOff.Off) = {1}", mGradient.DeviceID, result));
            }

            // A failure on any pump returns at once, leaving the gradient action stopped.
            result = InitializeGradientPump(mGradient.PumpA, mGradient.EluentAStartPercentage, mGradient.Flow, mGradient.Pmin, mGradient.Pmax);

            if (result != ReturnState.Ok)
                return result;

            result = InitializeGradientPump(mGradient.PumpB, mGradient.EluentBStartPercentage, mGradient.Flow, mGradient.Pmin, mGradient.Pmax);

            if (result != ReturnState.Ok)
                return result;

            if (mGradient.NumberOfPumps > 2)
            {
                result = InitializeGradientPump(mGradient.PumpC, mGradient.EluentCStartPercentage, mGradient.Flow, mGradient.Pmin, mGradient.Pmax);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (mGradient.NumberOfPumps > 3)
            {
                result = InitializeGradientPump(mGradient.PumpD, mGradient.EluentDStartPercentage, mGradient.Flow, mGradient.Pmin, mGradient.Pmax);

                if (result != ReturnState.Ok)
                    return result;
            }

            // The gradient action is started on pump A's index only, the pump that also carries
            // the control list.
            result = PumpGradientOnOff(mGradient.DeviceID, mGradient.PumpA.Index, OnOff.On);

            if (result != ReturnState.Ok)
                return result;

            return result;
        }

        /// <summary>
        /// Same sequence as the other overload but with the new total flow and the last percentages
        /// sent, keeping the current composition. It does not stop the gradient action first, and
        /// the -1 limits skip any pressure limit writes.
        /// </summary>
        private ReturnState InitializeAllGradientPumps(float totalFlow)
        {
            var result = InitializeGradientPump(mGradient.PumpA, mLastEluentAPercentage, totalFlow, -1, -1);

            if (result != ReturnState.Ok)
                return result;

            result = InitializeGradientPump(mGradient.PumpB, mLastEluentBPercentage, totalFlow, -1, -1);

            if (result != ReturnState.Ok)
                return result;

            if (mGradient.NumberOfPumps > 2)
            {
                result = InitializeGradientPump(mGradient.PumpC, mLastEluentCPercentage, totalFlow, -1, -1);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (mGradient.NumberOfPumps > 3)
            {
                result = InitializeGradientPump(mGradient.PumpD, mLastEluentDPercentage, totalFlow, -1, -1);

                if (result != ReturnState.Ok)
                    return result;
            }

            result = PumpGradientOnOff(mGradient.DeviceID, mGradient.PumpA.Index, OnOff.On);

            if (result != ReturnState.Ok)
                return result;

            return result;
        }

        /// <summary>
        /// Prepares one pump for time-table operation: flow correction off, KONVEX curve, linear
        /// shape factor 1.0, its share of the flow, flow correction back on, plain pump flow 0,
        /// then pump on. Example: flow 2 with 30 percent gives a gradient flow of 0.6. Any step
        /// that fails stops the sequence and its result is returned.
        /// </summary>
        private ReturnState InitializeGradientLineTT(float flow, ModulePump pump, int eluentPercentage)
        {
            var pumpIndex = pump.Index;
            var deviceID = pump.DeviceID;

            // Flow correction is switched off while curve, shape and flow are written and switched
            // on again afterwards.
            var result = SetPumpGradientFlowKorr(deviceID, pumpIndex, IC_PUMP_GRADIENTHIGH_FLOWKORR.OFF);

            if (result != ReturnState.Ok)
                return result;

            result = SetPumpGradientCurve(deviceID, pumpIndex, IC_PUMP_GRADIENTHIGH_TYPE.KONVEX);

            if (result != ReturnState.Ok)
                return result;

            var gradientCurveType = GetPumpGradientCurveType(Curve.Linear);

            result = SetPumpGradientCurveType(deviceID, pumpIndex, gradientCurveType);

            if (result != ReturnState.Ok)
                return result;

            var relativeFlow = flow * eluentPercentage / 100;

            result = SetPumpGradientPumpFlow(deviceID, pumpIndex, relativeFlow);

            if (result != ReturnState.Ok)
                return result;

            result = SetPumpGradientFlowKorr(deviceID, pumpIndex, IC_PUMP_GRADIENTHIGH_FLOWKORR.ON);

            if (result != ReturnState.Ok)
                return result;

            // The plain pump flow is zeroed, leaving only the gradient flow just written for this
            // pump.
            result = SetPumpFlow(deviceID, pumpIndex, 0);

            if (result != ReturnState.Ok)
                return result;

            return PumpOnOff(deviceID, pumpIndex, OnOff.On);
        }

        /// <summary>
        /// Applies InitializeGradientLineTT to each pump the line's Gradient defines, with C
        /// needing more than 2 pumps and D more than 3. Returns InvalidAction when pumps A and B
        /// are both null and no other pump qualifies.
        /// </summary>
        private ReturnState InitializeGradientLineTTAllPumps(GradientLine gradientLine)
        {
            var result = ReturnState.InvalidAction;

            if (gradientLine.Gradient.PumpA != null)
            {
                result = InitializeGradientLineTT(gradientLine.Flow, gradientLine.Gradient.PumpA, gradientLine.EluentAPercentage);

                if (result != ReturnState.Ok)
                    return result;
            }
            if (gradientLine.Gradient.PumpB != null)
            {
                result = InitializeGradientLineTT(gradientLine.Flow, gradientLine.Gradient.PumpB, gradientLine.EluentBPercentage);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (gradientLine.Gradient.NumberOfPumps > 2 && gradientLine.Gradient.PumpC != null)
            {
                result = InitializeGradientLineTT(gradientLine.Flow, gradientLine.Gradient.PumpC, gradientLine.EluentCPercentage);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (gradientLine.Gradient.NumberOfPumps > 3 && gradientLine.Gradient.PumpD != null)
            {
                result = InitializeGradientLineTT(gradientLine.Flow, gradientLine.Gradient.PumpD, gradientLine.EluentDPercentage);

                if (result != ReturnState.Ok)
                    return result;
            }

            return result;
        }

        /// <summary>
        /// Sets one pump to a step gradient at its share of the total flow, with a start time delta
        /// and optional pressure limits, then switches it on. Example: total flow 1.5 at 40 percent
        /// gives 0.6. Pass -1 for pmin or pmax to leave that limit unwritten.
        /// </summary>
        private ReturnState InitializeGradientPump(ModulePump pump, float percentage, float totalFlow, float pmin, float pmax)
        {
            var pumpIndex = pump.Index;
            var deviceID = pump.DeviceID;

            // The trace item result is not checked, so a failure here does not stop
            // initialisation.
            SetTraceItemsOnOff(deviceID, pumpIndex, (int)OnOff.On);

            var gradientCurve = GetPumpGradientCurve(Curve.Step);

            var result = SetPumpGradientCurve(deviceID, pumpIndex, gradientCurve);
            
            if (result != ReturnState.Ok)
                return result;
            
            var relativeFlow = totalFlow * percentage / 100;

            result = SetPumpGradientPumpFlow(deviceID, pumpIndex, relativeFlow);
            
            if (result != ReturnState.Ok)
                return result;

            var gradientCurveType = GetPumpGradientCurveType(Curve.Step);

            result = SetPumpGradientCurveType(deviceID, pumpIndex, gradientCurveType);

            if (result != ReturnState.Ok)
                return result;

            // The default 0.01 minutes becomes 60 after the multiplication by 6000; with
            // UseStartUpTime and a StartUpTime of 2 the value sent is 12000.
            var timeDelta = 0.01f;

            if (mGradient.UseStartUpTime)
            {
                timeDelta = mGradient.StartUpTime;
            }

            result = SetPumpGradientTimeDelta(deviceID, pumpIndex, timeDelta * 6000);

            if (result != ReturnState.Ok)
                return result;

            result = SetPumpGradientFlowKorr(deviceID, pumpIndex, IC_PUMP_GRADIENTHIGH_FLOWKORR.ON);

            if (result != ReturnState.Ok)
                return result;

            // Only values above -1 are written, so -1 is the marker for leaving a limit as it is.
            if (pmin > -1)
            {
                Debug.GetInstance().LogFormat(1, "SetPumpPressureMin[Index={0}]: pmin={1}", pumpIndex, pmin);

                result = SetPumpPressureMin(deviceID, pumpIndex, pmin);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (pmax > -1)
            {
                Debug.GetInstance().LogFormat(1, "SetPumpPressureMax[Index={0}]: pmin={1}", pumpIndex, pmax);

                result = SetPumpPressureMax(deviceID, pumpIndex, pmax);

                if (result != ReturnState.Ok)
                    return result;
            }

            return PumpOnOff(deviceID, pumpIndex, OnOff.On);
        }

        /// <summary>
        /// Sets up the pumps for the first line of a program: sends the pump control list for the
        /// line's Gradient, initialises each pump for time-table mode with the line's flow and
        /// split, then starts all pumps with a near-zero ramp.
        /// </summary>
        private ReturnState InitializeGradientTT(GradientLine gradientLine)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        result = SetPumpGradientControlPumpList(gradientLine.Gradient.DeviceID, gradientLine.Gradient.PumpA.Index, GetGradientPumpControlList(gradientLine.Gradient));
                        if (result != ReturnState.Ok)
                            return result;

                        result = InitializeGradientLineTTAllPumps(gradientLine);

                        if (result != ReturnState.Ok)
                            return result;

                        // StartAllGradientPumps reads mGradient, not gradientLine.Gradient, so the
                        // Gradient must already have been stored by InitializeGradientControl. A
                        // failure here is logged and returned to the caller.
                        result = StartAllGradientPumps(0.010f);

                        if (result != ReturnState.Ok)
                            Debug.GetInstance().LogError(1, "Failed to initialize Gradient");
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Called by MainThread for each completed packet, including those sent by other code;
        /// packets with no matching handler are ignored.
        /// </summary>
        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                if (packet != null)
                {
                    ReportPacketHandlerCompleteted(packet);
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }

        /// <summary>
        /// Starts or stops the gradient action with a direct SET_ACTION write of GO or STOP,
        /// without building a packet or waiting for a post-condition.
        /// </summary>
        private ReturnState PumpGradientOnOff(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(1, String.Format("device={0}, index={1}, onOff={2}", device, index, onOff));
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        var action = COMMONid.ACTION_TYPE.GO;

                        if (onOff == OnOff.Off)
                        {
                            action = COMMONid.ACTION_TYPE.STOP;
                        }

                        var actionValue = (int)action;

                        result = mMainThread.SetItem(device, index, BUILDid.ID_GRADIENT_ACTION, COMMONid.SET_TYPE.SET_ACTION, actionValue.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState PumpOnOff(int device, int index, OnOff onOff)
        {
            if (mGradientPump == null)
            {
                mGradientPump = new Pump(mMainThread);
            }
            return mGradientPump.PumpOnOff(device, index, onOff);
        }

        /// <summary>
        /// Switches one pump with the Pump helper, then sends the gradient action packet, GO for on
        /// and STOP for off, always built for index 0, and waits for it in ProcessPacket. If the
        /// pump switch fails, no packet is sent.
        /// </summary>
        private ReturnState PumpsOnOff(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(1, String.Format("device={0}, index={1}, onOff={2}", device, index, onOff));
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = PumpOnOff(device, index, onOff);

                        if (result != ReturnState.Ok)
                        {
                            Debug.GetInstance().LogError(1, String.Format("PumpOnOff({0}, {1}, {2}) = {3}", device, index, onOff, result));
                            return result;
                        }

                        var action = COMMONid.ACTION_TYPE.GO;
                        Packet.PACKET_TYPE type = Packet.PACKET_TYPE.PUMP_GRADIENT_ON;

                        if (onOff == OnOff.Off)
                        {
                            action = COMMONid.ACTION_TYPE.STOP;
                            type = Packet.PACKET_TYPE.PUMP_GRADIENT_OFF;
                        }

                        // Create a packet with Set Items
                        var packet = CreatePacket(device, 0, type, action);

                        if (packet != null)
                        {
                            // Marked BUSY before submission; the state reported back on completion
                            // is what ProcessPacket compares against COMPLETED.
                            packet.State = Packet.PACKET_STATE.BUSY;

                            result = ProcessPacket(packet, result);

                            if (result != ReturnState.Ok)
                            {
                                Debug.GetInstance().LogError(1, String.Format("ProcessPacket({0}, {1})", packet, result));
                                // When the packet does not complete, the single pump switch is
                                // sent again with the same arguments; its result is not used and
                                // the packet's result is returned.
                                PumpOnOff(device, index, onOff);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Sends one line's curve, shape and per-pump flow to every non-null pump, then starts them
        /// all with the given ramp length in minutes. The line's percentages are stored first, so
        /// GradientSetFlow resumes from this line even if a later step fails.
        /// </summary>
        private ReturnState RunGradientLine(GradientLine gradientLine, float stepTimeMinutes)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        mLastEluentAPercentage = gradientLine.EluentAPercentage;
                        mLastEluentBPercentage = gradientLine.EluentBPercentage;
                        mLastEluentCPercentage = gradientLine.EluentCPercentage;
                        mLastEluentDPercentage = gradientLine.EluentDPercentage;

                        if (gradientLine.Gradient.PumpA != null)
                        {
                            result = InitializeGradientLine(gradientLine, gradientLine.Gradient.PumpA, 0);

                            if (result != ReturnState.Ok)
                                return result;
                        }

                        if (gradientLine.Gradient.PumpB != null)
                        {
                            result = InitializeGradientLine(gradientLine, gradientLine.Gradient.PumpB, 1);

                            if (result != ReturnState.Ok)
                                return result;
                        }

                        // Unlike the start and initialisation paths, pumps C and D are chosen here
                        // by null check alone, without looking at NumberOfPumps.
                        if (gradientLine.Gradient.PumpC != null)
                        {
                            result = InitializeGradientLine(gradientLine, gradientLine.Gradient.PumpC, 2);

                            if (result != ReturnState.Ok)
                                return result;
                        }

                        if (gradientLine.Gradient.PumpD != null)
                        {
                            result = InitializeGradientLine(gradientLine, gradientLine.Gradient.PumpD, 3);

                            if (result != ReturnState.Ok)
                                return result;
                        }

                        // Started only after every pump has its target, so all pumps begin the
                        // ramp together with the same time delta.
                        result = StartAllGradientPumps(stepTimeMinutes);

                        if (result != ReturnState.Ok)
                            return result;
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");

            return result;
        }


        /// <summary>
        /// Writes the line's curve family, shape factor and this pump's flow share, position 0 to 3
        /// choosing eluent A to D. Stops at the first write that fails; the pump is not switched on
        /// here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState InitializeGradientLine(GradientLine gradientLine, ModulePump pump, int position)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                var deviceID = pump.DeviceID;
                var pumpIndex = pump.Index;

                var gradientCurve = GetPumpGradientCurve(gradientLine.Curve);
                result = SetPumpGradientCurve(deviceID, pumpIndex, gradientCurve);
                
                if (result != ReturnState.Ok)
                    return result;

                var gradientCurveType = GetPumpGradientCurveType(gradientLine.Curve);
                result = SetPumpGradientCurveType(deviceID, pumpIndex, gradientCurveType);
                
                if (result != ReturnState.Ok)
                    return result;

                var relativeFlow = GetPumpGradientHighVT(gradientLine, position);
                result = SetPumpGradientPumpFlow(deviceID, pumpIndex, relativeFlow);
                
                if (result != ReturnState.Ok)
                    return result;
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Writes the pump's plain flow as an invariant-culture float string, so 0.5 is sent as
        /// "0.5" whatever the local decimal separator. This and the other Set helpers below return
        /// InvalidAction when MainThread is null and log any exception.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpFlow(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_FLOW, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the bit mask of pumps taking part as a selection value on the given pump index.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientControlPumpList(int device, int index, int value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_PumpControlList, COMMONid.SET_TYPE.SET_SELECT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the curve family as its integer enum value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientCurve(int device, int index, IC_PUMP_GRADIENTHIGH_TYPE type)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_TYPE, COMMONid.SET_TYPE.SET_SELECT, ((int)type).ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the shape factor from GetPumpGradientCurveType as the ID_VT item.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientCurveType(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_VT, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Switches flow correction with the integer value of the enum.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientFlowKorr(int device, int index, IC_PUMP_GRADIENTHIGH_FLOWKORR flowkorr)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        var value = (int)flowkorr;

                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_FLOW_KORR, COMMONid.SET_TYPE.SET_SELECT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the pump's share of the gradient flow; this is the ID_TOTAL_FLOW item at the
        /// pump's own index.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientPumpFlow(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_TOTAL_FLOW, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the time delta as given; the callers have already scaled minutes by 6000.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpGradientTimeDelta(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP_GRADIENT.ID_TIME_DELTA, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Writes the maximum pressure, then reads the value back from the device and stores it in
        /// MainThread's item values. The result returned is the read-back result, so a successful
        /// write with a failed read still returns that failure.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpPressureMax(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP.ID_PRESSURE_MAX, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);

                        if (result == ReturnState.Ok)
                        {
                            object val;
                            object time;
                            result = mMainThread.GetItem(-1, device, index, (int)IC_PUMP.ID_PRESSURE_MAX, 2816, null, null, out val, out time);
                            if (result == ReturnState.Ok)
                            {
                                Debug.GetInstance().LogFormat(1, "SetPumpPressureMax.StoreItemValue[Index={0}]: Result={1}", index, val);
                                mMainThread.StoreItemValue(device, (int)IC_PUMP.ID_PRESSURE_MAX, index, val.ToString(), 2816);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Same write, read-back and store sequence as SetPumpPressureMax, for the minimum
        /// pressure.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private ReturnState SetPumpPressureMin(int device, int index, float value)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        result = mMainThread.SetItem(device, index, (int)IC_PUMP.ID_PRESSURE_MIN, COMMONid.SET_TYPE.SET_FLOAT, value.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);

                        if (result == ReturnState.Ok)
                        {
                            object val;
                            object time;
                            result = mMainThread.GetItem(-1, device, index, (int)IC_PUMP.ID_PRESSURE_MIN, 2816, null, null, out val, out time);
                            if (result == ReturnState.Ok)
                            {
                                Debug.GetInstance().LogFormat(1, "SetPumpPressureMin.StoreItemValue[Index={0}]: Result={1}", index, val);
                                mMainThread.StoreItemValue(device, (int)IC_PUMP.ID_PRESSURE_MIN, index, val.ToString(), 2816);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Sends all trace items for one pump in one packet with the on/off number as value and
        /// waits for it. The result is only logged; callers get no feedback.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SetTraceItemsOnOff(int device, int index, int onOff)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            // Trace items
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        // SetTraceItems
                        var packet = CreatePacket(device, index, Packet.PACKET_TYPE.UNKNOWN);

                        if (packet != null)
                        {
                            SetTraceItems(packet, device, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM, onOff.ToString(CultureInfo.InvariantCulture));
                            packet.State = Packet.PACKET_STATE.BUSY;

                            // Starting from InvalidAction, the result becomes Ok only if the
                            // packet completes.
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            Debug.GetInstance().LogFormat(1, "result: {0}", result);

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Starts every configured pump with the same ramp length, C when NumberOfPumps exceeds 2
        /// and D when it exceeds 3, stopping at the first failure. Uses mGradient, so a Gradient
        /// must be stored.
        /// </summary>
        private ReturnState StartAllGradientPumps(float stepTimeMinutes)
        {
            var result = StartGradientPump(mGradient.PumpA, stepTimeMinutes);

            if (result != ReturnState.Ok)
                return result;

            result = StartGradientPump(mGradient.PumpB, stepTimeMinutes);

            if (result != ReturnState.Ok)
                return result;

            if (mGradient.NumberOfPumps > 2)
            {
                result = StartGradientPump(mGradient.PumpC, stepTimeMinutes);

                if (result != ReturnState.Ok)
                    return result;
            }

            if (mGradient.NumberOfPumps > 3)
            {
                result = StartGradientPump(mGradient.PumpD, stepTimeMinutes);

                if (result != ReturnState.Ok)
                    return result;
            }

            return result;
        }

        /// <summary>
        /// Writes the ramp length, minutes times 6000, and then starts the gradient action on this
        /// pump. Example: a 10 minute ramp is sent as 60000 and 0.010 minutes as 60.
        /// </summary>
        private ReturnState StartGradientPump(ModulePump pump, float stepTimeMinutes)
        {
            var pumpIndex = pump.Index;
            var deviceID = pump.DeviceID;

            var result = SetPumpGradientTimeDelta(deviceID, pumpIndex, stepTimeMinutes * 6000);

            if (result != ReturnState.Ok)
                return result;

            result = PumpGradientOnOff(deviceID, pumpIndex, OnOff.On);
            if (result != ReturnState.Ok)
                return result;

            return result;
        }

        /// <summary>
        /// Blocks until the given minutes have passed since timeZero, or until mWait is signalled.
        /// Returns false only when the abort signal arrives during the wait; a time already reached
        /// returns true at once without looking at the signal.
        /// </summary>
        private bool Wait(DateTime timeZero, double time)
        {
            bool done = true;
            var now = DateTime.Now.ToUniversalTime();

            var diff = now.Subtract(timeZero);

            // Example: a line at 3 minutes checked 1 minute 20 seconds after timeZero leaves 1
            // minute 40 seconds; if more than 3 minutes have passed the remainder is negative and
            // no wait happens.
            var timeRemaining = TimeSpan.FromMinutes(time).Subtract(diff);

            Debug.GetInstance().LogFormat(1, "zero: {0}, now: {1}, diff: {2}, remaining: {3}", timeZero, now, diff, timeRemaining);
            Debug.GetInstance().LogFormat(1, "Waiting start: {0}", timeRemaining);

            if (timeRemaining.CompareTo(TimeSpan.Zero) > 0)
			{
                // WaitOne returns true when the event is signalled before the timeout, that is
                // when Stop or GradientOnOff has been called.
                if (mWait.WaitOne(timeRemaining))
				{
				    Debug.GetInstance().LogWarning(1, "Abort received before the wait reached the end");

                    done = false;
				}
				else
				{
                    Debug.GetInstance().LogWarning(5, "The wait reached the end of timeRemaining");
				}
			}

            return done;
        }

        /// <summary>
        /// Registers a reply handler for the packet ID in the shared list, creating the list on
        /// first use. Returns null if an exception occurs.
        /// </summary>
        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            PacketHandler reportPacketHandler = null;

            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }

                    var tPacketHandler = new PacketHandler(id);

                    mPacketHandlerArray.Add(tPacketHandler);

                    reportPacketHandler = tPacketHandler;
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            return reportPacketHandler;
        }

        /// <summary>
        /// Registers a handler, submits the packet to MainThread, then blocks until the completion
        /// callback signals it or the per-type timeout passes. Returns Ok only when the reported
        /// state is COMPLETED; otherwise the incoming result is returned unchanged. The handler is
        /// removed in every path that does not throw.
        /// </summary>
        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                // The handler is registered before the packet is added, so a completion reported
                // at once still finds it.
                var packetHandler = CreateReportPacketHandler(packet.ID);

                CommonDecl.AddPacketToMainArray(mMainThread, packet);

                // A timeout is only logged; the state check that follows then decides the result,
                // which stays the caller's value since no completion set it.
                if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
                }

                if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    result = ReturnState.Ok;
                }

                RemovePacketHandlerCompleteted(packetHandler.ID);
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }

            return result;
        }

        /// <summary>
        /// Wakes every waiting ProcessPacket and drops the list; a later registration creates a new
        /// one.
        /// </summary>
        private void ReleasePacketHandlerArray()
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        foreach (PacketHandler packetHandler in mPacketHandlerArray)
                        {
                            packetHandler.PacketReplyHandler.Set();
                        }

                        mPacketHandlerArray.Clear();

                        mPacketHandlerArray = null;
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }

        /// <summary>
        /// Copies the reported state into the first handler whose ID matches and signals it, so the
        /// waiting ProcessPacket reads the state after it wakes. Completions with no matching ID
        /// change nothing.
        /// </summary>
        private void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        foreach (PacketHandler phandler in mPacketHandlerArray)
                        {
                            if (phandler.ID != packet.ID)
                                continue;

                            // The state is stored before Set, so the waiter never sees the event
                            // signalled with the old state.
                            phandler.PacketcState = packet.State;

                            phandler.PacketReplyHandler.Set();

                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }

        /// <summary>
        /// Removes the first handler with this ID; an unknown ID or a list already released leaves
        /// everything unchanged.
        /// </summary>
        private void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        for (int i = 0; i < mPacketHandlerArray.Count; i++)
                        {
                            var packetHandler = (PacketHandler)mPacketHandlerArray[i];

                            if (packetHandler.ID != id)
                                continue;

                            mPacketHandlerArray.RemoveAt(i);

                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exception);
            }
        }
    }
}
