/*
 * Drives Dosino dosing units by building command packets, handing them to the main thread and
 * blocking until the matching completion report arrives. Each motion or setup operation takes
 * mLockObject, builds a packet with a fresh Guid, fills it with parameter commands and a final
 * command that carries a stop condition, then calls ProcessPacket. ProcessPacket registers a
 * PacketHandler, queues the packet and waits on the handler's reply handle, which
 * OnPacketCompleted signals. Reads go through mGetLockObject and the main thread's item getters.
 * Gradient runs live in a four-slot array and regeneration runs in a per-device dictionary; their
 * events call back into the same packet operations and report status through StatusChangedEvent.
 */
namespace Velvivel.IC.Control.ReferenceDevices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using static Common.BURETid;
    using Communication;
    using Interfaces;
    using Method.TimeProgram.TimeProgramData.Dosino;
    using Utility;
    using Method.Instruments.Modules;
    using MSBDosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino;

    /// <summary>
    /// Represents a Dosino
    /// </summary>
    internal class Dosino : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Holds -1, the same device number that the parameter helpers below pass literally to
        /// CommonDecl.CreateCommand for their setup commands, in place of the caller's device.
        /// </summary>
        private const int SystemDeviceID = -1;

        /// <summary>
        /// The lock get object
        /// </summary>
        private readonly object mGetLockObject = new object();

        /// <summary>
        /// Lock object for dosino gradient
        /// </summary>
        private readonly object mLockDosinoGradient = new object();

        /// <summary>
        /// Lock object for dosino regeneration
        /// </summary>
        private readonly object mLockDosinoRegeneration = new object();

        /// <summary>
        /// The lock object
        /// </summary>
        private readonly object mLockObject = new object();

        /// <summary>
        /// The lock packet array handler
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();

        /// <summary>
        /// Saves the main thread where the devices will be applied
        /// </summary>
        private readonly MainThread mMainThread;

        /// <summary>
        /// The Dosino Gradient
        /// </summary>
        private DosinoGradient[] dosinoGradient;

        /// <summary>
        /// The Dosino Regeneration
        /// </summary>
        private Dictionary<int, DosinoRegeneration> dosinoRegenerationDictionary;

        /// <summary>
        /// The general device
        /// </summary>
        private GeneralDevice mGeneralDevice;

        /// <summary>
        /// The Hashtable
        /// </summary>
        private volatile Hashtable mHashtable;

        /// <summary>
        /// The packet handler array
        /// </summary>
        private ArrayList mPacketHandlerArray;

        #endregion Private Fields

        #region Internal Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Dosino" /> class.
        /// </summary>
        /// <param name="mainThread">The main thread.</param>
        /// <param name="generalDevice">The General Device.</param>
        internal Dosino(MainThread mainThread, GeneralDevice generalDevice)
        {
            // Each field is set in the order shown, so a failure part way through leaves the later
            // fields at their defaults. For example, a null mainThread throws at the event
            // subscription after mHashtable already exists, and dosinoGradient and mGeneralDevice
            // stay null. The exception is only logged, so the caller still receives an instance.
            try
            {
                this.mHashtable = new Hashtable();
                this.mMainThread = mainThread;
                // The subscription is what routes completion reports into
                // ReportPacketHandlerCompleteted; without it every ProcessPacket call would wait
                // for its full timeout. Dispose removes the handler again so the main thread stops
                // calling into a disposed instance.
                this.mMainThread.PacketCompletedReporter += this.OnPacketCompleted;
                this.mGeneralDevice = generalDevice;
                // Four slots, one per Dosino index 0 to 3. Every gradient method indexes this
                // array directly with the Dosino index, so an index of 4 or more throws
                // IndexOutOfRangeException, and the surrounding catch block logs it.
                this.dosinoGradient = new DosinoGradient[4];
                // ServiceID is static, so every Dosino instance shares it and the most recently
                // constructed instance decides its value: 8 when the main thread reports HasIC,
                // otherwise 0. Every stop condition built by the Add...Commands helpers copies
                // this value into its ServiceID.
                Dosino.ServiceID = this.mMainThread.HasIC ? 8 : 0;
            }
            catch (Exception ex)
            {
                // Construction errors are logged and swallowed rather than rethrown, so the caller
                // cannot detect a half-initialised instance from the constructor alone.
                Debug.GetInstance().LogErrorFormat(
                Constants.ZONE_EXCEPTION_ERROR,
                Constants.EXCEPTION,
                ex);
            }
        }
        #endregion Internal Constructors

        #region Internal Events

        /// <summary>
        /// Delegate of the Status Event Handler
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        /// <param name="index">Index</param>
        /// <param name="itemID">Item ID</param>
        /// <param name="value">Value</param>
        /// <param name="type">Type</param>
        internal delegate void StatusEventHandler(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type);

        /// <summary>
        /// Event to report a Status Changed
        /// </summary>
        internal event StatusEventHandler StatusChangedEvent;

        #endregion Internal Events

        #region Private Properties

        /// <summary>
        /// Gets or sets the service ID.
        /// </summary>
        private static int ServiceID { get; set; }

        #endregion Private Properties

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Teardown runs in a fixed order. Waiting packet handlers are released first so that
            // any thread blocked in ProcessPacket wakes up. The completion subscription is removed
            // next, then regeneration and gradient instances are disposed, and finally the general
            // device reference is dropped.
            try
            {
                // Release all resources attached by packet handler
                this.ReleasePacketHandlerArray();
                // mMainThread is readonly but may be null if the constructor received null, so the
                // unsubscribe is guarded.
                if (this.mMainThread != null)
                {
                    this.mMainThread.PacketCompletedReporter -= this.OnPacketCompleted;
                }
                // DisposeDosinoRegenerationInstance takes mLockDosinoRegeneration itself, so it is
                // called here outside any lock.
                this.DisposeDosinoRegenerationInstance();
                if (this.dosinoGradient != null)
                {
                    // The gradient lock is held across all four slots so that GradientProgram or
                    // an event handler cannot create a new instance in a slot while the slots are
                    // being torn down.
                    lock (this.mLockDosinoGradient)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            this.DisposeDosinoGradientInstance(i);
                        }
                    }
                    // After this, dosinoGradient is null. Later calls that index it, such as Stop,
                    // GetDosinoGradientData or GradientProgram, throw NullReferenceException
                    // inside their try blocks, and the exception is logged.
                    this.dosinoGradient = null;
                }

                // Dropping the general device makes the gradient and regeneration callbacks that
                // check mGeneralDevice for null do nothing if they fire after Dispose.
                this.mGeneralDevice = null;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }
        #endregion IDisposable Members

        #region Public Methods

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            // Regenerations are stopped first and gradients second. Each group runs under its own
            // lock, and the two locks are never held together here, so this method cannot deadlock
            // against a thread that holds one lock while waiting for the other.
            try
            {
                lock (this.mLockDosinoRegeneration)
                {
                    // The dictionary is created lazily by GetDosinoRegenerationInstance, so it is
                    // null until the first regeneration program and again after Dispose; the
                    // null-conditional check covers both cases.
                    if (this.dosinoRegenerationDictionary?.Values != null)
                    {
                        foreach (DosinoRegeneration regeneration in this.dosinoRegenerationDictionary.Values)
                        {
                            regeneration.StopRegeneration();
                        }
                    }
                }
                lock (this.mLockDosinoGradient)
                {
                    // Only occupied slots are stopped. Empty slots are left null, and this method
                    // does not remove or dispose any instance.
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.dosinoGradient[i] != null)
                        {
                            this.dosinoGradient[i].Stop();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Does the zero adjustment.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="direction">The the rotation direction</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState Adjust(int device, int index, Direction direction)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [Direction = {0}]",
                    direction);

            // InvalidAction is the result whenever no packet is sent or the packet does not report
            // COMPLETED. ProcessPacket only ever replaces it with Ok.
            var result = ReturnState.InvalidAction;
            try
            {
                // mLockObject serialises every packet-sending method of this instance. Because
                // ProcessPacket waits for the reply while this lock is held, only one command
                // packet from this object is in flight at a time.
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        // An index of -1 or higher is accepted and -2 or lower silently yields
                        // InvalidAction. For example, index -1 passes this check, so the packet is
                        // still built and sent.
                        if (index > -2)
                        {
                            // CreatePacket returns null only if building the packet threw, in
                            // which case nothing is sent and the result stays InvalidAction.
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_ADJUST);
                            if (packet != null)
                            {
                                // The Direction enum is cast to its integer value and sent as text
                                // under item ID 9. This is the same ID that AddMakeStepCommands
                                // uses for its direction parameter.
                                AddAdjustCommands(packet, device, index, (int)direction);
                                // Packets come out of CreatePacket in state UNKNOWN, and every
                                // sender marks them BUSY just before queuing them.
                                packet.State = Packet.PACKET_STATE.BUSY;
                                // This call blocks until the main thread reports the packet or the
                                // packet-type timeout runs out.
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Cocks the position.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">The position.</param>
        /// <returns>position of Cock</returns>
        internal ReturnState CockPos(int device, int index, out int position)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            // position is set to 0 before anything else, so callers see 0 on every failure path,
            // including exceptions.
            position = 0;

            try
            {
                // mGetLockObject serialises the read methods separately from mLockObject. A read
                // can therefore run while another thread is waiting on a command packet.
                lock (this.mGetLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        // Getting Data from Instrument
                        object value, description;
                        // The value is read as item 52 with the 0x0B00 argument. GetActualVolume
                        // uses item 49, PistonPos item 51 and Volume item 69108866, all with the
                        // same argument.
                        if (this.mMainThread.GetItem(
                                device,
                                index,
                                52,
                                0x0B00,
                                null,
                                null,
                                out value,
                                out description) ==
                            ReturnState.Ok)
                        {
                            // A successful GetItem with a null value is treated as a failure and
                            // leaves InvalidAction.
                            if (value != null)
                            {
                                // The TryParse result is ignored. Non-integer text such as "12.5"
                                // leaves position at 0, but the method still returns Ok because
                                // only a non-null value is required.
                                int.TryParse(value.ToString(), out position);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Position = {0}] - [Result = {1}]",
                position,
                result);

            return result;
        }

        /// <summary>
        /// Programs the specified dosino regeneration data.
        /// </summary>
        /// <param name="dosinoRegenerationData">The dosino regeneration data.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DosinoRegenerationProgram(Msm dosinoRegenerationData)
        {
            Debug.GetInstance().Log(
                Constants.ZONE_METHOD,
                "start");

            var result = ReturnState.InvalidAction;

            try
            {
                // The regeneration lock is held for the whole sequence, which includes the volume
                // read under mGetLockObject. Other regeneration operations and event handlers that
                // need this lock wait until regeneration has started.
                lock (this.mLockDosinoRegeneration)
                {
                    if (dosinoRegenerationData?.DosingDevice != null)
                    {
                        // Regeneration instances are keyed by device ID alone. Two Dosino indices
                        // on the same device therefore share one regeneration instance, and the
                        // first request for a device creates that instance and starts its thread.
                        var regeneration = this.GetDosinoRegenerationInstance(dosinoRegenerationData.DosingDevice.DeviceID);
                        if (regeneration == null)
                        {
                            Debug.GetInstance().LogErrorFormat(
                                Constants.ZONE_METHOD,
                                Constants.EXCEPTION_GENERIC,
                                "Failed to get dosino regeneration instance");
                            // Returning from inside the lock and the try block still releases the
                            // lock, but it skips the closing "end" log line.
                            return result;
                        }

                        double actualVolume;
                        // The current volume is read with the dosing device's index, while the
                        // instance lookup above used only its device ID. The value is handed to
                        // StartRegeneration as the starting volume.
                        result = this.GetActualVolume(
                            dosinoRegenerationData.DosingDevice.DeviceID,
                            dosinoRegenerationData.DosingDevice.Index,
                            out actualVolume);

                        if (result == ReturnState.Ok)
                        {
                            // The regeneration's own result becomes the method's result. Null or
                            // missing DosingDevice data skips everything and leaves InvalidAction.
                            result = regeneration.StartRegeneration(
                                dosinoRegenerationData,
                                actualVolume);
                        }
                        else
                        {
                            Debug.GetInstance().LogErrorFormat(
                            Constants.ZONE_METHOD,
                            Constants.EXCEPTION_GENERIC,
                            "Failed to Start Regeneration");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance()
                    .LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
            }

            Debug.GetInstance()
                .Log(Constants.ZONE_METHOD,"end");

            return result;
        }

        /// <summary>
        /// Sets a cock move and a cock position.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port.</param>
        /// <param name="move">The cock move.</param>
        /// <param name="notOver">The not over position.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_Cock(int device, int index, int port, CockMove move, int notOver)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [Port = {0}] - [CockMove = {1}] - [NotOver = {2}]",
                    port,
                    move,
                    notOver);

            var result = ReturnState.InvalidAction;
            try
            {
                // The valve disk parameters and the cock move are packed into one packet, so the
                // instrument receives the rotation settings and the port move as a single sequence
                // under one packet ID.
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_COCK);
                            if (packet != null)
                            {
                                // For example, CK_MV_Asc becomes 1 and CK_MV_NotOver becomes 3.
                                // Any other enum value maps to 2, the same code as CK_MV_Auto.
                                var rotatingDirection = GetRotatingDirection(move);
                                // The rotation code goes out under ID 203 and notOver under ID
                                // 202, both on device -1. A notOver of -1 or lower skips the 202
                                // command, while the rotation code from GetRotatingDirection is
                                // never negative, so 203 is always sent.
                                AddValveDiskParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    rotatingDirection,
                                    notOver);

                                // The port is set under ID 19 and then the command with ID 18 and
                                // the stop condition is added, so the parameter settings above
                                // come before the final command in the packet.
                                AddCockCommands(packet, device, index, port);
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Sets an exchange.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port.</param>
        /// <param name="revRate">The rotating speed.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_Exchange(int device, int index, int port, double revRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [Port = {0}] - [RevRate = {1}]",
                    port,
                    revRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_EXCHANGE);
                            if (packet != null)
                            {
                                // A port of -1 or lower skips the ID 603 setup command, leaving
                                // only the rate and the final command in the packet.
                                AddExchangeParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    port);

                                // The rate is formatted with the invariant culture, so 1.5 becomes
                                // "1.5" on any system locale before GetSetType parses it again.
                                AddExchangeCommands(packet, device, index, revRate.ToString(CultureInfo.InvariantCulture));
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Sets a fill.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port.</param>
        /// <param name="revRate">The rotating speed.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_Fill(int device, int index, int port, double revRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [Port = {0}] - [RevRate = {1}]",
                    port,
                    revRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_FILL);
                            if (packet != null)
                            {
                                // A port of -1 or higher-level checks aside, AddFillParameters
                                // sends the same port value twice, under IDs 603 and 211, and
                                // sends neither when port is below 0.
                                AddFillParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    port);

                                // The rate goes out under ID 5, the ID that AddMakeStepCommands
                                // uses for revRate, followed by the command with ID 10 that
                                // carries the stop condition.
                                AddFillCommands(packet, device, index, revRate.ToString(CultureInfo.InvariantCulture));
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Initializes the Dosino.
        /// </summary>
        /// <param name="methodDosino">methodDosino.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_Init(MSBDosino methodDosino)
        {
            // This log line sits outside the try block, so a null methodDosino throws
            // NullReferenceException to the caller instead of returning InvalidAction.
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [methodDosino.DeviceID = {0}] - [methodDosino.Index = {1}]",
                    methodDosino.DeviceID,
                    methodDosino.Index);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        // The index check uses methodDosino.Index, and the packet targets
                        // methodDosino.DeviceID, so the method object fully determines which unit
                        // is initialised.
                        if (methodDosino.Index > -2)
                        {
                            var packet = CreatePacket(methodDosino.DeviceID, methodDosino.Index, Packet.PACKET_TYPE.DOS_DU_INIT);
                            if (packet != null)
                            {
                                // Unlike the other operations, this packet carries only setup
                                // commands from the method's tubing, valve and tandem settings.
                                // There is no final command and no stop condition, so
                                // ProcessPacket completes on the report alone.
                                AddTubingParameters(
                                    packet,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    methodDosino);

                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Sets a Make Step.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="fillPort">The fill port.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="fwdRate">The forward rate.</param>
        /// <param name="revRate">The reverse rate.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_MakeStep(
            int device, int index, int fillPort, double volume, Direction direction, double fwdRate, double revRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [FillPort = {0}] - [Volume = {1}] - [Direction = {2}] - [FwdRate = {3}] - [RevRate = {4}]",
                    fillPort,
                    volume,
                    direction,
                    fwdRate,
                    revRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_MAKESTEP);
                            if (packet != null)
                            {
                                // Only the fill port goes out as a setup command, under ID 603 on
                                // device -1, and it is skipped when fillPort is below 0.
                                AddMakeStepParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    fillPort);

                                // Volume and both rates are formatted with the invariant culture.
                                // AddMakeStepCommands then runs each through GetSetType, which
                                // sets each command's service code according to whether the text
                                // parses as a number.
                                AddMakeStepCommands(
                                    packet,
                                    device,
                                    index,
                                    volume.ToString(CultureInfo.InvariantCulture),
                                    (int)direction,
                                    fwdRate.ToString(CultureInfo.InvariantCulture),
                                    revRate.ToString(CultureInfo.InvariantCulture));

                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Fill the bore of inlet, outlet and special tubing with sample liquid
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="inPort">The port of inlet tubing connect to.</param>
        /// <param name="inVolume">The length of inlet tubing.</param>
        /// <param name="inRate">The liquid flow speed of inlet tubing.</param>
        /// <param name="outPort">The port of inlet tubing connect to.</param>
        /// <param name="outVolume">The length of outlet tubing.</param>
        /// <param name="outRate">The liquid flow speed of outlet tubing.</param>
        /// <param name="specPort">The port of inlet tubing connect to.</param>
        /// <param name="specVolume">The length of special tubing.</param>
        /// <param name="specRate">The liquid flow speed of special tubing.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_Prep(
            int device,
            int index,
            int inPort,
            double inVolume,
            double inRate,
            int outPort,
            double outVolume,
            double outRate,
            int specPort,
            double specVolume,
            double specRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [inPort = {0}] - [inVolume = {1}] - [inRate = {2}] - [outPort = {3}] - [outVolume = {4}] - [outRate = {5}] - [specPort = {6}] - [specVolume = {7}] - [specRate = {8}]",
                    inPort,
                    inVolume,
                    inRate,
                    outPort,
                    outVolume,
                    outRate,
                    specPort,
                    specVolume,
                    specRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_PREP);
                            if (packet != null)
                            {
                                // the remaining port of the four is used as air port
                                int Port = 10 - inPort - outPort - specPort;
                                // Each volume becomes a tubing length through the fixed 2 mm bore.
                                // For example, a volume of 100 gives 100 / (π × 10) ≈ 3.18; with
                                // volumes in microlitres, which are cubic millimetres, the result
                                // is in centimetres.
                                float inLength = GetTubeLengthCentimeter(inVolume);
                                float outLength = GetTubeLengthCentimeter(outVolume);
                                float specLength = GetTubeLengthCentimeter(specVolume);
                                // The same inner diameter of 2 is sent for all three tubes, so it
                                // matches the bore assumed by GetTubeLengthCentimeter.
                                var innerDiameter = 2;

                                // Named arguments map the roles onto fixed ID groups. The inlet
                                // uses 601, 602 and 603, the outlet 301, 302 and 303, the special
                                // tube 401, 402 and 403, and the air port ID 503.
                                AddTubingParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    outPort: outPort,
                                    outPortLength: outLength.ToString(CultureInfo.InvariantCulture),
                                    outPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    specPort: specPort,
                                    specPortLength: specLength.ToString(CultureInfo.InvariantCulture),
                                    specPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    inPort: inPort,
                                    inPortLength: inLength.ToString(CultureInfo.InvariantCulture),
                                    inPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    airPort: Port);

                                // Each rate is sent under the per-port parameter returned by
                                // GetPrepRateParameter, chosen from the port the tube is attached
                                // to, so the rates follow their ports rather than their roles.
                                AddPrepCommands(packet, device, index, inPort, outPort, specPort, inRate.ToString(CultureInfo.InvariantCulture), outRate.ToString(CultureInfo.InvariantCulture), specRate.ToString(CultureInfo.InvariantCulture));

                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Sets the fwdRate to the End.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="fwdRate">The forward rate.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState DU_ToEnd(int device, int index, double fwdRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [FwdRate = {0}]",
                    fwdRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_DU_TOEND);
                            if (packet != null)
                            {
                                // The forward rate goes out under ID 4, the same ID that
                                // AddMakeStepCommands uses for fwdRate, before the command with ID
                                // 16 that carries the stop condition.
                                AddToEndCommands(packet, device, index, fwdRate.ToString(CultureInfo.InvariantCulture));
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Empty the original and new liquid off the bore of inlet, outlet and special tubing.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="inPort">The port of inlet tubing connect to.</param>
        /// <param name="inVolume">The length of inlet tubing.</param>
        /// <param name="inRate">The liquid flow speed of inlet tubing.</param>
        /// <param name="outPort">The port of inlet tubing connect to.</param>
        /// <param name="outVolume">The length of outlet tubing.</param>
        /// <param name="outRate">The liquid flow speed of outlet tubing.</param>
        /// <param name="specPort">The port of inlet tubing connect to.</param>
        /// <param name="specVolume">The length of special tubing.</param>
        /// <param name="specRate">The liquid flow speed of special tubing.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState Empty(
            int device,
            int index,
            int inPort,
            double inVolume,
            double inRate,
            int outPort,
            double outVolume,
            double outRate,
            int specPort,
            double specVolume,
            double specRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [inPort = {0}] - [inVolume = {1}] - [inRate = {2}] - [outPort = {3}] - [outVolume = {4}] - [outRate = {5}] - [specPort = {6}] - [specVolume = {7}] - [specRate = {8}]",
                    inPort,
                    inVolume,
                    inRate,
                    outPort,
                    outVolume,
                    outRate,
                    specPort,
                    specVolume,
                    specRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_EMPTY);
                            if (packet != null)
                            {
                                // The four port numbers add up to 1 + 2 + 3 + 4 = 10, so
                                // subtracting the three used ports leaves the fourth, which is
                                // used as the air port. For example, inPort 2, outPort 4 and
                                // specPort 1 give 10 − 2 − 4 − 1 = 3.
                                int Port = 10 - inPort - outPort - specPort;
                                float inLength = GetTubeLengthCentimeter(inVolume);
                                float outLength = GetTubeLengthCentimeter(outVolume);
                                float specLength = GetTubeLengthCentimeter(specVolume);
                                var innerDiameter = 2;

                                // The tubing setup is identical to DU_Prep, so an empty run
                                // describes the same tube geometry as the preparation run that
                                // filled the tubes.
                                AddTubingParameters(
                                    packet,
                                    index,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    outPort: outPort,
                                    outPortLength: outLength.ToString(CultureInfo.InvariantCulture),
                                    outPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    specPort: specPort,
                                    specPortLength: specLength.ToString(CultureInfo.InvariantCulture),
                                    specPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    inPort: inPort,
                                    inPortLength: inLength.ToString(CultureInfo.InvariantCulture),
                                    inPortDiameter: innerDiameter.ToString(CultureInfo.InvariantCulture),
                                    airPort: Port);

                                // Same structure as AddPrepCommands, but the per-port rate IDs
                                // come from GetEmptyRateParameter, and the final commands use IDs
                                // 28 and 33 instead of 36 and 34.
                                AddEmptyCommands(
                                    packet,
                                    device,
                                    index,
                                    inPort,
                                    outPort,
                                    specPort,
                                    inRate.ToString(CultureInfo.InvariantCulture),
                                    outRate.ToString(CultureInfo.InvariantCulture),
                                    specRate.ToString(CultureInfo.InvariantCulture));

                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Gets the volume.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="volume">The volume.</param>
        /// <returns>returns the actual volume of the buret system</returns>
        internal ReturnState GetActualVolume(int device, int index, out double volume)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                // The device ID is logged inside the lock, so the log order matches the order in
                // which reads are actually served.
                lock (this.mGetLockObject)
                {
                    Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "device={0}", device);
                    if (this.mMainThread != null)
                    {
                        // Getting Data from Instrument
                        object value, description;
                        // Item 49 is the value that GradientProgram and DosinoRegenerationProgram
                        // take as the starting volume for their runs.
                        if (this.mMainThread.GetItem(
                                device,
                                index,
                                49,
                                0x0B00,
                                null,
                                null,
                                out value,
                                out description) ==
                            ReturnState.Ok)
                        {
                            if (value != null)
                            {
                                // The text passes through Misc.ReplaceDecimalPoint before
                                // double.TryParse. If parsing still fails, volume stays 0 while
                                // the result is Ok, so a caller cannot tell an unparsable reading
                                // from a real zero.
                                double.TryParse(Misc.ReplaceDecimalPoint(value.ToString()), out volume);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Volume = {0}] - [Result = {1}]",
                volume,
                result);

            return result;
        }

        /// <summary>
        /// Gets the cylinder volume.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="volume">The volume.</param>
        /// <returns>returns the cylinder volume of the buret system</returns>
        internal ReturnState GetCylVolume(int device, int index, out int volume)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                lock (this.mGetLockObject)
                {
                    // Getting Data from Instrument
                    if (this.mMainThread != null)
                    {
                        object value;
                        // The cylinder volume is read as a named device property rather than an
                        // item, and it is parsed as an integer, so text such as "10.0" leaves
                        // volume at 0 while the result is still Ok.
                        if (this.mMainThread.GetDevicePropertyValue(device, "CylinderVolume", out value) ==
                            ReturnState.Ok)
                        {
                            if (value != null)
                            {
                                int.TryParse(value.ToString(), out volume);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Volume = {0}] - [Result = {1}]",
                volume,
                result);

            return result;
        }
        
        /// <summary>
        /// Gets the dosino gradient data.
        /// </summary>
        /// <returns>the Dosino Gradient Data</returns>
        internal DosinoGradientData GetDosinoGradientData()
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            DosinoGradientData result = null;
            try
            {
                lock (this.mLockDosinoGradient)
                {
                    // Slots are scanned from 0 upward, and the first occupied slot supplies the
                    // data. If slots 1 and 3 are both occupied, slot 1 wins. With every slot
                    // empty, the result is null.
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.dosinoGradient[i] == null)
                        {
                            continue;
                        }
                        // The gradient lock is held during the call, so the slot cannot be
                        // disposed or replaced while its data is being copied out.
                        result = this.dosinoGradient[i].GetDosinoGradientData();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance()
                    .LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
            }

            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");

            return result;          
        }
        
        /// <summary>
        /// Sets the valve disk position.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">The position[500 to 10000 steps].</param>
        /// <param name="rate">The liquid flow speed.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState GoPos(int device, int index, int position, double rate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [Position = {0}] -[Rate = {1}]",
                    position,
                    rate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_GOPOS);
                            if (packet != null)
                            {
                                // Callers pass a rate formatted from a double, so for ordinary
                                // finite values both rate commands receive the same numeric text.
                                // The position follows under ID 14 and the command with ID 13 and
                                // the stop condition comes last.
                                AddGoPosCommands(packet, device, index, position, rate.ToString(CultureInfo.InvariantCulture));
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Gradients Program.
        /// </summary>
        /// <param name="deviceID">the device ID.</param>
        /// <param name="index">The index.</param>
        /// <param name="data">The DosinoGradientTimeTableData.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState GradientProgram(int deviceID, int index, DosinoGradientTimeTableData data)
        {
            Debug.GetInstance().Log(
                Constants.ZONE_METHOD,
                "start");

            var result = ReturnState.InvalidAction;

            try
            {
                lock (this.mLockDosinoGradient)
                {
                    // Null data or a null GradientDosino only logs an error. When the arguments do
                    // not match the data's gradient Dosino, nothing is logged and InvalidAction is
                    // returned.
                    if (data?.GradientDosino != null)
                    {
                        // The call only proceeds when the caller's device and index match the
                        // gradient Dosino in the data. This stops one Dosino's call from
                        // reprogramming another unit's slot.
                        if (deviceID == data.GradientDosino.DeviceID &&
                            index == data.GradientDosino.Index)
                        {
                            // Send Status that it Programming
                            this.DosinGradient_StatusChanged(
                                data.GradientDosino.DeviceID,
                                data.GradientDosino.Index,
                                DeviceProperty.DosinoGradientPort,
                                -1,
                                ItemValueType.Integer);

                            // Any previous gradient in this slot is first told to send its
                            // initialise status, then it is unsubscribed and disposed, and a fresh
                            // instance with new event wiring takes its place.
                            this.CreateDosinoGradientInstance(data.GradientDosino.Index);

                            // Both units are switched into BURET mode before their volumes are
                            // read. Each mode change must return Ok, or the method returns that
                            // result at once.
                            result = this.mMainThread.ChangeDosinoSystemMode(
                                data.GradientDosino.DeviceID,
                                data.GradientDosino.Index,
                                Devices.Buret.DosinoSystemMode.BURET);

                            if (result != ReturnState.Ok)
                            {
                                Debug.GetInstance()
                                    .LogErrorFormat(
                                        Constants.ZONE_METHOD,
                                        "end [Result = {0}]",
                                        result);
                                return result;
                            }

                            // The tandem Dosino is only touched when TandemActive is set. With
                            // TandemActive false, TandemDosino is never dereferenced in this
                            // method.
                            if (data.TandemActive)
                            {
                                result = this.mMainThread.ChangeDosinoSystemMode(
                                    data.TandemDosino.DeviceID,
                                    data.TandemDosino.Index,
                                    Devices.Buret.DosinoSystemMode.BURET);

                                if (result != ReturnState.Ok)
                                {
                                    Debug.GetInstance()
                                        .LogErrorFormat(
                                            Constants.ZONE_METHOD,
                                            "end [Result = {0}]",
                                            result);
                                    return result;
                                }
                            }
                            // Get Volume from Tandem or Gradient
                            double actualVolume;
                            // The gradient unit's volume is read first. The tandem volume stays 0
                            // when there is no tandem, so RunGradientProgram always receives two
                            // numbers.
                            result = this.GetActualVolume(data.GradientDosino.DeviceID,
                                data.GradientDosino.Index, out actualVolume);
                            if (result == ReturnState.Ok)
                            {
                                double actualTandemVolume = 0;
                                if (data.TandemActive)
                                {
                                    // A failed tandem read overwrites the Ok from the first read,
                                    // which is why the result is checked again before the program
                                    // runs.
                                    result = this.GetActualVolume(data.TandemDosino.DeviceID, data.TandemDosino.Index, out actualTandemVolume);
                                }
                                if (result == ReturnState.Ok)
                                {
                                    // The slot chosen by the gradient Dosino's index receives both
                                    // volumes and the timetable. RunGradientProgram only prepares
                                    // the run; the thread starts at the end of this method.
                                    result = this.dosinoGradient[data.GradientDosino.Index].RunGradientProgram(actualVolume,
                                        actualTandemVolume, data);
                                    if (result == ReturnState.Ok)
                                    {
                                        // Both units move to their TubingDosingPort1 ports,
                                        // gradient first and tandem second, each through DU_Cock
                                        // with automatic rotation and notOver 4.
                                        result = this.SwitchPort(data);
                                        if (result == ReturnState.Ok)
                                        {
                                            // After the ports are set, both units go into DIS mode
                                            // in the same order in which they entered BURET mode,
                                            // each change checked for Ok.
                                            result = this.mMainThread.ChangeDosinoSystemMode(
                                                data.GradientDosino.DeviceID,
                                                data.GradientDosino.Index,
                                                Devices.Buret.DosinoSystemMode.DIS);

                                            if (result != ReturnState.Ok)
                                            {
                                                Debug.GetInstance()
                                                    .LogErrorFormat(
                                                        Constants.ZONE_METHOD,
                                                        "end [Result = {0}]",
                                                        result);
                                                return result;
                                            }

                                            if (data.TandemActive)
                                            {
                                                result = this.mMainThread.ChangeDosinoSystemMode(
                                                    data.TandemDosino.DeviceID,
                                                    data.TandemDosino.Index,
                                                    Devices.Buret.DosinoSystemMode.DIS);

                                                if (result != ReturnState.Ok)
                                                {
                                                    Debug.GetInstance()
                                                        .LogErrorFormat(
                                                            Constants.ZONE_METHOD,
                                                            "end [Result = {0}]",
                                                            result);
                                                    return result;
                                                }
                                            }

                                            // Each unit first receives DU_Init with its tubing
                                            // settings and then the gradient initialisation
                                            // command set, and the tandem only if the gradient
                                            // unit succeeded.
                                            result = this.InitializeGradientDosino(data);
                                            if (result == ReturnState.Ok)
                                            {
                                                // Port status 1 follows the -1 sent at the start of
                                                // the call. Because it passes through
                                                // DosinGradient_StatusChanged, it also produces a
                                                // DosinoGradientTime status for this slot.
                                                this.DosinGradient_StatusChanged(
                                                    data.GradientDosino.DeviceID,
                                                    data.GradientDosino.Index,
                                                    DeviceProperty.DosinoGradientPort,
                                                    1,
                                                    ItemValueType.Integer);

                                                // Starting the gradient thread is the last step, so
                                                // the events it raises run only after both units are
                                                // initialised. Its result becomes the method's
                                                // result.
                                                result = this.dosinoGradient[data.GradientDosino.Index].StartThread();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.GetInstance()
                                        .LogErrorFormat(
                                            Constants.ZONE_METHOD,
                                            Constants.EXCEPTION_GENERIC,
                                            "Failed to get Volume!"); 
                                }
                            }
                            else
                            {
                                Debug.GetInstance()
                                    .LogErrorFormat(
                                        Constants.ZONE_METHOD,
                                        Constants.EXCEPTION_GENERIC,
                                        "Failed to get Cylinder Volume!");
                            }
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogErrorFormat(
                            Constants.ZONE_METHOD,
                            Constants.EXCEPTION_GENERIC,
                            "DosinoGradientTimeTableData == null!");
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance()
                    .LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
            }

            Debug.GetInstance()
                .LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Initializes the trace items.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="onOff">The on off.</param>
        internal void InitializeTraceItems(int device, int index, int onOff)
        {
            try
            {
                // Only the two codes 0x0700 and 0x0800 do anything; any other onOff value sends
                // nothing. The code is also the value sent, so 0x0700 goes out as "1792" and
                // 0x0800 as "2048".
                switch (onOff)
                {
                    case 0x0700://TraceItemsOn
                        // IsTraceOn with addItem true marks the device as it checks. The first on
                        // request for a device returns false and sends the packet, and later on
                        // requests find the mark and send nothing.
                        if (!this.IsTraceOn(device, true))
                        {
                            var result = this.SetTraceItemsOnOff(
                            device,
                            index,
                            onOff);
                            if (result != ReturnState.Ok)
                            {
                                Debug.GetInstance().Log(Constants.ZONE_METHOD, $"SetTraceItemsOff = {result}");
                            }
                        }
                        break;
                    case 0x0800://TraceItemsOff
                        // The off case is sent only for devices marked on. The mark is removed
                        // here, so a later on request is sent again.
                        if (this.IsTraceOn(device))
                        {
                            // The mark is removed before the off packet is sent, so the next on
                            // request for this device is sent again whatever the off packet's
                            // result.
                            this.mHashtable.Remove(device);
                            var result = this.SetTraceItemsOnOff(
                               device,
                               index,
                               onOff);
                            if (result != ReturnState.Ok)
                            {
                                Debug.GetInstance().Log(Constants.ZONE_METHOD, $"SetTraceItemsOff = {result}");
                            }                            
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Determines whether this instance is dose in gradient idle.
        /// </summary>
        /// <returns>true if success, else false</returns>
        internal bool IsDoseInGradientIdle()
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            bool result = true;
            try
            {
                // The gradient lock keeps the slots stable while they are checked, so a slot
                // cannot be replaced between its null check and its Running check.
                lock (this.mLockDosinoGradient)
                {
                    for (var i = 0; i < 4; i++)
                    {
                        if (this.dosinoGradient[i] == null)
                        {
                            continue;
                        }

                        // The first slot found running decides the result, and the remaining slots
                        // are not checked.
                        if (this.dosinoGradient[i].Running)
                        {
                            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", false);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance()
                    .LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
                result = false;
            }
            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", result);
            return true;
        }

        /// <summary>
        /// Msm the state changed.
        /// </summary>
        /// <param name="instrumentID">The instrument ID.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="index">The index.</param>
        internal void MsmStateChanged(int instrumentID, int deviceID, int index)
        {
            try
            {
                lock (this.mLockDosinoRegeneration)
                {
                    if (this.dosinoRegenerationDictionary == null)
                        return;

                    // Every regeneration instance receives the notification whatever its key. Each
                    // instance decides from the instrument, device and index whether the
                    // notification concerns it.
                    foreach (var regeneration in this.dosinoRegenerationDictionary.Values)
                    {
                        regeneration.MsmStateChanged(instrumentID, deviceID, index);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                       Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Gets the piston position.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        internal ReturnState PistonPos(int device, int index, out int position)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            position = 0;

            try
            {
                lock (this.mGetLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        // Getting Data from Instrument
                        object value, description;
                        // Item 51 is read with the same 0x0B00 argument as the other getters. As
                        // in CockPos, integer parsing that fails still returns Ok with position 0.
                        if (this.mMainThread.GetItem(
                                device,
                                index,
                                51,
                                0x0B00,
                                null,
                                null,
                                out value,
                                out description) ==
                            ReturnState.Ok)
                        {
                            if (value != null)
                            {
                                int.TryParse(value.ToString(), out position);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Position = {0}] - [Result = {1}]",
                position,
                result);

            return result;
        }

        /// <summary>
        /// Gets the liquid volume. Unit:ul.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="volume">The volume.</param>
        /// <returns>
        /// returns the volume of the buret system. [Unit:ul].
        /// </returns>
        internal ReturnState Volume(int device, int index, out double volume)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                lock (this.mGetLockObject)
                {
                    Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "device={0}", device);
                    if (this.mMainThread != null)
                    {
                        // Getting Data from Instrument
                        object value, description;
                        // This read uses item 69108866, not item 49 used by GetActualVolume.
                        // DosinoRegeneration_RequestDosingVolumeEvent takes its reading from this
                        // method.
                        if (this.mMainThread.GetItem(
                                device,
                                index,
                                69108866,
                                0x0B00,
                                null,
                                null,
                                out value,
                                out description) == ReturnState.Ok)
                        {
                            if (value != null)
                            {
                                // As in GetActualVolume, the text is normalised by
                                // Misc.ReplaceDecimalPoint, and a parse failure leaves 0 with the
                                // result still Ok.
                                double.TryParse(Misc.ReplaceDecimalPoint(value.ToString()), out volume);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Volume = {0}] - [Result = {1}]",
                volume,
                result);

            return result;
        }

        /// <summary>
        /// Does a zero adjustment.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="revRate">The rotating rate.</param>
        /// <returns>
        /// returns <see cref="ReturnState.Ok" />, when the operation succeeded. <see cref="ReturnState" /> otherwise.
        /// </returns>
        internal ReturnState ZeroAdjust(int device, int index, double revRate)
        {
            Debug.GetInstance().LogFormat(
                    Constants.ZONE_METHOD,
                    "Start [RevRate = {0}]",
                    revRate);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.DOS_ZEROADJUST);
                            if (packet != null)
                            {
                                // The reverse rate goes out under ID 5, followed by the command
                                // with ID 15 that carries the stop condition on item 3145728.
                                AddZeroAdjustCommands(packet, device, index, revRate.ToString(CultureInfo.InvariantCulture));
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Get actual status
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="state">The state.</param>
        /// <returns>returns the actual state of the buret system</returns>
        private ReturnState ActualStatus(int device, int index, out int state)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            state = 0;

            try
            {
                lock (this.mGetLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        // Getting Data from Instrument
                        object value, description;
                        // Item 3145728 is the same item that every stop condition checks against
                        // -1 and the first item that SetTraceItems sets.
                        // DosinoRegeneration_RequestDosingStatusEvent passes the parsed value on
                        // to the regeneration instance.
                        if (this.mMainThread.GetItem(
                                device,
                                index,
                                3145728,
                                0x0B00,
                                null,
                                null,
                                out value,
                                out description) ==
                            ReturnState.Ok)
                        {
                            if (value != null)
                            {
                                int.TryParse(value.ToString(), out state);
                                result = ReturnState.Ok;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "End [Status = {0}] - [Result = {1}]",
                state,
                result);

            return result;
        }
        
        /// <summary>
        /// Adds the adjust commands.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="direction">The direction.</param>
        private static void AddAdjustCommands(Packet packet, int device, int index, int direction)
        {
            try
            {
                // The direction is set under ID 9 with service 5380 before the command that
                // carries the stop condition, so the setting is in place before that command is
                // processed.
                var serviceID = 5380;
                var ID = 9;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        direction.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                // Every Add...Commands helper ends with a command on service 1 whose value is 256.
                // Only this final command gets the stop condition.
                serviceID = 1;
                ID = 22;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    serviceID,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                // The condition holds item 3145728, DesiredValue "-1", NotEqual, TimeOut 10 and
                // the shared static ServiceID. The same object is attached to the command and to
                // the packet.
                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                // The same Condition instance is shared by the command and the packet, so any
                // change the processing code makes to it is visible through both lists.
                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                // The packet-level list is filled with the same condition, so the packet-level
                // check follows the final command's condition.
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the cock move for DU_Cock. The target port goes out under ID 19 with service
        /// 5380, then the command with ID 18 and value 256 carries the standard stop condition on
        /// item 3145728.
        /// </summary>
        private static void AddCockCommands(Packet packet, int device, int index, int port)
        {
            try
            {
                // The port is sent as invariant text. The valve disk settings that DU_Cock adds
                // before this stay in front of it in the command list.
                var serviceID = 5380;
                var ID = 19;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        port.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                // IDs 19 and 18 are specific to the cock move. The command with ID 18 is the last
                // in the packet, and only it carries the post condition.
                serviceID = 1;
                ID = 18;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    serviceID,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the empty sequence. Each of the three rates goes to the per-port rate parameter
        /// for the port its tube uses, then the outlet port goes under ID 28, then the command with
        /// ID 33 carries the stop condition.
        /// </summary>
        private static void AddEmptyCommands(
            Packet packet,
            int device,
            int index,
            int inPort,
            int outPort,
            int specPort,
            string inRate,
            string outRate,
            string specRate)
        {
            try
            {
                // GetSetType normalises the rate text and returns the service code used for that
                // command. Rates here come from invariant double formatting, so they take the
                // numeric branch.
                var type = GetSetType(ref inRate);
                int ID = (int)GetEmptyRateParameter(inPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        inRate,
                        string.Empty));

                type = GetSetType(ref outRate);
                ID = (int)GetEmptyRateParameter(outPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        outRate,
                        string.Empty));

                type = GetSetType(ref specRate);
                ID = (int)GetEmptyRateParameter(specPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        specRate,
                        string.Empty));

                // The outlet port is sent last among the setup commands, under ID 28 with service
                // 5380. The inlet and special ports only affect which rate parameter IDs were
                // chosen.
                type = 5380;
                ID = 28;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        outPort.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                // prepCommand is the last command and the only one with the stop condition,
                // matching the pattern of the other helpers.
                type = 1;
                ID = 33;
                var prepCommand = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                prepCommand.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(prepCommand);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the exchange sequence. The rate goes out under ID 5, the ID used for revRate in
        /// AddMakeStepCommands, then the command with ID 12 carries the stop condition.
        /// </summary>
        private static void AddExchangeCommands(Packet packet, int device, int index, string rate)
        {
            try
            {
                // The type code returned by GetSetType becomes the command's service argument, and
                // the normalised text becomes its value.
                var type = GetSetType(ref rate);
                int ID = 5;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        rate,
                        string.Empty));

                type = 1;
                ID = 12;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Adds at most one setup command: the port under ID 603 on device -1 with service 5380. A
        /// port below 0 adds nothing.
        /// </summary>
        private static void AddExchangeParameters(
            Packet packet,
            int index,
            Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType,
            int port)
        {
            try
            {
                // A port of 0 is still sent; only negative values, such as the -1 some callers
                // use, skip the command.
                if (port > -1)
                {
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            603,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            port.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Same shape as AddExchangeCommands with ID 10 as the final command.
        /// DosinGradient_DosingFillEvent reaches this through DU_Fill after switching to the fill
        /// port.
        /// </summary>
        private static void AddFillCommands(Packet packet, int device, int index, string rate)
        {
            try
            {
                var type = GetSetType(ref rate);
                int ID = 5;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        rate,
                        string.Empty));

                type = 1;
                ID = 10;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Sends the fill port under ID 603, and the same port value again under ID 211. Both
        /// commands use device -1 and service 5380, and both are skipped when the port is below 0.
        /// </summary>
        private static void AddFillParameters(
            Packet packet,
            int index,
            Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType,
            int port)
        {
            try
            {
                if (port > -1)
                {
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            603,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            port.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // This repeats the port check from above, so both commands are added or neither
                // is. ID 211 is also the ID that the MSBDosino tubing overload sets to the fixed
                // value 2.
                if (port > -1)
                {
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            211,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            port.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the go-to-position sequence: the rate under IDs 5 and 4, the position under ID
        /// 14, and the command with ID 13 that carries the stop condition.
        /// </summary>
        private static void AddGoPosCommands(Packet packet, int device, int index,
                    int position, string rate)
        {
            try
            {
                var type = GetSetType(ref rate);
                int ID = 5;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        rate,
                        string.Empty));

                // The second call receives the rate text already normalised by the first call. For
                // numeric text the result is unchanged, so IDs 5 and 4 receive the same value.
                type = GetSetType(ref rate);
                ID = 4;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        rate,
                        string.Empty));

                // The position is sent as an integer. DosinoRegeneration_GoPosEvent always asks
                // for 10000, the top of the 500 to 10000 step range given in GoPos's
                // documentation.
                type = 5380;
                ID = 14;

                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        position.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                // ID 13 is the final command of this sequence and the only one with the post
                // condition.
                type = 1;
                ID = 13;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Builds the gradient initialisation set: fixed values on device and index in a set order,
        /// ending with the command with ID 0 and value 256. Unlike the motion helpers, it attaches
        /// no stop condition.
        /// </summary>
        private static void AddInitGradientCommands(Packet packet, int device, int index,
                    Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType)
        {
            try
            {
                int ID = 1;
                string value = 0.ToString(CultureInfo.InvariantCulture);
                int serviceID = 5380;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                // The Dosino index itself is sent as the value of item 2097155, so each unit
                // receives its own index.
                ID = 2097155;
                value = index.ToString(CultureInfo.InvariantCulture);
                serviceID = 5380;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                ID = 47;
                // The float 0.3f is widened to double before formatting, so its binary rounding
                // shows up in the text, which reads about 0.30000001 rather than exactly 0.3.
                value = ((double)0.3f).ToString(CultureInfo.InvariantCulture);
                serviceID = 5120;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                // The same widening applies to 0.001f. The text then passes through GetSetType,
                // whose parse result picks the service code for ID 4.
                value = ((double)0.001f).ToString(CultureInfo.InvariantCulture);
                serviceID = GetSetType(ref value);
                ID = 4;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                // 1e+20 formats with the invariant culture in exponent form, as "1E+20", before
                // GetSetType parses it again and chooses the service code for ID 2.
                value = (1e+20).ToString(CultureInfo.InvariantCulture);
                serviceID = GetSetType(ref value);
                ID = 2;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                ID = 2097153;
                value = 1.ToString(CultureInfo.InvariantCulture);
                serviceID = 5120;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                ID = 2097154;
                value = 1.ToString(CultureInfo.InvariantCulture);
                serviceID = 5120;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                ID = 2097159;
                value = 1.ToString(CultureInfo.InvariantCulture);
                serviceID = 5120;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        value,
                        string.Empty));

                // The last command uses service 1 and value 256 like the final command of the
                // motion helpers, but it has no PostConditions, and the packet gets no post
                // condition either.
                serviceID = 1;
                ID = 0;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        serviceID,
                        type,
                        itemType,
                        256.ToString(CultureInfo.InvariantCulture),
                        string.Empty));
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the make-step sequence: direction under ID 9, volume under 27, forward rate
        /// under 4, reverse rate under 5, then the command with ID 26 that carries the stop
        /// condition.
        /// </summary>
        private static void AddMakeStepCommands(
            Packet packet, int device, int index, string volume,
            int direction, string fwdRate, string revRate)
        {
            try
            {
                // The variable named type holds the item ID here, and serviceID holds the service
                // code, which is the reverse of the naming in the other helpers.
                var type = 9;
                var serviceID = 5380;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        type,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        direction.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                serviceID = GetSetType(ref volume);
                type = 27;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        type,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        volume,
                        string.Empty));

                serviceID = GetSetType(ref fwdRate);
                type = 4;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        type,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        fwdRate,
                        string.Empty));

                serviceID = GetSetType(ref revRate);
                type = 5;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        type,
                        null,
                        null,
                        serviceID,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        revRate,
                        string.Empty));

                type = 26;
                serviceID = 1;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    type,
                    null,
                    null,
                    serviceID,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Adds the fill port under ID 603 on device -1 with service 5380 when the port is 0 or
        /// more, in the same way as AddExchangeParameters.
        /// </summary>
        private static void AddMakeStepParameters(
            Packet packet,
            int index,
            Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType,
            int port)
        {
            try
            {
                if (port > -1)
                {
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            603,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            port.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the preparation sequence. Each rate goes to the per-port parameter for its
        /// tube's port, then the outlet port goes under ID 36, then the command with ID 34 carries
        /// the stop condition.
        /// </summary>
        private static void AddPrepCommands(Packet packet, int device, int index,
            int inPort, int outPort, int specPort,
            string inRate, string outRate, string specRate)
        {
            try
            {
                var commandType = Command.COMMAND_TYPE.SET;

                var type = GetSetType(ref inRate);
                int ID = (int)GetPrepRateParameter(inPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        commandType,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        inRate,
                        string.Empty));

                type = GetSetType(ref outRate);
                ID = (int)GetPrepRateParameter(outPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        commandType,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        outRate,
                        string.Empty));

                type = GetSetType(ref specRate);
                ID = (int)GetPrepRateParameter(specPort);
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        commandType,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        specRate,
                        string.Empty));

                // Only the outlet port is sent explicitly here. The inlet and special ports reach
                // the instrument through the tubing setup commands that DU_Prep adds before this.
                type = 5380;
                ID = 36;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        commandType,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        outPort.ToString(CultureInfo.InvariantCulture),
                        string.Empty));

                // commandType is set to SET again although it already holds that value, so every
                // command in this packet is a SET.
                commandType = Command.COMMAND_TYPE.SET;
                type = 1;
                ID = 34;
                var prepCommand = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    commandType,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                prepCommand.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(prepCommand);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the to-end sequence: the forward rate under ID 4, then the command with ID 16
        /// that carries the stop condition on item 3145728.
        /// </summary>
        private static void AddToEndCommands(Packet packet, int device, int index, string fwdRate)
        {
            try
            {
                var type = GetSetType(ref fwdRate);
                int ID = 4;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        fwdRate,
                        string.Empty));

                type = 1;
                ID = 16;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Translates a method Dosino's tubing and valve settings into setup commands on device -1.
        /// Each tube uses a group of three IDs: x02 for length, x01 for diameter and x03 for port,
        /// with groups 300, 400, 600 and 500.
        /// </summary>
        private static void AddTubingParameters(Packet packet, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, MSBDosino methodDosino)
        {
            try
            {
                int ID, setType;

                // A number's invariant ToString always returns text, so the length and diameter
                // commands are always added. Only the port, rotation and not-over values can skip
                // their command, when they are below 0.
                string dosingPort1LengthStr = methodDosino.TubingDosingPort1.Length.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(dosingPort1LengthStr))
                {
                    setType = GetSetType(ref dosingPort1LengthStr);
                    ID = 302;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            dosingPort1LengthStr,
                            string.Empty));
                }

                string dosingPort1DiameterStr = methodDosino.TubingDosingPort1.Diameter.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(dosingPort1DiameterStr))
                {
                    setType = GetSetType(ref dosingPort1DiameterStr);
                    ID = 301;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            dosingPort1DiameterStr,
                            string.Empty));
                }

                // The port enum is cast to int, so a value of -1 or lower suppresses the ID 303
                // command while the length and diameter for this tube are still sent.
                var port = (int)methodDosino.TubingDosingPort1.Port;
                if (port > -1)
                {
                    setType = 5380;
                    ID = 303;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            port.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                string dosingPort2LengthStr = methodDosino.TubingDosingPort2.Length.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(dosingPort2LengthStr))
                {
                    setType = GetSetType(ref dosingPort2LengthStr);
                    ID = 402;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            dosingPort2LengthStr,
                            string.Empty));
                }

                string dosingPort2DiameterStr = methodDosino.TubingDosingPort2.Diameter.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(dosingPort2DiameterStr))
                {
                    setType = GetSetType(ref dosingPort2DiameterStr);
                    ID = 401;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            dosingPort2DiameterStr,
                            string.Empty));
                }

                var dosingPort = (int)methodDosino.TubingDosingPort2.Port;
                if (dosingPort > -1)
                {
                    setType = 5380;
                    ID = 403;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            dosingPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                string fillPortLengthStr = methodDosino.TubingFillPort.Length.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(fillPortLengthStr))
                {
                    setType = GetSetType(ref fillPortLengthStr);
                    ID = 602;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            fillPortLengthStr,
                            string.Empty));
                }

                string fillPortDiameterStr = methodDosino.TubingFillPort.Diameter.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(fillPortDiameterStr))
                {
                    setType = GetSetType(ref fillPortDiameterStr);
                    ID = 601;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            fillPortDiameterStr,
                            string.Empty));
                }

                var fillPort = (int)methodDosino.TubingFillPort.Port;
                if (fillPort > -1)
                {
                    setType = 5380;
                    ID = 603;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            fillPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                string specialPortLengthStr = methodDosino.TubingSpecialPort.Length.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(specialPortLengthStr))
                {
                    setType = GetSetType(ref specialPortLengthStr);
                    ID = 502;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specialPortLengthStr,
                            string.Empty));
                }

                string specialPortDiameterStr = methodDosino.TubingSpecialPort.Diameter.ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(specialPortDiameterStr))
                {
                    setType = GetSetType(ref specialPortDiameterStr);
                    ID = 501;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specialPortDiameterStr,
                            string.Empty));
                }

                var specialPort = (int)methodDosino.TubingSpecialPort.Port;
                if (specialPort > -1)
                {
                    setType = 5380;
                    ID = 503;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specialPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // GetValveRotation returns a CockMove, and the value sent under ID 203 is that
                // enum's own integer value. It therefore depends on CockMove's declaration and not
                // on the 0 to 3 codes that GetRotatingDirection produces for DU_Cock.
                var valveRotationDir = (int)GetValveRotation(methodDosino);
                if (valveRotationDir > -1)
                {
                    setType = 5380;
                    ID = 203;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            valveRotationDir.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // ValveNotOverPort goes under ID 202, the same ID AddValveDiskParameters uses for
                // DU_Cock's notOver, and is skipped when below 0.
                var valveNotOverPort = (int)methodDosino.ValveNotOverPort;
                if (valveNotOverPort > -1)
                {
                    setType = 5380;
                    ID = 202;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            valveNotOverPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // tandemMode is fixed at 2, so the check always passes and every DU_Init packet
                // ends with ID 211 set to "2".
                var tandemMode = 2;
                if (tandemMode > -1)
                {
                    setType = 5380;
                    ID = 211;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            methodDosino.Index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            tandemMode.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Builds tubing setup commands from explicit port roles for DU_Prep and Empty. Ports come
        /// first, then diameters, then lengths, each group ordered inlet, outlet, special.
        /// </summary>
        private static void AddTubingParameters(Packet packet, int index,
            Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType,
            int outPort, string outPortLength, string outPortDiameter,
            int specPort, string specPortLength, string specPortDiameter,
            int inPort, string inPortLength, string inPortDiameter,
            int airPort)
        {
            try
            {
                int ID, setType;

                // The inlet port is written to the 603 slot, the outlet to 303 and the special
                // tube to 403. The diameters and lengths below use the matching 60x, 30x and 40x
                // IDs.
                if (inPort > -1)
                {
                    setType = 5380;
                    ID = 603;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            inPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                if (outPort > -1)
                {
                    setType = 5380;
                    ID = 303;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            outPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                if (specPort > -1)
                {
                    setType = 5380;
                    ID = 403;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // The air port goes to ID 503. The 50x group gets no length or diameter from this
                // overload.
                if (airPort > -1)
                {
                    setType = 5380;
                    ID = 503;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            airPort.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                // Diameters and lengths are sent only for non-empty text. Both callers pass
                // invariant number text, so all six are sent and pass through GetSetType's numeric
                // branch.
                if (!string.IsNullOrEmpty(inPortDiameter))
                {
                    setType = GetSetType(ref inPortDiameter);
                    ID = 601;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            inPortDiameter,
                            string.Empty));
                }

                if (!string.IsNullOrEmpty(outPortDiameter))
                {
                    setType = GetSetType(ref outPortDiameter);
                    ID = 301;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            outPortDiameter,
                            string.Empty));
                }

                if (!string.IsNullOrEmpty(specPortDiameter))
                {
                    setType = GetSetType(ref specPortDiameter);
                    ID = 401;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specPortDiameter,
                            string.Empty));
                }

                if (!string.IsNullOrEmpty(inPortLength))
                {
                    setType = GetSetType(ref inPortLength);
                    ID = 602;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            inPortLength,
                            string.Empty));
                }

                if (!string.IsNullOrEmpty(outPortLength))
                {
                    setType = GetSetType(ref outPortLength);
                    ID = 302;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            outPortLength,
                            string.Empty));
                }

                if (!string.IsNullOrEmpty(specPortLength))
                {
                    setType = GetSetType(ref specPortLength);
                    ID = 402;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            specPortLength,
                            string.Empty));
                }

            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Adds the rotating direction under ID 203 and the not-over port under ID 202, on device
        /// -1 with service 5380. Either one is skipped when its value is below 0.
        /// </summary>
        private static void AddValveDiskParameters(
            Packet packet,
            int index,
            Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType,
            int rotatingDirection,
            int cockNotOver)
        {
            try
            {
                int ID;
                // A value of -1 opts out of a setting. DU_Cock always supplies a rotation code of
                // 0 to 3, so only cockNotOver can actually be skipped through this method.
                if (rotatingDirection > -1)
                {
                    ID = 203;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            rotatingDirection.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }

                if (cockNotOver > -1)
                {
                    ID = 202;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            -1,
                            index,
                            ID,
                            null,
                            null,
                            5380,
                            type,
                            itemType,
                            cockNotOver.ToString(CultureInfo.InvariantCulture),
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Appends the zero-adjust sequence: the reverse rate under ID 5, then the command with ID
        /// 15 that carries the stop condition on item 3145728.
        /// </summary>
        private static void AddZeroAdjustCommands(Packet packet, int device, int index, string revRate)
        {
            try
            {
                var type = GetSetType(ref revRate);
                int ID = 5;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        type,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.UNKNOWN_ITEM,
                        revRate,
                        string.Empty));

                type = 1;
                ID = 15;
                var command = CommonDecl.CreateCommand(
                    device,
                    index,
                    ID,
                    null,
                    null,
                    type,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    256.ToString(CultureInfo.InvariantCulture),
                    string.Empty);

                CommonDecl.Condition stopCondition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 3145728,
                    ServiceID = Dosino.ServiceID,
                    DesiredValue = "-1",
                    CompareOperator = CommonDecl.CompareOperator.NotEqual,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer,
                };

                command.PostConditions = new List<CommonDecl.Condition>() { stopCondition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(stopCondition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Creates the packet.
        /// </summary>
        /// <param name="device">the device.</param>
        /// <param name="index">The index.</param>
        /// <param name="type">the type.</param>
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
        {
            Packet packet = null;
            try
            {
                // Commands and both condition lists start empty, so the helpers can add to them
                // straight away. StartTime is 0 and the state is UNKNOWN until the caller marks
                // the packet BUSY.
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
                // The fresh Guid is the only link between this packet, its PacketHandler and the
                // completion report. Two packets must never share an ID, or a report could wake
                // the wrong waiter.
                packet.ID = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return packet;
        }

        /// <summary>
        /// Create new instance of Dosino Gradient
        /// </summary>
        /// <param name="index">The index.</param>
        private void CreateDosinoGradientInstance(int index)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // An existing gradient in the slot is asked to send its initialise status before
                // its events are detached. That status still reaches DosinGradient_StatusChanged
                // while the handlers are attached.
                if (this.dosinoGradient[index] != null)
                {
                    this.dosinoGradient[index].SendInitializeStatus();
                    this.DisposeDosinoGradientInstance(index);
                }

                // All seven events are wired to this object's handlers.
                // DisposeDosinoGradientInstance detaches the same seven before disposing, so a
                // replaced instance can no longer call back into this object.
                this.dosinoGradient[index] = new DosinoGradient();
                this.dosinoGradient[index].ContinueDosingEvent += this.DosinGradient_ContinueDosing;
                this.dosinoGradient[index].DosingRateChangedEvent += this.DosinGradient_DosingRateChanged;
                this.dosinoGradient[index].DosingFillEvent += this.DosinGradient_DosingFillEvent;
                this.dosinoGradient[index].DosingInitializeEvent += this.DosinGradient_DosingInitializeEvent;
                this.dosinoGradient[index].PauseDosingEvent += this.DosinGradient_PauseDosing;
                this.dosinoGradient[index].StatusChangedEvent += this.DosinGradient_StatusChanged;
                this.dosinoGradient[index].StopDosingEvent += this.DosinGradient_StopDosing;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Disposes instance of Dosino Gradient.
        /// </summary>
        /// <param name="index">The index.</param>
        private void DisposeDosinoGradientInstance(int index)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // An empty slot is left alone, which lets Dispose call this for all four slots
                // without checking them first.
                if (this.dosinoGradient[index] == null)
                    return;
                this.dosinoGradient[index].ContinueDosingEvent -= this.DosinGradient_ContinueDosing;
                this.dosinoGradient[index].DosingRateChangedEvent -= this.DosinGradient_DosingRateChanged;
                this.dosinoGradient[index].PauseDosingEvent -= this.DosinGradient_PauseDosing;
                this.dosinoGradient[index].DosingFillEvent -= this.DosinGradient_DosingFillEvent;
                this.dosinoGradient[index].DosingInitializeEvent -= this.DosinGradient_DosingInitializeEvent;
                this.dosinoGradient[index].StatusChangedEvent -= this.DosinGradient_StatusChanged;
                this.dosinoGradient[index].StopDosingEvent -= this.DosinGradient_StopDosing;
                // The instance is disposed only after its events are detached, so anything it
                // raises while being disposed no longer reaches these handlers.
                this.dosinoGradient[index].Dispose();
                this.dosinoGradient[index] = null;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Disposes instance of Dosino Regeneration.
        /// </summary>
        private void DisposeDosinoRegenerationInstance()
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                lock (this.mLockDosinoRegeneration)
                {
                    if (this.dosinoRegenerationDictionary == null)
                        return;

                    // Each regeneration is unsubscribed from all seven handlers before it is
                    // disposed, in the same pattern as the gradient teardown.
                    foreach (var regeneration in this.dosinoRegenerationDictionary.Values)
                    {
                        regeneration.GoPosEvent -= this.DosinoRegeneration_GoPosEvent;
                        regeneration.DuMakeStepEvent -= this.DosinoRegeneration_DuMakeStepEvent;
                        regeneration.MoveCockEvent -= this.DosinoRegeneration_MoveCockEvent;
                        regeneration.StatusChangedEvent -= this.DosinoRegeneration_StatusChangedEvent;
                        regeneration.RequestDosingStatusEvent -= this.DosinoRegeneration_RequestDosingStatusEvent;
                        regeneration.RequestDosingVolumeEvent -= this.DosinoRegeneration_RequestDosingVolumeEvent;
                        regeneration.StopDosingEvent -= this.DosinoRegeneration_StopDosingEvent;
                        regeneration.Dispose();
                    }

                    // The dictionary is cleared and then set to null. A later
                    // DosinoRegenerationProgram call would create a new dictionary and new
                    // instances through GetDosinoRegenerationInstance.
                    this.dosinoRegenerationDictionary.Clear();
                    this.dosinoRegenerationDictionary = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient continue dosing].
        /// </summary>
        /// <param name="deviceid">The deviceid.</param>
        /// <param name="index">The index.</param>
        /// <param name="eindOfRun">if set to <c>true</c> [eind of run].</param>
        private void DosinGradient_ContinueDosing(int deviceid, int index, bool eindOfRun)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // When the gradient reports the end of the run, the unit is re-initialised with
                // the gradient command set instead of being told to continue. Otherwise the
                // general device is asked to continue dosing.
                if (eindOfRun)
                {
                    this.InitializeGradientDosino(deviceid, index);
                }
                else
                {
                    if (this.mGeneralDevice != null)
                    {
                        this.mGeneralDevice.DosinoGradientContinue(deviceid, index);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient dosing fill event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="fillPort">The fill port.</param>
        /// <param name="fillRate">The fill rate.</param>
        private void DosinGradient_DosingFillEvent(int deviceID, int index, int fillPort, double fillRate)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The fill sequence is: stop dosing through the general device, move to the fill
                // port, wait one second, then fill. Each step runs only if the one before returned
                // Ok.
                var result = this.mGeneralDevice.DosinoGradientStop(deviceID, index);
                if (result == ReturnState.Ok)
                {
                    result = this.SwitchPort(deviceID, index, fillPort);
                    if (result == ReturnState.Ok)
                    {
                        // The one-second pause separates the port switch from the fill packet. The
                        // call blocks the thread that raised the gradient event.
                        Thread.Sleep(1000);
                        result = this.DU_Fill(deviceID, index, fillPort, fillRate);
                    }
                }
                Debug.GetInstance().Log(
                    Constants.ZONE_METHOD, "Result=" + result);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient dosing initialize event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="dosingPort">The dosing port.</param>
        private void DosinGradient_DosingInitializeEvent(int deviceID, int index, int dosingPort)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The port is switched first. Only when that succeeds does the unit get its
                // gradient initialisation, with half-second pauses before and after it.
                var result = this.SwitchPort(deviceID, index, dosingPort);
                if (result == ReturnState.Ok)
                {
                    // wait for switching port
                    Thread.Sleep(500);
                    result = this.InitializeGradientDosino(deviceID, index);
                    // wait for initialize
                    Thread.Sleep(500);
                }

                Debug.GetInstance().Log(
                    Constants.ZONE_METHOD, "Result=" + result);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }

            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient dosing rate changed].
        /// </summary>
        /// <param name="deviceid">The deviceid.</param>
        /// <param name="index">The index.</param>
        /// <param name="dosingrate">The dosingrate.</param>
        private void DosinGradient_DosingRateChanged(int deviceid, int index, double dosingrate)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The rate is logged to three decimals before being passed on. For example,
                // 0.12345 is logged as "0.123" in the current culture's format.
                Debug.GetInstance().Log(Constants.ZONE_METHOD, string.Format("{0:0.000}", dosingrate));
                if (this.mGeneralDevice != null)
                {
                    this.mGeneralDevice.DosinoGradientSetDosingRate(deviceid, index, dosingrate);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient pause dosing].
        /// </summary>
        /// <param name="deviceid">The deviceid.</param>
        /// <param name="index">The index.</param>
        /// <param name="eindOfRun">if set to <c>true</c> [eind of run].</param>
        private void DosinGradient_PauseDosing(int deviceid, int index, bool eindOfRun)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // A pause request is passed to the general device as a hold. The eindOfRun flag is
                // ignored here.
                if (this.mGeneralDevice != null)
                {
                    this.mGeneralDevice.DosinoGradientHold(deviceid, index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient status changed].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyID">The propertyID.</param>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        private void DosinGradient_StatusChanged(int deviceID, int index, DeviceProperty propertyID, object value, ItemValueType valueType)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The derived time status is raised first and the original status second.
                // Subscribers see the elapsed time for a port or ratio change before the change
                // itself.
                this.ParseDosinoGradientStatus(deviceID, index, propertyID);
                this.StatusChangedEvent?.Invoke(deviceID, index, propertyID, value, valueType);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosin gradient stop dosing].
        /// </summary>
        /// <param name="deviceid">The deviceid.</param>
        /// <param name="index">The index.</param>
        /// <param name="eindOfRun">if set to <c>true</c> [eind of run].</param>
        private void DosinGradient_StopDosing(int deviceid, int index, bool eindOfRun)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                if (this.mGeneralDevice != null)
                {
                    // Dosing is stopped through the general device first, and only then is the
                    // unit returned to BURET mode, under mLockObject so no packet from this
                    // instance is in flight at the same time.
                    this.mGeneralDevice.DosinoGradientStop(deviceid, index);
                    if (this.mMainThread != null)
                    {
                        // mLockObject is only taken when both mGeneralDevice and mMainThread are
                        // present; without a general device the mode change is skipped too.
                        lock (this.mLockObject)
                        {
                            var result = this.mMainThread.ChangeDosinoSystemMode(deviceid, index,
                                Devices.Buret.DosinoSystemMode.BURET);
                            if (result != ReturnState.Ok)
                            {
                                Debug.GetInstance()
                                    .LogErrorFormat(
                                        Constants.ZONE_METHOD,
                                        "end [Result = {0}]",
                                        result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regenration go position event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="dosingRate">The dosing rate.</param>
        private void DosinoRegeneration_GoPosEvent(int deviceID, int index, double dosingRate)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The regeneration asks for position 10000 at its dosing rate. A failed move stops
                // the regeneration so it does not continue from an unknown piston position.
                var result = this.GoPos(deviceID, index, 10000, dosingRate);
                if (result != ReturnState.Ok)
                {
                    // The lock is taken only after GoPos returns, so this handler never holds the
                    // regeneration lock and mLockObject together.
                    lock (this.mLockDosinoRegeneration)
                    {
                        var regeneration = this.GetDosinoRegenerationInstance(deviceID);
                        if (regeneration != null)
                        {
                            regeneration.StopRegeneration();
                        }
                    }
                    Debug.GetInstance().LogErrorFormat(
                        Constants.ZONE_METHOD,
                        "Result=" + result);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration make step event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="fillPort">The fill port.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="fwdRate">The FWD rate.</param>
        /// <param name="revRate">The rev rate.</param>
        private void DosinoRegeneration_DuMakeStepEvent(int deviceID, int index, int fillPort,
            double volume, Direction direction, double fwdRate, double revRate)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // The step parameters are passed on unchanged. As with GoPos, a failure stops the
                // regeneration for this device and logs the result.
                var result = this.DU_MakeStep(deviceID, index, fillPort, volume, direction, fwdRate, revRate);
                if (result != ReturnState.Ok)
                {
                    lock (this.mLockDosinoRegeneration)
                    {
                        var regeneration = this.GetDosinoRegenerationInstance(deviceID);
                        if (regeneration != null)
                        {
                            regeneration.StopRegeneration();
                        }
                    }
                    Debug.GetInstance().LogErrorFormat(
                        Constants.ZONE_METHOD,
                        "Result=" + result);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration move cock event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port.</param>
        private void DosinoRegeneration_MoveCockEvent(int deviceID, int index, int port)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // Cock moves requested by the regeneration use SwitchPort, so they always use
                // automatic rotation with notOver 4.
                var result = this.SwitchPort(deviceID, index, port);
                if (result != ReturnState.Ok)
                {
                    lock (this.mLockDosinoRegeneration)
                    {
                        var regeneration = this.GetDosinoRegenerationInstance(deviceID);
                        if (regeneration != null)
                        {
                            regeneration.StopRegeneration();
                        }
                    }
                    Debug.GetInstance().LogErrorFormat(
                        Constants.ZONE_METHOD,
                        "Result=" + result);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration status changed event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyID">The propertyID.</param>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        private void DosinoRegeneration_StatusChangedEvent(int deviceID, int index, DeviceProperty propertyID, object value, ItemValueType valueType)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                // Regeneration status is forwarded unchanged. Unlike gradient status, it goes
                // through no parsing step and no derived time event.
                this.StatusChangedEvent?.Invoke(deviceID, index, propertyID, value, valueType);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration request dosing status event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        private void DosinoRegeneration_RequestDosingStatusEvent(int deviceID, int index)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                int state;
                // The status read happens outside the regeneration lock, and only the hand-back to
                // the instance takes the lock. A failed read sends nothing to the regeneration.
                var result = this.ActualStatus(deviceID, index, out state);
                if (result == ReturnState.Ok)
                {
                    lock (this.mLockDosinoRegeneration)
                    {
                        var regeneration = this.GetDosinoRegenerationInstance(deviceID);
                        // GetDosinoRegenerationInstance creates and starts an instance if none
                        // exists for this device, so a status request for an unknown device builds
                        // a new regeneration.
                        regeneration?.StateChanged(deviceID, state);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration request dosing volume event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        private void DosinoRegeneration_RequestDosingVolumeEvent(int deviceID, int index)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            try
            {
                double volume;
                // The volume is reported as a DosinoRegenerationVolume status of type Float. A
                // failed read raises no event.
                var result = this.Volume(deviceID, index, out volume);
                if (result == ReturnState.Ok)
                {
                    this.StatusChangedEvent?.Invoke(deviceID, index, DeviceProperty.DosinoRegenerationVolume, volume,
                        ItemValueType.Float);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Called when [dosino regeneration stop dosing event].
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        private void DosinoRegeneration_StopDosingEvent(int deviceID, int index)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            try
            {
                // The trace-off request is sent before stopping, and it only goes out if the
                // device was marked by an earlier trace-on request.
                this.InitializeTraceItems(deviceID, index, 0x0800);

                if (this.mGeneralDevice != null)
                {
                    this.mGeneralDevice.Stop(deviceID);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Initializes the gradient dosino.
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private ReturnState DU_InitializeGradientDosino(int deviceID, int index)
        {
            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "Start [DeviceID = {0}] - [Index = {1}]", deviceID, index);

            ReturnState result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(deviceID, index, Packet.PACKET_TYPE.DOS_DU_GRADIENT_INIT);
                            if (packet != null)
                            {
                                // The device and index given are used for every command, and the
                                // index is also sent as a value. The packet type
                                // DOS_DU_GRADIENT_INIT selects the reply timeout in ProcessPacket.
                                AddInitGradientCommands(packet, deviceID, index, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM);
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Gets the instance of Dosino Regeneration for <paramref name="deviceID"/>.
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <returns>instance of Dosino Regeneration or null when failed.</returns>
        private DosinoRegeneration GetDosinoRegenerationInstance(int deviceID)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            DosinoRegeneration result = null;
            try
            {
                // Callers hold mLockDosinoRegeneration around this method, and that lock is what
                // guards the lazy creation and the insertion below.
                if (this.dosinoRegenerationDictionary == null)
                {
                    this.dosinoRegenerationDictionary = new Dictionary<int, DosinoRegeneration>();
                }

                // A missing key creates a new instance, wires all seven events, stores it and
                // starts its thread. An existing key returns the stored instance untouched.
                if (!this.dosinoRegenerationDictionary.ContainsKey(deviceID))
                {
                    var regeneration = new DosinoRegeneration();
                    regeneration.GoPosEvent += this.DosinoRegeneration_GoPosEvent;
                    regeneration.DuMakeStepEvent += this.DosinoRegeneration_DuMakeStepEvent;
                    regeneration.MoveCockEvent += this.DosinoRegeneration_MoveCockEvent;
                    regeneration.StatusChangedEvent += this.DosinoRegeneration_StatusChangedEvent;
                    regeneration.RequestDosingStatusEvent += this.DosinoRegeneration_RequestDosingStatusEvent;
                    regeneration.RequestDosingVolumeEvent += this.DosinoRegeneration_RequestDosingVolumeEvent;
                    regeneration.StopDosingEvent += this.DosinoRegeneration_StopDosingEvent;
                    this.dosinoRegenerationDictionary.Add(deviceID, regeneration);

                    // The thread starts after the instance is in the dictionary. Events raised
                    // immediately can therefore find it through this method.
                    regeneration.StartThread();

                    result = regeneration;
                }
                else
                {
                    DosinoRegeneration regeneration;
                    // The key was just found, so this lookup succeeds. The result is null only if
                    // an exception was logged.
                    if (this.dosinoRegenerationDictionary.TryGetValue(deviceID, out regeneration))
                    {
                        result = regeneration;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
            return result;
        }

        /// <summary>
        /// Gets the empty rate parameter.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        private static BURET_PARAM_ID GetEmptyRateParameter(int port)
        {
            var result = BURET_PARAM_ID.BURET_EMPTY_RATE1;
            try
            {
                // Ports 1 to 4 pick their own empty-rate parameter. Any other port, such as 0 or
                // 5, falls back to BURET_EMPTY_RATE1, the default set above.
                switch (port)
                {
                    case 1:
                        result = BURET_PARAM_ID.BURET_EMPTY_RATE1;
                        break;
                    case 2:
                        result = BURET_PARAM_ID.BURET_EMPTY_RATE2;
                        break;
                    case 3:
                        result = BURET_PARAM_ID.BURET_EMPTY_RATE3;
                        break;
                    case 4:
                        result = BURET_PARAM_ID.BURET_EMPTY_RATE4;
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return result;
        }

        /// <summary>
        /// Gets the prep rate parameter.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        private static BURET_PARAM_ID GetPrepRateParameter(int port)
        {
            var result = BURET_PARAM_ID.BURET_PREP_DU_RATE1;
            try
            {
                // Same mapping as GetEmptyRateParameter but with the preparation rate parameters.
                // For example, port 3 gives BURET_PREP_DU_RATE3 and port 7 gives
                // BURET_PREP_DU_RATE1.
                switch (port)
                {
                    case 1:
                        result = BURET_PARAM_ID.BURET_PREP_DU_RATE1;
                        break;
                    case 2:
                        result = BURET_PARAM_ID.BURET_PREP_DU_RATE2;
                        break;
                    case 3:
                        result = BURET_PARAM_ID.BURET_PREP_DU_RATE3;
                        break;
                    case 4:
                        result = BURET_PARAM_ID.BURET_PREP_DU_RATE4;
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return result;
        }

        /// <summary>
        /// Gets the rotating direction.
        /// </summary>
        /// <param name="move">The move.</param>
        /// <returns></returns>
        private static int GetRotatingDirection(CockMove move)
        {
            // The default of 2 is the same code as CK_MV_Auto, so an unlisted enum value behaves
            // like automatic rotation.
            var result = 2;
            try
            {
                switch (move)
                {
                    case CockMove.CK_MV_Desc:
                        result = 0;
                        break;
                    case CockMove.CK_MV_Asc:
                        result = 1;
                        break;
                    case CockMove.CK_MV_Auto:
                        result = 2;
                        break;
                    case CockMove.CK_MV_NotOver:
                        result = 3;
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return result;
        }

        /// <summary>
        /// Gets the type of the set.
        /// </summary>
        /// <param name="meaning">The meaning.</param>
        /// <returns></returns>
        private static int GetSetType(ref string meaning)
        {
            // Returns 5636 with canonical invariant text when the value parses as a number.
            // Otherwise it returns 5120 and maps recognised meaning keywords to a code from 0 to
            // 5.
            var type = 5120;

            var result = meaning;
            try
            {
                double value;
                // The numeric branch re-formats the parsed value. For example, "0.50" becomes
                // "0.5" with type 5636, so the instrument always receives the shortest invariant
                // text.
                if (double.TryParse(Misc.ReplaceDecimalPoint(meaning), out value))
                {
                    result = value.ToString(CultureInfo.InvariantCulture);
                    type = 5636;
                }
                else
                {
                    // Keywords match without regard to case. For example, "max" becomes "MAX",
                    // equals MEANING_TYPE.MAX.ToString() and yields "3" with type 5120.
                    // Unrecognised text is passed on unchanged with type 5120.
                    if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.VALUE.ToString()))
                    {
                        result = 0.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.OFF.ToString()))
                    {
                        result = 1.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.MIN.ToString()))
                    {
                        result = 2.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.MAX.ToString()))
                    {
                        result = 3.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.INVALID.ToString()))
                    {
                        result = 4.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (meaning.ToUpper().Equals(Common.COMMONid.MEANING_TYPE.AUTO.ToString()))
                    {
                        result = 5.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            // The ref parameter is written once at the end, so even when an exception is logged
            // the caller gets either the original or the converted text, never a partial value.
            meaning = result;
            return type;
        }

        /// <summary>
        /// Gets the length of the tube.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns></returns>
        private static float GetTubeLengthCentimeter(double volume)
        {
            // Length is volume divided by the cross-section π × d² / 4 of a 2 mm bore, which is π
            // mm², then divided by 10 to go from millimetres to centimetres. For example, 31.4 µl
            // gives about 1.0.
            return (float)(volume * 4 / ((float)Math.Pow(2, 2) * (float)Math.PI * 10)); // Inner diameter of tubing fixed to 2mm;
        }

        /// <summary>
        /// Gets the valve rotation.
        /// </summary>
        /// <param name="methodDosino">The methodDosino.</param>
        /// <returns></returns>
        private static CockMove GetValveRotation(MSBDosino methodDosino)
        {
            CockMove result = CockMove.CK_MV_Auto;
            // The cast reads the method's rotating direction as 0 to 3. Note the pairing: 0 maps
            // to CK_MV_Asc and 1 to CK_MV_Desc, and any other value keeps CK_MV_Auto.
            switch ((int)methodDosino.ValveRotatingDirection)
            {
                case 0x0:
                    result = CockMove.CK_MV_Asc;
                    break;
                case 0x1:
                    result = CockMove.CK_MV_Desc;
                    break;
                case 0x2:
                    result = CockMove.CK_MV_Auto;
                    break;
                case 0x3:
                    result = CockMove.CK_MV_NotOver;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Initializes the gradient dosino.
        /// </summary>
        /// <param name="data">The DosinoGradientTimeTableData.</param>
        /// <returns></returns>
        private ReturnState InitializeGradientDosino(DosinoGradientTimeTableData data)
        {
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "Start");

            var result = ReturnState.InvalidAction;

            try
            {
                // mLockObject is held across both units' initialisation. DU_Init and
                // DU_InitializeGradientDosino take the same lock again on this thread, which
                // Monitor allows, so no other packet from this instance can interleave.
                lock (this.mLockObject)
                {
                    int deviceID = data.GradientDosino.DeviceID;
                    int index = data.GradientDosino.Index;
                    // The gradient unit gets DU_Init and then the gradient command set. The tandem
                    // gets the same two steps only if the gradient unit's steps returned Ok.
                    result = this.DU_Init(data.GradientDosino);
                    if (result == ReturnState.Ok)
                    {
                        result = this.InitializeGradientDosino(deviceID, index);
                        // deviceID and index are overwritten with the tandem's values, so the
                        // gradient initialisation that follows targets the tandem unit.
                        if (data.TandemDosino != null & data.TandemActive && result == ReturnState.Ok)
                        {
                            result = this.DU_Init(data.TandemDosino);
                            if (result == ReturnState.Ok)
                            {
                                deviceID = data.TandemDosino.DeviceID;
                                index = data.TandemDosino.Index;
                                result = this.InitializeGradientDosino(deviceID, index);
                            }
                        }
                    }

                    if (result != ReturnState.Ok)
                    {
                        Debug.GetInstance().LogErrorFormat(
                            Constants.ZONE_METHOD,
                            Constants.EXCEPTION_GENERIC + ": {1}", "InitializeGradientDosino", result);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance()
                    .LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION_GENERIC, ex);
            }

            Debug.GetInstance()
                .LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Initializes the gradient dosino.
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private ReturnState InitializeGradientDosino(int deviceID, int index)
        {
            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "Start");
            ReturnState result = ReturnState.InvalidAction;
            try
            {
                // This wrapper only adds logging and exception handling around
                // DU_InitializeGradientDosino. The ContinueDosing and DosingInitialize handlers
                // use it to re-initialise a single unit.
                result = this.DU_InitializeGradientDosino(deviceID, index);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(Constants.ZONE_METHOD, "end [Result = {0}]", result);

            return result;
        }

        /// <summary>
        /// Determines whether [is trace on] [the specified device id].
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="addItem">if set to <c>true</c> [add item].</param>
        /// <returns>true if success, else false.</returns>
        private bool IsTraceOn(int deviceID, bool addItem = false)
        {
            var result = false;
            try
            {
                if (this.mHashtable != null)
                {
                    // Keys are compared as text. A device stored as 5 matches a request for 5
                    // because both format as "5", so the check does not rely on the boxed key's
                    // type.
                    if (this.mHashtable.Cast<DictionaryEntry>().Any(entry => entry.Key.ToString() == deviceID.ToString(CultureInfo.InvariantCulture)))
                    {
                        result = true;
                    }

                    // With addItem true, an unmarked device is marked here and the method still
                    // returns false. The caller sees the device as not yet on, and later calls see
                    // it as on.
                    if (!result & addItem)
                    {
                        this.mHashtable.Add(deviceID, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Constants.ZONE_EXCEPTION_ERROR, Constants.EXCEPTION, ex);
            }

            return result;
        }

        /// <summary>
        /// Called when [packet completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="packet">The packet.</param>
        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                // Every completed packet reported by the main thread passes through here. Packets
                // sent by other components find no matching handler and are ignored.
                if (packet != null)
                {
                    this.ReportPacketHandlerCompleteted(packet);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Parses the dosing gradient status.
        /// </summary>
        /// <param name="deviceID">The deviceID.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyID">The propertyID.</param>
        private void ParseDosinoGradientStatus(int deviceID, int index, DeviceProperty propertyID)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            try
            {
                lock (this.mLockDosinoGradient)
                {
                    // Only port and ratio changes produce a derived time status. Flow and volume
                    // changes, and any other property, are forwarded by the caller without one.
                    switch (propertyID)
                    {
                        case DeviceProperty.DosinoGradientFlow:
                            break;
                        case DeviceProperty.DosinoGradientPort:
                            if (this.dosinoGradient[index] != null)
                            {
                                // The elapsed time since the slot's StartTime is sent as TimeSpan
                                // text. For example, 90.5 seconds becomes "00:01:30.5000000". An
                                // empty slot sends no time status.
                                var runTime = TimeSpan.FromMilliseconds((DateTime.Now - this.dosinoGradient[index].StartTime).TotalMilliseconds);
                                this.StatusChangedEvent?.Invoke(deviceID, index, DeviceProperty.DosinoGradientTime, runTime.ToString(), ItemValueType.String);
                            }
                            break;
                        case DeviceProperty.DosinoGradientRatio:
                            if (this.dosinoGradient[index] != null)
                            {
                                var runTime = TimeSpan.FromMilliseconds((DateTime.Now - this.dosinoGradient[index].StartTime).TotalMilliseconds);
                                this.StatusChangedEvent?.Invoke(deviceID, index, DeviceProperty.DosinoGradientTime, runTime.ToString(), ItemValueType.String);
                            }
                            break;
                        case DeviceProperty.DosinoGradientVolume:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
        }

        /// <summary>
        /// Sets the trace items.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="setType">The Set Type.</param>
        /// <param name="type">The Type.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="value">The value.</param>
        private static void SetTraceItems(
            Packet packet,
            int device,
            int index,
            int setType,
            Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType,
            string value)
        {
            try
            {
                // The on or off value is written to item 3145728 on the given index. That is the
                // item the stop conditions check and that ActualStatus reads.
                var ID = 3145728;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        ID,
                        null,
                        null,
                        setType,
                        type,
                        itemType,
                        value,
                        string.Empty));

                // The same value is then written to item 1048578 on indices 0 to 8, whatever index
                // was requested, so one packet carries ten commands in all.
                for (var i = 0; i < 9; i++)
                {
                    ID = 1048578;
                    packet.Commands.Add(
                        CommonDecl.CreateCommand(
                            device,
                            i,
                            ID,
                            null,
                            null,
                            setType,
                            type,
                            itemType,
                            value,
                            string.Empty));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Sets the trace items on/off.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="onOff">The on/off.</param>
        /// <returns></returns>
        private ReturnState SetTraceItemsOnOff(int device, int index, int onOff)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");

            ReturnState result = ReturnState.InvalidAction;
            try
            {
                lock (this.mLockObject)
                {
                    if (this.mMainThread != null)
                    {
                        if (index > -2)
                        {
                            var packet = CreatePacket(device, index, Packet.PACKET_TYPE.TRACE_ON_OFF);
                            if (packet != null)
                            {
                                // The set type is fixed at 1 rather than coming from GetSetType,
                                // and the onOff code goes out as decimal text, for example "1792"
                                // for 0x0700.
                                SetTraceItems(
                                    packet,
                                    device,
                                    index,
                                    1,
                                    Command.COMMAND_TYPE.SET,
                                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                                    onOff.ToString(CultureInfo.InvariantCulture));

                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = this.ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().LogFormat(
                Constants.ZONE_METHOD,
                "end [Result = {0}]",
                result);

            return result;
        }

        /// <summary>
        /// Switches the port.
        /// </summary>
        /// <param name="data">The DosinoGradientTimeTableData.</param>
        /// <returns></returns>
        private ReturnState SwitchPort(DosinoGradientTimeTableData data)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            var result = ReturnState.InvalidAction;
            try
            {
                int deviceID = data.GradientDosino.DeviceID;
                int index = data.GradientDosino.Index;
                // Each unit is moved to its own TubingDosingPort1 port, cast from the enum to the
                // integer port number.
                var port = (int)data.GradientDosino.TubingDosingPort1.Port;
                result = this.SwitchPort(deviceID, index, port);
                // The tandem is switched only when it exists, is active and the gradient unit's
                // switch succeeded. The tandem's result then replaces the gradient unit's.
                if (data.TandemDosino != null & data.TandemActive && result == ReturnState.Ok)
                {
                    deviceID = data.TandemDosino.DeviceID;
                    index = data.TandemDosino.Index;
                    port = (int)data.TandemDosino.TubingDosingPort1.Port;
                    result = this.SwitchPort(deviceID, index, port);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
            return result;
        }

        /// <summary>
        /// Switches the port.
        /// </summary>
        /// <param name="deviceID">The Device ID.</param>
        /// <param name="index">The Dosino index.</param>
        /// <param name="port">The PortID.</param>
        /// <returns></returns>
        private ReturnState SwitchPort(int deviceID, int index, int port)
        {
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "start");
            var result = ReturnState.InvalidAction;
            try
            {
                // Every port switch in this class goes through here, with automatic rotation and
                // notOver 4, so changing these two values changes gradient, fill and regeneration
                // valve moves together.
                result = this.DU_Cock(deviceID, index, port, CockMove.CK_MV_Auto, 4);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                   Constants.ZONE_EXCEPTION_ERROR,
                   Constants.EXCEPTION,
                   ex);
            }
            Debug.GetInstance().Log(Constants.ZONE_METHOD, "end");
            return result;
        }

        /// <summary>
        /// Creates report packet handler.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            PacketHandler result = null;
            try
            {
                lock (this.lockPacketArrayHandler)
                {
                    // The handler list is created lazily on the first packet and set to null again
                    // by ReleasePacketHandlerArray. The next packet after that creates a new list.
                    if (this.mPacketHandlerArray == null)
                    {
                        this.mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(this.mPacketHandlerArray);
                    }
                    // The handler is keyed by the packet's Guid and is added under
                    // lockPacketArrayHandler, the same lock that ReportPacketHandlerCompleteted
                    // takes when it looks up handlers.
                    var packet = new PacketHandler(id);
                    this.mPacketHandlerArray.Add(packet);
                    result = packet;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return result;
        }

        /// <summary>
        /// Processes the packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                // The handler is registered before the packet is queued. A report arriving
                // immediately after AddPacketToMainArray would otherwise find no handler, and the
                // wait would run into its timeout.
                var packetHandler = this.CreateReportPacketHandler(packet.ID);
                // Queuing hands the packet to the main thread. The calling thread then blocks
                // below while still holding whichever lock its caller took, usually mLockObject.
                CommonDecl.AddPacketToMainArray(this.mMainThread, packet);

                // The timeout comes from the packet type. On timeout the method only logs and goes
                // on to read the handler state, which decides the result as usual.
                if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    Debug.GetInstance().LogError(
                        Constants.ZONE_METHOD,
                        "Timed out waiting for Packet Reply");
                }

                // Only a COMPLETED report turns the result into Ok. Any other state, or no report
                // at all, returns the result the caller passed in, which in this class is
                // InvalidAction.
                if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    result = ReturnState.Ok;
                }
                // The handler is removed after every wait, completed or not. A report that arrives
                // after a timeout then finds no handler and does nothing.
                this.RemovePacketHandlerCompleteted(packetHandler.ID);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
            return result;
        }

        /// <summary>
        /// Releases the packet handler array.
        /// </summary>
        private void ReleasePacketHandlerArray()
        {
            try
            {
                lock (this.lockPacketArrayHandler)
                {
                    if (this.mPacketHandlerArray == null) return;
                    // Setting every reply handle releases all threads blocked in ProcessPacket
                    // during Dispose. Their handlers keep whatever state they had, so they return
                    // without Ok unless a report already arrived.
                    foreach (var element in this.mPacketHandlerArray)
                    {
                        var packetHandler = (PacketHandler)element;
                        packetHandler.PacketReplyHandler.Set();
                    }
                    // Clearing and nulling the list means the removal calls that follow from the
                    // woken ProcessPacket threads return early without error.
                    this.mPacketHandlerArray.Clear();
                    this.mPacketHandlerArray = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Reports the packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        private void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (this.lockPacketArrayHandler)
                {
                    if (this.mPacketHandlerArray == null) return;
                    foreach (var element in this.mPacketHandlerArray)
                    {
                        var handler = (PacketHandler)element;
                        // Handlers are matched on the packet Guid, and the loop stops at the first
                        // match, since each packet gets exactly one handler.
                        if (handler.ID != packet.ID)
                        {
                            continue;
                        }
                        // The state is copied before the handle is set, so the woken ProcessPacket
                        // thread already sees the final state when it checks for COMPLETED.
                        handler.PacketcState = packet.State;
                        handler.PacketReplyHandler.Set();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }

        /// <summary>
        /// Removes the packet.
        /// </summary>
        /// <param name="id">The id.</param>
        private void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (this.lockPacketArrayHandler)
                {
                    if (this.mPacketHandlerArray == null) return;
                    // Index-based removal with a break stops after the first match, so removing
                    // during the loop does not skip an element.
                    for (int i = 0; i < this.mPacketHandlerArray.Count; i++)
                    {
                        var handler = (PacketHandler)this.mPacketHandlerArray[i];
                        if (handler.ID != id)
                        {
                            continue;
                        }
                        this.mPacketHandlerArray.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(
                    Constants.ZONE_EXCEPTION_ERROR,
                    Constants.EXCEPTION,
                    ex);
            }
        }
        #endregion Private Methods
    }
}
