/*
 * Edits the configuration of one device through text boxes for a work position, four external lift
 * depths and four angles, and turns them to and from XML. SetConfigSettings deserializes XML into
 * configurationObject and writes its values into the boxes with change handlers detached; user
 * edits then run SettingChanged, which recomputes Dirty by comparing each box's text with the
 * stored value. GetConfigSettings parses the boxes back into configurationObject, serializes it
 * and clears Dirty, so ValidateConfigSettings should succeed first or the Parse calls throw.
 * Public members called off the UI thread re-run themselves through Invoke. The Move button
 * serializes two direct commands from the manual-control boxes and passes them to the
 * DirectControl and RequestResponse subscribers.
 */
namespace Velvivel.IC.RCNet.Flamingo {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.UI.ConfigInterfaces;
    using Helper;
    using Infragistics.Win.Misc;
    using RunTimeEventsArgs;

    public partial class SoftConfigUI : WinFormsControlBase, IRCUIConfigControl {
        /// <summary>
        /// Filled once in the constructor from the helper's instruments of the given type and set
        /// as the DataSource of instrumentsBindingSource.
        /// </summary>
        private readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
        /// <summary>
        /// Each of the three lists gets the same layout in the constructor: a "None" placeholder
        /// first, then the Clone() results of the first instrument of two types.
        /// </summary>
        private readonly List<InstrumentsInstrument> msb1 = new List<InstrumentsInstrument>();
        private readonly List<InstrumentsInstrument> msb2 = new List<InstrumentsInstrument>();
        private readonly List<InstrumentsInstrument> msb3 = new List<InstrumentsInstrument>();
        private readonly BindingSource instrumentsBindingSource = new BindingSource();
        private readonly BindingSource msbBindingSource1 = new BindingSource();
        private readonly BindingSource msbBindingSource2 = new BindingSource();
        private readonly BindingSource msbBindingSource3 = new BindingSource();
        private readonly BindingSource rackBindingSource = new BindingSource();
        /// <summary>
        /// Starts as a default object and is replaced wholesale by SetConfigSettings, which passes
        /// this field as the out target of the deserializer.
        /// </summary>
        private ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);
        /// <summary>
        /// Read only by EnableDisableControls, where it decides whether the Move button is enabled.
        /// </summary>
        private ConnectionState connectionState;
        /// <summary>
        /// Backing field of Dirty; write through the property so DirtyEvent fires on changes.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// Set from the deserialized firmware reply type in SetConfigSettings; Load uses a non-null
        /// value as the sign that settings arrived before the control was shown.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;

        #region constructor

