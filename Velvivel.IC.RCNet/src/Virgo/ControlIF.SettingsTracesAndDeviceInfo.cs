/*
 * Handles method download, run-time trace delivery, device status and device information for the
 * control interface. DownloadSettings parses and registers the method under DataObjectLock, then
 * runs the setup on a background task, and downloadSettingsComplete is set whether the setup
 * succeeds or fails. During a run, the chromatogram and aux getters read pending points from each
 * channel under that channel list's own lock (chromDataObjectLock or auxDataObjectLock), scale the
 * times, apply the conductivity polarity and decide end of data, partly through the shared
 * endOfDataEvent. The monitor getter reads a separate monitor point sequence from the same
 * channels, and GetDeviceStatus copies snapshots of state into SafeStatusDataObject and serializes
 * it to XML. The MSB-device, detector and module-count helpers build the configuration object that
 * the aux getter passes to the method when it checks whether acquisition is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;

using log4net;

using Velvivel.IC.Method.Instruments.Modules;


using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Method;
using Velvivel.IC.RCNet.Virgo.Regeneration;

#region EluentConditioningImports
#endregion EluentConditioningImports


namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    ///     Control Plugin interface IF object
    ///     implemented the interfaces the RC Net requires
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase,
        IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents,
        IRCControlAuxTraces, IRCControlChromTraces, IRCControlDeviceControl, IRCControlPreSequencePhase,
        IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload,
        IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlMonitorTrace, IRCControlInjectionInfo,
        IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF,
        IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable,
        ICustomEvents, ICustomControl, IRCControlAnalyticalResults
    {
        #region IRCControlAutosampler implementation

        /// <summary>
        ///     downloads the method.
        /// </summary>
        /// <param name="method">method xml.</param>
        /// <param name="downloadInfo">download info object.</param>
        public void DownloadSettings(String method, IRCDownloadInfo downloadInfo)
        {
            Debug.Log(1);
            // The completion event is reset before anything else, so a waiter cannot see the
            // signal left over from an earlier download while this method is still being parsed
            // and set up.
            downloadSettingsComplete.Reset();
            // The method object is replaced and registered under DataObjectLock, the same lock the
            // trace getters use to read the run flags, so readers never see a half-assigned
            // method.
            lock (DataObjectLock)
            {
                // If the XML does not deserialize, the call fails at once with a fatal exception.
                // No background task is started, and the completion event stays reset.
                if (!SerializableHelper.SetXml(out methodDataObject, method))
                {
                    throw new RCFatalException("method xml is invalid. could not create the method");
                }

                // The method is registered under the fixed id "method". The same key is used to
                // look up its provider, so GetResourceInterface can later hand this provider out
                // for a matching identifier.
                methodDataObject.ResourceId = "method";
                resourceProviders["method"].Register(methodDataObject);
            }

            // The call returns straight after scheduling the setup. A failure of the setup is
            // logged and reported when the task ends, and the completion event is set.
            var task = Task.Factory.StartNew(DownloadSettingsAsync);
            // This continuation runs only when DownloadSettingsAsync throws. In that case it is
            // the only code that sets downloadSettingsComplete, because the setup task stops
            // before its own Set call.
            task.ContinueWith(t =>
            {
                // GetBaseException unwraps the task's AggregateException to the innermost
                // exception, so the log and the sequence-abort message show the setup error itself
                // and not the wrapper text.
                var message = t.Exception?.GetBaseException().Message;
                Debug.LogError(Debug.Errors, message);
                downloadSettingsComplete.Set();
                // The failure uses eLogAndAbortSequence, so a failed setup aborts the running
                // sequence. On success, only an information message is raised.
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message, false);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

       

        /// <summary>
        /// Background half of DownloadSettings. It clears the error state, recomputes the channel
        /// runtimes from the new method, applies the method, signals completion and then reports a
        /// LoadMethod success message.
        /// </summary>
        private void DownloadSettingsAsync()
        {
            Debug.Log(1);
            // The device error state is cleared before setup, so an error left from an earlier
            // method does not remain after a new method loads.
            RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
            // Channel runtimes are updated before SetupMethod runs, which matters because
            // ExtendRun and the trace getters work from the channels' runtime values.
            UpdateChannelRuntimes();
            SetupMethod();
            // Completion is signalled as soon as the setup succeeds and before the information
            // text is built. A failure in the logging steps below still faults the task, but
            // waiters have already been released.
            downloadSettingsComplete.Set();

            // The device parameter list carries only the configured device name, and the method
            // list has every field empty. Both are passed to GetErrorMessage to build the success
            // text.
            var devList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "",
                "") as IList<IList<string>>;
            var methodList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "") as IList<IList<string>>;
            var informationText = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                LogActionType.LoadMethod, ExecutionState.succeeded, devList, methodList);

            // The success text for LoadMethod is sent through the log-error channel as information.
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, informationText, informationText, false);
            Debug.Log(1,"end");
        }

        /// <summary>
        ///     extends the run time for gradients, setpoints etc.
        /// </summary>
        /// <param name="extendTime">extend time in seconds.</param>
        public void ExtendRun(double extendTime)
        {
            // Every chromatogram and aux channel gets the same extension. For example, a runtime
            // of 600 s extended by 30 becomes 630 s.
            Debug.Log(1);
            // Each channel list is changed under its own lock, the same locks the trace getters
            // hold, so a getter never reads a runtime halfway through an update. The two lists are
            // not updated atomically with respect to each other.
            lock (chromDataObjectLock)
            {
                foreach (var chan in chromTraceChannels)
                {
                    chan.RuntimeInSecs += extendTime;
                }
            }
            lock (auxDataObjectLock)
            {
                foreach (var chan in auxTraceChannels)
                {
                    chan.RuntimeInSecs += extendTime;
                }
            }
        }

        /// <summary>
        /// Returns the aux-trace points gathered since the last request for one trace, with times
        /// divided by 1000. It follows the same steps as GetChromTraceData, except that no polarity
        /// is applied, endOfDataEvent is only read and never set, and end of data also depends on
        /// whether the method still acquires this aux signal.
        /// </summary>
        public void GetAuxTraceData(int traceNumber, out double[] time, out double[] data,
            out IRCAuxTraceDataInfo traceDataInfo)
        {
            Debug.Log(1);
            // The empty defaults are what the caller receives when the run has not started, has
            // been aborted, the trace number has no channel, or no points are pending.
            traceDataInfo = new AuxTraceDataInfoHelper { EndOfData = false };
            time = EmptyDoubleArray;
            data = EmptyDoubleArray;

            try
            {
                bool runStarted;
                bool aborted;
                // runStarted and aborted are copied under DataObjectLock and then used outside it,
                // so both come from one consistent moment without holding that lock during point
                // collection.
                lock (DataObjectLock)
                {
                    runStarted = this.runStarted;
                    aborted = this.aborted;
                }
                // After an abort the caller gets EndOfData = true with empty arrays, which ends
                // acquisition of this trace. Before the run starts it gets EndOfData = false, so
                // it keeps polling.
                traceDataInfo.EndOfData = aborted;
                if (!runStarted || aborted)
                {
                    return;
                }

                lock (auxDataObjectLock)
                {
                    // The channel is matched by TraceNumber and not by list position. An unknown
                    // trace number leaves the empty defaults and EndOfData false.
                    var chan = auxTraceChannels.Find(delegate (Channel channel) { return channel.TraceNumber == traceNumber; });
                    if (chan != null)
                    {
                        var now = DateTime.Now;
                        var span = now - chan.TimeOfLastRequest;
                        // The point count is read once, and exactly that many points are
                        // requested, so the arrays and UpdatePointsCollected stay in step.
                        var numPoints = chan.NumberOfChromTraceDataPoints;
                        if (numPoints > 0)
                        {
                            data = new double[numPoints];
                            time = new double[numPoints];
                            for (var i = 0; i < numPoints; i++)
                            {
                                // A null point leaves 0 at index i in both arrays, yet the slot
                                // still counts toward CurrentTime and the collected total.
                                var point = chan.NextChromTraceDataPoint(DeviceNum, traceNumber);
                                if (point != null)
                                {
                                    data[i] = point.Value;
                                    // Times are divided by 1000 before they are returned. For
                                    // example, 2500 becomes 2.5.
                                    time[i] = point.Time / 1000.0;
                                    Debug.Log(Debug.Information, String.Format("time[{0}]={1}, data[{2}]={3}", i, time[i], i, data[i]));
                                }
                                // CurrentTime moves forward one Frequency step for each slot,
                                // including null ones. Five slots at 0.2 advance it by 1.0.
                                chan.CurrentTime += chan.Frequency;
                            }
                            chan.UpdatePointsCollected(numPoints, DeviceNum, traceNumber);
                            // The span since the previous request is truncated to whole seconds,
                            // so a 2.9 s gap adds 2 to ElapsedTimeInSecs.
                            chan.ElapsedTimeInSecs += (int)span.TotalSeconds;
                        }
                        // TimeOfLastRequest is updated even when no points were pending, so the
                        // next span is measured from this call.
                        chan.TimeOfLastRequest = now;

                        // The configuration object describes the instrument's MSB devices,
                        // detectors and module counts for the method's acquisition check. MaxVial
                        // is passed as 0.
                        var configurationObject = new TTEditor.ConfigurationObject
                        {
                            MsbDevices = GetMsbDevices(),
                            Detectors = GetDetectors(),
                            MaxVial = 0,
                            InjectorsCount = InjectorsCount(),
                            PeristalticPumpsCount = PeristalticPumpsCount(),
                            MSMCount = MSMCount()
                        };
                        // End of data is true when the channel reports it, when the method does
                        // not (or no longer) acquire the aux signal mapped from this trace number,
                        // or when endOfDataEvent is already set. WaitOne(0) checks the event
                        // without blocking.
                        traceDataInfo.EndOfData = chan.EndOfData || !methodDataObject.GetChromatogramTraceAcquire(configDataObject.GetAuxSignalID(traceNumber), configurationObject) || endOfDataEvent.WaitOne(0);
                        Debug.Log(1, string.Format("EndOfData={0}", traceDataInfo.EndOfData)); 
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Errors, ex.Message);
                // Any failure, including a missing detector index or an unset method, reaches the
                // caller as an RCFatalException that carries only the original message.
                throw new RCFatalException(ex.Message);
            }
            Debug.Log(1,"end");
        }

        /// <summary>
        ///     Retrieve the common run state information about the instrument
        /// </summary>
        public IRCBasicStateInfos GetBasicStateInfos()
        {
            Debug.Log(1);
            // Returns the BasicStateInfos property with no locking or copying here.
            return BasicStateInfos;
        }

        /// <summary>
        ///     Retrieve the common run state about the instrument
        /// </summary>
        public IRCBasicStates GetBasicStates()
        {
            // BasicState is read once, so the logged states and the returned object come from a
            // single call of its getter.
            var basicState = BasicState;
            Debug.Log(1, string.Format("ConnectionState={0}, ErrorState={1}, ReadyState={2}, RunState={3}", basicState.ConnectionState, basicState.ErrorState, basicState.ReadyState, basicState.RunState));
            return basicState;
        }

        /// <summary>
        ///     Gets the channel data signal
        /// </summary>
        public void GetChromTraceData(int traceNumber, out double[] time, out double[] chromData,
            out IRCChromTraceDataInfo traceDataInfo)
        {
            // Returns the chromatogram points gathered since the last request for one trace, with
            // times divided by 1000 and conductivity values sign-flipped when the detector's
            // polarity is 1. It shares the run-flag, point-counting and timing steps described for
            // GetAuxTraceData.
            Debug.Log(1, string.Format("DeviceNum={0}, traceNumber={1}", DeviceNum, traceNumber));
            traceDataInfo = new ChromTraceDataInfoHelper { EndOfData = false };
            time = EmptyDoubleArray;
            chromData = EmptyDoubleArray;

            try
            {
                bool runStarted;
                bool aborted;
                lock (DataObjectLock)
                {
                    runStarted = this.runStarted;
                    aborted = this.aborted;
                }
                traceDataInfo.EndOfData = aborted;
                if (!runStarted || aborted)
                {
                    return;
                }

                lock (chromDataObjectLock)
                {
                    // Lookup is by TraceNumber within chromTraceChannels, under
                    // chromDataObjectLock, and every later step that changes this channel stays
                    // inside that lock.
                    var chan = chromTraceChannels.Find(delegate (Channel channel) { return channel.TraceNumber == traceNumber; });
                    if (chan != null)
                    {
                        var now = DateTime.Now;
                        var span = now - chan.TimeOfLastRequest;
                        var numPoints = chan.NumberOfChromTraceDataPoints;
                        if (numPoints > 0)
                        {
                            chromData = new double[numPoints];
                            time = new double[numPoints];
                            for (var i = 0; i < numPoints; i++)
                            {
                                var point = chan.NextChromTraceDataPoint(DeviceNum, traceNumber);
                                if (point != null)
                                {
                                     // Polarity is checked again for each point. With a
                                     // conductivity channel whose detector has Polarity 1, a raw
                                     // value of 3.2 is returned as -3.2, and every other case
                                     // returns the value unchanged.
                                     var polarity = 1;
                                    // For conductivity detectors, user is allowed to change polarity of the values in detector-module definition.
                                    // Here we return data using the selected polarity.
                                    if (chan.MeasurementType == Velvivel.IC.Method.MeasurementType.Conductivity &&
                                        methodDataObject.ConductivityDetectors[chan.DetectorIndex].Polarity == 1)
                                        polarity = -1;

                                    // chan.DetectorIndex must be a valid index into
                                    // methodDataObject.ConductivityDetectors for conductivity
                                    // channels. Otherwise the lookup throws and the whole call
                                    // fails with an RCFatalException.
                                    chromData[i] = point.Value * polarity;

                                    time[i] = point.Time / 1000.0;
                                    Debug.Log(Debug.Information, String.Format("time[{0}]={1}, chromData[{2}]={3}", i, time[i], i, chromData[i]));
                                }
                                // As in the aux getter, CurrentTime advances by Frequency for
                                // every requested slot, whether or not a point was returned.
                                chan.CurrentTime += chan.Frequency;
                            }
                            chan.UpdatePointsCollected(numPoints, DeviceNum, traceNumber);
                            chan.ElapsedTimeInSecs += (int)span.TotalSeconds;
                        }
                        else
                        {
                            Debug.Log(1, string.Format("DeviceNum={0}, traceNumber={1}. No points available.", DeviceNum, traceNumber)); 
                        }
                        // The request time is stored even on the no-points path, so elapsed-time
                        // accounting always starts from the latest poll.
                        chan.TimeOfLastRequest = now;
                        // A trace ends when its own channel says so or when endOfDataEvent is
                        // already set, for example because another chromatogram trace reached its
                        // end first.
                        traceDataInfo.EndOfData = chan.EndOfData || endOfDataEvent.WaitOne(0);
                        if (traceDataInfo.EndOfData)
                        {
                            // Setting the event once any chromatogram trace ends lets the
                            // WaitOne(0) checks for the other traces, here and in GetAuxTraceData,
                            // also report end of data.
                            endOfDataEvent.Set();
                        }
                        Debug.Log(1, string.Format("DeviceNum={0}, traceNumber={1}. EndOfData={2}", DeviceNum, traceNumber, traceDataInfo.EndOfData)); 
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Errors, ex.Message);
                throw new RCFatalException(ex.Message);
            }
            Debug.Log(1,"end");
        }

        /// <summary>
        ///     from the start of the run to the time of the first real chromatogram data point
        /// </summary>
        public void GetChromTraceDataStartOffset(int traceNumber, out double offsetTime)
        {
            Debug.Log(1);
            // The offset is set to 0.0 and never changed, so the caller always receives 0.0
            // whatever trace number it passes.
            offsetTime = 0.0;
            lock (DataObjectLock)
            {
                chromTraceChannels.Find(delegate (Channel chan) { return chan.TraceNumber == traceNumber; });
            }
            Debug.Log(1,
                $"DeviceNum={DeviceNum}, traceNumber={traceNumber}, offsetTime={offsetTime}");
        }

        /// <summary>
        ///     returns the device and auto configuration information
        /// </summary>
        public void GetDeviceInformation(out String[] deviceID, out String[] autoConfigSettings)
        {
            Debug.Log(1);
            autoConfigSettings = new String[0];
            // A single device id, "1", is reported. The configuration is returned as the only
            // element of autoConfigSettings.
            deviceID = new[] { "1" };
            autoConfigSettings = new String[1];
            // configDataObject is serialized under configurationObjectLock, so the XML reflects
            // one consistent configuration. If serialization fails, nothing is returned and a
            // fatal exception is thrown.
            lock (configurationObjectLock)
            {
                String xmlConfiguration;
                if (!SerializableHelper.GetXml(configDataObject, out xmlConfiguration))
                {
                    throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
                }
                autoConfigSettings[0] = xmlConfiguration;
            }
        }

        /// <summary>
        ///     returns the device status
        /// </summary>
        /// xmlStatus = format string to enum in device status object status lines
        public void GetDeviceStatus(out String xmlStatus)
        {
            Debug.Log(1);
            try
            {
                // The initial statuses are gathered first, and then the state fields are copied
                // into locals, so the status below is built from one set of values.
                GetInitialDeviceStatuses();

                var methodDataObject = MethodDataObject;
                var basicState = BasicState;
                var deviceRunTimeInSeconds = DeviceRunTimeInSeconds;
                var runTimeInSecs = GetRuntimeSecs();
                var elabsedRunTimeInSecs = GetElapsedRuntimeSecs();
                var postRunStartTime = this.postRunStartTime;
                var columnHeaterIsOn = this.columnHeaterIsOn;
                var pumpOnList = this.pumpOnList;
                var peristalticPumpOnList = this.peristalticPumpOnList;
                var vaDetectorCellIsOnList = this.vaDetectorCellIsOnList;

                // The four basic states and the initialization flag are copied first, and they are
                // the only fields set before the connection-dependent poll.
                SafeStatusDataObject.ConnectionState = basicState.ConnectionState;
                SafeStatusDataObject.DeviceErrorState = basicState.ErrorState;
                SafeStatusDataObject.DeviceRunState = basicState.RunState;
                SafeStatusDataObject.DeviceReadyState = basicState.ReadyState;
                SafeStatusDataObject.IsInitialized = Initialized;

                // The device is polled only while it is connected. When disconnected, the status
                // carries whatever values the last poll left.
                if (basicState.ConnectionState == EDeviceConnectionStates.Connected)
                {
                    PollDeviceStatuses();
                }
                // In post-run, RunTime is the method's PostTime and ElapsedRuntime is the time
                // still remaining, both in minutes. For example, PostTime 10 with 3.5 minutes
                // since postRunStartTime (UTC) gives 6.5.
                if (basicState.RunState == EDeviceRunStates.eRPostRun)
                {
                    var postTime = methodDataObject.PostTime;
                    var postRunTime = (DateTime.UtcNow - postRunStartTime).TotalMinutes;
                    var runTime = postTime - postRunTime;
                    SafeStatusDataObject.UsePostTime = methodDataObject.UsePostTime;
                    SafeStatusDataObject.RunTime = postTime;
                    SafeStatusDataObject.ElapsedRuntime = runTime;
                }
                else
                {
                    // A device runtime of 99999 s or more is flagged for display as unlimited. The
                    // runtimes are converted from seconds to minutes, so 1800 s shows as 30.
                    SafeStatusDataObject.DisplayInfinityRunTime = deviceRunTimeInSeconds >= 99999;
                    SafeStatusDataObject.RunTime = runTimeInSecs / 60.0;
                    SafeStatusDataObject.ElapsedRuntime = elabsedRunTimeInSecs / 60.0;
                }
                // update IC Module status
                for (var icModuleIndex = 0;
                    icModuleIndex < SafeStatusDataObject.ICModuleStatusList.Count;
                    icModuleIndex++)
                {
                    // The module status list sets the loop length. pumpOnList,
                    // peristalticPumpOnList and vaDetectorCellIsOnList each need at least that
                    // many entries, or the index throws and the call fails as a fatal exception.
                    SafeStatusDataObject.ICModuleStatusList[icModuleIndex].PumpIsOn =
                        pumpOnList[icModuleIndex];
                    SafeStatusDataObject.ICModuleStatusList[icModuleIndex].PeristalticPumpIsOn =
                        peristalticPumpOnList[icModuleIndex];
                    SafeStatusDataObject.ICModuleStatusList[icModuleIndex].VaDetectorCellIsOn =
                        vaDetectorCellIsOnList[icModuleIndex];
                }
                SafeStatusDataObject.ColumnHeaterIsOn = columnHeaterIsOn;
                SafeStatusDataObject.IsControlAllowed = IsDirectControlAllowed();
                // The counter is post-incremented, so the first status reports 0 and each later
                // call reports one more.
                SafeStatusDataObject.StatusRequestCount = statusRequestCount++;

                SerializableHelper.GetXml(SafeStatusDataObject, out xmlStatus);
                Debug.Log(Debug.Information,$"DeviceNum={DeviceNum} xmlStatus={xmlStatus}");
            }
            catch (Exception ex)
            {
                // The failure is wrapped with the exception type and its full ToString text, and
                // the original is kept as the inner exception, before it is logged and rethrown.
                var rcex =
                    new RCFatalException(
                        $"GetDeviceStatus failed. Exception ({ex.GetType()}) {ex}",
                        ex);
                Debug.LogError(Debug.Errors, rcex.Message);
                throw rcex;
            }
        }

        /// <summary>
        ///     gets the monitor trace data for the given trace
        /// </summary>
        public void GetMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo signalInfo, out double[] time,
            out double[] data)
        {
            Debug.Log(1, $"traceNumber={traceNumber}");
            TraceBase.TraceDataType traceType;
            int signalTraceNumber;
            // A monitor trace number is mapped to the kind of trace it shows and to that trace's
            // own number. The switch and the channel lookup below both depend on this mapping.
            configDataObject.MapMonitorTraceNumber2SignalTraceNumber(traceNumber, out traceType, out signalTraceNumber);
            signalInfo = new MonitorTraceDataInfoHelper
            {
                TraceName = configDataObject.GetMonitorTraceName(traceNumber)
            };
            switch (traceType)
            {
                case TraceBase.TraceDataType.ChromTrace:
                    signalInfo.YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(signalTraceNumber);
                    signalInfo.YAxisTitle = configDataObject.GetChromatogramYAxisTitle(signalTraceNumber);
                    break;

                case TraceBase.TraceDataType.AuxTrace:
                    // Aux axis settings are indexed by the monitor number minus the number of
                    // chromatogram traces. For example, with 3 chromatogram traces, monitor trace
                    // 5 reads aux axis index 2.
                    signalInfo.YAxisMult =
                        configDataObject.GetAuxYAxisMultiplier(traceNumber - configDataObject.GetNumChromTraces());
                    signalInfo.YAxisTitle =
                        configDataObject.GetAuxYAxisTitle(traceNumber - configDataObject.GetNumChromTraces());
                    break;

                case TraceBase.TraceDataType.UVSpectrumTrace:
                    // UV spectrum traces and any unknown trace type throw before the try block, so
                    // these errors reach the caller instead of being turned into null data.
                    throw new RCFatalException(new NotImplementedException("UVSpectrumTrace"));
                default:
                    throw new RCFatalException(new ArgumentOutOfRangeException("traceType"));
            }
            // Defaults: no data reset and no injection start in this batch. ContainsStart turns
            // true only if a returned point carries the StartInjection flag.
            signalInfo.ResetData = false;
            signalInfo.ContainsStart = false;
            try
            {
                // Unlike the chromatogram and aux getters, this method returns null arrays, not
                // empty ones, when there is no channel, no pending point or an error.
                data = null;
                time = null;
                if (traceType == TraceBase.TraceDataType.AuxTrace)
                {
                    lock (auxDataObjectLock)
                    {
                        var chan = auxTraceChannels.Find(delegate (Channel channel) { return channel.TraceNumber == signalTraceNumber; });
                        if (chan != null)
                        {
                            // Monitor points come from their own count and
                            // NextMonitorTraceDataPoint, so reading them does not move CurrentTime
                            // or the collected-points total that the chromatogram and aux getters
                            // use.
                            var numPoints = chan.NumberOfMonitorTraceDataPoints;
                            if (numPoints > 0)
                            {
                                data = new double[numPoints];
                                time = new double[numPoints];
                                for (var i = 0; i < numPoints; i++)
                                {
                                    var point = chan.NextMonitorTraceDataPoint();
                                    if (point != null)
                                    {
                                        data[i] = point.Value;
                                        time[i] = point.Time / 1000.0;
                                        if (point.StartInjection)
                                        {
                                            // When an injection start is seen, ContainsStart
                                            // becomes true and StartIndex is set to 0.
                                            signalInfo.StartIndex = 0;
                                            signalInfo.ContainsStart = true;
                                        }
                                        Debug.Log(Debug.Information,
                                            $"traceNumber={traceNumber}, time[{i}]={time[i]}, data[{i}]={data[i]}, signalInfo.ContainsStart={signalInfo.ContainsStart}, signalInfo.StartIndex={signalInfo.StartIndex}");
                                    }
                                }
                            }
                            else
                            {
                                Debug.Log(1, "No data points available (yet), traceType=" + traceType);
                            }
                        }
                        else
                        {
                            Debug.LogWarning(1,
                                $"no channel found for signalTraceNumber={signalTraceNumber}, traceType={traceType}");
                        }
                    }
                }
                else
                {
                    // Chromatogram monitor data follows the same steps as the aux branch, but
                    // under chromDataObjectLock and with the conductivity polarity applied.
                    lock (chromDataObjectLock)
                    {
                        var chan =
                            chromTraceChannels.Find(delegate (Channel channel) { return channel.TraceNumber == signalTraceNumber; });
                        if (chan != null)
                        {
                            var numPoints = chan.NumberOfMonitorTraceDataPoints;
                            if (numPoints > 0)
                            {
                                data = new double[numPoints];
                                time = new double[numPoints];
                                for (var i = 0; i < numPoints; i++)
                                {
                                    var point = chan.NextMonitorTraceDataPoint();
                                    if (point != null)
                                    {
                                        var polarity = 1;
                                        // For conductivity detectors, user is allowed to change polarity of the values in detector-module definition.
                                        // Here we return data using the selected polarity.
                                        if (chan.MeasurementType == Velvivel.IC.Method.MeasurementType.Conductivity &&
                                            methodDataObject.ConductivityDetectors[chan.DetectorIndex].Polarity == 1)
                                            polarity = -1;

                                        // The polarity rule matches GetChromTraceData, so the
                                        // monitor and acquired chromatograms show the same sign
                                        // for the same detector.
                                        data[i] = point.Value * polarity;
                                        time[i] = point.Time / 1000.0;

                                        if (point.StartInjection)
                                        {
                                            signalInfo.StartIndex = 0;
                                            signalInfo.ContainsStart = true;
                                        }
                                        Debug.Log(Debug.Information,
                                            $"traceNumber={traceNumber}, time[{i}]={time[i]}, data[{i}]={data[i]}, signalInfo.ContainsStart={signalInfo.ContainsStart}, signalInfo.StartIndex={signalInfo.StartIndex}");
                                    }
                                }
                            }
                            else
                            {
                                Debug.Log(1, "No data points available (yet), traceType=" + traceType);
                            }
                        }
                        else
                        {
                            Debug.LogWarning(1,
                                $"no channel found for signalTraceNumber={signalTraceNumber}, traceType={traceType}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during point collection are only logged. The caller gets null arrays and
                // the signal info built so far, and no exception is raised.
                Debug.Log(1, ex.Message);
                data = null;
                time = null;
            }
            Debug.Log(1,"end");
        }

        /// <summary>
        ///     retrieves an Agilent.BioLC.ControlInterfaces.IRCResourceProvider object
        ///     from the control interface object for the given resource Id.
        /// </summary>
        /// <returns>
        ///     The resource provider object. If the resource Id cannot be matched to a Resource Provider,
        ///     null is returned.
        /// </returns>
        public void GetResourceInterface(String identifier, out IRCResources resources)
        {
            Debug.Log(1);
            try
            {
                lock (resourceProviderLock)
                {
                    ResourceProvider.ResourceProvider res;
                    // The identifier is first turned into a compatible resource id and then looked
                    // up in resourceProviders under resourceProviderLock. An unknown id gives
                    // null.
                    resources = resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out res) ? res : null;
                }
            }
            catch (Exception)
            {
                // Any exception during the lookup also results in null and is not logged, so
                // callers cannot tell a failure from a missing provider.
                resources = null;
            }
        }

        /// <summary>
        ///     Gets the msb devices.
        /// </summary>
        public List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
        {
            // Builds one editor entry for each configured MSB device and copies its index as a
            // string.
            var devices = new List<TTEditor.InstrumentMsbDevice>();
            foreach (var msbDevice in configDataObject.Instrument.MsbDevices)
            {
                var device = new TTEditor.InstrumentMsbDevice
                {
                    Index = msbDevice.Index.ToString(),
                    Description = msbDevice.Description,
                    Name = msbDevice.Name,
                    Type = msbDevice.Type,
                    Volume = msbDevice.Volume,
                    ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
                };

                // Regeneration is checked before dose-in gradient, so a device that belongs to
                // both is reported as Regeneration. A device in neither stays Default.
                if (IsPartOfRegeneration(msbDevice.Index))
                {
                    device.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Regeneration;
                }
                else if (IsPartOfDoseInGradient(msbDevice.Index))
                {
                    device.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.DoseInGradient;
                }
                devices.Add(device);
            }
            return devices;
        }

        /// <summary>
        /// Determines whether [is part of regeneration] [the specified index].
        /// </summary>
        /// <param name="index">The index.</param>
        private bool IsPartOfRegeneration(int index)
        {
            // An empty regeneration setting means no device takes part. Otherwise the regeneration
            // XML is parsed again on every call.
            if (string.IsNullOrEmpty(configDataObject.Instrument.Regeneration))
            {
                return false;
            }
            var regenerationData = RegenerationData.FromXml(configDataObject.Instrument.Regeneration);
            // MsmModules hold 1-based positions, while index is 0-based. An entry whose
            // Regeneration is "3" matches index 2.
            return regenerationData.MsmModules != null &&
                   regenerationData.MsmModules.Any(msm => Convert.ToInt32(msm.Regeneration) - 1 == index);
        }

        /// <summary>
        /// Gets the msm regeneration index.
        /// </summary>
        /// <param name="index">The index.</param>
        private int GetMsmRegenerationIndex(int index)
        {
            // Returns -1 when no regeneration is configured or the dosino is not listed. Otherwise
            // it returns the 0-based MSM paired with it.
            if (string.IsNullOrEmpty(configDataObject.Instrument.Regeneration))
            {
                return -1;
            }
            var regenerationData = RegenerationData.FromXml(configDataObject.Instrument.Regeneration);


            // Dosinos and Msms are parallel, 1-based lists, and Msms needs at least as many
            // entries. For example, Dosinos [2, 4] and Msms [1, 3] with index 3 match at i = 1 and
            // return 2.
            for (var i = 0; i < regenerationData.Dosinos.Count; i++)
            {
                if (regenerationData.Dosinos[i] == index + 1)
                {
                    return regenerationData.Msms[i] - 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Determines whether [is part of dose in gradient] [the specified index].
        /// </summary>
        /// <param name="index">The index.</param>
        private bool IsPartOfDoseInGradient(int index)
        {
            // No dose-in configuration means no device takes part. Otherwise the dose-in XML is
            // parsed on every call.
            if (string.IsNullOrEmpty(configDataObject.Instrument.DoseIn))
            {
                return false;
            }
            // GradientDosino.Index is compared directly with index, with no 1-based shift. An
            // entry without a GradientDosino never matches, because the null-conditional yields
            // null.
            var doseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);
            // A dosino takes part when it is the GradientDosino of one of the entries.
            return doseInData.DoseInGradientData != null &&
                   doseInData.DoseInGradientData.Any(
                       doseInGradientData => doseInGradientData.GradientDosino?.Index == index);
        }

        /// <summary>
        /// Gets the detectors.
        /// </summary>
        public List<TTEditor.InstrumentDetector> GetDetectors()
        {
            // Copies each configured detector into an editor entry in configuration order, with
            // the index turned into a string.
            var detectors = new List<TTEditor.InstrumentDetector>();
            foreach (var configDetector in configDataObject.Instrument.Detectors)
            {
                var detector = new TTEditor.InstrumentDetector
                {
                    Index = configDetector.Index.ToString(),
                    Description = configDetector.Description,
                    Name = configDetector.Name,
                    Type = configDetector.Type
                };
                detectors.Add(detector);
            }
            return detectors;
        }

        /// <summary>
        /// Injectors the count.
        /// </summary>
        public int InjectorsCount()
        {
            // Counts modules named exactly "Injector" in the base instrument configuration. The
            // string comparison is ordinal and case-sensitive.
            var sum =
                staticInstrumentConfiguration.Modules.Module.FindAll(
                    mod => mod.Name == "Injector")
                    .Count;
            // Each extension module adds the injectors of its own instrument configuration, looked
            // up by firmware reply type. For example, 2 in the base plus two extensions with 1
            // each gives 4.
            foreach (var extensionModule in configDataObject.Instrument.ExtensionModules)
            {
                var extensionInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                sum +=
                    extensionInstrumentConfiguration.Modules.Module.FindAll(
                        mod => mod.Name == "Injector")
                        .Count;
            }
            return sum;
        }

        /// <summary>
        /// Msms the count.
        /// </summary>
        public int MSMCount()
        {
            // Counts modules named exactly "Suppressor" in the base configuration, and the loop
            // below adds those of each extension module. This is the value GetAuxTraceData passes
            // as MSMCount.
            var sum =
                staticInstrumentConfiguration.Modules.Module.FindAll(
                    mod => mod.Name == "Suppressor")
                    .Count;
            foreach (var extensionModule in configDataObject.Instrument.ExtensionModules)
            {
                var extensionInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                sum +=
                    extensionInstrumentConfiguration.Modules.Module.FindAll(
                        mod => mod.Name == "Suppressor")
                        .Count;
            }
            return sum;
        }

        /// <summary>
        /// Peristaltics the pumps count.
        /// </summary>
        public int PeristalticPumpsCount()
        {
            // Counts modules named exactly "PerPump" in the base configuration plus those of every
            // extension module's configuration, in the same way as InjectorsCount.
            var sum =
                staticInstrumentConfiguration.Modules.Module.FindAll(
                    mod => mod.Name == "PerPump")
                    .Count;
            foreach (var extensionModule in configDataObject.Instrument.ExtensionModules)
            {
                var extensionInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                sum +=
                    extensionInstrumentConfiguration.Modules.Module.FindAll(
                        mod => mod.Name == "PerPump")
                        .Count;
            }
            return sum;
        }

        #endregion IRCControlAutosampler implementation
    }
}
