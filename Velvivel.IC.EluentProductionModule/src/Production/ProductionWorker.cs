/*
 * Runs eluent production by driving one EluentLevelSensorWorker per level sensor of the active
 * method, plus one separately started manual worker. SetStartParameters rebuilds the queued
 * workers whenever the method's module differs from the last one applied, and seeds each worker
 * with the current sensor input. After that, RemoteBoxInputs changes arrive through the main
 * control's StatusChanged event, are decoded bit by bit and pushed into the matching workers.
 * Start launches a background thread that polls the queued workers every 250 milliseconds and
 * raises a ProductionIdle status change whenever their combined activity flips. Worker events are
 * forwarded through this class's own MessageEvent and StatusChanged under one lock, while a second
 * lock guards the worker queue shared by the polling thread and the public methods.
 */
using System.IO;
using System.Xml.Serialization;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.EluentProductionModule.Data;
using Velvivel.IC.EluentProductionModule.Utility;
using Velvivel.IC.Method;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Threading;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.EluentProductionModule.Production
{
    internal class ProductionWorker : IDisposable
    {
        #region delegate

        /// <summary>
        /// Same payload as StatusChangedEventHandler plus the sensor's production mode; only queued
        /// workers are wired to it, never the manual worker.
        /// </summary>
        public delegate void MessageEventHandler(int device, int index, EluentLevelSensor.ProductionMode productionMode, DeviceProperty itemID, object value, ItemValueType type);

        /// <summary>
        /// Same parameter list as the main control's StatusChanged handler below, so worker status
        /// events can be passed through unchanged.
        /// </summary>
        public delegate void StatusChangedEventHandler(int device, int index, DeviceProperty itemID, object value, ItemValueType type);

        #endregion

        #region Private Data Members

        /// <summary>
        /// Polling interval of the production worker thread is set to 250 milliseconds
        /// </summary>
        private const int ProcessJobTimeout = 250;
        /// <summary>
        /// Worker created by StartProductionTask for one sensor. It lives outside the queue, so
        /// DeterminationRunning and the polling loop ignore it, but UpdateLevelSensorState and
        /// StopProductionTask still reach it.
        /// </summary>
        private EluentLevelSensorWorker eluentLSWorker;

        /// <summary>
        /// Guards the worker queue and is held while workers are rebuilt, stopped, polled and
        /// updated from input signals.
        /// </summary>
        private readonly object lockBackgroundnWorkerObject = new object();
        /// <summary>
        /// Serializes event forwarding, so subscribers receive raised events one at a time even
        /// when the polling thread and worker callbacks raise them together.
        /// </summary>
        private readonly object lockStatusChangedObject = new object();

        /// <summary>
        /// Used to read sensor inputs and to stop dosing devices; Dispose(true) unhooks from it and
        /// disposes it.
        /// </summary>
        private CMainControl velvivelICControl;
        /// <summary>
        /// Holds one worker per non-null sensor of the current method; it is cleared on every
        /// rebuild and replaced with a new empty queue by Stop.
        /// </summary>
        private Queue<EluentLevelSensorWorker> eluentLevelSensorWorkersQueue = new Queue<EluentLevelSensorWorker>();
        /// <summary>
        /// Runs DoWork; Start creates it when needed and Stop joins it or aborts it.
        /// </summary>
        private Thread productionWorkerThread;

        #endregion

        /// <summary>
        /// Subscribes to the main control so RemoteBoxInputs changes reach the workers. A null
        /// control makes the subscription throw, which is only logged, leaving the instance without
        /// input updates.
        /// </summary>
        public ProductionWorker(CMainControl mainControl)
        {
            try
            {
                this.velvivelICControl = mainControl;
                velvivelICControl.StatusChanged += VelvivelICControl_StatusChanged;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// The finalizer passes false, which skips all cleanup in Dispose(bool), so the main
        /// control and the manual worker are released only by an explicit Dispose.
        /// </summary>
        ~ProductionWorker()
        {
            Dispose(false);
        }

        #region Additional Event Definitions

        /// <summary>
        /// Forwarded from queued workers through RaiseMessageEvent.
        /// </summary>
        public event MessageEventHandler MessageEvent;

        /// <summary>
        /// Carries forwarded worker status, plus this class's own ProductionIdle change sent with
        /// device and index -1.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Module last applied by SetStartParameters. Null forces the next call to rebuild the
        /// workers; Start, StopAll and Stop reset it to null.
        /// </summary>
        public Method.Instruments.EluentProductionModule CurrentEluentProductionModule { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether eluent production is idle.
        /// </summary>
        /// <value><c>true</c> if no production is active; otherwise,<c>false</c>.</value>
        private bool ProductionIdle { get; set; }

        /// <summary>
        /// Read by the DoWork loop; Stop sets it to end the thread, and Start clears it before
        /// launching.
        /// </summary>
        private bool ShouldStop { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Passes the flag to the queued workers only; the manual worker is not touched. The return
        /// value is always InvalidAction.
        /// </summary>
        public ReturnState DeterminationRunning(bool value)
        {
            var result = ReturnState.InvalidAction;
            try
            {
                // The lock keeps the queue from being cleared or rebuilt while the flag is handed
                // out.
                lock (lockBackgroundnWorkerObject)
                {
                    if (eluentLevelSensorWorkersQueue.Count > 0)
                    {
                        foreach (var eluentLSWorker in eluentLevelSensorWorkersQueue)
                        {
                            eluentLSWorker.DeterminationRunning = value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Trigger to dispose all managed and unmanaged resources, this happen when the Object Instance is ready to be destroy
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Applies a method's eluent production settings. With no level sensors it returns
        /// InvalidAction. With a module that serializes identically to the current one, it returns
        /// Ok and leaves the running workers alone. Otherwise it stops and discards every queued
        /// worker and starts a new one per sensor. Ok is returned after a rebuild even when every
        /// sensor entry was null and the queue ends up empty.
        /// </summary>
        public ReturnState SetStartParameters(Method.Method method)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if ((method.EluentProductionModule?.EluentLevelSensors != null) && (method.EluentProductionModule.EluentLevelSensors.Count > 0))
                {
                    // The first call after a reset only records the module and then falls through
                    // to the rebuild below, because there is nothing to compare against.
                    if (CurrentEluentProductionModule == null)
                    {
                        CurrentEluentProductionModule = method.EluentProductionModule;
                    }
                    else if(IsEqual(CurrentEluentProductionModule, method.EluentProductionModule))
                    {
                        // The serialized module matches the one already applied, so the existing
                        // workers keep running untouched.
                        return ReturnState.Ok;
                    }

                    // Set on every path that reaches here, so a later call with the same module
                    // takes the early return above.
                    CurrentEluentProductionModule = method.EluentProductionModule;

                    lock (lockBackgroundnWorkerObject)
                    {
                    // Old workers are deactivated, stopped and unhooked before the queue is
                    // cleared, so none keeps forwarding events after being dropped.
                    foreach (var worker in eluentLevelSensorWorkersQueue)
                    {
                        worker.Active = false;
                        worker.EluentVolume = 0.0f;
                        worker.DosingDevice = null;
                        worker.Stop();
                        worker.MessageEvent -= RaiseMessageEvent;
                        worker.StatusChanged -= RaiseStatusChanged;
                    }

                    eluentLevelSensorWorkersQueue.Clear();

                    // Null entries are skipped, so the queue can end up with fewer workers than
                    // the list has entries.
                    foreach (var eluentLevelSensor in method.EluentProductionModule.EluentLevelSensors)
                    {
                        if (eluentLevelSensor == null)
                        {
                            continue;
                        }

                        var concentration = 0.0f;
                        var targetConcentration = 0.0f;

                        // Only the first component's concentrations are used; without components
                        // both values stay 0.
                        if ((eluentLevelSensor.ComponentConcentrations != null) && (eluentLevelSensor.ComponentConcentrations.Count > 0))
                        {
                            concentration = eluentLevelSensor.ComponentConcentrations[0].Concentration;
                            targetConcentration = eluentLevelSensor.ComponentConcentrations[0].TargetConcentration;
                        }

                        // WaitingTime is given in minutes and stored in milliseconds; for example,
                        // 2.5 minutes becomes 150000.
                        var worker = new EluentLevelSensorWorker(velvivelICControl)
                                         {
                                             Active = eluentLevelSensor.Active,
                                             Index = eluentLevelSensor.Index,
                                             Concentration = concentration,
                                             DosingDevice = eluentLevelSensor.DosingDevice,
                                             EluentVolume = eluentLevelSensor.EluentVolume,
                                             MonitoringAction = eluentLevelSensor.Monitoring,
                                             ShouldStop = false,
                                             TargetConcentration = targetConcentration,
                                             TotalVolume = 0.0f,
                                             WaitingTime = TimeSpan.FromMinutes(eluentLevelSensor.WaitingTime).TotalMilliseconds,
                                             ProductionStep = EluentLevelSensorWorker.EluentProductionSteps.IDLE
                                         };

                        // Both events are attached here, unlike the manual worker, which forwards
                        // only StatusChanged.
                        worker.MessageEvent += RaiseMessageEvent;
                        worker.StatusChanged += RaiseStatusChanged;
                        // The initializer raised these before the handler was attached; hand them on.
                        worker.DosingDevice = eluentLevelSensor.DosingDevice;
                        worker.EluentVolume = eluentLevelSensor.EluentVolume;

                        // ProductionModule is taken from the first configuration item with the
                        // DEBUG connection type; without such an item it is left unset.
                        foreach(var instrument in method.Configuration.Items)
                        {
                            if (instrument.ConnectionType != Velvivel.IC.Configuration.Dictionary.Configuration.ConnectionType.DEBUG)
                                continue;

                            worker.ProductionModule = instrument.Description + " " + instrument.Type;
                            break;
                        }

                        worker.Description = eluentLevelSensor.Description;

                        // Modes other than Full and Empty leave the worker's ProductionMode as
                        // constructed.
                        switch (eluentLevelSensor.Mode)
                        {
                            case EluentLevelSensor.ProductionMode.Full:
                                worker.ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Full;
                                break;
                            case EluentLevelSensor.ProductionMode.Empty:
                                worker.ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Empty;
                                break;
                        }

                        // The state is seeded from the current inputs before Start, because later
                        // changes arrive only through RemoteBoxInputs events.
                        worker.LevelSensorState = GetLevelSensorStatus(eluentLevelSensor.Index);
                        // The worker is started before it is enqueued, all under the queue lock,
                        // so the polling thread only ever sees started workers.
                        worker.Start();
                        eluentLevelSensorWorkersQueue.Enqueue(worker);
                    }
                    }

                    // Reached after any rebuild, whatever number of workers was created.
                    result = ReturnState.Ok;
                }
                else
                {
                        // Reached when the module is null, has no sensor list, or has an empty
                        // one.
                        Debug.GetInstance().LogErrorFormat(1, "{0}", "At least one component with a valid dilution ratio has to be defined.");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end - result = " + result);

            return result;
        }

        public void Shutdown()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Starts the manual worker for one sensor. It returns InvalidAction unless the polling
        /// loop has marked production idle, which needs Start to have run at least one poll with no
        /// active queued worker. It also returns InvalidAction unless the sensor has at least one
        /// component.
        /// </summary>
        public ReturnState StartProductionTask(EluentLevelSensor eluentLevelSensors)
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if (ProductionIdle)
                {
                    if ((eluentLevelSensors != null) && (eluentLevelSensors.ComponentConcentrations != null) && (eluentLevelSensors.ComponentConcentrations.Count > 0))
                    {
                        // Any previous manual worker is stopped and unhooked before the field is
                        // overwritten with the new one.
                        StopProductionTask();

                        // Read before the Full-mode check and reused below as the new worker's
                        // seed state; -1 means the input could not be decoded.
                        var status = GetLevelSensorStatus(eluentLevelSensors.Index);

                        // A sensor already reading 1 in FULL mode needs no production, so the call
                        // returns InvalidAction with nothing started.
                        if (status == 1 && eluentLevelSensors.Mode == EluentLevelSensor.ProductionMode.Full)
                            return result;

                        var concentration = 0.0f;
                        var targetConcentration = 0.0f;

                        if ((eluentLevelSensors.ComponentConcentrations != null) && (eluentLevelSensors.ComponentConcentrations.Count > 0))
                        {
                            concentration = eluentLevelSensors.ComponentConcentrations[0].Concentration;
                            targetConcentration = eluentLevelSensors.ComponentConcentrations[0].TargetConcentration;
                        }

                        // Starts from the same values as a queued worker: the first component's
                        // concentrations, and WaitingTime converted from minutes to milliseconds.
                        eluentLSWorker = new EluentLevelSensorWorker(velvivelICControl)
                              {
                                  Active = eluentLevelSensors.Active,
                                  Index = eluentLevelSensors.Index,
                                  Concentration = concentration,
                                  DosingDevice = eluentLevelSensors.DosingDevice,
                                  EluentVolume = eluentLevelSensors.EluentVolume,
                                  MonitoringAction = eluentLevelSensors.Monitoring,
                                  ShouldStop = false,
                                  TargetConcentration = targetConcentration,
                                  TotalVolume = 0.0f,
                                  WaitingTime = TimeSpan.FromMinutes(eluentLevelSensors.WaitingTime).TotalMilliseconds,
                                  ProductionStep = EluentLevelSensorWorker.EluentProductionSteps.IDLE
                              };

                        // Only StatusChanged is forwarded for the manual worker; its MessageEvent
                        // stays unhooked.
                        eluentLSWorker.StatusChanged += RaiseStatusChanged;
                        // The initializer raised these before the handler was attached; hand them on.
                        eluentLSWorker.DosingDevice = eluentLevelSensors.DosingDevice;
                        eluentLSWorker.EluentVolume = eluentLevelSensors.EluentVolume;
                        eluentLSWorker.Description = eluentLevelSensors.Description;

                        switch (eluentLevelSensors.Mode)
                        {
                            case EluentLevelSensor.ProductionMode.Full:
                                eluentLSWorker.ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Full;
                                break;
                            case EluentLevelSensor.ProductionMode.Empty:
                                eluentLSWorker.ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Empty;
                                break;
                        }

                        eluentLSWorker.LevelSensorState = status;
                        // ManualControl is set only for workers made here; the queued workers
                        // built by SetStartParameters never get it.
                        eluentLSWorker.ManualControl = true;
                        eluentLSWorker.Start();

                        result = ReturnState.Ok;
                    }
                    else
                    {
                        Debug.GetInstance().LogErrorFormat(1, "{0}", "At least one component with a valid dilution ratio has to be defined.");
                    }
                }
                else
                {
                    // ProductionIdle is false while any queued worker reports an active process,
                    // and also before DoWork's first poll.
                    Debug.GetInstance().LogErrorFormat(1, "ProductionIdle = {0}", ProductionIdle);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end - result = " + result);

            return result;
        }

        /// <summary>
        /// Stops every queued worker and the manual worker and clears the applied module, but
        /// leaves the workers in the queue. They stay inactive, so UpdateLevelSensorState skips
        /// them, while the polling loop still asks them for activity.
        /// </summary>
        public ReturnState StopAll()
        {
            var result = ReturnState.InvalidAction;
            try
            {
                lock (lockBackgroundnWorkerObject)
                {
                    CurrentEluentProductionModule = null;

                    foreach (var eluentLevelSensorWorker in eluentLevelSensorWorkersQueue)
                    {
                        // For each worker that has a dosing device, the device is stopped through
                        // the main control before the worker itself is stopped.
                        if ((velvivelICControl != null) && (eluentLevelSensorWorker.DosingDevice != null))
                        {
                            velvivelICControl.Stop(eluentLevelSensorWorker.DosingDevice.DeviceID);
                        }

                        eluentLevelSensorWorker.ShouldStop = true;
                        eluentLevelSensorWorker.Active = false;
                        eluentLevelSensorWorker.Stop();

                        eluentLevelSensorWorker.MessageEvent -= RaiseMessageEvent;
                        eluentLevelSensorWorker.StatusChanged -= RaiseStatusChanged;
                    }
                    // Called while still holding the queue lock; StopProductionTask takes no lock
                    // of its own.
                    StopProductionTask();
                    result = ReturnState.Ok;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Stops the manual worker if one was ever started. The field keeps the stopped instance,
        /// and Ok is returned whether or not there was one.
        /// </summary>
        public ReturnState StopProductionTask()
        {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                if (eluentLSWorker != null)
                {
                    if ((velvivelICControl != null) && (eluentLSWorker.DosingDevice != null))
                    {
                        velvivelICControl.Stop(eluentLSWorker.DosingDevice.DeviceID);
                    }

                    // ProductionStep is set to UNKNOWN only for the manual worker; queued workers
                    // are just deactivated and stopped.
                    eluentLSWorker.ProductionStep = EluentLevelSensorWorker.EluentProductionSteps.UNKNOWN;
                    eluentLSWorker.Active = false;
                    eluentLSWorker.Stop();
                    eluentLSWorker.StatusChanged -= RaiseStatusChanged;
                }

                result = ReturnState.Ok;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end - result = " + result);
            return result;
        }

        /// <summary>
        /// Reports the value last computed by the polling thread rather than checking the workers
        /// now.
        /// </summary>
        internal bool IsProductionIdle()
        {
            return ProductionIdle;
        }

        /// <summary>
        /// Prepares and launches the polling thread. It clears the applied module so the next
        /// SetStartParameters rebuilds the workers, and returns true once the thread is alive.
        /// </summary>
        internal bool Start()
        {
            var result = false;
            try
            {
                lock (lockBackgroundnWorkerObject)
                {
                    ShouldStop = false;
                    CurrentEluentProductionModule = null;

                    foreach (var worker in eluentLevelSensorWorkersQueue)
                    {
                        worker.ShouldStop = false;
                    }

                    // Created only once here; the Stopped case below replaces a thread that has
                    // finished, since a finished Thread cannot be started again.
                    if (productionWorkerThread == null)
                    {
                        productionWorkerThread = new Thread(DoWork) { Name = "productionWorkerThread" };
                    }

                    // Other states, such as WaitSleepJoin while DoWork sleeps between polls, start
                    // nothing. The spin that follows holds the queue lock until the thread reports
                    // IsAlive, and ends at once for a thread that is already running.
                    switch (productionWorkerThread.ThreadState)
                    {
                        case ThreadState.Running:
                            Debug.GetInstance().Log(1, "productionWorkerThread is Running");
                            break;
                        case ThreadState.Stopped:
                            productionWorkerThread = new Thread(DoWork) { Priority = ThreadPriority.Normal };
                            productionWorkerThread.Start();
                            break;
                        case ThreadState.Unstarted:
                            productionWorkerThread.Priority = ThreadPriority.Normal;
                            productionWorkerThread.Start();
                            break;
                    }

                    while (!(productionWorkerThread.IsAlive)) ;

                    result = true;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Shuts everything down in order. It sets the loop flag first so DoWork exits after its
        /// current sleep, then stops the workers through StopAll and disposes the manual worker. It
        /// then installs a fresh empty queue and finally waits up to 5000 ms for the thread before
        /// aborting it.
        /// </summary>
        internal void Stop()
        {
            try
            {
                ShouldStop = true;
                StopAll();
                CurrentEluentProductionModule = null;

                // The manual worker is disposed and dropped here, while the queued ones are only
                // stopped by StopAll and then discarded with the old queue.
                if (eluentLSWorker != null)
                {
                    eluentLSWorker.Dispose();
                    eluentLSWorker = null;
                }

                lock (lockBackgroundnWorkerObject)
                {
                    eluentLevelSensorWorkersQueue.Clear();
                    // After this the queue is empty, ready for the next Start and SetStartParameters.
                    eluentLevelSensorWorkersQueue = new Queue<EluentLevelSensorWorker>();
                }

                if (productionWorkerThread != null)
                {
                    if (productionWorkerThread.IsAlive)
                    {
                        Debug.GetInstance().Log(1, " -  productionWorkerThread.Join(5000)");

                        // DoWork sleeps 250 ms per pass, so it normally sees ShouldStop well
                        // within this 5000 ms wait.
                        productionWorkerThread.Join(5000);

                        if (productionWorkerThread.IsAlive)
                        {
                            Debug.GetInstance().Log(1, " -  productionWorkerThread.Abort()");
                            // Reached only when the thread is still alive after the 5000 ms wait.
                            productionWorkerThread.Abort();
                        }
                        else
                        {
                            Debug.GetInstance().Log(1, " - productionWorkerThread.Join()");
                            // The thread has already ended here, so this Join returns immediately.
                            productionWorkerThread.Join();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// Code to dispose the managed resources or event for flush will be execute in this function.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///     unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released. With true, the control is unhooked before
            // it is disposed, so no further input events reach this instance.
            try
            {
                if (disposing)
                {
                    if (velvivelICControl != null)
                    {
                        velvivelICControl.StatusChanged -= VelvivelICControl_StatusChanged;
                        // The main control handed to the constructor is disposed here, so it is
                        // owned by this instance from then on.
                        velvivelICControl?.Dispose();
                    }
                    eluentLSWorker?.Dispose();
                    velvivelICControl = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Parses a decimal integer and returns its 32 bits, with the lowest bit at index 0 on
        /// little-endian platforms; null or non-numeric text gives null. For example, "8" yields
        /// the bytes 08 00 00 00, so only bit 3 is set.
        /// </summary>
        private static BitArray GetBits(string value)
        {
            int returnValue;

            return (int.TryParse(value, out returnValue) ? new BitArray(BitConverter.GetBytes(returnValue)) : null);
        }

        /// <summary>
        /// Compares two objects by their XML serializations using an ordinal comparison; any
        /// exception yields false.
        /// </summary>
        private static bool IsEqual(object first, object second)
        {
            bool result = false;
            try
            {
                var firstXml = Serialize(first);
                var secondXml = Serialize(second);
                // string.Compare returns 0 for identical text, which Convert.ToBoolean maps to
                // false and the negation turns into true; any other result gives false.
                result = !Convert.ToBoolean(string.Compare(firstXml, secondXml, StringComparison.Ordinal));
            }
            catch (Exception ex)
            {
                result = false;
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end - result = " + result);

            return result;
        }

        /// <summary>
        /// Serializes with an XmlSerializer built for the runtime type. On failure, including a
        /// null argument whose GetType throws, it logs and returns an empty string.
        /// </summary>
        private static string Serialize(object dataSource)
        {
            var returnValue = string.Empty;

            try
            {
                var serializer = new XmlSerializer(dataSource.GetType());

                using (var sw = new StringWriter())
                {
                    serializer.Serialize(sw, dataSource);
                    returnValue = sw.ToString();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Body of the polling thread: it recomputes ProductionIdle every 250 ms until ShouldStop
        /// is set. An exception is logged and ends both the loop and the thread.
        /// </summary>
        private void DoWork()
        {
            try
            {
                while (!ShouldStop)
                {
                    IsProcessActive();
                    Thread.Sleep(ProcessJobTimeout);
                }
                Debug.GetInstance().Log(1, "[Terminated = true]");
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Decodes one sensor's state from a RemoteBoxInputs value, where sensor index n maps to
        /// the input port whose enum value is n + 3. INPUT1 and INPUT2 report 1 when their bit is
        /// set, while INPUT3 and INPUT4 are inverted and report 1 when it is clear. The result is
        /// -1 when no port matches the index, and also when the value cannot be parsed, because
        /// reading the null bit array throws and the catch sets -1.
        /// </summary>
        private int GetInputSignal(int index, string value)
        {
            var result = -1;

            try
            {
                var inputBits = GetBits(value);

                // Each port's enum value is used directly as the bit position to read.
                for (var i = (int)EluentLevelSensorWorker.InputPort.INPUT1; i <= (int)EluentLevelSensorWorker.InputPort.INPUT4; ++i)
                {
                    var state = -1;

                    switch ((EluentLevelSensorWorker.InputPort)i)
                    {
                        case EluentLevelSensorWorker.InputPort.INPUT1:
                        case EluentLevelSensorWorker.InputPort.INPUT2:
                            state = inputBits[i] ? 1 : 0;

                            // Returns as soon as the port for the requested sensor is reached,
                            // without decoding the ports after it.
                            if (index == i - 3)
                                return state;
                            break;
                        case EluentLevelSensorWorker.InputPort.INPUT3:
                        case EluentLevelSensorWorker.InputPort.INPUT4:
                            state = inputBits[i] ? 0 : 1;

                            if (index == i - 3)
                                return state;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                result = -1;
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            
            return result;
        }

        /// <summary>
        /// Reads the current RemoteBoxInputs value from the main control and decodes the requested
        /// sensor through GetInputSignal. Without a control the value stays null, which decodes to
        /// -1.
        /// </summary>
        private int GetLevelSensorStatus(int index)
        {
            var result = -1;

            try
            {
                object itemData = null;
                ItemValueType type;

                // -1, -1 --> System devices 

                if(velvivelICControl != null)
                    velvivelICControl.GetPropertyValue(-1, -1, 0, DeviceProperty.RemoteBoxInputs, out itemData, out type);

                result = GetInputSignal(index, itemData != null ? itemData.ToString() : null);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Sets ProductionIdle to true only when no queued worker reports an active process; an
        /// empty queue counts as idle, and an exception counts as busy. The status event fires only
        /// when the value changes, sending 1 for idle and 0 for busy.
        /// </summary>
        private void IsProcessActive()
        {
            var result = true;

            try
            {
                lock (lockBackgroundnWorkerObject)
                {
                    // Stops at the first active worker, since one is enough to mark production as
                    // busy.
                    foreach (var worker in eluentLevelSensorWorkersQueue)
                    {
                        if (!worker.IsProcessActive())
                            continue;

                        result = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            if (ProductionIdle != result)
            {
                ProductionIdle = result;
                // Raised outside the queue lock, through the same forwarding path as worker status
                // events.
                RaiseStatusChanged(-1, -1, DeviceProperty.EluentProductionModuleStateProductionIdle, Convert.ToInt32(ProductionIdle), ItemValueType.Integer);
            }
        }

        /// <summary>
        /// Acts only on RemoteBoxInputs changes and pushes the decoded port states into the
        /// matching workers. A null value throws on ToString, and that exception is only logged.
        /// </summary>
        private void VelvivelICControl_StatusChanged(int device, int index , DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                System.Diagnostics.Debug.Print("VelvivelICControl_StatusChanged: {0} - {1} - {2} - {3}", device, index, itemID, value);

                if (itemID == DeviceProperty.RemoteBoxInputs)
                {
                    SetInputSignals(value.ToString());
                }   
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Forwards a queued worker's message unchanged. Subscribers run while
        /// lockStatusChangedObject is held, so a blocking handler delays every other forwarded
        /// event, including status changes.
        /// </summary>
        private void RaiseMessageEvent(int deviceID, int index, EluentLevelSensor.ProductionMode productionMode, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                lock (lockStatusChangedObject)
                {
                    var handler = MessageEvent;

                    if (handler == null)
                        return;

                    handler(deviceID, index, productionMode, itemID, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Forwards worker status and the idle flag. An exception thrown by a subscriber is caught
        /// and logged here, so it never reaches the worker or the polling thread.
        /// </summary>
        private void RaiseStatusChanged(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                lock (lockStatusChangedObject)
                {
                    var handler = StatusChanged;

                    if (handler == null)
                        return;

                    handler(deviceID, index, itemID, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Decodes every input port from a RemoteBoxInputs value, with the same polarity as
        /// GetInputSignal, and passes each port's state to UpdateLevelSensorState. A value that
        /// does not parse throws on the first bit read, so no worker is updated.
        /// </summary>
        private void SetInputSignals(string value)
        {
            try
            {
                var inputBits = GetBits(value);

                for (var i = (int)EluentLevelSensorWorker.InputPort.INPUT1; i <= (int)EluentLevelSensorWorker.InputPort.INPUT4; ++i)
                {
                    var state = -1;

                    switch ((EluentLevelSensorWorker.InputPort)i)
                    {
                        case EluentLevelSensorWorker.InputPort.INPUT1:
                        case EluentLevelSensorWorker.InputPort.INPUT2:
                            state = inputBits[i] ? 1 : 0;
                            UpdateLevelSensorState(i,state);
                            break;
                        case EluentLevelSensorWorker.InputPort.INPUT3:
                        case EluentLevelSensorWorker.InputPort.INPUT4:
                            state = inputBits[i] ? 0 : 1;
                            UpdateLevelSensorState(i, state);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Applies one port's state to the sensor whose index equals bit - 3. The first active
        /// queued worker with that index is updated, and so is the manual worker when it is active
        /// and matches, so both can receive the same state. Inactive workers, including all those
        /// stopped by StopAll, keep their previous state.
        /// </summary>
        private void UpdateLevelSensorState(int bit, int state)
        {
            try
            {
                lock (lockBackgroundnWorkerObject)
                {
                    foreach (var worker in eluentLevelSensorWorkersQueue)
                    {
                        if (!worker.Active || (worker.Index != bit - 3))
                            continue;

                        worker.LevelSensorState = state;
                        break;
                    }

                    // Without a manual worker, the method ends after the queue pass.
                    if (eluentLSWorker == null)
                        return;
                    

                    if (eluentLSWorker.Active && eluentLSWorker.Index == bit - 3)
                    {
                        eluentLSWorker.LevelSensorState = state;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #endregion
    }
}