        /// <summary>
        /// InitializeComponent must run before anything touches the text boxes, since it creates
        /// them and wires their handlers.
        /// </summary>
        public SoftConfigUI() {
            Debug.Log((int)Category.Trace, string.Empty);

            Application.EnableVisualStyles();
            this.InitializeComponent();

            try {
                this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("858"));
                this.instrumentsBindingSource.DataSource = this.instruments;

                this.msb1.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                // First() throws InvalidOperationException when the helper returns no instrument
                // of that type, which lands in the catch below.
                this.msb1.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("770").First().Clone());
                this.msb1.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());
                this.msb2.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                this.msb2.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("770").First().Clone());
                this.msb2.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());
                this.msb3.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                this.msb3.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("770").First().Clone());
                this.msb3.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());
                var racks = RackMappingsHelper.GetRacks();

                this.msbBindingSource1.DataSource = this.msb1;
                this.msbBindingSource2.DataSource = this.msb2;
                this.msbBindingSource3.DataSource = this.msb3;
                this.rackBindingSource.DataSource = racks;
            } catch (Exception ex) {
                Debug.LogError((int)Category.Trace, ex.Message);
                throw;
            }
        }

        #endregion

        #region public interface IRCUIConfigControl

        /// <summary>
        /// Writes the text boxes into configurationObject.Instrument, serializes the whole object
        /// and marks the control clean, raising DirtyEvent if it was dirty.
        /// </summary>
        public void GetConfigSettings(out string xmlConfigSettings) {
            if (this.InvokeRequired) {
                // An out parameter cannot be captured by a lambda, so the marshalled call writes
                // into this local and the value is copied out after Invoke returns.
                var tmp = string.Empty;
                this.Invoke(new Action(() => this.GetConfigSettings(out tmp)));
                xmlConfigSettings = tmp;
                return;
            }

            // int.Parse throws FormatException on empty or non-numeric text and OverflowException
            // outside the int range; ValidateConfigSettings checks the same boxes with TryParse
            // and the 0 to 235 range.
            this.configurationObject.Instrument.WorkPosition = int.Parse(this.textBoxWorkPosition.Text);
            this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth = int.Parse(this.textBoxExternalPositionRinsingRinseDepth.Text);
            this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth = int.Parse(this.textBoxExternalPositionRinsingDisposalDepth.Text);
            this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth = int.Parse(this.textBoxExternalPositionDilutionSpecialDepth.Text);
            this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth = int.Parse(this.textBoxExternalPositionDilutionStandardDepth.Text);
            // The text goes through ReplaceDecimalPoint before being parsed with the current
            // culture, the same preparation IsValidAngle applies, so text that validated parses
            // here.
            this.configurationObject.Instrument.ExternalPositionRinsingRinseAngle = double.Parse(this.textBoxExternalPositionRinsingRinseAngle.Text.ReplaceDecimalPoint(), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionRinsingDisposalAngle = double.Parse(this.textBoxExternalPositionRinsingDisposalAngle.Text.ReplaceDecimalPoint(), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionDilutionSpecialAngle = double.Parse(this.textBoxExternalPositionDilutionSpecialAngle.Text.ReplaceDecimalPoint(), CultureInfo.CurrentCulture);
            this.configurationObject.Instrument.ExternalPositionDilutionStandardAngle = double.Parse(this.textBoxExternalPositionDilutionStandardAngle.Text.ReplaceDecimalPoint(), CultureInfo.CurrentCulture);

            SerializableHelper.GetXml(this.configurationObject, out xmlConfigSettings);
            Debug.Log((int)Category.Trace, xmlConfigSettings);
            // Cleared only after serialization, so a Parse exception above leaves the dirty state
            // as it was.
            this.Dirty = false;
        }

        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo) {
            Debug.Log((int)Category.Trace, string.Empty);

            // Returns the stored reference, whether it came from SetConnectionInfo or from the
            // last deserialized configuration.
            connectionInfo = this.configurationObject.ConnectionInfo;
        }

        public bool IsDirty() {
            // Reads the flag on the UI thread when called from another thread, so callers see the
            // value SettingChanged last wrote.
            return this.InvokeRequired ? this.Invoke<bool>(this.IsDirty) : this.Dirty;
        }

        /// <summary>
        /// Throws for every call, so hosts must not route responses here.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse) {
            throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");
        }

        /// <summary>
        /// Replaces the whole configuration from XML, reloads the firmware-specific instrument data
        /// and shows the values without marking the control dirty.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings) {
            Debug.Log((int)Category.Trace, xmlConfigSettings);

            if (this.InvokeRequired) {
                this.Invoke(new Action(() => this.SetConfigSettings(xmlConfigSettings)));
                return;
            }

            // Because configurationObject is the out argument, the field holds whatever the
            // deserializer assigned even when it reports false, before the exception is thrown.
            if (SerializableHelper.SetXml(out this.configurationObject, xmlConfigSettings) == false) {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configurationObject.Instrument.FirmwareReplyType);

            // Handlers are detached so the programmatic Text assignments in
            // RefreshConfigurationSettings do not run SettingChanged; the finally block reattaches
            // them even if the refresh throws.
            this.EnableDisableControlEvents(false);
            try {
                this.RefreshConfigurationSettings();
            }
            finally {
                this.EnableDisableControlEvents(true);
            }

            // Set after the refresh so the freshly loaded values count as the clean baseline.
            this.Dirty = false;
        }

        public void SetConnectionInfo(IRCConnectionInfo connectionInfo) {
            Debug.Log((int)Category.Trace, string.Empty);

            // The cast throws InvalidCastException for any connection info that is not a
            // USBConnectionInfo; a null argument passes through as null.
            this.configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;
        }

        public void SetReadOnlyMode(bool readOnly) {
            if (this.InvokeRequired) {
                this.Invoke(new Action(() => this.SetReadOnlyMode(readOnly)));
                return;
            }

            // Disabling the control also disables every child, including the Move and Assign
            // buttons.
            this.Enabled = readOnly == false;
        }

        public void ShowHelp() {
            Debug.Log((int)Category.Trace, string.Empty);

            if (this.InvokeRequired) {
                this.Invoke(new Action(this.ShowHelp));
                return;
            }

            Velvivel.IC.RCNet.HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Checks the nine configuration boxes in order and returns false at the first failure; the
        /// manual-control boxes are not part of this check. Example: "236" in any depth box fails,
        /// "12.5" fails as a depth but passes as an angle.
        /// </summary>
        public bool ValidateConfigSettings() {
            Debug.Log((int)Category.Trace, string.Empty);

            if (this.InvokeRequired) {
                return this.Invoke<bool>(this.ValidateConfigSettings);
            }

            if (IsValidLiftPosition(this.textBoxWorkPosition.Text) == false)
                return false;

            if (IsValidLiftPosition(this.textBoxExternalPositionRinsingRinseDepth.Text) == false)
                return false;

            if (IsValidLiftPosition(this.textBoxExternalPositionRinsingDisposalDepth.Text) == false)
                return false;

            if (IsValidLiftPosition(this.textBoxExternalPositionDilutionSpecialDepth.Text) == false)
                return false;

            if (IsValidLiftPosition(this.textBoxExternalPositionDilutionStandardDepth.Text) == false)
                return false;

            if (IsValidAngle(this.textBoxExternalPositionRinsingRinseAngle.Text) == false)
                return false;

            if (IsValidAngle(this.textBoxExternalPositionRinsingDisposalAngle.Text) == false)
                return false;

            if (IsValidAngle(this.textBoxExternalPositionDilutionSpecialAngle.Text) == false)
                return false;

            if (IsValidAngle(this.textBoxExternalPositionDilutionStandardAngle.Text) == false)
                return false;

            Debug.Log((int)Category.Trace, "valid=true");
            return true;
        }

        #endregion

        #region public events

        /// <summary>
        /// Each event starts with a no-op delegate so it can be raised without a null check; that
        /// entry also appears in GetInvocationList, so buttonSet_Click's loops include it.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };
        public event DirtyEventHandler DirtyEvent = delegate { };
        public event DriverRequestEventHandler DriverRequest = delegate(string[] ex, ref IRCDriverRequest[] request) { };
        public event LogEntryEventHandler LogEntry = delegate { };
        public event RequestResponseEventHandler RequestResponse = delegate { };

        #endregion

        #region private properties

        /// <summary>
        /// The setter returns early on an unchanged value, so DirtyEvent fires only on a
        /// clean-to-dirty or dirty-to-clean transition, not on every keystroke.
        /// </summary>
        private bool Dirty {
            get {
                return this.dirty;
            }
            set {
                if (this.dirty == value) {
                    return;
                }
                this.dirty = value;
                this.DirtyEvent();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Accepts whole numbers from 0 to 235 inclusive, parsed with the current culture; null,
        /// empty or fractional text fails. Example: "235" passes, "-1" and "10.0" fail.
        /// </summary>
        private static bool IsValidLiftPosition(string liftPosition) {
            int position;
            if (int.TryParse(liftPosition, out position) == false)
                return false;
            if (position < 0 || position > 235)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts values from 0.0 to 120.0 inclusive after the ReplaceDecimalPoint step, parsed
        /// with the current culture. Example: "120" passes, "120.5" fails.
        /// </summary>
        private static bool IsValidAngle(string angle) {
            double angleAsDouble;
            if (double.TryParse(angle.ReplaceDecimalPoint(), out angleAsDouble) == false)
                return false;
            if (angleAsDouble < 0.0 || angleAsDouble > 120.0)
                return false;
            return true;
        }

        /// <summary>
        /// Settings can arrive before the control is shown; refreshing here puts them into the
        /// boxes if SetConfigSettings already ran, otherwise the designer defaults stay.
        /// </summary>
        private void SoftConfigUI_Load(object sender, EventArgs e) {
            Debug.Log((int)Category.Trace, string.Empty);

            this.EnableDisableControlEvents(false);
            try {
                // A null value means SetConfigSettings has not run yet, so there is nothing to
                // show.
                if (this.staticInstrumentConfiguration != null) {
                    this.RefreshConfigurationSettings();
                }
            }
            finally {
                this.EnableDisableControlEvents(true);
            }
        }

        /// <summary>
        /// Adds or removes one SettingChanged subscription on each of the nine configuration boxes;
        /// callers pair a false call with a true call in try/finally so the count of subscriptions
        /// comes back to where it was.
        /// </summary>
        private void EnableDisableControlEvents(bool enable) {
            if (this.InvokeRequired) {
                this.Invoke(new Action(() => this.EnableDisableControlEvents(enable)));
                return;
            }

            Debug.Log((int)Category.Trace, string.Format("enable={0}", enable));

            if (enable) {
                this.textBoxWorkPosition.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionRinsingRinseDepth.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionRinsingDisposalDepth.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionDilutionSpecialDepth.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionDilutionStandardDepth.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionRinsingRinseAngle.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionRinsingDisposalAngle.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionDilutionSpecialAngle.TextChanged += this.SettingChanged;
                this.textBoxExternalPositionDilutionStandardAngle.TextChanged += this.SettingChanged;
            } else {
                this.textBoxWorkPosition.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionRinsingRinseDepth.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionRinsingDisposalDepth.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionDilutionSpecialDepth.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionDilutionStandardDepth.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionRinsingRinseAngle.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionRinsingDisposalAngle.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionDilutionSpecialAngle.TextChanged -= this.SettingChanged;
                this.textBoxExternalPositionDilutionStandardAngle.TextChanged -= this.SettingChanged;
            }
        }

        /// <summary>
        /// Enables the Move button only while connectionState equals Connected; the copy buttons
        /// are not touched.
        /// </summary>
        private void EnableDisableControls() {
            if (this.InvokeRequired) {
                this.Invoke(new Action(this.EnableDisableControls));
                return;
            }

            this.buttonSet.Enabled = this.connectionState == ConnectionState.Connected;
        }

        /// <summary>
        /// Compares each box's text with the stored value's string form, so any textual difference
        /// counts as a change. Example: stored depth 5 and text "05" returns true, although both
        /// parse to 5.
        /// </summary>
        private bool IsConfigChanged() {
            if (this.textBoxWorkPosition.Text != this.configurationObject.Instrument.WorkPosition.ToString()) return true;
            if (this.textBoxExternalPositionRinsingRinseDepth.Text != this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth.ToString()) return true;
            if (this.textBoxExternalPositionRinsingDisposalDepth.Text != this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth.ToString()) return true;
            if (this.textBoxExternalPositionDilutionSpecialDepth.Text != this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth.ToString()) return true;
            if (this.textBoxExternalPositionDilutionStandardDepth.Text != this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth.ToString()) return true;
            // A missing stored angle compares as empty text, as RefreshConfigurationSettings
            // tolerates it.
            if (this.textBoxExternalPositionRinsingRinseAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionRinsingRinseAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionRinsingDisposalAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionRinsingDisposalAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionDilutionSpecialAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionDilutionSpecialAngle, CultureInfo.CurrentCulture)) return true;
            if (this.textBoxExternalPositionDilutionStandardAngle.Text != Convert.ToString(this.configurationObject.Instrument.ExternalPositionDilutionStandardAngle, CultureInfo.CurrentCulture)) return true;

            return false;
        }

        /// <summary>
        /// Depths are written with ToString() in the current culture; an angle is written only when
        /// the stored value is present, so a missing angle leaves the box's previous text in place.
        /// </summary>
        private void RefreshConfigurationSettings() {
            this.textBoxWorkPosition.Text = this.configurationObject.Instrument.WorkPosition.ToString();
            this.textBoxExternalPositionRinsingRinseDepth.Text = this.configurationObject.Instrument.ExternalPositionRinsingRinseDepth.ToString();
            this.textBoxExternalPositionRinsingDisposalDepth.Text = this.configurationObject.Instrument.ExternalPositionRinsingDisposalDepth.ToString();
            this.textBoxExternalPositionDilutionSpecialDepth.Text = this.configurationObject.Instrument.ExternalPositionDilutionSpecialDepth.ToString();
            this.textBoxExternalPositionDilutionStandardDepth.Text = this.configurationObject.Instrument.ExternalPositionDilutionStandardDepth.ToString();

            if (this.configurationObject.Instrument.ExternalPositionRinsingRinseAngle.HasValue)
                this.textBoxExternalPositionRinsingRinseAngle.Text = configurationObject.Instrument.ExternalPositionRinsingRinseAngle.Value.ToString(CultureInfo.CurrentCulture);

            if (this.configurationObject.Instrument.ExternalPositionRinsingDisposalAngle.HasValue)
                this.textBoxExternalPositionRinsingDisposalAngle.Text = configurationObject.Instrument.ExternalPositionRinsingDisposalAngle.Value.ToString(CultureInfo.CurrentCulture);

            if (this.configurationObject.Instrument.ExternalPositionDilutionSpecialAngle.HasValue)
                this.textBoxExternalPositionDilutionSpecialAngle.Text = configurationObject.Instrument.ExternalPositionDilutionSpecialAngle.Value.ToString(CultureInfo.CurrentCulture);

            if (this.configurationObject.Instrument.ExternalPositionDilutionStandardAngle.HasValue)
                this.textBoxExternalPositionDilutionStandardAngle.Text = configurationObject.Instrument.ExternalPositionDilutionStandardAngle.Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Dirty is recomputed from scratch rather than set to true, so typing a value back to its
        /// stored text returns the control to clean.
        /// </summary>
        private void SettingChanged(object sender, EventArgs e) {
            this.EnableDisableControls();
            this.Dirty = this.IsConfigChanged();
        }

        /// <summary>
        /// Does nothing unless both manual-control boxes hold a depth and angle that pass
        /// validation.
        /// </summary>
        private void buttonSet_Click(object sender, EventArgs e) {
            if (IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) == false || IsValidAngle(this.textBoxCurrentPositionAngle.Text) == false)
                return;

            // The angle goes out as a Float parameter of a "Swing" command and the depth as an
            // Integer parameter of a "Lift" command, each serialized to its own XML string.
            var currentPositionAngleCommandParams = new List<CommandParam> { 
                new CommandParam((int)FlamingoDevicePropertySet.MoveAngle, double.Parse(this.textBoxCurrentPositionAngle.Text.ReplaceDecimalPoint(), CultureInfo.CurrentCulture), CommandParam.ParamValueType.Float)
            };
            string currentPositionAngleRequest;
            SerializableHelper.GetXml(new DirectCommand(Guid.Empty, "Swing", 0, 0, currentPositionAngleCommandParams), out currentPositionAngleRequest);

            var currentPositionDepthCommandParams = new List<CommandParam> { 
                new CommandParam((int)FlamingoDevicePropertySet.MoveDepth, int.Parse(this.textBoxCurrentPositionDepth.Text), CommandParam.ParamValueType.Integer)
            };
            string currentPositionDepthRequest;
            SerializableHelper.GetXml(new DirectCommand(Guid.Empty, "Lift", 0, 0, currentPositionDepthCommandParams), out currentPositionDepthRequest);


            // Counter only numbers the log lines, one per delegate.
            var i = 1;
            // Every DirectControl subscriber receives the Swing request and then the Lift request
            // before any RequestResponse subscriber is called; DynamicInvoke wraps a subscriber's
            // exception in TargetInvocationException, which ends the click handler.
            var d = (Delegate[])this.DirectControl.GetInvocationList();
            if (d.Length > 0) {
                foreach (var del in d) {
                    Debug.Log((int)Category.Trace, string.Format("Calling DirectControl   delegate {0}", i++));
                    del.DynamicInvoke(currentPositionAngleRequest);
                    del.DynamicInvoke(currentPositionDepthRequest);
                }
            } else {
                Debug.LogWarning((int)Category.Trace, "DirectControl.InvocationList is empty");
            }

            i = 1;
            d = (Delegate[])this.RequestResponse.GetInvocationList();
            if (d.Length > 0) {
                foreach (var del in d) {
                    Debug.Log((int)Category.Trace, string.Format("Calling RequestResponse delegate {0}", i++));
                    del.DynamicInvoke(currentPositionAngleRequest);
                    del.DynamicInvoke(currentPositionDepthRequest);
                }
            } else {
                Debug.LogWarning((int)Category.Trace, "RequestResponse.InvocationList is empty");
            }
        }

        /// <summary>
        /// Copies the manual-control text unchanged into the target boxes; the resulting
        /// TextChanged events run SettingChanged, so Dirty follows the copy.
        /// </summary>
        private void buttonCopyToExternalPositionRinsingRinse_Click(object sender, EventArgs e) {
            if (IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) == false || IsValidAngle(this.textBoxCurrentPositionAngle.Text) == false)
                return;

            this.textBoxExternalPositionRinsingRinseDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionRinsingRinseAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same validation and copy as the rinse handler, targeting the disposal depth and angle.
        /// </summary>
        private void buttonCopyToExternalPositionRinsingDisposal_Click(object sender, EventArgs e) {
            if (IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) == false || IsValidAngle(this.textBoxCurrentPositionAngle.Text) == false)
                return;

            this.textBoxExternalPositionRinsingDisposalDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionRinsingDisposalAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same validation and copy, targeting the special dilution depth and angle.
        /// </summary>
        private void buttonCopyToExternalPositionDilutionSpecial_Click(object sender, EventArgs e) {
            if (IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) == false || IsValidAngle(this.textBoxCurrentPositionAngle.Text) == false)
                return;

            this.textBoxExternalPositionDilutionSpecialDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionDilutionSpecialAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        /// <summary>
        /// Same validation and copy, targeting the standard dilution depth and angle.
        /// </summary>
        private void buttonCopyToExternalPositionDilutionStandard_Click(object sender, EventArgs e) {
            if (IsValidLiftPosition(this.textBoxCurrentPositionDepth.Text) == false || IsValidAngle(this.textBoxCurrentPositionAngle.Text) == false)
                return;

            this.textBoxExternalPositionDilutionStandardDepth.Text = this.textBoxCurrentPositionDepth.Text;
            this.textBoxExternalPositionDilutionStandardAngle.Text = this.textBoxCurrentPositionAngle.Text;
        }

        #endregion
    }
}
