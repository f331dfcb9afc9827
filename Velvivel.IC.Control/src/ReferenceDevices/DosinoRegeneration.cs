/*
 * Drives a dosing device through a regeneration run on a background thread. Each second the worker
 * loop advances a step machine that turns the valve cock, discharges the cylinder, then repeatedly
 * aspirates and doses each active solution in cylinder-sized portions. Commands leave the class
 * only as events carrying the current solution's device ID and index. The machine waits in
 * WAIT_FOR_IDLE until StateChanged reports the device idle before it takes the queued next step.
 * Callers start the worker with StartThread and load the run with StartRegeneration; the run
 * begins only when MsmStateChanged arrives for that same instrument, device and index.
 * StopRegeneration freezes the machine until the next matching MsmStateChanged, and the step,
 * solution and stop fields are shared between the worker loop and these public methods.
 */
using System;
using System.Threading;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Control.ReferenceDevices
{
    public class DosinoRegeneration : IDisposable
    {
        /// <summary>
        /// Rate passed with the GoPos command at the start of each run, and reported as the
        /// gradient flow just before it.
        /// </summary>
        private const double DISCHARGE_SPEED = 1.00;
        /// <summary>
        /// Valve port the cock is turned to first, before the cylinder is discharged.
        /// </summary>
        private const int PORT_ENDPOS = 1;
        /// <summary>
        /// Pause in milliseconds before each pass of the step machine, so every transition,
        /// including each WAIT_FOR_IDLE check, takes at least a second.
        /// </summary>
        private const int SLEEPTIME_WATCHREGENERATION = 1000;
        
        /// <summary>
        /// Guards creation and starting of the worker thread in StartThread; no other method takes
        /// this lock.
        /// </summary>
        private readonly object lockBackgroundWorkerObject = new object();

        /// <summary>
        /// Solution being worked on. Every Raise method sends nothing while it or its device is
        /// null, and StateChanged only accepts states for its device.
        /// </summary>
        private DosingSolution currentSolution;
        /// <summary>
        /// Which solution RetrieveNextSolution looks at next: 0 means solution 1, 1 means solution
        /// 2, and any other value means none is left.
        /// </summary>
        private int currentSolutionIndex = 0;
        private Thread backgroundWorker;
        /// <summary>
        /// Step the worker executes on its next pass; each case is named after the action just
        /// finished and issues the command that follows it.
        /// </summary>
        private DosinoRegenerationStep currentStep;
        /// <summary>
        /// Largest portion moved per aspirate and dose cycle. It is read from the device's Volume
        /// in StartRegeneration and cleared to 0 when the worker thread starts.
        /// </summary>
        private int cylinderVolume = 0;
        private ManualResetEvent manualResetWait = new ManualResetEvent(false);
        /// <summary>
        /// Step that WAIT_FOR_IDLE moves to once the device reports idle; UNKNOWN when nothing is
        /// queued.
        /// </summary>
        private DosinoRegenerationStep nextStep;
        /// <summary>
        /// The IDLE step starts a new run only while this is true. MsmStateChanged sets it;
        /// StartRegeneration, Run and SetDosinoRegenerationDone clear it.
        /// </summary>
        private bool regenerationActive = false;
        /// <summary>
        /// Volume of the current solution still to be moved after the portion held in stepVolume.
        /// </summary>
        private double restVolume = 0;
        /// <summary>
        /// Portion aspirated and then dosed in the current cycle, computed by UpdateRestVolumes.
        /// </summary>
        private double stepVolume = 0;
        /// <summary>
        /// Set together with stopRequested by SetStopInProgress. If it is still set when
        /// stopRequested is clear, the next pass sends the machine back to IDLE.
        /// </summary>
        private bool stopProcessed = false;
        /// <summary>
        /// While true, PerformRegenerationStep returns at once, freezing the machine at its current
        /// step; only MsmStateChanged and the start of Run clear it.
        /// </summary>
        private bool stopRequested = false;
        /// <summary>
        /// Per-run copies of the two solutions' settings built from the Msm data; both share its
        /// dosing device.
        /// </summary>
        private DosingSolution workingCopySolution1 = null;
        private DosingSolution workingCopySolution2 = null;

        /// <summary>
        /// Settings for one solution. AspirePort is the port filled from, DosePort the port dosed
        /// to, DosingSpeed the dosing rate, and Volume the total to deliver, which is split into
        /// cylinder-sized portions.
        /// </summary>
        internal class DosingSolution
        {
            public bool Active { get; set; }
            public int AspirePort { get; set; }
            public int DosePort { get; set; }
            public Method.Instruments.MSBDevices.Dosino DosingDevice { get; set; }
            public double DosingSpeed { get; set; }
            public double DosingTime { get; set; }
            public double Volume { get; set; }
        }

        internal enum DosinoRegenerationMsgDefsEnum
        {
            DOSINOREGENERATION_SOLUTION_PARAMS = 0,
            DEVICE_EVENT_CTRL_STATUS = 1,
            DEVICE_EVENT_CTRL_ERROR = 2,
            DEVADAPTER_EXCHUNIT_STATE_INFO_EVENT = 3,
            DEVADAPTER_MSM_STATE_INFO_EVENT = 4,
            DEVADAPTER_DOSINO_VOLUME_INFO_EVENT = 5,
            DEVADAPTER_DOSINO_COCKPOS_INFO_EVENT = 6
        };

        /// <summary>
        /// Device states as received in StateChanged. Only 1 counts as idle; any other integer is
        /// cast through and simply isn't idle.
        /// </summary>
        private enum DosinoRegenerationState
        {
            DOS_STAT_UNDEFINED = 0,
            DOS_STAT_IDLE = 1
        }

        /// <summary>
        /// Cycle order is IDLE, MOVETO_ENDPOS, DOSE_TO_ENDVOL, MOVETO_SOLUTION_POS,
        /// ASPIRATE_SOLUTION, MOVETO_DOSE_POS, DOSE_SOLUTION, with WAIT_FOR_IDLE between each pair.
        /// DOSE_SOLUTION loops back to MOVETO_SOLUTION_POS while volume remains.
        /// </summary>
        private enum DosinoRegenerationStep
        {
            IDLE,
            MOVETO_ENDPOS,
            DOSE_TO_ENDVOL,
            MOVETO_SOLUTION_POS,
            ASPIRATE_SOLUTION,
            MOVETO_DOSE_POS,
            DOSE_SOLUTION,
            /// <summary>
            /// Holds the machine until the device reports idle, then continues with nextStep.
            /// </summary>
            WAIT_FOR_IDLE,
            UNKNOWN
        }

        #region Properties

        /// <summary>
        /// Value handed to StartRegeneration, kept only so MsmStateChanged can pass it back on
        /// restart; portion sizes come from cylinderVolume instead.
        /// </summary>
        private double DosinoCylinderVolume
        {
            get;
            set;
        }

        /// <summary>
        /// Msm data of the current run; MsmStateChanged compares its instrument, device and index
        /// with the incoming change.
        /// </summary>
        private Msm DosinoRegenerationData
        {
            get;
            set;
        }

        /// <summary>
        /// Last state reported by StateChanged. It is forced back to UNDEFINED each time a command
        /// is raised, so an older idle report can't release WAIT_FOR_IDLE early.
        /// </summary>
        private DosinoRegenerationState DosinoState
        {
            get;
            set;
        }

        /// <summary>
        /// Ends the worker loop in Run. StopThread and FinishThreadByError set it; StartThread and
        /// Run clear it.
        /// </summary>
        private bool Terminated
        {
            get;
            set;
        }

        #endregion Properties

        /// <summary>
        /// Starts in IDLE with no run active and an undefined device state, so nothing happens
        /// until a run is activated and the device reports idle.
        /// </summary>
        public DosinoRegeneration()
        {
            regenerationActive = false;
            currentStep = DosinoRegenerationStep.IDLE;
            nextStep = DosinoRegenerationStep.UNKNOWN;
            DosinoState = DosinoRegenerationState.DOS_STAT_UNDEFINED;
        }

        #region Events

        /// <summary>
        /// Reports one property value for the device identified by deviceID and index.
        /// </summary>
        internal delegate void StatusEventHandler(int deviceID, int index, DeviceProperty propertyID, object value, ItemValueType valueType);

        /// <summary>
        /// Used for stop dosing and for requesting volume and status, each carrying only device ID
        /// and index.
        /// </summary>
        internal delegate void DosingEventHandler(int deviceID, int index);

        /// <summary>
        /// Asks the device to move volume through fillPort in the given direction; aspiration and
        /// dosing here pass the same rate as both fwdRate and revRate.
        /// </summary>
        internal delegate void DuMakeStepEventHandler(int device, int index, int fillPort, double volume, Direction direction, double fwdRate, double revRate);

        internal delegate void DoseGoPosEventHandler(int deviceID, int index, double dosingRate);

        /// <summary>
        /// Asks the device to turn its valve cock to port.
        /// </summary>
        internal delegate void MoveCockEventHandler(int deviceID, int index, int port);

        internal event StatusEventHandler StatusChangedEvent;

        internal event DosingEventHandler StopDosingEvent;

        internal event DosingEventHandler RequestDosingVolumeEvent;

        internal event DosingEventHandler RequestDosingStatusEvent;

        internal event DuMakeStepEventHandler DuMakeStepEvent;

        internal event DoseGoPosEventHandler GoPosEvent;

        internal event MoveCockEventHandler MoveCockEvent;

        #endregion Events

        /// <summary>
        /// Runs the disposing path and suppresses finalization; the run is stopped before the
        /// worker thread is ended.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Restarts and activates a run when the change comes from the instrument, device and index
        /// of the stored Msm data; any other change is ignored. It runs on the caller's thread and
        /// blocks for about half a second.
        /// </summary>
        public void MsmStateChanged(Int32 instrumentID, Int32 deviceID, Int32 index)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                Debug.GetInstance().Log(1,string.Format("instrumentID={0}, deviceID={1}, index={2}", instrumentID, deviceID, index));

                if (DosinoRegenerationData != null)
                {
                    if ((DosinoRegenerationData.InstrumentID == instrumentID)
                        && (DosinoRegenerationData.DeviceID == deviceID)
                        && (DosinoRegenerationData.Index == index))
                    {
                        // Stop dosing goes to the solution still selected from before, while
                        // currentSolution is set; ResetCurrentSolution below clears it.
                        SendRegenerationDoneEvent();

                        // Clearing both stop flags unfreezes the worker loop, which then starts
                        // from IDLE once regenerationActive is set below.
                        stopRequested = false;
                        stopProcessed = false;

                        ResetCurrentSolution();

                        /*
                         * wait 0.5 seconds to avoid possible
                         * problems with msm status change
                         */
                        Thread.Sleep(500);

                        // Re-reads the cylinder volume and both solutions from the stored data and
                        // selects the first active solution. StartRegeneration also clears
                        // regenerationActive, so the flag can only be set after it returns.
                        StartRegeneration(DosinoRegenerationData, DosinoCylinderVolume);

                        // Forces the machine back to IDLE with nothing queued, whatever step a
                        // frozen or finished run had reached.
                        currentStep = DosinoRegenerationStep.IDLE;
                        nextStep = DosinoRegenerationStep.UNKNOWN;
                        RaiseStatusChanged(DeviceProperty.DosinoRegenerationIdle, "IDLE", ItemValueType.String);
                        // Set last, so the worker's next pass in IDLE turns the cock to
                        // PORT_ENDPOS and begins the cycle.
                        regenerationActive = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
                // An exception here stops the run and ends the worker loop; StartThread must be
                // called again before another run can proceed.
                FinishThreadByError();
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Loads a run's settings and selects its first solution without starting it; the run
        /// begins only on a later matching MsmStateChanged. Returns Ok when data is given and no
        /// exception reaches this method, otherwise InvalidAction.
        /// </summary>
        public ReturnState StartRegeneration(Msm dosinoRegenerationData, double dosinoCylinderVolume)
        {
            Debug.GetInstance().Log(1,"start");

            ReturnState returnState = ReturnState.InvalidAction;

            try
            {
                // Stored even when null, so a later MsmStateChanged compares against this value.
                DosinoRegenerationData = dosinoRegenerationData;
                DosinoCylinderVolume = dosinoCylinderVolume;

                if (dosinoRegenerationData != null)
                {
                    if (dosinoRegenerationData.DosingDevice != null)
                    {
                        // Portion size for UpdateRestVolumes. For example, a device Volume of 10
                        // splits a solution volume of 25 into portions of 10, 10 and 5.
                        cylinderVolume = dosinoRegenerationData.DosingDevice.Volume;
                    }
                    else
                    {
                        // Without a device no command can be addressed, so the run is frozen
                        // through the stop flags.
                        StopRegeneration();
                    }

                    SetWorkingCopyOfSolutions(dosinoRegenerationData);

                    // Reset comes before retrieval so solution 1 is taken when active, otherwise
                    // solution 2. A currentSolution must exist for the dosing mode status below to
                    // be sent.
                    ResetCurrentSolution();
                    RetrieveNextSolution();

                    RaiseStatusChanged(DeviceProperty.DosinoDosingMode, DosinoDosingMode.Regeneration, ItemValueType.Enum);

                    if (dosinoRegenerationData.DosingDevice == null)
                    {
                        SendInitializeStatus();
                    }

                    Debug.GetInstance().Log(1, "Dosino Regenerierung gestartet");

                    // A run loaded here stays idle until MsmStateChanged sets the flag.
                    regenerationActive = false;

                    returnState = ReturnState.Ok;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");

            return returnState;
        }

        /// <summary>
        /// Freezes the step machine and tells the device to stop dosing; the machine resumes only
        /// when MsmStateChanged restarts it from IDLE.
        /// </summary>
        public void StopRegeneration()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                // Flags go first so the worker's next pass returns immediately instead of issuing
                // another command.
                SetStopInProgress();
                // Must precede ResetCurrentSolution, because every Raise method needs
                // currentSolution to address the device.
                SendRegenerationDoneEvent();
                ResetCurrentSolution();

                // currentStep is left as it was, so this logs only when the machine was not in
                // IDLE.
                if (currentStep != DosinoRegenerationStep.IDLE)
                {
                    Debug.GetInstance().Log(1,"Dosino Regenerierung stopped");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Creates or restarts the worker running Run and blocks until it is alive; a thread that
        /// is already running is left alone. Returns Ok unless an exception occurs.
        /// </summary>
        internal ReturnState StartThread()
        {
            Debug.GetInstance().Log(1,"start");

            ReturnState returnValue = ReturnState.InvalidAction;

            try
            {
                lock (lockBackgroundWorkerObject)
                {
                    if (backgroundWorker == null)
                    {
                        backgroundWorker = new Thread(Run)
                                           {
                                                Name = "backgroundWorker"
                                           };
                    }

                    Terminated = false;

                    // Only these three states are handled. A worker sleeping in Run reports
                    // WaitSleepJoin, matches no case and is left running.
                    switch (backgroundWorker.ThreadState)
                    {
                        case System.Threading.ThreadState.Running:
                        {
                            Debug.GetInstance().Log(1,"backgroundWorker is Running");
                            break;
                        }

                        // A stopped Thread can't be started again, so a new one is created.
                        case System.Threading.ThreadState.Stopped:
                        {
                            backgroundWorker = new Thread(Run)
                                               {
                                                    Priority = ThreadPriority.Normal
                                               };

                            backgroundWorker.Start();
                            break;
                        }

                        case System.Threading.ThreadState.Unstarted:
                        {
                            backgroundWorker.Priority = ThreadPriority.Normal;
                            backgroundWorker.Start();
                            break;
                        }
                    }

                    // Busy-waits without sleeping until the started thread reports IsAlive.
                    while (!backgroundWorker.IsAlive)
                    {
                        // wait until thread is running
                    }

                    currentStep = DosinoRegenerationStep.IDLE;
                    returnValue = ReturnState.Ok;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");

            return returnValue;
        }

        /// <summary>
        /// Feedback path from the device. It records the state only when it comes from the current
        /// solution's device, and a value of 1 is what releases WAIT_FOR_IDLE.
        /// </summary>
        internal void StateChanged(int device, int state)
        {
            try
            {
                if (currentSolution?.DosingDevice?.DeviceID == device)
                {
                    Debug.GetInstance().LogFormat(1,"DosingDevice.DeviceState: {0}", state);

                    DosinoState = (DosinoRegenerationState)state;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }
        }

        /// <summary>
        /// With disposing true, stops the run, ends the worker thread, then signals and releases
        /// the reset event; with disposing false nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (disposing)
                {
                    StopRegeneration();
                    // StopThread can take up to five seconds and then abort the worker.
                    StopThread();

                    if (manualResetWait != null)
                    {
                        manualResetWait.Set();
                        manualResetWait.Dispose();
                    }

                    manualResetWait = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Each command raiser first sets DosinoState to UNDEFINED, so WAIT_FOR_IDLE waits for a
        /// fresh idle report after the command.
        /// </summary>
        protected virtual void RaiseDuMakeStepEvent(int port, double volume, Direction direction, double fwdRate, double revRate)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    DosinoState = DosinoRegenerationState.DOS_STAT_UNDEFINED;

                    DuMakeStepEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index, port, volume, direction, fwdRate, revRate);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Discharge command at dosingRate, addressed to the current solution's device.
        /// </summary>
        protected virtual void RaiseGoPosEvent(double dosingRate)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    DosinoState = DosinoRegenerationState.DOS_STAT_UNDEFINED;

                    GoPosEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index, dosingRate);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        protected virtual void RaiseMoveCockEvent(int port)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    DosinoState = DosinoRegenerationState.DOS_STAT_UNDEFINED;

                    MoveCockEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index, port);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Only polls the device, so DosinoState is left unchanged here.
        /// </summary>
        protected virtual void RaiseRequestDosingStatus()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    RequestDosingStatusEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Polled together with the status on every WAIT_FOR_IDLE pass.
        /// </summary>
        protected virtual void RaiseRequestDosingVolume()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    RequestDosingVolumeEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Status reports are sent only while a solution with a device is selected, so calls made
        /// after ResetCurrentSolution are dropped.
        /// </summary>
        protected virtual void RaiseStatusChanged(DeviceProperty itemid, object value, ItemValueType type)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    StatusChangedEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index, itemid, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        protected virtual void RaiseStopDosing()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    StopDosingEvent?.Invoke(currentSolution.DosingDevice.DeviceID, currentSolution.DosingDevice.Index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Aspiration and dosing both go through MakeStep; the step argument selects the port and
        /// direction.
        /// </summary>
        private void AspirateVolume(double volume, double rate, DosinoRegenerationStep step)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                MakeStep(volume, rate, step);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Reports DISCHARGE_SPEED as gradient flow, then raises GoPos at that rate. It is used
        /// once per cycle start, right after the cock reaches PORT_ENDPOS.
        /// </summary>
        private void DoseToEndVolume()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                RaiseStatusChanged(DeviceProperty.DosinoGradientFlow, DISCHARGE_SPEED, ItemValueType.Float);
                RaiseGoPosEvent(DISCHARGE_SPEED);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        private void DoseVolume(double volume, double rate, DosinoRegenerationStep step)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                MakeStep(volume, rate, step);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Reports the regeneration volume as 0 before raising the step command to the device.
        /// </summary>
        private void DuMakeStep(int port, double volume, Direction direction, double fwdRate, double revRate)
        {
            Debug.GetInstance().Log(1,string.Format("begin: port = {0} volume = {1} direction = {2} fwdRate = {3} revRate = {4}", port, volume, direction, fwdRate, revRate));

            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    RaiseStatusChanged(DeviceProperty.DosinoRegenerationVolume, 0, ItemValueType.Float);
                    RaiseDuMakeStepEvent(port, volume, direction, fwdRate, revRate);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }
        /// <summary>
        /// Ends the run and sets Terminated, so Run leaves its loop after the current pass.
        /// </summary>
        private void FinishThreadByError()
        {
            StopRegeneration();
            Terminated = true;
        }

        /// <summary>
        /// Reports rate as gradient flow. ASPIRATE_SOLUTION then moves volume backward through
        /// AspirePort and DOSE_SOLUTION forward through DosePort; any other step sends no command.
        /// </summary>
        private void MakeStep(double volume, double rate, DosinoRegenerationStep step)
        {
            Debug.GetInstance().Log(1,string.Format("begin: volume = {0} rate = {1}", volume, rate));

            try
            {
                RaiseStatusChanged(DeviceProperty.DosinoGradientFlow, rate, ItemValueType.Float);

                switch (step)
                {
                    case DosinoRegenerationStep.ASPIRATE_SOLUTION:
                    {
                        if (currentSolution?.DosingDevice != null)
                        {
                            DuMakeStep(currentSolution.AspirePort,
                                       volume,
                                       Direction.BACKWARD,
                                       rate,
                                       rate);
                        }

                        break;
                    }

                    case DosinoRegenerationStep.DOSE_SOLUTION:
                    {
                        if (currentSolution?.DosingDevice != null)
                        {
                            DuMakeStep(currentSolution.DosePort, volume, Direction.FORWARD, rate, rate);
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Reports the target port, then asks the device to turn the cock to it.
        /// </summary>
        private void MoveCock(int port)
        {
            Debug.GetInstance().Log(1,string.Format("begin: port = {0}", port));

            try
            {
                RaiseStatusChanged(DeviceProperty.DosinoGradientPort, port, ItemValueType.Integer);
                RaiseMoveCockEvent(port);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Executes one transition per call from Run. Each case names the action just completed,
        /// queues the following step in nextStep, parks the machine in WAIT_FOR_IDLE and issues the
        /// command. A frozen machine returns at once.
        /// </summary>
        private void PerformRegenerationStep()
        {
            try
            {
                if (stopRequested)
                {
                    return;
                }

                // The stop flag outlived stopRequested, so whatever step was reached is abandoned
                // and the cycle restarts from IDLE.
                if (stopProcessed)
                {
                    stopProcessed = false;

                    currentStep = DosinoRegenerationStep.IDLE;
                }

                switch (currentStep)
                {
                    case DosinoRegenerationStep.WAIT_FOR_IDLE:
                    {
                        if (stopProcessed)
                        {
                            currentStep = DosinoRegenerationStep.IDLE;
                        }
                        else
                        {
                            // Status and volume are requested on every pass while waiting; the
                            // status answer comes back through StateChanged.
                            RaiseRequestDosingStatus();
                            RaiseRequestDosingVolume();

                            // Any state other than 1, including the UNDEFINED set when the command
                            // was raised, keeps the machine waiting.
                            if (DosinoState == DosinoRegenerationState.DOS_STAT_IDLE)
                            {
                                currentStep = nextStep;
                            }
                        }

                        break;
                    }

                    // Cock is at PORT_ENDPOS, so the cylinder is discharged at DISCHARGE_SPEED.
                    case DosinoRegenerationStep.MOVETO_ENDPOS:
                    {
                        nextStep = DosinoRegenerationStep.DOSE_TO_ENDVOL;
                        currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                        DoseToEndVolume();

                        break;
                    }

                    // Cylinder is discharged; the cock turns to the current solution's aspirate
                    // port.
                    case DosinoRegenerationStep.DOSE_TO_ENDVOL:
                    {
                        nextStep = DosinoRegenerationStep.MOVETO_SOLUTION_POS;
                        currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                        MoveCock(currentSolution.AspirePort);

                        break;
                    }

                    // Cock is at the aspirate port, so the next portion is computed and aspirated
                    // at the device's maximum rate. Without a device nothing changes, and the step
                    // is retried on the next pass.
                    case DosinoRegenerationStep.MOVETO_SOLUTION_POS:
                    {
                        if (currentSolution?.DosingDevice != null)
                        {
                            nextStep = DosinoRegenerationStep.ASPIRATE_SOLUTION;
                            currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                            UpdateRestVolumes();

                            AspirateVolume(stepVolume, currentSolution.DosingDevice.MaxRate, DosinoRegenerationStep.ASPIRATE_SOLUTION);
                        }

                        break;
                    }

                    // Cylinder is filled; the cock turns to the dose port.
                    case DosinoRegenerationStep.ASPIRATE_SOLUTION:
                    {
                        nextStep = DosinoRegenerationStep.MOVETO_DOSE_POS;
                        currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                        MoveCock(currentSolution.DosePort);

                        break;
                    }

                    // Doses the same portion at the solution's own dosing speed.
                    case DosinoRegenerationStep.MOVETO_DOSE_POS:
                    {
                        nextStep = DosinoRegenerationStep.DOSE_SOLUTION;
                        currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                        DoseVolume(stepVolume, currentSolution.DosingSpeed, DosinoRegenerationStep.DOSE_SOLUTION);

                        break;
                    }

                    // One portion is dosed. More of this solution means another fill from its
                    // aspirate port; otherwise the next active solution starts. Example: Volume 25
                    // with cylinder 10 passes here three times, with restVolume 15, 5 and 0.
                    case DosinoRegenerationStep.DOSE_SOLUTION:
                    {
                        if (restVolume > 0)
                        {
                            nextStep = DosinoRegenerationStep.MOVETO_SOLUTION_POS;
                            currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                            MoveCock(currentSolution.AspirePort);
                        }
                        else
                        {
                            // RetrieveNextSolution also loads restVolume with the new solution's
                            // Volume.
                            if (RetrieveNextSolution())
                            {
                                nextStep = DosinoRegenerationStep.MOVETO_SOLUTION_POS;
                                currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                                MoveCock(currentSolution.AspirePort);
                            }
                            else
                            {
                                // No solution is left, so regenerationActive is cleared to keep
                                // IDLE from starting again, and the device is told to stop dosing.
                                currentStep = DosinoRegenerationStep.IDLE;
                                SetDosinoRegenerationDone();
                                Debug.GetInstance().Log(1,"Dosino Regenerierung ended");
                                SendRegenerationDoneEvent();
                            }
                        }

                        break;
                    }

                    // Stays here on each pass until MsmStateChanged sets regenerationActive.
                    case DosinoRegenerationStep.IDLE:
                    {
                        if (regenerationActive)
                        {
                            nextStep = DosinoRegenerationStep.MOVETO_ENDPOS;
                            currentStep = DosinoRegenerationStep.WAIT_FOR_IDLE;

                            MoveCock(PORT_ENDPOS);
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }
        }

        /// <summary>
        /// Deselects the solution and rewinds the index so RetrieveNextSolution starts over, at
        /// solution 1, or directly at solution 2 when only the second is active.
        /// </summary>
        private void ResetCurrentSolution()
        {
            currentSolution = null;
            currentSolutionIndex = 0;

            if (workingCopySolution1 != null && workingCopySolution1 != null)
            {
                if (!workingCopySolution1.Active && workingCopySolution2.Active)
                {
                    currentSolutionIndex = 1;
                }
            }
        }

        /// <summary>
        /// Selects the solution at currentSolutionIndex if it is active, advances the index and
        /// loads restVolume. Example with both active: index 0 gives solution 1 and index 1, then
        /// solution 2 and index 2, and the third call returns false.
        /// </summary>
        private bool RetrieveNextSolution()
        {
            Debug.GetInstance().Log(1,"start");

            bool result = false;

            try
            {
                switch (currentSolutionIndex)
                {
                    case 0:
                    {
                        if (workingCopySolution1.Active)
                        {
                            currentSolution = workingCopySolution1;
                            currentSolutionIndex = 1;
                            restVolume = currentSolution.Volume;
                            result = true;
                        }

                        break;
                    }

                    case 1:
                    {
                        if (workingCopySolution2.Active)
                        {
                            currentSolution = workingCopySolution2;
                            currentSolutionIndex = 2;
                            restVolume = currentSolution.Volume;
                            result = true;
                        }

                        break;
                    }

                    default:
                    {
                        // Both solutions are used, so the selection is cleared and rewound, the
                        // call returns false and the run ends.
                        ResetCurrentSolution();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end: result = " + result);

            return result;
        }

        /// <summary>
        /// Worker loop: clears the run flags and cylinderVolume, then sleeps a second before each
        /// step until Terminated is set. Because of this reset, StartThread must come before
        /// MsmStateChanged, or the activation it sets is lost.
        /// </summary>
        private void Run()
        {
            Debug.GetInstance().Log(1,"Dosino Regeneration Thread gestartet");

            try
            {
                cylinderVolume = 0;
                regenerationActive = false;
                Terminated = false;
                stopRequested = false;
                stopProcessed = false;

                while (!Terminated)
                {
                    Thread.Sleep(SLEEPTIME_WATCHREGENERATION);

                    PerformRegenerationStep();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"Dosino Regeneration Thread finished");
        }

        /// <summary>
        /// Reports -1 for port, flow, ratio and volume to the current solution's device.
        /// </summary>
        private void SendInitializeStatus()
        {
            try
            {
                if (currentSolution?.DosingDevice != null)
                {
                    StatusChangedEvent?.Invoke(currentSolution.DosingDevice.DeviceID,
                        currentSolution.DosingDevice.Index, DeviceProperty.DosinoGradientPort, -1, ItemValueType.Integer);
                }

                RaiseStatusChanged(DeviceProperty.DosinoGradientFlow, -1, ItemValueType.Float);

                RaiseStatusChanged(DeviceProperty.DosinoGradientRatio, -1, ItemValueType.Float);
                RaiseStatusChanged(DeviceProperty.DosinoGradientVolume, -1, ItemValueType.Float);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end");
        }

        /// <summary>
        /// Raises stop dosing and a matching status string; used on stop, on restart and at the end
        /// of a run.
        /// </summary>
        private void SendRegenerationDoneEvent()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                RaiseStopDosing();
                RaiseStatusChanged(DeviceProperty.DosinoRegenerationStopDosing, "Regeneration Stop Dosing", ItemValueType.String);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Clears regenerationActive and reports the stop dosing status; it sends no stop command
        /// itself.
        /// </summary>
        private void SetDosinoRegenerationDone()
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                regenerationActive = false;
                RaiseStatusChanged(DeviceProperty.DosinoRegenerationStopDosing, "Regeneration Stop Dosing", ItemValueType.String);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Setting both flags together freezes the machine until MsmStateChanged clears them.
        /// </summary>
        private void SetStopInProgress()
        {
            stopRequested = true;
            stopProcessed = true;
        }

        /// <summary>
        /// Copies the per-solution settings out of the Msm data, casting the port values to int;
        /// both copies refer to the same dosing device.
        /// </summary>
        private void SetWorkingCopyOfSolutions(Msm dosinoRegenerationData)
        {
            Debug.GetInstance().Log(1,"start");

            try
            {
                workingCopySolution1 = new DosingSolution
                                       {
                                           DosingDevice = dosinoRegenerationData.DosingDevice,
                                           Active = dosinoRegenerationData.Solution1Active,
                                           AspirePort = (int)dosinoRegenerationData.FillPortSolution1,
                                           DosePort = (int)dosinoRegenerationData.DosingPortSolution1,
                                           DosingSpeed = dosinoRegenerationData.DosingRateSolution1,
                                           DosingTime = dosinoRegenerationData.DosingTimeSolution1,
                                           Volume = dosinoRegenerationData.DosingVolumeSolution1
                                       };

                workingCopySolution2 = new DosingSolution
                                       {
                                           DosingDevice = dosinoRegenerationData.DosingDevice,
                                           Active = dosinoRegenerationData.Solution2Active,
                                           AspirePort = (int)dosinoRegenerationData.FillPortSolution2,
                                           DosePort = (int)dosinoRegenerationData.DosingPortSolution2,
                                           DosingSpeed = dosinoRegenerationData.DosingRateSolution2,
                                           DosingTime = dosinoRegenerationData.DosingTimeSolution2,
                                           Volume = dosinoRegenerationData.DosingVolumeSolution2
                                       };
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }

            Debug.GetInstance().Log(1,"end");
        }

        /// <summary>
        /// Sets Terminated and waits up to five seconds for Run to leave its loop, then aborts and
        /// waits without limit. Returns at once if Terminated is already set, so after
        /// FinishThreadByError nothing is joined.
        /// </summary>
        private void StopThread()
        {
            try
            {
                if (Terminated)
                {
                    return;
                }

                Terminated = true;

                if ((backgroundWorker != null) && (backgroundWorker.IsAlive))
                {
                    Debug.GetInstance().Log(1," -  backgroundWorker.Join(5000)");

                    // With a one-second sleep per pass, Run sees Terminated within about a second
                    // unless a step's event handlers block.
                    backgroundWorker.Join(5000);

                    try
                    {
                        if (backgroundWorker.IsAlive)
                        {
                            Debug.GetInstance().Log(1," -  backgroundWorker.Abort()");

                            backgroundWorker.Abort();
                        }
                    }
                    finally
                    {
                        Debug.GetInstance().Log(1," - backgroundWorker.Join()");

                        backgroundWorker.Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogWarning(1, ex.Message);
            }
        }

        /// <summary>
        /// Moves at most cylinderVolume from restVolume into stepVolume. Example: restVolume 12
        /// with cylinderVolume 10 gives stepVolume 10 and restVolume 2; the next call gives 2 and
        /// 0.
        /// </summary>
        private void UpdateRestVolumes()
        {
            try
            {
                if (restVolume > cylinderVolume)
                {
                    stepVolume = cylinderVolume;

                    restVolume = restVolume - cylinderVolume;
                }
                else
                {
                    stepVolume = restVolume;

                    restVolume = 0;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1,"{0}", ex);
            }
        }
    }
}
