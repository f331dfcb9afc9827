/*
 * Keeps the lift-arm depth and angle values from a ConfigurationObject in nine text boxes, and
 * sends them back, or a single manual move, as XML commands to the DirectControl subscribers.
 * SetConfigSettings deserializes the configuration and writes it into the boxes. Each edit then
 * runs SettingChanged, which compares the boxes with the stored values to keep the Dirty flag, and
 * Save parses the boxes back, serializes the object and sends it. After Load, a one-second timer
 * asks every RequestResponse subscriber for the connection state. ReturnedRequestResponse handles
 * the replies: on the change to Online it starts four permission queries on thread-pool threads
 * through DriverRequest and starts a 300 ms poll of whether the instrument is in a run.
 * EnableDisableControls turns the resulting flags into the enabled state of the panel and of its
 * Move and Save buttons, and always does so on the UI thread.
 */
#region imports
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Xml.Serialization;
using System.Threading.Tasks;
using Velvivel.IC.RCNet.Helper;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Timer = System.Windows.Forms.Timer;
using System.Globalization;
#endregion

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Settings panel for the lift arm. It edits the stored depth and angle of each position, moves
    /// the arm by hand, and sends the changed configuration to the DirectControl subscribers.
    /// </summary>
    public class StatusPanelUI : WinFormsControlBase, IRCUIStatusControl
    {
        #region member       

        // -----------------------------------------------------------------------------
        private bool dirty;
        // ------------------------------------------------------------
        private ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);
        /// <summary>
        /// A Windows Forms timer, so QueryConnectionStatus runs on the UI thread. It is started in
        /// StatusPanelUI_Load and nothing in this class stops it, so the connection query keeps
        /// repeating after the connection is reported. That is why ReturnedRequestResponse acts
        /// only on changes of connectionState.
        /// </summary>
        private readonly Timer waitForConnectionTimer = new Timer();
        /// <summary>
        /// Drives PollStatus every 300 ms on the UI thread. It runs only between an Online reply
        /// and the next non-Online reply, and it is the regular writer of isDirectControlAllowed.
        /// </summary>
        private readonly Timer pollStatusTimer = new Timer();

        // -----------------------------------------------------------------------------
        private Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs.ConnectionState connectionState;
        /// <summary>
        /// Set only by SetConfigSettings. StatusPanelUI_Load reads it only as a null test, to tell
        /// whether a configuration has already arrived.
        /// </summary>
        private Velvivel.IC.RCNet.Helper.InstrumentsInstrument staticInstrumentConfiguration;

        // -----------------------------------------------------------------------------
        private volatile bool isInstrumentSetupAllowed = false;
        /// <summary>
        /// These flags are written from thread-pool threads in the Request methods and read on the
        /// UI thread.
        /// </summary>
        private volatile bool isAutomaticTuningAllowed = false;
        /// <summary>
        /// Written by RequestManualTuningAllowed. Like isAutomaticTuningAllowed and
        /// isInstrumentAdmin, it is only logged in EnableDisableControls and does not decide the
        /// state of any control.
        /// </summary>
        private volatile bool isManualTuningAllowed = false;
        private volatile bool isInstrumentAdmin = false;
        /// <summary>
        /// Written by PollStatus on every poll tick and by a RequestResponseDirectControlAllowed
        /// reply in ReturnedRequestResponse. The most recent write wins.
        /// </summary>
        private volatile bool isDirectControlAllowed = false;

        #region window elements

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxLiftPositions;
        /// <summary>
        /// Labelled "Move" in InitializeComponent and wired to buttonMove_Click. It starts disabled
        /// and is enabled only by EnableDisableControls.
        /// </summary>
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Label labelDepth;
        private System.Windows.Forms.Button buttonCopyToExternalPositionDilutionStandard;
        private System.Windows.Forms.Label labelWorkPosition;
        private System.Windows.Forms.Button buttonCopyToExternalPositionDilutionSpecial;
        /// <summary>
        /// The designer gives this box the text "123" and attaches no TextChanged handler to it.
        /// Its handler comes only from EnableDisableControlEvents.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxWorkPosition;
        private System.Windows.Forms.Button buttonCopyToExternalPositionRinsingDisposal;
        private System.Windows.Forms.Label labelExternalPositionRinsingRinse;
        private System.Windows.Forms.Button buttonCopyToExternalPositionRinsingRinse;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingRinseDepth;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelExternalPositionRinsingDisposal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingDisposalDepth;
        /// <summary>
        /// This box and textBoxCurrentPositionDepth hold the manual-control values, which start as
        /// "60" and "0". They are not part of the configuration, have no TextChanged handler and
        /// never affect Dirty.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxCurrentPositionAngle;
        private System.Windows.Forms.Label labelExternalPositionDilutionSpecial;
        private System.Windows.Forms.TextBox textBoxCurrentPositionDepth;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionSpecialDepth;
        private System.Windows.Forms.Label labelCurrentPositionDepth;
        private System.Windows.Forms.Label labelExternalPositionDilutionStandard;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionStandardDepth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingRinseAngle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingDisposalAngle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionSpecialAngle;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionStandardAngle;
        private System.Windows.Forms.Label labelWorkPositionUnit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonSave;

        #endregion

        #endregion

        #region properties

        // ------------------------------------------------------------
        private bool Dirty
        {
            get
            {
                return this.dirty;
            }
            set
            {
                // DirtyEvent fires only on a real change of the flag, not on every assignment.
                if (this.dirty == value)
                    return;

                this.dirty = value;

                // Called after the field is updated, so code run from DirtyEvent reads the new
                // value of Dirty.
                DirtyEvent();
            }
        }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public StatusPanelUI()
        {
            // Runs before InitializeComponent, so the child controls do not exist yet when this
            // line logs.
            Velvivel.IC.RCNet.Helper.Debug.Log();

            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();

                // first init all windows components then set theme
                // else theme will be only partly applied
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(ex.Message);

                // Construction failures are logged and then rethrown to the creator.
                throw;
            }
        }

        // ------------------------------------------------------------
        public event DriverRequestEventHandler DriverRequest;
        public event LogEntryEventHandler LogEntry;
        /// <summary>
        /// Receives XML DirectCommand strings: one swing and one lift command per Move click, and
        /// one SaveConfiguration command per Save click. Each subscriber is called separately
        /// through DynamicInvoke.
        /// </summary>
        public event DirectControlEventHandler DirectControl;
        /// <summary>
        /// Each subscriber gets the serialized connection-state query on every tick of
        /// waitForConnectionTimer. Replies are handled by ReturnedRequestResponse under the
        /// RequestResponseConnectionState command.
        /// </summary>
        public event RequestResponseEventHandler RequestResponse;

        /// <summary>
        /// Replaces the whole configuration and the text of the nine position boxes, then clears
        /// Dirty. Called before the handle exists, it runs on the calling thread directly. After
        /// that, any thread may call it.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(xmlConfigSettings);
            // InvokeRequired is true only on a thread other than the one that created the handle.
            // The method then calls itself once on the UI thread, where the check is false.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI thread has
                // applied the settings.
                this.Invoke(new Action(() => { SetConfigSettings(xmlConfigSettings); }));
                return;
            }

            // Unreadable configuration XML is fatal and propagates to the caller.
            if (!SerializableHelper.SetXml(out this.configurationObject, xmlConfigSettings))
            {
                // configurationObject is passed as an out argument, so SetXml has already replaced
                // the field when this exception is thrown. The field then holds whatever SetXml
                // assigned on failure.
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            // The instrument entry is looked up by the firmware reply type from the configuration
            // just read.
            this.staticInstrumentConfiguration =
                Velvivel.IC.RCNet.Helper.InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configurationObject.Instrument.FirmwareReplyType);

            // TextChanged handlers are detached while the stored values are written into the text
            // boxes. Otherwise each assignment would run SettingChanged. The finally reattaches
            // them even if the refresh throws, and Dirty is reset only after the boxes match the
            // configuration again.
            EnableDisableControlEvents(false);
            
            try
            {
                RefreshConfigurationSettings();
            }
            finally
            {
                EnableDisableControlEvents(true);
            }
            // The Dirty setter does not touch buttonSave, so the Save button keeps its previous
            // enabled state until the next call to EnableDisableControls.
            this.Dirty = false;
        }

        /// <summary>
        /// Device status is only logged. No control depends on it.
        /// </summary>
        public void SetDeviceStatus(string xmlStatus)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(xmlStatus);
        }

        public void ShowHelp()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            if (this.InvokeRequired)
            {
                // Invoke runs ShowHelp again on the UI thread, where InvokeRequired is false, and
                // the calling thread waits for it to finish.
                this.Invoke(new Action(ShowHelp));
                return;
            }
            
            HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Handles every reply to the commands this panel sends through RequestResponse. It runs on
        /// the UI thread, so it updates connectionState and the flags without racing the UI-thread
        /// readers.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(xmlResponse);
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { ReturnedRequestResponse(xmlResponse); }));
                return;
            }
            
            try
            {
                DirectResponse response;
                // A reply that does not deserialize raises the RCFatalException below, and the
                // catch at the end of this method logs it.
                if (!SerializableHelper.SetXml(out response, xmlResponse))
                {
                    throw new RCFatalException("DirectResponse are invalid. could not set the DirectResponse settings");
                }

                // Replies to other commands are ignored.
                switch (response.Command.Command)
                {
                    case ControlIF.RequestResponseConnectionState:    // result from query of connection status from another device
                        // Any reply other than "Online" counts as not connected. It has an effect
                        // only if the state was Connected before.
                        if (response.Response == "Online")
                        {
                            // Acts only on the change from not connected to connected. The
                            // connection query repeats every second, so without this check the
                            // permission queries would be re-sent and the poll timer restarted on
                            // every tick.
                            if (this.connectionState != ConnectionState.Connected)
                            {
                                this.connectionState = ConnectionState.Connected;

                                // The four permission queries below each run on a thread-pool
                                // thread and raise DriverRequest from there. Their results reach
                                // the controls through the Invoke in EnableDisableControls, in
                                // whatever order the tasks finish.
                                Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("ConnectionState changed to {0}", this.connectionState));
                                // query curent status
                                Task instrumentSetupAllowedTask = Task.Factory.StartNew(this.RequestInstrumentSetupAllowed);
                                if (instrumentSetupAllowedTask.IsFaulted) Velvivel.IC.RCNet.Helper.Debug.LogError(instrumentSetupAllowedTask.Exception.Message);

                                Task automaticTuningAllowedTask = Task.Factory.StartNew(this.RequestAutomaticTuningAllowed);
                                if (automaticTuningAllowedTask.IsFaulted) Velvivel.IC.RCNet.Helper.Debug.LogError(automaticTuningAllowedTask.Exception.Message);

                                Task manualTuningAllowedTask = Task.Factory.StartNew(RequestManualTuningAllowed);
                                if (manualTuningAllowedTask.IsFaulted) Velvivel.IC.RCNet.Helper.Debug.LogError(manualTuningAllowedTask.Exception.Message);

                                Task instrumentAdminTask = Task.Factory.StartNew(this.RequestInstrumentAdmin);
                                if (instrumentAdminTask.IsFaulted) Velvivel.IC.RCNet.Helper.Debug.LogError(instrumentAdminTask.Exception.Message);

                                // Run-state polling runs only while connected. Its interval is set
                                // in StatusPanelUI_Load.
                                this.pollStatusTimer.Start();

                                // At this point the permission tasks may not have answered yet.
                                // This call updates buttonSet for the new connection, and each
                                // task calls EnableDisableControls again when it finishes.
                                EnableDisableControls();
                            }
                        }
                        else
                        {
                            if (this.connectionState == ConnectionState.Connected)
                            {
                                this.connectionState = ConnectionState.Disconnected;

                                Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("ConnectionState changed to {0}", this.connectionState));
                                // Polling stops on disconnect, but isDirectControlAllowed keeps
                                // its last value.
                                this.pollStatusTimer.Stop();

                                // The permission flags keep their values after a disconnect. This
                                // call therefore only disables buttonSet; the panel-wide Enabled
                                // still follows the two flags.
                                EnableDisableControls();
                            }
                        }

                        break;

                    // isInstrumentSetupAllowed is also written by RequestInstrumentSetupAllowed
                    // through DriverRequest. Whichever answer is stored last decides the state of
                    // the panel.
                    case ControlIF.RequestResponseInstrumentSetupAllowed:     // result from query if instrument setup is allowed
                        // Any reply other than "Yes" means setup is not allowed.
                        this.isInstrumentSetupAllowed = response.Response == "Yes";

                        EnableDisableControls();

                        break;

                    // Also written by PollStatus every 300 ms while connected. A value stored here
                    // lasts only until the next poll tick.
                    case ControlIF.RequestResponseDirectControlAllowed:
                        if (response.Response == "Yes")
                        {
                            // Refreshes controls and logs only when the value actually changes.
                            if (!this.isDirectControlAllowed)
                            {
                                this.isDirectControlAllowed = true;

                                EnableDisableControls();

                                Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("isDirectControlAllowed changed to {0}", this.isDirectControlAllowed));
                            }
                        }
                        else
                        {
                            if (this.isDirectControlAllowed)
                            {
                                this.isDirectControlAllowed = false;

                                EnableDisableControls();

                                Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("isDirectControlAllowed changed to {0}", this.isDirectControlAllowed));
                            }
                        }

                        break;
                }
            }
            catch (Exception exception)
            {
                // Any failure here, including the RCFatalException for an unreadable response, is
                // only logged and never reaches the caller.
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread started from ReturnedRequestResponse. Any exception,
        /// including one from a DriverRequest subscriber, is logged here and does not reach the
        /// task.
        /// </summary>
        private void RequestInstrumentSetupAllowed()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                bool result;
                // If the request fails, result is false, so the permission counts as not granted.
                if (!this.RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier.InstrumentSetupAllowed, out result))
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogError("RequestDriver failed");
                }

                this.isInstrumentSetupAllowed = result;

                // EnableDisableControls marshals to the UI thread with a blocking Invoke. This
                // thread-pool thread waits until the controls have been updated.
                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Same pattern as RequestInstrumentSetupAllowed, for the manual-tuning permission. A
        /// failed request stores false.
        /// </summary>
        private void RequestManualTuningAllowed()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                bool result;
                if (!this.RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier.ManualTuningAllowed, out result))
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogError("RequestDriver failed");
                }

                this.isManualTuningAllowed = result;

                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Same pattern, for the admin flag. A failed request leaves isInstrumentAdmin false.
        /// </summary>
        private void RequestInstrumentAdmin()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                bool result;
                if (!this.RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier.IsInstrumentAdmin, out result))
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogError("RequestDriver failed");
                }

                this.isInstrumentAdmin = result;

                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Same pattern, for the automatic-tuning permission. A failed request stores false.
        /// </summary>
        private void RequestAutomaticTuningAllowed()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                bool result;
                if (!this.RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier.AutoTuningAllowed, out result))
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogError("RequestDriver failed");
                }

                this.isAutomaticTuningAllowed = result;

                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Sends one identifier to the DriverRequest subscribers and reads a single boolean answer.
        /// It returns true only when exactly one answer came back and that answer is a boolean
        /// request. It runs on the calling thread, which is a thread-pool thread for the permission
        /// queries and the UI thread for PollStatus.
        /// </summary>
        private bool RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier identifier, out bool result)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log("identifier=" + identifier);

            var success = false;
            // result starts as false, so every failure path below reports false to the caller.
            result = false;
            try
            {
                // The identifier is sent as its integer value written as a decimal string.
                var identifiers = new string[] { ((int)identifier).ToString() };
                // Passed by ref so a subscriber can replace it with the answer array. With several
                // subscribers, each receives the array left by the one before it.
                IRCDriverRequest[] driverRequestList = null;

                if (this.DriverRequest != null)
                {
                    // The subscriber fills driverRequestList through the ref argument. It stays
                    // null if the subscriber does not answer.
                    this.DriverRequest(identifiers, ref driverRequestList);

                    // For example, a single answer with RequestValue true gives result true and
                    // success true. A null array, or one of length zero or two, gives false and
                    // false.
                    if (driverRequestList != null)
                    {
                        // Exactly one answer is expected. The cast throws if that answer is not a
                        // boolean request. The exception is caught below, and false is returned.
                        if (1 == driverRequestList.Length)
                        {
                            result = ((IRCDriverRequestBoolean)driverRequestList[0]).RequestValue;
                            success = true;
                        }
                        else
                        {
                            // With zero or several answers, none of them is used, and result stays
                            // false.
                            Velvivel.IC.RCNet.Helper.Debug.LogWarning(string.Format("driverRequestList.Length == {0}", driverRequestList.Length));
                        }
                    }
                    else
                    {
                        // Reached when the subscribers leave the array null.
                        Velvivel.IC.RCNet.Helper.Debug.LogWarning("driverRequestList == null");
                    }
                }
                else
                {
                    // With no subscriber nothing is asked, and the caller receives false.
                    Velvivel.IC.RCNet.Helper.Debug.LogWarning("DriverRequest: no subscribers");
                }
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
            // result is set to true only just before success is set to true, so a caller that
            // ignores the return value still sees false on every failure path.
            return success;
        }

        /// <summary>
        /// Tick handler of waitForConnectionTimer, run on the UI thread once a second. It only
        /// sends the query; the answer arrives separately through ReturnedRequestResponse.
        /// </summary>
        private void QueryConnectionStatus(object myObject, System.EventArgs myEventArgs)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                // invoke all subscribers that will return their device status
                var delegateCounter = 1;
                // Each RequestResponse subscriber is called separately with the same command. An
                // exception from one ends the loop, so later subscribers are skipped on that tick.
                if (this.RequestResponse != null && this.RequestResponse.GetInvocationList() != null && this.RequestResponse.GetInvocationList().Any())
                {
                    string xmlCommand;
                    // The command is serialized once per tick, and every subscriber receives the
                    // same string.
                    SerializableHelper.GetXml(new DirectCommand(ControlIF.RequestResponseConnectionState), out xmlCommand);

                    foreach (Delegate del in this.RequestResponse.GetInvocationList())
                    {
                        Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("Calling RequestResponse delegate {0}", delegateCounter++));
                        // DynamicInvoke wraps a subscriber's exception in a
                        // TargetInvocationException. The message logged by the catch below is
                        // therefore that wrapper's message.
                        del.DynamicInvoke(new object[] { xmlCommand });
                    }
                }
                else
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogWarning("RequestResponse.InvocationList is empty");
                }
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// TextChanged handler for the nine position boxes. It is attached and detached only
        /// through EnableDisableControlEvents, apart from the eight attachments made in
        /// InitializeComponent.
        /// </summary>
        private void SettingChanged(object sender, System.EventArgs e)
        {
            EnableDisableControls();
            // Dirty is recomputed against the stored configuration rather than set to true. Typing
            // a value back to its stored text clears it again.
            this.Dirty = IsConfigChanged();
        }

        /// <summary>
        /// Single place that maps connectionState, the permission flags and Dirty onto controls.
        /// Any thread may call it, because it marshals itself to the UI thread.
        /// </summary>
        private void EnableDisableControls()
        {
            // This line runs before the thread check, so a call from a thread-pool thread logs it
            // twice: once on that thread and once again after Invoke.
            Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("connectionState={0}, instrumentSetupAllowed={1}, Dirty={2}", this.connectionState, this.isInstrumentSetupAllowed, this.Dirty));
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the caller resumes only after the controls have been
                // updated on the UI thread.
                this.Invoke(new Action(EnableDisableControls));
                return;
            }

            Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("isAutomaticTuningAllowed={0}", this.isAutomaticTuningAllowed));
            Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("isManualTuningAllowed={0}", this.isManualTuningAllowed));
            Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("isInstrumentAdmin={0}", this.isInstrumentAdmin));

            // The whole panel is enabled only while instrument setup is allowed and direct control
            // is allowed. Direct control is cleared while a run is active, so the panel stays
            // disabled until the first status poll after connecting reports no run.
            this.Enabled = this.isInstrumentSetupAllowed && this.isDirectControlAllowed;

            // When the panel itself is disabled, its child controls cannot be used whatever their
            // own Enabled values are. This flag matters only while the panel is enabled.
            this.buttonSave.Enabled = this.Dirty;

            // Move needs a live connection as well as setup permission. Save and the Assign
            // buttons do not depend on the connection.
            this.buttonSet.Enabled =
                this.connectionState == ConnectionState.Connected && this.isInstrumentSetupAllowed;
        }

        /// <summary>
        /// Compares the text with the stored values formatted the same way
        /// RefreshConfigurationSettings formats them. For example, an angle of 60.5 shown as "60,5"
        /// under a comma-decimal culture counts as unchanged.
        /// </summary>
        private bool IsConfigChanged()
        {
            // A plain text comparison, so text that parses to the same number still counts as
            // changed. For example, stored 123 against the text "0123" returns true.
            if (this.textBoxWorkPosition.Text != this.configurationObject.Instrument.WorkPosition.ToString()) return true;

            if (this.textBoxExternalPositionRinsingRinseDepth.Text != this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth.ToString()) return true;
            if (this.textBoxExternalPositionRinsingDisposalDepth.Text != this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth.ToString()) return true;
            if (this.textBoxExternalPositionDilutionSpecialDepth.Text != this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth.ToString()) return true;
            if (this.textBoxExternalPositionDilutionStandardDepth.Text != this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth.ToString()) return true;

            // Convert.ToString turns a null stored angle into an empty string, so that angle
            // counts as unchanged only while its box is empty.
            if (this.textBoxExternalPositionRinsingRinseAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionRinsingRinseAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionRinsingDisposalAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionRinsingDisposalAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionDilutionSpecialAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionDilutionSpecialAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionDilutionStandardAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionDilutionStandardAngle, CultureInfo.CurrentCulture)) return true;

            return false;
        }

        /// <summary>
        /// Writes text that raises TextChanged. Both callers detach the handlers with
        /// EnableDisableControlEvents(false) first, so SettingChanged does not run for each box.
        /// </summary>
        private void RefreshConfigurationSettings()
        {
            // The integer fields use the current culture's default format, the same as the
            // comparison in IsConfigChanged.
            this.textBoxWorkPosition.Text = this.configurationObject.Instrument.WorkPosition.ToString();

            this.textBoxExternalPositionRinsingRinseDepth.Text = this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth.ToString();
            this.textBoxExternalPositionRinsingDisposalDepth.Text = this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth.ToString();
            this.textBoxExternalPositionDilutionSpecialDepth.Text = this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth.ToString();
            this.textBoxExternalPositionDilutionStandardDepth.Text = this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth.ToString();

            // A null stored angle leaves the text box showing whatever it held before.
            if (configurationObject.Instrument.ExternalPositionRinsingRinseAngle != null)
                this.textBoxExternalPositionRinsingRinseAngle.Text = configurationObject.Instrument.ExternalPositionRinsingRinseAngle.Value.ToString(CultureInfo.CurrentCulture);
            if (configurationObject.Instrument.ExternalPositionRinsingDisposalAngle != null)
                this.textBoxExternalPositionRinsingDisposalAngle.Text = configurationObject.Instrument.ExternalPositionRinsingDisposalAngle.Value.ToString(CultureInfo.CurrentCulture);
            if (configurationObject.Instrument.ExternalPositionDilutionSpecialAngle != null)
                this.textBoxExternalPositionDilutionSpecialAngle.Text = configurationObject.Instrument.ExternalPositionDilutionSpecialAngle.Value.ToString(CultureInfo.CurrentCulture);
            if (configurationObject.Instrument.ExternalPositionDilutionStandardAngle != null)
                this.textBoxExternalPositionDilutionStandardAngle.Text = configurationObject.Instrument.ExternalPositionDilutionStandardAngle.Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Copies the nine boxes back into configurationObject and serializes the whole object.
        /// buttonSave_Click then sends the resulting XML.
        /// </summary>
        private void GetConfigSettings(out string xmlConfigSettings)
        {
            if (this.InvokeRequired)
            {
                // An out parameter cannot be captured in a lambda, so the value comes back through
                // a local and is copied out after Invoke returns.
                string settings = string.Empty;
                // Runs GetConfigSettings again on the UI thread. The lambda writes into the local
                // settings, and the caller reads it after Invoke returns.
                this.Invoke(new Action(() => { GetConfigSettings(out settings); }));
                xmlConfigSettings = settings;
                return;
            }

            // int.Parse and double.Parse throw on text that is not a number. Fields assigned
            // before the failing one are already changed in configurationObject when the exception
            // reaches buttonSave_Click.
            this.configurationObject.Instrument.WorkPosition = int.Parse(this.textBoxWorkPosition.Text);

            // No range check is applied here. A depth typed directly into a box, for example
            // "300", is stored as long as it parses. The 0 to 235 limit is checked only on the
            // manual-control fields.
            this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth = int.Parse(this.textBoxExternalPositionRinsingRinseDepth.Text);
            this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth = int.Parse(this.textBoxExternalPositionRinsingDisposalDepth.Text);
            this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth = int.Parse(this.textBoxExternalPositionDilutionSpecialDepth.Text);
            this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth = int.Parse(this.textBoxExternalPositionDilutionStandardDepth.Text);

            // Each angle passes through Misc.ReplaceDecimalPoint and is then parsed with the
            // current culture, the same steps that IsValidAngle uses.
            this.configurationObject.Instrument.ExternalPositionRinsingRinseAngle = double.Parse(Misc.ReplaceDecimalPoint(this.textBoxExternalPositionRinsingRinseAngle.Text), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionRinsingDisposalAngle = double.Parse(Misc.ReplaceDecimalPoint(this.textBoxExternalPositionRinsingDisposalAngle.Text), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionDilutionSpecialAngle = double.Parse(Misc.ReplaceDecimalPoint(this.textBoxExternalPositionDilutionSpecialAngle.Text), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionDilutionStandardAngle = double.Parse(Misc.ReplaceDecimalPoint(this.textBoxExternalPositionDilutionStandardAngle.Text), CultureInfo.CurrentCulture);

            // The whole object is serialized, including every field that this panel does not edit.
            SerializableHelper.GetXml(this.configurationObject, out xmlConfigSettings);

            Velvivel.IC.RCNet.Helper.Debug.Log(xmlConfigSettings);

            // Dirty is cleared as soon as the XML is built, before it is sent to any subscriber.
            this.Dirty = false;
        }

        /// <summary>
        /// Adds or removes SettingChanged on all nine boxes. Removing a handler that is not
        /// attached does nothing, but adding one twice attaches it twice, so every false must be
        /// followed by exactly one true. The first false removes the eight handlers from
        /// InitializeComponent, and the following true leaves exactly one handler on each of the
        /// nine boxes.
        /// </summary>
        private void EnableDisableControlEvents(bool enable)
        {
            if (this.InvokeRequired)
            {
                // The bool is captured by the lambda, so the call on the UI thread receives the
                // same enable value.
                this.Invoke(new Action(() => { EnableDisableControlEvents(enable); }));
                return;
            }

            Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("enable={0}", enable));
            if (enable)
            {
                this.textBoxWorkPosition.TextChanged += new System.EventHandler(this.SettingChanged);

                this.textBoxExternalPositionRinsingRinseDepth.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionRinsingDisposalDepth.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionSpecialDepth.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionStandardDepth.TextChanged += new System.EventHandler(this.SettingChanged);

                this.textBoxExternalPositionRinsingRinseAngle.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionRinsingDisposalAngle.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionSpecialAngle.TextChanged += new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionStandardAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            }
            else
            {
                this.textBoxWorkPosition.TextChanged -= new System.EventHandler(this.SettingChanged);

                this.textBoxExternalPositionRinsingRinseDepth.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionRinsingDisposalDepth.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionSpecialDepth.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionStandardDepth.TextChanged -= new System.EventHandler(this.SettingChanged);

                this.textBoxExternalPositionRinsingRinseAngle.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionRinsingDisposalAngle.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionSpecialAngle.TextChanged -= new System.EventHandler(this.SettingChanged);
                this.textBoxExternalPositionDilutionStandardAngle.TextChanged -= new System.EventHandler(this.SettingChanged);
            }
        }

        private void DirtyEvent()
        {
        }

        /// <summary>
        /// Sends the manual depth and angle to every DirectControl subscriber as two separate
        /// commands. An exception from a subscriber is not caught in this handler.
        /// </summary>
        private void buttonMove_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless both manual fields pass their range checks. Invalid input is
            // ignored without a message.
            if (!IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) || !IsValidAngle(this.textBoxCurrentPositionAngle.Text))
            {
                return;
            }

            // angle
            var paramCommandList = new List<CommandParam> { new CommandParam((int)FlamingoDevicePropertySet.MoveAngle, double.Parse(Misc.ReplaceDecimalPoint(this.textBoxCurrentPositionAngle.Text), CultureInfo.CurrentCulture), CommandParam.ParamValueType.Float) };
            // IsValidAngle has already parsed the same text with the same culture, so the
            // double.Parse above does not throw here.
            string xmlRequestAngle;
            SerializableHelper.GetXml(new DirectCommand(ControlIF.DirectControlCmdSwing, paramCommandList), out xmlRequestAngle);

            // depth
            paramCommandList = new List<CommandParam> { new CommandParam((int)FlamingoDevicePropertySet.MoveDepth, int.Parse(this.textBoxCurrentPositionDepth.Text), CommandParam.ParamValueType.Integer) };
            // Same for the depth: IsValidLiftPosition has already accepted this text as an integer
            // from 0 to 235.
            string xmlRequestDepth;
            SerializableHelper.GetXml(new DirectCommand(ControlIF.DirectControlCmdLift, paramCommandList), out xmlRequestDepth);

            // invoke all subscribers that are attending in direct control
            var delegateCounter = 1;
            // Only the log message differs when there are no subscribers. Nothing is queued or
            // retried.
            if (this.DirectControl != null && this.DirectControl.GetInvocationList() != null && this.DirectControl.GetInvocationList().Any())
            {
                foreach (Delegate del in this.DirectControl.GetInvocationList())
                {
                    Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("Calling DirectControl   delegate {0}", delegateCounter++));
                    // For each subscriber the swing command is sent before the lift command.
                    del.DynamicInvoke(new object[] { xmlRequestAngle });
                    del.DynamicInvoke(new object[] { xmlRequestDepth });
                }
            }
            else
            {
                Velvivel.IC.RCNet.Helper.Debug.LogWarning("DirectControl.InvocationList is empty");
            }
        }

        /// <summary>
        /// Copies the manual-control values into the rinse position once both pass their range
        /// checks. Invalid input leaves the target boxes unchanged.
        /// </summary>
        private void buttonCopyToExternalPositionRinsingRinse_Click(object sender, EventArgs e)
        {
            if (!IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) || !IsValidAngle(this.textBoxCurrentPositionAngle.Text))
            {
                return;
            }

            // This only copies the text. The TextChanged handler then marks the panel dirty, and
            // nothing is stored until Save.
            this.textBoxExternalPositionRinsingRinseDepth.Text = this.textBoxCurrentPositionDepth.Text;
            // Each of the two assignments raises TextChanged on its own, so SettingChanged runs
            // twice, and the first run sees only the depth changed.
            this.textBoxExternalPositionRinsingRinseAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same as the rinse copy, for the disposal position.
        /// </summary>
        private void buttonCopyToExternalPositionRinsingDisposal_Click(object sender, EventArgs e)
        {
            if (!IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) || !IsValidAngle(this.textBoxCurrentPositionAngle.Text))
            {
                return;
            }

            this.textBoxExternalPositionRinsingDisposalDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionRinsingDisposalAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same as the rinse copy, for the special dilution position.
        /// </summary>
        private void buttonCopyToExternalPositionDilutionSpecial_Click(object sender, EventArgs e)
        {
            if (!IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) || !IsValidAngle(this.textBoxCurrentPositionAngle.Text))
            {
                return;
            }

            this.textBoxExternalPositionDilutionSpecialDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionDilutionSpecialAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same as the rinse copy, for the standard dilution position.
        /// </summary>
        private void buttonCopyToExternalPositionDilutionStandard_Click(object sender, EventArgs e)
        {
            if (!IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) || !IsValidAngle(this.textBoxCurrentPositionAngle.Text))
            {
                return;
            }

            this.textBoxExternalPositionDilutionStandardDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionDilutionStandardAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 235 inclusive. For example, "235" passes, while "236",
        /// "-1" and "12.5" fail.
        /// </summary>
        private static bool IsValidLiftPosition(string liftPosition)
        {
            // is an integer
            int value;
            // int.TryParse with the default integer style accepts leading and trailing white space
            // and a leading sign. For example, " 12 " passes, and so does "+5".
            if (!int.TryParse(liftPosition, out value))
            {
                return false;
            }

            // [0 .. 235]
            if (value < 0 || value > 235)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Accepts 0.0 to 120.0 inclusive after the text has gone through Misc.ReplaceDecimalPoint.
        /// For example, "120" passes and "120.5" fails.
        /// </summary>
        private static bool IsValidAngle(string angle)
        {
            // is a double
            double value;
            // double.TryParse without a culture argument uses the current culture.
            // buttonMove_Click and GetConfigSettings parse the same way, so text accepted here
            // parses there too.
            if (!double.TryParse(Misc.ReplaceDecimalPoint(angle), out value))
            {
                return false;
            }

            // [0.0 .. 120.0]
            if (value < 0.0 || value > 120.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs once when the control is first loaded. The Tick handlers are attached here rather
        /// than in the constructor.
        /// </summary>
        private void StatusPanelUI_Load(object sender, EventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();

            try
            {
                // Handlers are detached during load for the same reason as in SetConfigSettings,
                // and reattached in the finally.
                EnableDisableControlEvents(false);
                try
                {
                    // Each run of this method adds another Tick handler. A second Load would
                    // therefore send the connection query twice per second.
                    this.waitForConnectionTimer.Tick += new System.EventHandler(this.QueryConnectionStatus);
                    // The connection query starts when the panel loads and repeats every 1000 ms.
                    // The poll timer only gets its handler and interval here; it is started when
                    // the connection is reported.
                    this.waitForConnectionTimer.Interval = 1000;
                    this.waitForConnectionTimer.Start();

                    this.pollStatusTimer.Tick += new System.EventHandler(this.PollStatus);
                    // Only the interval is set here. ReturnedRequestResponse starts the timer when
                    // the state changes to Connected.
                    this.pollStatusTimer.Interval = 300;

                    // Stored values are shown at load only if SetConfigSettings has already run,
                    // since that is what sets staticInstrumentConfiguration.
                    if (this.staticInstrumentConfiguration != null)
                    {
                        // When the configuration arrives after Load instead, SetConfigSettings
                        // fills the boxes itself.
                        RefreshConfigurationSettings();
                        EnableDisableControls();
                    }
                }
                finally
                {
                    EnableDisableControlEvents(true);
                }
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);

                // Load failures are logged and rethrown.
                throw;
            }
        }

        /// <summary>
        /// Tick handler of pollStatusTimer, run on the UI thread. RequestDriver therefore calls the
        /// DriverRequest subscribers on the UI thread, and the panel does not respond until they
        /// return.
        /// </summary>
        private void PollStatus(object myObject, System.EventArgs myEventArgs)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                bool result;
                if (!this.RequestDriver(Velvivel.IC.RCNet.Helper.DriverRequestIdentifier.InstrumentInRun, out result))
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogError("RequestDriver failed");
                    // A failed query is treated as the instrument being in a run, so direct
                    // control is withdrawn whenever the driver cannot answer.
                    result = true;
                }

                // The instrument being in a run blocks direct control.
                this.isDirectControlAllowed = !result;

                // Runs on every tick, even when the flag did not change, so the controls are
                // refreshed about three times a second while connected.
                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);
            }
        }

        /// <summary>
        /// Order matters: GetConfigSettings must run first, because it both builds the XML and
        /// clears Dirty before anything is sent.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log();
            try
            {
                string xmlConfigSettings;
                // A parse error thrown here skips the sending below, but configurationObject may
                // already hold the fields parsed before the failing one.
                this.GetConfigSettings(out xmlConfigSettings);

                // The whole configuration goes as a single string parameter of the
                // SaveConfiguration command.
                List<CommandParam> paramCommandList = new List<CommandParam>
                    { new CommandParam((int)FlamingoDevicePropertySet.ConfigurationObject, xmlConfigSettings, CommandParam.ParamValueType.String) };

                string xmlRequest;
                SerializableHelper.GetXml(new DirectCommand(ControlIF.DirectSaveConfiguration, paramCommandList), out xmlRequest);

                int delegateCounter = 1;
                // GetInvocationList never returns null for a non-null delegate, so this test
                // passes whenever DirectControl has at least one subscriber.
                if (this.DirectControl != null && this.DirectControl.GetInvocationList() != null)
                {
                    foreach (Delegate del in this.DirectControl.GetInvocationList())
                    {
                        Velvivel.IC.RCNet.Helper.Debug.Log(string.Format("Calling DirectControl delegate {0}", delegateCounter++));
                        // An exception from one subscriber ends the loop. Later subscribers do not
                        // receive the save, and the EnableDisableControls call below is skipped.
                        del.DynamicInvoke(new object[] { xmlRequest });
                    }
                }
                else
                {
                    Velvivel.IC.RCNet.Helper.Debug.LogWarning("DirectControl.InvocationList is empty");
                }

                // The Dirty setter does not refresh the buttons, so this call is what greys out
                // Save once GetConfigSettings has cleared Dirty.
                EnableDisableControls();
            }
            catch (Exception exception)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogError(exception.Message);

                // Save failures, including parse errors from GetConfigSettings, are logged.
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when disposing is true. In both cases
            // base.Dispose runs afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxLiftPositions = new Infragistics.Win.Misc.UltraGroupBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.labelDepth = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionDilutionStandard = new System.Windows.Forms.Button();
            this.labelWorkPosition = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionDilutionSpecial = new System.Windows.Forms.Button();
            this.textBoxWorkPosition = new System.Windows.Forms.TextBox();
            this.buttonCopyToExternalPositionRinsingDisposal = new System.Windows.Forms.Button();
            this.labelExternalPositionRinsingRinse = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionRinsingRinse = new System.Windows.Forms.Button();
            this.textBoxExternalPositionRinsingRinseDepth = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.labelExternalPositionRinsingDisposal = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionRinsingDisposalDepth = new System.Windows.Forms.TextBox();
            this.textBoxCurrentPositionAngle = new System.Windows.Forms.TextBox();
            this.labelExternalPositionDilutionSpecial = new System.Windows.Forms.Label();
            this.textBoxCurrentPositionDepth = new System.Windows.Forms.TextBox();
            this.textBoxExternalPositionDilutionSpecialDepth = new System.Windows.Forms.TextBox();
            this.labelCurrentPositionDepth = new System.Windows.Forms.Label();
            this.labelExternalPositionDilutionStandard = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionStandardDepth = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionRinsingRinseAngle = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionRinsingDisposalAngle = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionSpecialAngle = new System.Windows.Forms.TextBox();
            this.labelAngle = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionStandardAngle = new System.Windows.Forms.TextBox();
            this.labelWorkPositionUnit = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLiftPositions)).BeginInit();
            this.ultraGroupBoxLiftPositions.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBoxLiftPositions);
            this.ultraGroupBoxOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBoxOptions.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBoxOptions.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            this.ultraGroupBoxOptions.Size = new System.Drawing.Size(429, 231);
            this.ultraGroupBoxOptions.TabIndex = 5;
            this.ultraGroupBoxOptions.Text = "Options";
            // 
            // ultraGroupBoxLiftPositions
            // 
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonSave);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonSet);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionDilutionStandard);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelWorkPosition);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionDilutionSpecial);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxWorkPosition);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionRinsingDisposal);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionRinsingRinse);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionRinsingRinse);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingRinseDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label9);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionRinsingDisposal);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label10);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingDisposalDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxCurrentPositionAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionDilutionSpecial);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxCurrentPositionDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionSpecialDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelCurrentPositionDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionDilutionStandard);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label8);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionStandardDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label7);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingRinseAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label6);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingDisposalAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label5);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionSpecialAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionStandardAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelWorkPositionUnit);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label4);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label1);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label3);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label2);
            this.ultraGroupBoxLiftPositions.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBoxLiftPositions.Location = new System.Drawing.Point(7, 18);
            this.ultraGroupBoxLiftPositions.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxLiftPositions.Name = "ultraGroupBoxLiftPositions";
            this.ultraGroupBoxLiftPositions.Size = new System.Drawing.Size(415, 203);
            this.ultraGroupBoxLiftPositions.TabIndex = 2;
            this.ultraGroupBoxLiftPositions.Text = "Lift Positions";
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSave.Location = new System.Drawing.Point(354, 169);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(47, 22);
            this.buttonSave.TabIndex = 35;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonSet
            // 
            this.buttonSet.Enabled = false;
            this.buttonSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSet.Location = new System.Drawing.Point(277, 169);
            this.buttonSet.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(47, 22);
            this.buttonSet.TabIndex = 34;
            this.buttonSet.Text = "Move";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // labelDepth
            // 
            this.labelDepth.AutoSize = true;
            this.labelDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDepth.Location = new System.Drawing.Point(141, 25);
            this.labelDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDepth.Name = "labelDepth";
            this.labelDepth.Size = new System.Drawing.Size(36, 13);
            this.labelDepth.TabIndex = 0;
            this.labelDepth.Text = "Depth";
            // 
            // buttonCopyToExternalPositionDilutionStandard
            // 
            this.buttonCopyToExternalPositionDilutionStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionDilutionStandard.Location = new System.Drawing.Point(277, 130);
            this.buttonCopyToExternalPositionDilutionStandard.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionDilutionStandard.Name = "buttonCopyToExternalPositionDilutionStandard";
            this.buttonCopyToExternalPositionDilutionStandard.Size = new System.Drawing.Size(124, 21);
            this.buttonCopyToExternalPositionDilutionStandard.TabIndex = 28;
            this.buttonCopyToExternalPositionDilutionStandard.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionDilutionStandard.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionDilutionStandard.Click += new System.EventHandler(this.buttonCopyToExternalPositionDilutionStandard_Click);
            // 
            // labelWorkPosition
            // 
            this.labelWorkPosition.AutoSize = true;
            this.labelWorkPosition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWorkPosition.Location = new System.Drawing.Point(18, 49);
            this.labelWorkPosition.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWorkPosition.Name = "labelWorkPosition";
            this.labelWorkPosition.Size = new System.Drawing.Size(76, 13);
            this.labelWorkPosition.TabIndex = 2;
            this.labelWorkPosition.Text = "Work Position:";
            // 
            // buttonCopyToExternalPositionDilutionSpecial
            // 
            this.buttonCopyToExternalPositionDilutionSpecial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionDilutionSpecial.Location = new System.Drawing.Point(277, 109);
            this.buttonCopyToExternalPositionDilutionSpecial.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionDilutionSpecial.Name = "buttonCopyToExternalPositionDilutionSpecial";
            this.buttonCopyToExternalPositionDilutionSpecial.Size = new System.Drawing.Size(124, 21);
            this.buttonCopyToExternalPositionDilutionSpecial.TabIndex = 22;
            this.buttonCopyToExternalPositionDilutionSpecial.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionDilutionSpecial.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionDilutionSpecial.Click += new System.EventHandler(this.buttonCopyToExternalPositionDilutionSpecial_Click);
            // 
            // textBoxWorkPosition
            // 
            this.textBoxWorkPosition.Location = new System.Drawing.Point(144, 46);
            this.textBoxWorkPosition.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxWorkPosition.Name = "textBoxWorkPosition";
            this.textBoxWorkPosition.Size = new System.Drawing.Size(38, 20);
            this.textBoxWorkPosition.TabIndex = 3;
            this.textBoxWorkPosition.Text = "123";
            // 
            // buttonCopyToExternalPositionRinsingDisposal
            // 
            this.buttonCopyToExternalPositionRinsingDisposal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionRinsingDisposal.Location = new System.Drawing.Point(277, 88);
            this.buttonCopyToExternalPositionRinsingDisposal.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionRinsingDisposal.Name = "buttonCopyToExternalPositionRinsingDisposal";
            this.buttonCopyToExternalPositionRinsingDisposal.Size = new System.Drawing.Size(124, 21);
            this.buttonCopyToExternalPositionRinsingDisposal.TabIndex = 16;
            this.buttonCopyToExternalPositionRinsingDisposal.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionRinsingDisposal.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionRinsingDisposal.Click += new System.EventHandler(this.buttonCopyToExternalPositionRinsingDisposal_Click);
            // 
            // labelExternalPositionRinsingRinse
            // 
            this.labelExternalPositionRinsingRinse.AutoSize = true;
            this.labelExternalPositionRinsingRinse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionRinsingRinse.Location = new System.Drawing.Point(18, 70);
            this.labelExternalPositionRinsingRinse.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionRinsingRinse.Name = "labelExternalPositionRinsingRinse";
            this.labelExternalPositionRinsingRinse.Size = new System.Drawing.Size(101, 13);
            this.labelExternalPositionRinsingRinse.TabIndex = 5;
            this.labelExternalPositionRinsingRinse.Text = "Rinsing unit - Rinse:";
            // 
            // buttonCopyToExternalPositionRinsingRinse
            // 
            this.buttonCopyToExternalPositionRinsingRinse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionRinsingRinse.Location = new System.Drawing.Point(277, 67);
            this.buttonCopyToExternalPositionRinsingRinse.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionRinsingRinse.Name = "buttonCopyToExternalPositionRinsingRinse";
            this.buttonCopyToExternalPositionRinsingRinse.Size = new System.Drawing.Size(124, 21);
            this.buttonCopyToExternalPositionRinsingRinse.TabIndex = 10;
            this.buttonCopyToExternalPositionRinsingRinse.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionRinsingRinse.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionRinsingRinse.Click += new System.EventHandler(this.buttonCopyToExternalPositionRinsingRinse_Click);
            // 
            // textBoxExternalPositionRinsingRinseDepth
            // 
            this.textBoxExternalPositionRinsingRinseDepth.Location = new System.Drawing.Point(144, 67);
            this.textBoxExternalPositionRinsingRinseDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingRinseDepth.Name = "textBoxExternalPositionRinsingRinseDepth";
            this.textBoxExternalPositionRinsingRinseDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingRinseDepth.TabIndex = 6;
            this.textBoxExternalPositionRinsingRinseDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(264, 172);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "°";
            // 
            // labelExternalPositionRinsingDisposal
            // 
            this.labelExternalPositionRinsingDisposal.AutoSize = true;
            this.labelExternalPositionRinsingDisposal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionRinsingDisposal.Location = new System.Drawing.Point(18, 91);
            this.labelExternalPositionRinsingDisposal.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionRinsingDisposal.Name = "labelExternalPositionRinsingDisposal";
            this.labelExternalPositionRinsingDisposal.Size = new System.Drawing.Size(114, 13);
            this.labelExternalPositionRinsingDisposal.TabIndex = 11;
            this.labelExternalPositionRinsingDisposal.Text = "Rinsing unit - Disposal:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(185, 172);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 31;
            this.label10.Text = "mm";
            // 
            // textBoxExternalPositionRinsingDisposalDepth
            // 
            this.textBoxExternalPositionRinsingDisposalDepth.Location = new System.Drawing.Point(144, 88);
            this.textBoxExternalPositionRinsingDisposalDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingDisposalDepth.Name = "textBoxExternalPositionRinsingDisposalDepth";
            this.textBoxExternalPositionRinsingDisposalDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingDisposalDepth.TabIndex = 12;
            this.textBoxExternalPositionRinsingDisposalDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // textBoxCurrentPositionAngle
            // 
            this.textBoxCurrentPositionAngle.Location = new System.Drawing.Point(223, 170);
            this.textBoxCurrentPositionAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCurrentPositionAngle.Name = "textBoxCurrentPositionAngle";
            this.textBoxCurrentPositionAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxCurrentPositionAngle.TabIndex = 32;
            this.textBoxCurrentPositionAngle.Text = "60";
            // 
            // labelExternalPositionDilutionSpecial
            // 
            this.labelExternalPositionDilutionSpecial.AutoSize = true;
            this.labelExternalPositionDilutionSpecial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionDilutionSpecial.Location = new System.Drawing.Point(18, 112);
            this.labelExternalPositionDilutionSpecial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionDilutionSpecial.Name = "labelExternalPositionDilutionSpecial";
            this.labelExternalPositionDilutionSpecial.Size = new System.Drawing.Size(109, 13);
            this.labelExternalPositionDilutionSpecial.TabIndex = 17;
            this.labelExternalPositionDilutionSpecial.Text = "Dilution unit - Special:";
            // 
            // textBoxCurrentPositionDepth
            // 
            this.textBoxCurrentPositionDepth.Location = new System.Drawing.Point(144, 170);
            this.textBoxCurrentPositionDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCurrentPositionDepth.Name = "textBoxCurrentPositionDepth";
            this.textBoxCurrentPositionDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxCurrentPositionDepth.TabIndex = 30;
            this.textBoxCurrentPositionDepth.Text = "0";
            // 
            // textBoxExternalPositionDilutionSpecialDepth
            // 
            this.textBoxExternalPositionDilutionSpecialDepth.Location = new System.Drawing.Point(144, 109);
            this.textBoxExternalPositionDilutionSpecialDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionSpecialDepth.Name = "textBoxExternalPositionDilutionSpecialDepth";
            this.textBoxExternalPositionDilutionSpecialDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionSpecialDepth.TabIndex = 18;
            this.textBoxExternalPositionDilutionSpecialDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelCurrentPositionDepth
            // 
            this.labelCurrentPositionDepth.AutoSize = true;
            this.labelCurrentPositionDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrentPositionDepth.Location = new System.Drawing.Point(18, 172);
            this.labelCurrentPositionDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentPositionDepth.Name = "labelCurrentPositionDepth";
            this.labelCurrentPositionDepth.Size = new System.Drawing.Size(81, 13);
            this.labelCurrentPositionDepth.TabIndex = 29;
            this.labelCurrentPositionDepth.Text = "Manual Control:";
            // 
            // labelExternalPositionDilutionStandard
            // 
            this.labelExternalPositionDilutionStandard.AutoSize = true;
            this.labelExternalPositionDilutionStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionDilutionStandard.Location = new System.Drawing.Point(18, 133);
            this.labelExternalPositionDilutionStandard.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionDilutionStandard.Name = "labelExternalPositionDilutionStandard";
            this.labelExternalPositionDilutionStandard.Size = new System.Drawing.Size(117, 13);
            this.labelExternalPositionDilutionStandard.TabIndex = 23;
            this.labelExternalPositionDilutionStandard.Text = "Dilution unit - Standard:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(265, 133);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(11, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "°";
            // 
            // textBoxExternalPositionDilutionStandardDepth
            // 
            this.textBoxExternalPositionDilutionStandardDepth.Location = new System.Drawing.Point(144, 130);
            this.textBoxExternalPositionDilutionStandardDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionStandardDepth.Name = "textBoxExternalPositionDilutionStandardDepth";
            this.textBoxExternalPositionDilutionStandardDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionStandardDepth.TabIndex = 24;
            this.textBoxExternalPositionDilutionStandardDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(265, 112);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "°";
            // 
            // textBoxExternalPositionRinsingRinseAngle
            // 
            this.textBoxExternalPositionRinsingRinseAngle.Location = new System.Drawing.Point(223, 67);
            this.textBoxExternalPositionRinsingRinseAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingRinseAngle.Name = "textBoxExternalPositionRinsingRinseAngle";
            this.textBoxExternalPositionRinsingRinseAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingRinseAngle.TabIndex = 8;
            this.textBoxExternalPositionRinsingRinseAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(265, 91);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "°";
            // 
            // textBoxExternalPositionRinsingDisposalAngle
            // 
            this.textBoxExternalPositionRinsingDisposalAngle.Location = new System.Drawing.Point(223, 88);
            this.textBoxExternalPositionRinsingDisposalAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingDisposalAngle.Name = "textBoxExternalPositionRinsingDisposalAngle";
            this.textBoxExternalPositionRinsingDisposalAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingDisposalAngle.TabIndex = 14;
            this.textBoxExternalPositionRinsingDisposalAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(265, 70);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "°";
            // 
            // textBoxExternalPositionDilutionSpecialAngle
            // 
            this.textBoxExternalPositionDilutionSpecialAngle.Location = new System.Drawing.Point(223, 109);
            this.textBoxExternalPositionDilutionSpecialAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionSpecialAngle.Name = "textBoxExternalPositionDilutionSpecialAngle";
            this.textBoxExternalPositionDilutionSpecialAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionSpecialAngle.TabIndex = 20;
            this.textBoxExternalPositionDilutionSpecialAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelAngle
            // 
            this.labelAngle.AutoSize = true;
            this.labelAngle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAngle.Location = new System.Drawing.Point(221, 25);
            this.labelAngle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(34, 13);
            this.labelAngle.TabIndex = 1;
            this.labelAngle.Text = "Angle";
            // 
            // textBoxExternalPositionDilutionStandardAngle
            // 
            this.textBoxExternalPositionDilutionStandardAngle.Location = new System.Drawing.Point(223, 130);
            this.textBoxExternalPositionDilutionStandardAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionStandardAngle.Name = "textBoxExternalPositionDilutionStandardAngle";
            this.textBoxExternalPositionDilutionStandardAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionStandardAngle.TabIndex = 26;
            this.textBoxExternalPositionDilutionStandardAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelWorkPositionUnit
            // 
            this.labelWorkPositionUnit.AutoSize = true;
            this.labelWorkPositionUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWorkPositionUnit.Location = new System.Drawing.Point(185, 48);
            this.labelWorkPositionUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWorkPositionUnit.Name = "labelWorkPositionUnit";
            this.labelWorkPositionUnit.Size = new System.Drawing.Size(23, 13);
            this.labelWorkPositionUnit.TabIndex = 4;
            this.labelWorkPositionUnit.Text = "mm";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(185, 131);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 25;
            this.label4.Text = "mm";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(185, 69);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "mm";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(185, 110);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "mm";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(185, 90);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "mm";
            // 
            // StatusPanelUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ultraGroupBoxOptions);
            this.Name = "StatusPanelUI";
            this.Size = new System.Drawing.Size(429, 231);
            this.Load += new System.EventHandler(this.StatusPanelUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLiftPositions)).EndInit();
            this.ultraGroupBoxLiftPositions.ResumeLayout(false);
            this.ultraGroupBoxLiftPositions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
