/*
 * Hosts a spectrum and lamp status panel for the host through IRCUIStatusControl. The host pushes
 * XML configuration and status into SetConfigSettings and SetDeviceStatus and returns replies
 * through ReturnedRequestResponse. The panel sends serialized DirectCommand XML back by raising
 * DirectControl and RequestResponse, asks yes/no questions through DriverRequest and reports
 * through LogEntry. On Load a one-second timer keeps asking for the connection state, and an
 * "Online" reply starts permission queries on background tasks plus a 300 ms in-run poll. Those
 * flags, together with the auto-adjust and intensity-monitor state, are applied by
 * EnableDisableControls on the UI thread.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;

using Infragistics.Win.Misc;

using log4net;

using Velvivel.IC.Configuration;
using Velvivel.IC.Control;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Method;
using JetBrains.Annotations;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;

using ConnectionState = Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs.ConnectionState;
using DataVisualization = System.Windows.Forms.DataVisualization;

#endregion

// ReSharper disable InconsistentNaming

namespace Velvivel.IC.RCNet.Lumen
{
    public partial class StatusPanelUI :
        WinFormsControlBase,
        IRCUIStatusControl
    {
        #region Subclasses for binding to chart data

        /// <summary>
        ///     Data point of a spectrum for chart binding.
        /// </summary>
        public class SpectrumPoint
        {
            #region public Properties

            /// <summary>
            /// X value of each chart point; getSpectrumSerie binds XValueMember to this property by
            /// name, so renaming it breaks the chart binding without a compile error.
            /// </summary>
            public float Wavelength { [UsedImplicitly] get; set; }

            /// <summary>
            /// Y value of each chart point; DrawSpectrumChart passes the string "Absorbance" as
            /// YValueMembers, so the property name and that string must stay equal.
            /// </summary>
            public float Absorbance { [UsedImplicitly] get; set; }

            #endregion
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Points of the spectrum currently drawn. UpdateSpectrumPointBindinglist clears and
        /// refills it, and DrawSpectrumChart sets it as the chart's DataSource before DataBind.
        /// </summary>
        private readonly BindingList<SpectrumPoint> spectrumPoints = new BindingList<SpectrumPoint>();

        /// <summary>
        /// Local editing model for the two settable values. The Set text boxes are bound to its
        /// properties, and its PropertyChanged re-enables the matching Set button. The Set buttons
        /// send its values, not the raw text box text.
        /// </summary>
        private readonly AbsorbanceDetector myAbsorbanceDetector;

        #endregion

        #region Private Variables

        /// <summary>
        /// Latest status from the host. SetDeviceStatus copies into this one instance instead of
        /// replacing it, so the CollectionChanged subscription made in the constructor stays
        /// attached. Code in this class reads only element 0 of LumenStatusList.
        /// </summary>
        private readonly StatusDataObject statusDataObject;
        /// <summary>
        /// Taken in SetDeviceStatus around the copy from the parsed status and the spectrum
        /// timestamp check.
        /// </summary>
        private readonly object statusDataObjectLock = new object();

        /// <summary>
        /// Starts as a default configuration for this device type and is replaced by
        /// SetConfigSettings. Its DeviceName goes into the lamp-reset log messages.
        /// </summary>
        private ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Lumen);
        /// <summary>
        /// Changed only by GetConnectionState replies. It starts Disconnected, so the first
        /// "Online" reply counts as a change and triggers the permission queries and polling.
        /// </summary>
        private ConnectionState connectionState = ConnectionState.Disconnected;
        /// <summary>
        /// Set from the configured firmware reply type in SetConfigSettings. In this class it only
        /// decides whether Load refreshes the controls at once.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;
        /// <summary>
        /// Written from thread-pool tasks and from the UI thread, hence volatile.
        /// EnableDisableControls combines it with isDirectControlAllowed to enable the whole panel.
        /// </summary>
        private volatile bool isInstrumentSetupAllowed;

        /// <summary>
        /// These three flags are filled by the Request… methods after connecting.
        /// EnableDisableControls only logs them and does not use them to enable anything.
        /// </summary>
        private volatile bool isAutomaticTuningAllowed;
        private volatile bool isManualTuningAllowed;
        private volatile bool isInstrumentAdmin;
        private volatile bool isDirectControlAllowed;

        /// <summary>
        /// Timestamp of the last spectrum drawn. It starts at 0, so the first status carrying a
        /// different timestamp triggers a draw.
        /// </summary>
        private int lastOnDemandSpectrumTimestamp;

        /// <summary>
        /// Windows Forms timers, so their Tick handlers run on the UI thread.
        /// waitForConnectionTimer ticks every 1000 ms from Load and is not stopped anywhere in this
        /// class. pollStatusTimer ticks every 300 ms from the "Online" transition until a
        /// non-Online reply arrives.
        /// </summary>
        private readonly Timer waitForConnectionTimer = new Timer();
        private readonly Timer pollStatusTimer = new Timer();

        #endregion

        #region Ctor, Dtor

        /// <summary>
        /// Subscribes to the status list before InitializeComponent. It then creates the editing
        /// model with zero values and hooks its PropertyChanged before the text boxes are bound, so
        /// binding-driven changes already re-enable the Set buttons.
        /// </summary>
        public StatusPanelUI()
        {
            Debug.Log();
            Application.EnableVisualStyles();
            statusDataObject = new StatusDataObject(true);
            statusDataObject.LumenStatusList.CollectionChanged += LumenStatusList_CollectionChanged;
            InitializeComponent();
            myAbsorbanceDetector = AbsorbanceDetector.CreateNew(0, 0, 0, string.Empty, string.Empty);
            myAbsorbanceDetector.PropertyChanged += MyAbsorbanceDetector_PropertyChanged;
            // Lists every SpectrumType value; buttonGetSpectrum_Click parses the selected value
            // back by its name.
            comboBoxSpectrum.DataSource = Enum.GetValues(typeof(SpectrumType));
            SetNumberBinding(textBoxSetIntegrationDuration, "Text", myAbsorbanceDetector, "IntegrationDuration", "F0");
            SetNumberBinding(textBoxSetIntensityLevel, "Text", myAbsorbanceDetector, "IntensityLevel", "F0");
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// A change reported by the model, whether typed into the bound text box or seeded from the
        /// first status, re-enables the Set button that its click handler disabled after sending.
        /// </summary>
        private void MyAbsorbanceDetector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IntegrationDuration":
                    buttonSetIntegrationDuration.Enabled = true;
                    break;
                case "IntensityLevel":
                    buttonSetIntensityLevel.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Only logs the change details; nothing in the panel reacts to the list changing.
        /// </summary>
        private void LumenStatusList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Debug.Log($"e.Action={e.Action},{e.NewItems},{e.NewStartingIndex},{e.OldItems},{e.OldStartingIndex}");
        }

        #endregion

        #region IRCUIStatus

        /// <summary>
        /// Raised by RequestDriver with the identifier as a one-element string array; the
        /// subscriber fills the ref array with its answers.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest;

        /// <summary>
        /// Raised by RaiseLogError with a local-language text and an English text.
        /// </summary>
        public event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Carries the serialized DirectCommand XML for every instrument command sent from the
        /// buttons and from the intensity monitor toggle.
        /// </summary>
        public event DirectControlEventHandler DirectControl;

        /// <summary>
        /// QueryConnectionStatus raises this with a GetConnectionState command; the answers come
        /// back through ReturnedRequestResponse.
        /// </summary>
        public event RequestResponseEventHandler RequestResponse;

        /// <summary>
        /// Calls from other threads re-enter this method on the UI thread through Invoke and
        /// return. XML that cannot be parsed throws RCFatalException before the instrument lookup
        /// runs.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(msg: xmlConfigSettings);
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    SetConfigSettings(xmlConfigSettings);
                }));
                return;
            }

            if (!SerializableHelper.SetXml(out configurationObject, xmlConfigSettings))
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            // The result only decides whether Load calls EnableDisableControls.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);
        }

        /// <summary>
        /// Runs on the UI thread. It copies the parsed status into the shared object, redraws the
        /// chart only for a new spectrum timestamp, refreshes control states and the read-only
        /// readouts, and on the first call seeds the editing model. Example: an intensity level of
        /// 0 is shown as "1" and seeded as 1, while 37 is shown as "37".
        /// </summary>
        public void SetDeviceStatus(string xmlStatus)
        {
            Debug.Log(msg: xmlStatus);
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    SetDeviceStatus(xmlStatus);
                }));
                return;
            }

            if (!SerializableHelper.SetXml(out StatusDataObject sdo, xmlStatus))
                throw new RCFatalException("StatusDataObject is invalid. could not set the StatusDataObject settings");
            lock (statusDataObjectLock)
            {
                statusDataObject.CopyFrom(sdo);

                // Comparing timestamps keeps the chart from being rebuilt on every status push; an
                // unchanged timestamp only logs at debug level 3.
                if (lastOnDemandSpectrumTimestamp != statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.Timestamp)
                {
                    Debug.Log(msg: $@"Spectrum timestamp changed. Previously={lastOnDemandSpectrumTimestamp}, Current={statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.Timestamp}, Type={statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.SpectrumType}");
                    DrawSpectrumChart(statusDataObject.LumenStatusList[0].LastOnDemandSpectrum);
                    // DrawSpectrumChart catches its own exceptions, so this timestamp is recorded
                    // even when drawing fails, and the same spectrum is not redrawn.
                    lastOnDemandSpectrumTimestamp = statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.Timestamp;
                }
                else
                    Debug.Log(3, msg: $@"Spectrum timestamp not changed. Previously={lastOnDemandSpectrumTimestamp}, Current={statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.Timestamp}, Type={statusDataObject.LumenStatusList[0].LastOnDemandSpectrum.SpectrumType}");
            }

            // Runs after the lock is released and reads IsAutoAdjusting from the status just
            // copied.
            EnableDisableControls();

            textBoxGetIntegrationDuration.Text = statusDataObject.LumenStatusList[0].IntegrationDuration.ToString("F0");
            // Levels of 0 or below are shown as "1"; the model seeding below applies the same
            // floor.
            textBoxGetIntensityLevel.Text = statusDataObject.LumenStatusList[0].IntensityLevel > 0 ? statusDataObject.LumenStatusList[0].IntensityLevel.ToString("F0") : "1";
            textBoxUVLampLife.Text = statusDataObject.LumenStatusList[0].UVLampLife.ToString("F0");
            textBoxVISLampLife.Text = statusDataObject.LumenStatusList[0].VISLampLife.ToString("F0");

            // initIntegrationDuration stays true only until the first status, so later statuses
            // never overwrite a value the user has typed into the Set box.
            if (initIntegrationDuration)
            {
                initIntegrationDuration = false;
                myAbsorbanceDetector.IntegrationDuration = statusDataObject.LumenStatusList[0].IntegrationDuration;
            }
            if (initIntensityLevel)
            {
                initIntensityLevel = false;
                myAbsorbanceDetector.IntensityLevel = statusDataObject.LumenStatusList[0].IntensityLevel > 0 ? statusDataObject.LumenStatusList[0].IntensityLevel : 1;
            }
        }

        public void ShowHelp()
        {
            Debug.Log();
            if (InvokeRequired)
            {
                // Re-posts itself to the UI thread before showing help.
                Invoke(new Action(ShowHelp));
                return;
            }

            HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Handles replies to commands sent through RequestResponse, on the UI thread. Unknown
        /// command names are ignored. Any exception, including the RCFatalException for unparseable
        /// XML, is logged here and not passed to the caller.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            Debug.Log(msg: xmlResponse);
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    ReturnedRequestResponse(xmlResponse);
                }));
                return;
            }
            try
            {
                if (!SerializableHelper.SetXml(out DirectResponse response, xmlResponse))
                    throw new RCFatalException("DirectResponse are invalid. could not set the DirectResponse settings");
                switch (response.Command.Command)
                {
                    // Only transitions act. Disconnected to "Online" starts four permission
                    // queries on thread-pool tasks and the 300 ms poll. Connected to any other
                    // reply stops the poll. The identical replies produced by the one-second timer
                    // change nothing.
                    case "GetConnectionState":
                        if (response.Response == "Online")
                        {
                            if (connectionState != ConnectionState.Connected)
                            {
                                connectionState = ConnectionState.Connected;
                                Debug.Log(msg: $"ConnectionState changed to {connectionState}");
                                // Each query runs off the UI thread. It writes its flag and calls
                                // EnableDisableControls, which marshals back to the UI thread
                                // through Invoke.
                                Task task = Task.Factory.StartNew(RequestInstrumentSetupAllowed);
                                if (task.IsFaulted)
                                    Debug.LogError(debugLevel: 1, msg: task.Exception?.Message);

                                task = Task.Factory.StartNew(RequestAutomaticTuningAllowed);
                                if (task.IsFaulted)
                                    Debug.LogError(debugLevel: 1, msg: task.Exception?.Message);
                                task = Task.Factory.StartNew(RequestManualTuningAllowed);
                                if (task.IsFaulted)
                                    Debug.LogError(debugLevel: 1, msg: task.Exception?.Message);
                                task = Task.Factory.StartNew(RequestInstrumentAdmin);
                                if (task.IsFaulted)
                                    Debug.LogError(debugLevel: 1, msg: task.Exception?.Message);

                                // The in-run poll runs only while the connection counts as
                                // Connected.
                                pollStatusTimer.Start();
                                EnableDisableControls();
                            }
                        }
                        else
                        {
                            if (connectionState == ConnectionState.Connected)
                            {
                                connectionState = ConnectionState.Disconnected;
                                Debug.Log(msg: $"ConnectionState changed to {connectionState}");
                                pollStatusTimer.Stop();
                                EnableDisableControls();
                            }
                        }
                        break;

                    // Overwrites whatever RequestInstrumentSetupAllowed set; any reply other than
                    // "Yes" counts as not allowed.
                    case "GetInstrumentSetupAllowed":
                        isInstrumentSetupAllowed = response.Response == "Yes";
                        EnableDisableControls();
                        break;

                    // Controls are refreshed and a line is logged only when the value actually
                    // changes. PollStatus writes the same flag on every tick, so the most recent
                    // writer decides.
                    case "GetDirectControlAllowed":
                        if (response.Response == "Yes")
                        {
                            if (!isDirectControlAllowed)
                            {
                                isDirectControlAllowed = true;
                                EnableDisableControls();
                                Debug.Log(msg: $"isDirectControlAllowed changed to {isDirectControlAllowed}");
                            }
                        }
                        else
                        {
                            if (isDirectControlAllowed)
                            {
                                isDirectControlAllowed = false;
                                EnableDisableControls();
                                Debug.Log(msg: $"isDirectControlAllowed changed to {isDirectControlAllowed}");
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool task. When RequestDriver fails, its out value is false, so setup
        /// becomes disallowed and the panel is disabled.
        /// </summary>
        private void RequestInstrumentSetupAllowed()
        {
            Debug.Log();
            try
            {
                if (!RequestDriver(DriverRequestIdentifier.InstrumentSetupAllowed, out bool request))
                    Debug.LogError(debugLevel: 1, msg: "RequestDriver failed");
                isInstrumentSetupAllowed = request;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as RequestInstrumentSetupAllowed for the manual tuning flag; a failed
        /// request leaves it false.
        /// </summary>
        private void RequestManualTuningAllowed()
        {
            Debug.Log();
            try
            {
                if (!RequestDriver(DriverRequestIdentifier.ManualTuningAllowed, out bool request))
                    Debug.LogError(debugLevel: 1, msg: "RequestDriver failed");
                isManualTuningAllowed = request;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Same pattern for the instrument admin flag; a failed request leaves it false.
        /// </summary>
        private void RequestInstrumentAdmin()
        {
            Debug.Log();
            try
            {
                if (!RequestDriver(DriverRequestIdentifier.IsInstrumentAdmin, out bool request))
                    Debug.LogError(debugLevel: 1, msg: "RequestDriver failed");
                isInstrumentAdmin = request;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Same pattern for the automatic tuning flag; a failed request leaves it false.
        /// </summary>
        private void RequestAutomaticTuningAllowed()
        {
            Debug.Log();
            try
            {
                if (!RequestDriver(DriverRequestIdentifier.AutoTuningAllowed, out bool request))
                    Debug.LogError(debugLevel: 1, msg: "RequestDriver failed");
                isAutomaticTuningAllowed = request;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Sends the identifier's integer value as text and succeeds only when the subscriber
        /// returns exactly one answer that casts to IRCDriverRequestBoolean. No subscriber, a null
        /// array, a different length, a failed cast or any other exception all return false with
        /// result false. Example: one answer with RequestValue true returns true and sets result to
        /// true.
        /// </summary>
        private bool RequestDriver(DriverRequestIdentifier identifier, out bool result)
        {
            Debug.Log(msg: $"identifier={identifier}");
            bool ok = false;
            result = false;
            try
            {
                string[] values = {((int)identifier).ToString()};
                IRCDriverRequest[] request = null;
                if (DriverRequest != null)
                {
                    DriverRequest(values, ref request);
                    if (request != null)
                    {
                        if (request.Length == 1)
                        {
                            var blr = (IRCDriverRequestBoolean)request[0];
                            result = blr.RequestValue;
                            ok = true;
                        }
                        else
                            Debug.LogWarning(debugLevel: 1, msg: $"driverRequestList.Length == {request.Length}");
                    }
                    else
                        Debug.LogWarning(debugLevel: 1, msg: "driverRequestList == null");
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DriverRequest: no subscribers");
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
            return ok;
        }

        /// <summary>
        /// Tick handler of waitForConnectionTimer. It serializes GetConnectionState once and calls
        /// each RequestResponse subscriber separately through DynamicInvoke. An exception from one
        /// subscriber ends the loop for that tick and is logged.
        /// </summary>
        private void QueryConnectionStatus(object myObject, EventArgs myEventArgs)
        {
            Debug.Log(3);
            try
            {
                int cnt = 1;
                Delegate[] d = RequestResponse?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    SerializableHelper.GetXml(new DirectCommand("GetConnectionState"), out string xml);
                    foreach (Delegate del in d)
                    {
                        Debug.Log(3, msg: $"Calling RequestResponse delegate {cnt++}");
                        del.DynamicInvoke(xml);
                    }
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "RequestResponse.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Re-enters itself on the UI thread when needed. An auto-adjust in progress disables every
        /// button and the monitor toggle. An active intensity monitor disables every button but
        /// leaves the toggle enabled so it can be switched off. Example: monitor checked and not
        /// auto-adjusting leaves only the toggle enabled. Exceptions are logged and rethrown.
        /// </summary>
        private void EnableDisableControls()
        {
            Debug.Log(msg: $@"connectionState={connectionState}, instrumentSetupAllowed={isInstrumentSetupAllowed}");
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action(EnableDisableControls));
                    return;
                }

                Debug.Log(msg: $"isAutomaticTuningAllowed={isAutomaticTuningAllowed}");
                Debug.Log(msg: $"isManualTuningAllowed={isManualTuningAllowed}");
                Debug.Log(msg: $"isInstrumentAdmin={isInstrumentAdmin}");

                // Disabling the user control itself disables all of its child controls, whatever
                // their own Enabled values below.
                Enabled = isInstrumentSetupAllowed && isDirectControlAllowed;
                bool isIntensityMonitor = checkBoxIntensityMonitor.Checked;
                bool isAutoAdjusting = statusDataObject.LumenStatusList[0].IsAutoAdjusting;

                checkBoxIntensityMonitor.Enabled = !isAutoAdjusting;
                buttonAutoAdjust.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonGetSpectrum.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonResetBaseline.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonSetIntegrationDuration.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonSetIntensityLevel.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonResetUVLampLife.Enabled = !isAutoAdjusting && !isIntensityMonitor;
                buttonResetVISLampLife.Enabled = !isAutoAdjusting && !isIntensityMonitor;
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: $"{ex}");
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the point list from the spectrum. allZero ends true only when every absolute
        /// value is at most 0.001, and also when the spectrum is empty. Example: values 0, 0.0005
        /// and -0.001 give true, while adding 0.002 gives false.
        /// </summary>
        private void UpdateSpectrumPointBindinglist(ISpectrum spectrum, out bool allZero)
        {
            // update spectrum point binding list
            allZero = true;
            spectrumPoints.Clear();
            for (int i = 0; i < spectrum.Values.Count; i++)
            {
                var item = new SpectrumPoint
                           {
                               Wavelength = Convert.ToSingle(SpectrumCalcUtils.getWaveLengthFromIndex(spectrum, i)),
                               Absorbance = Convert.ToSingle(spectrum.Values[i])
                           };
                spectrumPoints.Add(item);
                if (Math.Abs(Convert.ToSingle(spectrum.Values[i])) > 0.001)
                    allZero = false;
            }
        }

        /// <summary>
        /// Builds a spline series with one Y value per point and no markers, taking X from
        /// Wavelength. yValueMember must name a SpectrumPoint property, and chartArea must name an
        /// existing chart area.
        /// </summary>
        private DataVisualization.Charting.Series getSpectrumSerie(string name, string yValueMember, string chartArea)
        {
            return new DataVisualization.Charting.Series
                   {
                       Name = name,
                       ChartType = DataVisualization.Charting.SeriesChartType.Spline,
                       BorderWidth = 1,
                       MarkerStyle = DataVisualization.Charting.MarkerStyle.None,
                       MarkerColor = Color.Black,
                       XAxisType = DataVisualization.Charting.AxisType.Primary,
                       YAxisType = DataVisualization.Charting.AxisType.Primary,
                       YValuesPerPoint = 1,
                       XValueMember = "Wavelength",
                       XValueType = DataVisualization.Charting.ChartValueType.Single,
                       YValueMembers = yValueMember,
                       YValueType = DataVisualization.Charting.ChartValueType.Single,
                       ChartArea = chartArea
                   };
        }

        /// <summary>
        /// Rebuilds the chart on every call. It clears areas, series, legends and titles, adds one
        /// area named ChartArea1 with the X range fixed to the first and last wavelength, titles it
        /// with the spectrum type and rebinds to spectrumPoints. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        private void DrawSpectrumChart(ISpectrum spectrum)
        {
            Debug.Log();
            try
            {
                // Paired with ResumeLayout in the finally block, so layout resumes and the chart
                // repaints even when the rebuild throws.
                SuspendLayout();

                try
                {
                    bool allZero;
                    // update the spectrum point binding list
                    UpdateSpectrumPointBindinglist(spectrum, out allZero);

                    chartSpectrum.ChartAreas.Clear();
                    chartSpectrum.Series.Clear();
                    chartSpectrum.Legends.Clear();
                    chartSpectrum.Titles.Clear();

                    chartSpectrum.Titles.Add(spectrum.SpectrumType.ToString());

                    DataVisualization.Charting.ChartArea ca = chartSpectrum.ChartAreas.Add("ChartArea1");
                    ca.AxisX.IsStartedFromZero = false; // true causes strange displaying issues !
                    ca.AxisX.Minimum = spectrum.FirstWavelength;
                    ca.AxisX.Maximum = spectrum.LastWavelength;
                    // Only calculated spectra get the "AU" axis title; raw spectra get none.
                    ca.AxisY.Title = spectrum.IsCalculated ? "AU" : @"";
                    ca.AxisX.Title = @"nm";
                    ca.AxisX.LabelAutoFitMinFontSize = 6;
                    ca.AxisX.LabelAutoFitMaxFontSize = 6;
                    ca.AxisY.LabelAutoFitMinFontSize = 6;
                    ca.AxisY.LabelAutoFitMaxFontSize = 6;

                    #region Workaround concerning zooming issues for y-axis: if y-axis shows zero-only-line do not zoom

                    if (allZero)
                        ca.AxisY.IsStartedFromZero = false; // true creates a zoom issue with a flat zero line 

                    #endregion // Workaround

                    chartSpectrum.Series.Add(getSpectrumSerie(spectrum.SpectrumType.ToString(), "Absorbance", ca.Name));

                    // The binding list was refilled above; DataBind pulls those points into the
                    // new series.
                    chartSpectrum.DataSource = spectrumPoints;
                    chartSpectrum.DataBind();
                }
                finally
                {
                    ResumeLayout(true);
                    chartSpectrum.Refresh();
                }
            }
            catch (Exception ex)
            {
                Debug.Log(msg: $"{ex}");
            }
        }

        #endregion // IRCUIStatus

        #region Events

        /// <summary>
        /// Sends SetIntegrationDuration with the model's value as Float parameter 704. The button
        /// is disabled after a subscriber is called and re-enabled when the model value changes.
        /// With no DirectControl subscriber nothing is sent and the button stays enabled.
        /// Exceptions are printed to the console and rethrown.
        /// </summary>
        private void buttonSetIntegrationDuration_Click(object sender, EventArgs e)
        {
            try
            {
                var commandParams = new List<CommandParam>
                                    {
                                        new CommandParam
                                        {
                                            ID = 704,
                                            Value = myAbsorbanceDetector.IntegrationDuration,
                                            ValueType = CommandParam.ParamValueType.Float
                                        }
                                    };
                SerializableHelper.GetXml(new DirectCommand(default(Guid), "SetIntegrationDuration", 0, 0, commandParams), out string xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                        buttonSetIntegrationDuration.Enabled = false;
                    }
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the integration duration handler, sending SetIntensityLevel with the
        /// model's value as Float parameter 703.
        /// </summary>
        private void buttonSetIntensityLevel_Click(object sender, EventArgs e)
        {
            try
            {
                var commandParams = new List<CommandParam>
                                    {
                                        new CommandParam
                                        {
                                            ID = 703,
                                            Value = myAbsorbanceDetector.IntensityLevel,
                                            ValueType = CommandParam.ParamValueType.Float
                                        }
                                    };
                SerializableHelper.GetXml(new DirectCommand(default(Guid), "SetIntensityLevel", 0, 0, commandParams), out string xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                        buttonSetIntensityLevel.Enabled = false;
                    }
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends a parameterless ResetBaseline command to each DirectControl subscriber. This
        /// handler has no try/catch, so a subscriber's exception reaches the click event.
        /// </summary>
        private void buttonResetBaseline_Click(object sender, EventArgs e)
        {
            SerializableHelper.GetXml(new DirectCommand("ResetBaseline"), out string xmlCommand);

            int cnt = 1;
            Delegate[] d = DirectControl?.GetInvocationList();
            if (d != null && d.Length > 0)
            {
                foreach (Delegate del in d)
                {
                    Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                    del.DynamicInvoke(xmlCommand);
                    buttonAutoAdjust.Enabled = false;
                }
            }
            else
                Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
        }

        /// <summary>
        /// Sends GetSpectrum with the selected type as Enum parameter 705. If parsing fails, spec
        /// keeps default(SpectrumType). This click only sends the request; the chart changes only
        /// when SetDeviceStatus later receives a status with a new on-demand spectrum timestamp.
        /// </summary>
        private void buttonGetSpectrum_Click(object sender, EventArgs e)
        {
            Enum.TryParse(comboBoxSpectrum.SelectedValue.ToString(), out SpectrumType spec);
            var commandParams = new List<CommandParam>
                                {
                                    new CommandParam
                                    {
                                        ID = 705,
                                        Value = spec,
                                        ValueType = CommandParam.ParamValueType.Enum
                                    }
                                };
            SerializableHelper.GetXml(new DirectCommand(default(Guid), "GetSpectrum", 0, 0,commandParams), out string xmlCommand);

            int cnt = 1;
            Delegate[] d = DirectControl?.GetInvocationList();
            if (d != null && d.Length > 0)
            {
                foreach (Delegate del in d)
                {
                    Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                    del.DynamicInvoke(xmlCommand);
                    buttonAutoAdjust.Enabled = false;
                }
            }
            else
                Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
        }

        /// <summary>
        /// Sends a parameterless AutoAdjust command. While later statuses report IsAutoAdjusting,
        /// EnableDisableControls keeps all buttons and the monitor toggle disabled.
        /// </summary>
        private void buttonAutoAdjust_Click(object sender, EventArgs e)
        {
            try
            {
                SerializableHelper.GetXml(new DirectCommand("AutoAdjust"), out string xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                        buttonAutoAdjust.Enabled = false;
                    }
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Connection queries start now. The poll timer only gets its handler and interval here and
        /// is started by the first "Online" reply. If a configuration was already set, the controls
        /// are refreshed at once.
        /// </summary>
        private void StatusPanelUI_Load(object sender, EventArgs e)
        {
            Debug.Log();
            try
            {
                waitForConnectionTimer.Tick += QueryConnectionStatus;
                waitForConnectionTimer.Interval = 1000;
                waitForConnectionTimer.Start();

                pollStatusTimer.Tick += PollStatus;
                pollStatusTimer.Interval = 300;

                if (staticInstrumentConfiguration != null)
                    EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Direct control is allowed only while the instrument is not in a run. This overwrites
        /// what the last GetDirectControlAllowed reply set, on every tick. A failed query counts
        /// as in a run.
        /// </summary>
        private void PollStatus(object myObject, EventArgs myEventArgs)
        {
            Debug.Log();
            try
            {
                if (!RequestDriver(DriverRequestIdentifier.InstrumentInRun, out bool request))
                {
                    Debug.LogError(debugLevel: 1, msg: "RequestDriver failed");
                    request = true;
                }
                isDirectControlAllowed = !request;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(debugLevel: 1, msg: ex.Message);
            }
        }

        /// <summary>
        /// Reads the hours before sending the reset, so the log entry records the value being
        /// reset. After ResetUVLampLife has gone to every subscriber, it builds a configuration log
        /// message and raises it through LogEntry. Nothing is logged when there is no subscriber.
        /// </summary>
        private void buttonResetUVLampLife_Click(object sender, EventArgs e)
        {
            try
            {
                var uvLampLife = statusDataObject.LumenStatusList[0].UVLampLife;
                SerializableHelper.GetXml(new DirectCommand("ResetUVLampLife"), out string xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                        buttonAutoAdjust.Enabled = false;
                    }
                    // The first parameter list carries the hours in second position and the device
                    // name in ninth; every other position, and the whole second list, stays empty.
                    var messageParams1 = LogHelper.Instance.GetParamList(null,
                                                                         uvLampLife.ToString("F0"),
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         configurationObject.DeviceName,
                                                                         "");
                    var messageParams2 = LogHelper.Instance.GetParamList(null,
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "");
                    // The same text is passed as both the local-language and the English message.
                    string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.Configuration, LogActionType.ResetUVLampLife, ExecutionState.succeeded, messageParams1, messageParams2);
                    RaiseLogError(message, message);
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the UV reset handler, using the VIS hours and ResetVISLampLife.
        /// </summary>
        private void buttonResetVISLampLife_Click(object sender, EventArgs e)
        {
            try
            {
                var visLampLife = statusDataObject.LumenStatusList[0].VISLampLife;
                SerializableHelper.GetXml(new DirectCommand("ResetVISLampLife"), out string xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                        buttonAutoAdjust.Enabled = false;
                    }
                    var messageParams1 = LogHelper.Instance.GetParamList(null,
                                                                         visLampLife.ToString("F0"),
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         configurationObject.DeviceName,
                                                                         "");
                    var messageParams2 = LogHelper.Instance.GetParamList(null,
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "",
                                                                         "");
                    string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.Configuration, LogActionType.ResetVISLampLife, ExecutionState.succeeded, messageParams1, messageParams2);
                    RaiseLogError(message, message);
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Drops the entry when either text is null or empty. Copying the event to a local before
        /// invoking means an unsubscribe between the null check and the call cannot null it.
        /// </summary>
        private void RaiseLogError(string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            Debug.Log();
            if (string.IsNullOrEmpty(errorMessageInLocalLanguage) || string.IsNullOrEmpty(errorMessageInEnglish))
                return;
            Debug.Log(msg: errorMessageInEnglish);
            var logEntry = LogEntry;
            logEntry?.Invoke(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        /// <summary>
        /// Also fires when StatusPanelUI_VisibleChanged unchecks the box, so hiding or showing the
        /// panel with the monitor on sends DisableIntensityMonitor.
        /// </summary>
        private void checkBoxIntensityMonitor_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableIntensityMonitor(((CheckBox)sender).Checked);
        }

        /// <summary>
        /// Sends EnableIntensityMonitor or DisableIntensityMonitor and then refreshes the controls,
        /// even when there is no subscriber, so the buttons follow the checkbox state. Exceptions
        /// are printed to the console and rethrown.
        /// </summary>
        private void EnableDisableIntensityMonitor(bool enable)
        {
            Debug.Log();
            try
            {
                string xmlCommand;
                SerializableHelper.GetXml(enable ? new DirectCommand("EnableIntensityMonitor") : new DirectCommand("DisableIntensityMonitor"), out xmlCommand);

                int cnt = 1;
                Delegate[] d = DirectControl?.GetInvocationList();
                if (d != null && d.Length > 0)
                {
                    foreach (Delegate del in d)
                    {
                        Debug.Log(msg: $"Calling DirectControl subscriber {cnt++}");
                        del.DynamicInvoke(xmlCommand);
                    }
                }
                else
                    Debug.LogWarning(debugLevel: 1, msg: "DirectControl.InvocationList is empty");

                EnableDisableControls();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Each show or hide turns the monitor off. Setting Checked to false raises CheckedChanged
        /// only if the box was checked.
        /// </summary>
        private void StatusPanelUI_VisibleChanged(object sender, EventArgs e)
        {
            checkBoxIntensityMonitor.Checked = false;
        }

        /// <summary>
        /// Cleared by the first SetDeviceStatus after it seeds the model's integration duration.
        /// </summary>
        private bool initIntegrationDuration = true;

        /// <summary>
        /// Cleared by the first SetDeviceStatus after it seeds the model's intensity level, with 0
        /// or below raised to 1.
        /// </summary>
        private bool initIntensityLevel = true;

        #endregion
    }
}

// ReSharper restore InconsistentNaming
