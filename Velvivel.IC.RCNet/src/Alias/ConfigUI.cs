/*
 * Edits a device configuration made of a name, a serial number, an instrument type, syringe and
 * loop volumes and left and right rack types, kept in a ConfigurationObject and shown in WinForms
 * controls. SetConfigSettings deserializes XML into that object and pushes it into the controls
 * through RefreshConfigurationSettings. GetConfigSettings reads the controls back into the object
 * and serializes it. Change handlers recompute Dirty by comparing the controls with the object,
 * and per-field validators set error flags that ValidateConfigSettings checks. Most public entry
 * points first marshal onto the UI thread, and the instrument selection handler is detached while
 * settings are loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Infragistics.Win.Misc;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.Method.Instruments;

namespace Velvivel.IC.RCNet.Alias
{
    public class ConfigUI : WinFormsControlBase, IRCUIConfigControl
    {
        
        #region fields

        /// <summary>
        /// Baseline for IsConfigChanged and target of GetConfigSettings. SetConfigSettings replaces
        /// it as a whole, so references taken before that call see the old object.
        /// </summary>
        ConfigurationObject configurationObject = new ConfigurationObject("config",DeviceControl.DeviceTypeEnum.Alias);
        /// <summary>
        /// Backing field of Dirty; write through the property so DirtyEvent is raised.
        /// </summary>
        bool dirty;

        /// <summary>
        /// Set by the matching Validate*Volume method and read by ValidateConfigSettings. These
        /// flags start false, so a box whose text has never changed counts as valid.
        /// </summary>
        bool invalidBufferLoopVolume;
        bool invalidNeedleVolume;
        bool invalidSampleLoopVolume;
        /// <summary>
        /// Updated from the combo text by LeftRackSelectedIndexChanged and from loaded settings by
        /// RefreshConfigurationSettings. GetConfigSettings stores it as an int.
        /// </summary>
        RackType leftRackType = RackType.None;
        /// <summary>
        /// This set stays false until SetConfigSettings has run once.
        /// </summary>
        bool rackInitialized;
        RackType rightRackType = RackType.None;
        bool validSelection = true;
        /// <summary>
        /// This stays null until an instrument is picked or settings are loaded.
        /// </summary>
        InstrumentsInstrument staticInstrumentConfiguration;
        /// <summary>
        /// Filled once in the constructor; Load binds it to the instrument box through
        /// instrumentsBindingSource.
        /// </summary>
        readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
        readonly BindingSource instrumentsBindingSource = new BindingSource();
        
        #endregion

        /// <summary>
        /// The empty delegate lets each event be raised without a null check.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };
        public event DirtyEventHandler DirtyEvent = delegate { };
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };
        public event RequestResponseEventHandler RequestResponse = delegate { };

        /// <summary>
        /// Loads the instrument list and the rack choices. Any exception is logged and rethrown, so
        /// a failing lookup stops construction of the panel.
        /// </summary>
        public ConfigUI()
        {
            Debug.Log(1, string.Empty);
            Application.EnableVisualStyles();
            InitializeComponent();

            try
            {
                // The lookup runs once per panel; later changes to the instrument source are not
                // seen by this instance.
                instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("889"));

                // The binding source is only attached to comboBoxInstruments in ConfigUILoad, not
                // here.
                instrumentsBindingSource.DataSource = instruments;

                // The order of this list does not matter to GetEnumFromDescription, but each
                // description must be unique to map back to one RackType.
                comboBoxLeftRack.DataSource = new[] 
                    {
                        EnumHelper<RackType>.GetEnumDescription(RackType.None.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Vials12.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Vials48.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well96Low.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well96High.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well384Low.ToString())
                    };
                // Index 2 is Rack500 in the list above, so reordering the list changes the default
                // left rack.
                comboBoxLeftRack.SelectedIndex = 2;

                // Same six descriptions as the left list. No index is set, so the right box keeps
                // whatever selection the binding gives it. Setting DataSource replaces the
                // designer items "250", "500" and "1000".
                comboBoxRightRack.DataSource = new[] 
                    {
                        EnumHelper<RackType>.GetEnumDescription(RackType.None.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Vials12.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Vials48.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well96Low.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well96High.ToString()),
                        EnumHelper<RackType>.GetEnumDescription(RackType.Well384Low.ToString())
                    };
            }
            catch (Exception ex)
            {
                Debug.LogError(1,ex.Message);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }


        /// <summary>
        /// DirtyEvent subscribers see a change only when this flips, for example false to true on
        /// the first edit. A second edit that keeps it true raises nothing.
        /// </summary>
        bool Dirty
        {
            get { return dirty; }
            set
            {
                // DirtyEvent fires only when the flag changes, not on every edit.
                if (dirty == value) return;
                dirty = value;
                DirtyEvent();
            }
        }

        #region Implementation of IRCUIConfigControl

        /// <summary>
        /// Builds the XML from the current control values, not from the last loaded XML, and then
        /// clears Dirty.
        /// </summary>
        public void GetConfigSettings(out string xmlConfigSettings)
        {
            if (InvokeRequired)
            {
                var settingxml = string.Empty;
                // A lambda cannot capture an out parameter, so the UI-thread call writes to a
                // local that is copied out afterwards.
                Invoke(new Action(() => GetConfigSettings(out settingxml)));
                xmlConfigSettings = settingxml;
                return; 
            }

            // This needs staticInstrumentConfiguration to be set, either by picking an instrument
            // or by SetConfigSettings; while it is null this line throws.
            configurationObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(staticInstrumentConfiguration.FirmwareReplyType).AutoConfigId;
            // The serial number doubles as the connection address.
            configurationObject.ConnectionInfo.Address = textBoxSerialNumber.Text;
            configurationObject.SerialNumber = textBoxSerialNumber.Text;
            configurationObject.Instrument.FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType;
            configurationObject.DeviceName = textBoxName.Text;
            // int.Parse throws on empty or non-numeric text, so ValidateConfigSettings has to pass
            // before settings are read.
            configurationObject.Instrument.SyringeVolume = int.Parse(comboBoxSyringe.Text);
            configurationObject.Instrument.BufferLoopVolume = int.Parse(textBoxBufferLoop.Text);
            configurationObject.Instrument.NeedleVolume = int.Parse(textBoxNeedle.Text);
            configurationObject.Instrument.SampleLoopVolume = int.Parse(textBoxSampleLoop.Text);
            // Rack types are written as ints; RefreshConfigurationSettings turns them back into
            // RackType with Enum.ToObject.
            configurationObject.Instrument.LeftRackType = (int)leftRackType;
            configurationObject.Instrument.RightRackType = (int)rightRackType;

            SerializableHelper.GetXml(configurationObject, out xmlConfigSettings);
            Debug.Log(1, xmlConfigSettings);
            // The stored XML now matches the controls, so the panel is no longer changed.
            Dirty = false;
        }

        /// <summary>
        /// Copies the serial number text into the address first, so the returned object reflects
        /// unsaved edits.
        /// </summary>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Debug.Log(1, String.Empty);
            configurationObject.ConnectionInfo.Address = textBoxSerialNumber.Text;
            // This returns the field itself, so the caller shares the object this panel keeps
            // changing.
            connectionInfo = configurationObject.ConnectionInfo;
        }


        /// <summary>
        /// Returns the flag kept by Dirty, which the change handlers recompute after each edit.
        /// </summary>
        public bool IsDirty()
        {
            // The call is marshalled to the UI thread because control state may only be read
            // there.
            if (InvokeRequired) return this.Invoke<bool>(new Func<bool>(IsDirty));
            return Dirty;
        }

        /// <summary>
        /// Any call throws NotImplementedException, so callers must not route responses to this
        /// panel.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            //We don't need to implement this
            throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");
        }

        /// <summary>
        /// The log call sits before the thread check, so a call from another thread logs the XML
        /// twice: once here and once in the marshalled call.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {

            Debug.Log(1, xmlConfigSettings);
            
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetConfigSettings(xmlConfigSettings)));
                return;
            }

            // On success configurationObject is replaced as a whole; on failure an
            // RCFatalException is thrown.
            if (!SerializableHelper.SetXml(out configurationObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            // A non-null value here is what makes ConfigUILoad refresh the controls instead of
            // clearing the instrument selection.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);


            // Detach the instrument handler while the loaded values are pushed into the controls.
            // Setting SelectedValue would otherwise replace Instrument with a new one and
            // overwrite the loaded device name. The finally block reattaches it even if the
            // refresh throws.
            EnableDisableControlEvents(false);
            try
            {
                RefreshConfigurationSettings();
            }
            finally
            {
                EnableDisableControlEvents(true);
            }
            // The control writes during the refresh run ConfigValueChanged and VolumeValueChanged,
            // which can set Dirty. Resetting it here makes freshly loaded settings count as
            // unchanged.
            Dirty = false;
            // Until the first SetConfigSettings, ValidateSelections returns at once, so the rack
            // defaults set in the constructor show no error.
            rackInitialized = true;
        }

        /// <summary>
        /// Runs on the calling thread without marshalling.
        /// </summary>
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Debug.Log(1, String.Empty);    
            // Any connection info other than USBConnectionInfo throws InvalidCastException here.
            configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;
            // Setting the text raises TextChanged, and ConfigValueChanged then compares it with
            // the address that was just assigned.
            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;
        }


        public void SetReadOnlyMode(bool readOnly)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetReadOnlyMode(readOnly)));
                return;
            }
            // Disabling the control also disables every child control.
            Enabled = !readOnly;
        }

        public void ShowHelp()
        {
            Debug.Log(1, String.Empty);

            if (InvokeRequired)
            {
                Invoke(new Action(ShowHelp));
                return; 
            }
            HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Reads the error flags left by the volume validators. It does not re-parse the volume
        /// text.
        /// </summary>
        public bool ValidateConfigSettings()
        {

            Debug.Log(1, String.Empty);

            if (InvokeRequired) return this.Invoke<bool>(new Func<bool>(ValidateConfigSettings));

            // Checks run in the order of the form, and the first failure returns false.
            if (comboBoxInstruments.SelectedIndex == -1) return false;
            // Only the empty string fails this check; a name of spaces passes.
            if (textBoxName.Text == string.Empty) return false;
            if (!IsValidSerialNumber(textBoxSerialNumber.Text)) return false;
            if (invalidBufferLoopVolume || invalidSampleLoopVolume || invalidNeedleVolume) return false;
            Debug.Log(1, "valid=true");
            return true;
        }

        /// <summary>
        /// Counts characters only. Digits are enforced by the key filter, not here, so pasted
        /// letters within the length pass.
        /// </summary>
        static bool IsValidSerialNumber(string serialNumber)
        {
            // The rule is 4 to 6 characters, for example "1234" up to "123456". The key filter
            // stops entry at 6.
            return serialNumber.Length >= 4 && serialNumber.Length <= 6;
        }

        #endregion

        #region event methods

        /// <summary>
        /// Runs only while attached through EnableDisableControlEvents, so loading settings with
        /// the handler detached keeps the loaded Instrument and name.
        /// </summary>
        void ComboBoxInstrumentsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxInstruments.SelectedItem != null)
            {
                staticInstrumentConfiguration = (InstrumentsInstrument) comboBoxInstruments.SelectedItem;
                // A fresh Instrument drops the volumes and rack types of the previous instrument,
                // so IsConfigChanged compares the controls against default values after this.
                configurationObject.Instrument = new Instrument();
                // Setting the name raises TextChanged, and ConfigValueChanged runs before the
                // forced Dirty below.
                textBoxName.Text = staticInstrumentConfiguration.FullDescription;
                // Forced true even if every compared value happens to match, so any new pick
                // counts as a change.
                Dirty = true;
            }
        }


        /// <summary>
        /// Load runs once, when the control is first shown, after the constructor and possibly
        /// after SetConfigSettings.
        /// </summary>
        void ConfigUILoad(object sender, EventArgs e)
        {
            Debug.Log(1, String.Empty);
            EnableDisableControlEvents(false);
            try
            {
                // Binding the data source can change the selection. The instrument handler is
                // detached above, so that change does not reset Instrument or the name.
                comboBoxInstruments.DataSource = instrumentsBindingSource;
                comboBoxInstruments.ValueMember = "FirmwareReplyType";
                comboBoxInstruments.DisplayMember = "FullDescription";

                // Settings that arrive before Load are applied while the instrument box has no
                // data source, so SelectedValue has nothing to match then. They are applied again
                // here, now that the box is bound. With no settings yet, clearing the selection
                // makes ValidateConfigSettings fail until the user picks an instrument.
                if (staticInstrumentConfiguration != null)
                    RefreshConfigurationSettings();
                else
                    comboBoxInstruments.SelectedIndex = -1;
            }
            finally
            {
                EnableDisableControlEvents(true);
            }
        }


        /// <summary>
        /// Wired to the name box, the instrument box and the serial box. It recomputes Dirty
        /// instead of setting it, so typing a value back to its saved form clears the flag.
        /// </summary>
        void ConfigValueChanged(object sender, EventArgs e)
        {
            Dirty = IsConfigChanged();
        }


        /// <summary>
        /// Attach and detach must be paired. Attaching twice without a detach makes the handler run
        /// twice for each event, and detaching a handler that is not attached does nothing.
        /// </summary>
        void EnableDisableControlEvents(bool enable)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => EnableDisableControlEvents(enable)));
                return;
            }
            Debug.Log(1, $"enable={enable}");
            if (enable)
            {
                comboBoxInstruments.SelectedIndexChanged += ComboBoxInstrumentsSelectedIndexChanged;
                textBoxSerialNumber.TextChanged += ComboBoxInstrumentsSelectedIndexChanged;
            }
            else
            {
                comboBoxInstruments.SelectedIndexChanged -= ComboBoxInstrumentsSelectedIndexChanged;
                textBoxSerialNumber.TextChanged -= ComboBoxInstrumentsSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Compares each control with configurationObject, the last loaded or saved state, and
        /// stops at the first difference. Volumes are compared as text, so "050" in a box differs
        /// from a stored 50 even though both parse to the same number.
        /// </summary>
        bool IsConfigChanged()
        {
            if (textBoxSerialNumber.Text != configurationObject.ConnectionInfo.Address) return true;
            if (textBoxName.Text != configurationObject.DeviceName) return true;
            if (comboBoxSyringe.Text != configurationObject.Instrument.SyringeVolume.ToString()) return true;
            if (textBoxBufferLoop.Text != configurationObject.Instrument.BufferLoopVolume.ToString()) return true;
            if (textBoxSampleLoop.Text != configurationObject.Instrument.SampleLoopVolume.ToString()) return true;
            if (textBoxNeedle.Text != configurationObject.Instrument.NeedleVolume.ToString()) return true;
            if (comboBoxLeftRack.Text != EnumHelper<RackType>.GetEnumDescription(leftRackType.ToString())) return true;
            if (comboBoxRightRack.Text != EnumHelper<RackType>.GetEnumDescription(rightRackType.ToString())) return true;
            return false;
        }

        /// <summary>
        /// The combo text is mapped back to a RackType through its description, then the pair is
        /// rechecked.
        /// </summary>
        void LeftRackSelectedIndexChanged(object sender, EventArgs e)
        {
            leftRackType = GetEnumFromDescription(comboBoxLeftRack.Text);
            ValidateSelections();
        }

        /// <summary>
        /// Writes every control from configurationObject. Each write can raise that control's
        /// change handler, which recomputes Dirty and revalidates the volume boxes.
        /// </summary>
        void RefreshConfigurationSettings()
        {
            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;
            textBoxName.Text = configurationObject.DeviceName;
            // Matches on the FirmwareReplyType value member. Before ConfigUILoad binds the box
            // this finds nothing, which is why Load calls this method again.
            comboBoxInstruments.SelectedValue = configurationObject.Instrument.FirmwareReplyType;

            // The syringe box is a DropDownList, so text that matches none of "250", "500" and
            // "1000" cannot be shown as its selection.
            comboBoxSyringe.Text = configurationObject.Instrument.SyringeVolume.ToString();
            textBoxBufferLoop.Text = configurationObject.Instrument.BufferLoopVolume.ToString();
            textBoxSampleLoop.Text = configurationObject.Instrument.SampleLoopVolume.ToString();
            textBoxNeedle.Text = configurationObject.Instrument.NeedleVolume.ToString();
            // A missing rack type keeps the current field value and combo text.
            if (configurationObject.Instrument.LeftRackType != null)
            {
                // Enum.ToObject accepts numbers that RackType does not define. For such a number,
                // ToString gives the digits, and no description in the list will match.
                leftRackType = (RackType)Enum.ToObject(typeof(RackType), configurationObject.Instrument.LeftRackType.Value);
                comboBoxLeftRack.Text = EnumHelper<RackType>.GetEnumDescription(leftRackType.ToString());
            }
            if (configurationObject.Instrument.RightRackType != null)
            {
                rightRackType = (RackType)Enum.ToObject(typeof(RackType), configurationObject.Instrument.RightRackType.Value);
                comboBoxRightRack.Text = EnumHelper<RackType>.GetEnumDescription(rightRackType.ToString());
            }
        }

        /// <summary>
        /// Mirrors LeftRackSelectedIndexChanged for the right box.
        /// </summary>
        void RightRackSelectedIndexChanged(object sender, EventArgs e)
        {
            rightRackType = GetEnumFromDescription(comboBoxRightRack.Text);
            ValidateSelections();
        }

        /// <summary>
        /// Wired only to the syringe box. It does no validation, because the DropDownList offers
        /// just three fixed values.
        /// </summary>
        void SyringeVolumeChanged(object sender, EventArgs e)
        {
            Dirty = IsConfigChanged();
        }




        /// <summary>
        /// Wired to KeyPress of the serial box, so the filter applies only to typed keys.
        /// </summary>
        void TextBoxSerialNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            // The && binds tighter than ||, so control keys such as Backspace always pass, and a
            // digit passes only while the text is under 6 characters. For example, "12345" accepts
            // one more digit and "123456" accepts none. Pasted text is not filtered here.
            if ((char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) && textBoxSerialNumber.Text.Length < 6 || char.IsControl(e.KeyChar)) return;
            // Marking the key handled drops the character, for example a letter, or a seventh
            // digit after "123456".
            e.Handled = true;
        }

        /// <summary>
        /// Sets both the error icon text and invalidBufferLoopVolume, so ValidateConfigSettings and
        /// the on-screen error agree.
        /// </summary>
        void ValidateBufferLoopVolume()
        {
            const int achMaxBufferLoopVolume = 9999;
            var caption = "Buffer loop";
            var szVolume = textBoxBufferLoop.Text;
            int nVolume;

            // Text beyond the int range also fails TryParse, so "99999999999" shows "Invalid
            // Volume value" and not the range message.
            if (string.IsNullOrEmpty(szVolume) || !int.TryParse(szVolume, out nVolume))
            {
                errorProvider.SetError(textBoxBufferLoop, "Invalid Volume value");
                invalidBufferLoopVolume = true;
                return;
            }

            // The accepted range is 1 to 9999; both 0 and 10000 are rejected.
            if (int.TryParse(szVolume, out nVolume) && (nVolume > achMaxBufferLoopVolume || nVolume < 1))
            {
                errorProvider.SetError(textBoxBufferLoop, string.Format(CultureInfo.InvariantCulture,
                                            "{0} Volume range [1-{1}] µl", caption, achMaxBufferLoopVolume));
                invalidBufferLoopVolume = true;
                return;
            }
            // An empty string clears the error icon for this box.
            errorProvider.SetError(textBoxBufferLoop, "");
            invalidBufferLoopVolume = false;
        }

        /// <summary>
        /// Same pattern as ValidateBufferLoopVolume, with its own flag, limit and message.
        /// </summary>
        void ValidateNeedleVolume()
        {
            const int maxNeedleVol = 999;
            const string caption = "Needle";
            var szVolume = textBoxNeedle.Text;
            int nVolume;

            if (string.IsNullOrEmpty(szVolume) || !int.TryParse(szVolume, out nVolume))
            {
                errorProvider.SetError(textBoxNeedle, "Invalid Volume value");
                invalidNeedleVolume = true;
                return;
            }

            // The accepted range is 1 to 999.
            if (int.TryParse(szVolume, out nVolume) && (nVolume > maxNeedleVol || nVolume < 1))
            {
                errorProvider.SetError(textBoxNeedle, string.Format(CultureInfo.InvariantCulture,
                                            "{0} Volume range [1-{1}] µl", caption, maxNeedleVol));
                invalidNeedleVolume = true;
                return;
            }

            errorProvider.SetError(textBoxNeedle, "");
            invalidNeedleVolume = false;
        }

        /// <summary>
        /// Same pattern again, for the sample loop box.
        /// </summary>
        void ValidateSampleVolume()
        {
            const int maxSamplevol = 5000;
            var caption = "Sample loop";
            var szVolume = textBoxSampleLoop.Text;
            int nVolume;

            if (string.IsNullOrEmpty(szVolume) || !int.TryParse(szVolume, out nVolume))
            {
                errorProvider.SetError(textBoxSampleLoop, "Invalid Volume value");
                invalidSampleLoopVolume = true;
                return;
            }

            // The accepted range is 1 to 5000.
            if (int.TryParse(szVolume, out nVolume) && (nVolume > maxSamplevol || nVolume < 1))
            {
                errorProvider.SetError(textBoxSampleLoop, string.Format(CultureInfo.InvariantCulture,
                                                                       "{0} Volume range [1-{1}] µl", caption, maxSamplevol));
                invalidSampleLoopVolume = true;
                return;
            }

            errorProvider.SetError(textBoxSampleLoop, "");
            invalidSampleLoopVolume = false;
        }

        /// <summary>
        /// Runs after each rack selection change, once rackInitialized is true.
        /// </summary>
        void ValidateSelections()
        {
            //check if is rackinitilized
            if (!rackInitialized) return;
            // These flags pick which boxes get the error text below; they are unrelated to
            // validSelection.
            bool validLeftRack = false, validRightRack = false;
            // Rules: two equal racks are accepted, and so is exactly one NoRack. Two NoRack, or
            // two different rack types, are rejected.
            if ((leftRackType == rightRackType) && leftRackType != RackType.None && rightRackType != RackType.None)
            {
                validSelection = true;
            }
            else if (leftRackType == RackType.None)
            {
                if (rightRackType != RackType.None)
                    validSelection = true;
                else
                {
                    validSelection = false;
                    validLeftRack = true;
                }
            }
            else if (rightRackType == RackType.None)
            {
                if (leftRackType != RackType.None)
                    validSelection = true;
                else
                {
                    validSelection = false;
                    validRightRack = true;
                }
            }
            else
            {
                validSelection = false;
                validLeftRack = true;
                validRightRack = true;
            }


            // When validRightRack is set the error shows on the left box, and when validLeftRack
            // is set it shows on the right box. Both NoRack marks only the right box.
            errorProvider.SetError(comboBoxLeftRack, validRightRack ? "Invalid combination is chosen. Left and right trays cannot be of different types." : string.Empty);
            errorProvider.SetError(comboBoxRightRack, validLeftRack ? "Invalid combination is chosen. Left and right trays cannot be of different types." : string.Empty);

        }

        void VolumeTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys are typed in, so no sign or decimal point reaches the
            // volume parsers except by pasting.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Shared TextChanged handler of the three volume boxes; the sender decides which validator
        /// runs.
        /// </summary>
        void VolumeValueChanged(object sender, EventArgs e)
        {
            // Dirty is worked out before validation, so an out-of-range entry still marks the
            // panel as changed.
            Dirty = IsConfigChanged();

            // A sender that is none of the three boxes only gets the Dirty update.
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                if (textBox == textBoxBufferLoop)
                    ValidateBufferLoopVolume();


                if (textBox == textBoxNeedle)
                    ValidateNeedleVolume();


                if (textBox == textBoxSampleLoop)
                    ValidateSampleVolume();

            }

        }
        #endregion

        #region GetEnumFromDescription

        /// <summary>
        /// Unknown or empty text maps to NoRack. The search is linear over all RackType names.
        /// </summary>
        RackType GetEnumFromDescription(string description)
        {
            // Returned when no description matches, for example for empty text.
            var noRack = RackType.None;
            var rackTypeNames = Enum.GetNames(typeof(RackType));

            foreach (var item in rackTypeNames)
            {
                var value = Enum.Parse(typeof(RackType), item);
                // The comparison is exact and case-sensitive, and the first enum name whose
                // description matches wins.
                if (description == EnumHelper<RackType>.GetEnumDescription(value.ToString()))
                    return (RackType)value;
            }
            return noRack;
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Disposing components also disposes errorProvider, which was created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three docked groups: Communication, holding the name, instrument and serial
        /// boxes, and Options, which holds Misc with the syringe and volume boxes, and Racks. It
        /// wires each control's change or key event to the handlers above and Load to ConfigUILoad.
        /// Handlers wired here stay attached; only ComboBoxInstrumentsSelectedIndexChanged is
        /// attached and detached later.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraGroupBoxCommunication = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.comboBoxInstruments = new System.Windows.Forms.ComboBox();
            this.labelSerial = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.comboBoxRightRack = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxLeftRack = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ultraGroupMisc = new Infragistics.Win.Misc.UltraGroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxNeedle = new System.Windows.Forms.TextBox();
            this.labelNeedle = new System.Windows.Forms.Label();
            this.textBoxBufferLoop = new System.Windows.Forms.TextBox();
            this.textBoxSampleLoop = new System.Windows.Forms.TextBox();
            this.labelBufferLoop = new System.Windows.Forms.Label();
            this.labelSampleLoop = new System.Windows.Forms.Label();
            this.comboBoxSyringe = new System.Windows.Forms.ComboBox();
            this.labelSyringe = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).BeginInit();
            this.ultraGroupBoxCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupMisc)).BeginInit();
            this.ultraGroupMisc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBoxCommunication
            // 
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxName);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelName);
            this.ultraGroupBoxCommunication.Controls.Add(this.comboBoxInstruments);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelSerial);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelType);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxSerialNumber);
            this.ultraGroupBoxCommunication.Dock = System.Windows.Forms.DockStyle.Top;
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance1.FontData.SizeInPoints = 10F;
            this.ultraGroupBoxCommunication.HeaderAppearance = appearance1;
            this.ultraGroupBoxCommunication.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBoxCommunication.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
            this.ultraGroupBoxCommunication.Size = new System.Drawing.Size(446, 98);
            this.ultraGroupBoxCommunication.TabIndex = 1;
            this.ultraGroupBoxCommunication.Text = "Communication";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(183, 23);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(248, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.ConfigValueChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelName.Location = new System.Drawing.Point(111, 26);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(70, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Device name";
            // 
            // comboBoxInstruments
            // 
            this.comboBoxInstruments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInstruments.FormattingEnabled = true;
            this.comboBoxInstruments.Location = new System.Drawing.Point(182, 47);
            this.comboBoxInstruments.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxInstruments.Name = "comboBoxInstruments";
            this.comboBoxInstruments.Size = new System.Drawing.Size(248, 21);
            this.comboBoxInstruments.TabIndex = 3;
            this.comboBoxInstruments.SelectedIndexChanged += new System.EventHandler(this.ConfigValueChanged);
            // 
            // labelSerial
            // 
            this.labelSerial.AutoSize = true;
            this.labelSerial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSerial.Location = new System.Drawing.Point(107, 75);
            this.labelSerial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new System.Drawing.Size(71, 13);
            this.labelSerial.TabIndex = 4;
            this.labelSerial.Text = "Serial number";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelType.Location = new System.Drawing.Point(133, 50);
            this.labelType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(45, 13);
            this.labelType.TabIndex = 2;
            this.labelType.Text = "Type ID";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(182, 72);
            this.textBoxSerialNumber.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(248, 20);
            this.textBoxSerialNumber.TabIndex = 5;
            this.textBoxSerialNumber.TextChanged += new System.EventHandler(this.ConfigValueChanged);
            this.textBoxSerialNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxSerialNumberKeyPress);
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBox1);
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupMisc);
            this.ultraGroupBoxOptions.Dock = System.Windows.Forms.DockStyle.Top;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance2.FontData.SizeInPoints = 10F;
            this.ultraGroupBoxOptions.HeaderAppearance = appearance2;
            this.ultraGroupBoxOptions.Location = new System.Drawing.Point(0, 98);
            this.ultraGroupBoxOptions.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            this.ultraGroupBoxOptions.Size = new System.Drawing.Size(446, 239);
            this.ultraGroupBoxOptions.TabIndex = 2;
            this.ultraGroupBoxOptions.Text = "Options";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.comboBoxRightRack);
            this.ultraGroupBox1.Controls.Add(this.label6);
            this.ultraGroupBox1.Controls.Add(this.label5);
            this.ultraGroupBox1.Controls.Add(this.textBox1);
            this.ultraGroupBox1.Controls.Add(this.label9);
            this.ultraGroupBox1.Controls.Add(this.comboBoxLeftRack);
            this.ultraGroupBox1.Controls.Add(this.label12);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            this.ultraGroupBox1.HeaderAppearance = appearance3;
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 147);
            this.ultraGroupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(432, 85);
            this.ultraGroupBox1.TabIndex = 1;
            this.ultraGroupBox1.Text = "Racks";
            // 
            // comboBoxRightRack
            // 
            this.comboBoxRightRack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightRack.FormattingEnabled = true;
            this.comboBoxRightRack.Items.AddRange(new object[] {
            "250",
            "500",
            "1000"});
            this.comboBoxRightRack.Location = new System.Drawing.Point(175, 47);
            this.comboBoxRightRack.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxRightRack.Name = "comboBoxRightRack";
            this.comboBoxRightRack.Size = new System.Drawing.Size(153, 21);
            this.comboBoxRightRack.TabIndex = 18;
            this.comboBoxRightRack.SelectedIndexChanged += new System.EventHandler(this.RightRackSelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(9, 46);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Right rack";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(332, 97);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(19, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "µL";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(175, 95);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(153, 20);
            this.textBox1.TabIndex = 6;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(9, 93);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(82, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Needle to valve";
            // 
            // comboBoxLeftRack
            // 
            this.comboBoxLeftRack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftRack.FormattingEnabled = true;
            this.comboBoxLeftRack.Items.AddRange(new object[] {
            "250",
            "500",
            "1000"});
            this.comboBoxLeftRack.Location = new System.Drawing.Point(175, 22);
            this.comboBoxLeftRack.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxLeftRack.Name = "comboBoxLeftRack";
            this.comboBoxLeftRack.Size = new System.Drawing.Size(153, 21);
            this.comboBoxLeftRack.TabIndex = 7;
            this.comboBoxLeftRack.SelectedIndexChanged += new System.EventHandler(this.LeftRackSelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(9, 21);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Left rack";
            // 
            // ultraGroupMisc
            // 
            this.ultraGroupMisc.Controls.Add(this.label4);
            this.ultraGroupMisc.Controls.Add(this.label3);
            this.ultraGroupMisc.Controls.Add(this.label2);
            this.ultraGroupMisc.Controls.Add(this.label1);
            this.ultraGroupMisc.Controls.Add(this.textBoxNeedle);
            this.ultraGroupMisc.Controls.Add(this.labelNeedle);
            this.ultraGroupMisc.Controls.Add(this.textBoxBufferLoop);
            this.ultraGroupMisc.Controls.Add(this.textBoxSampleLoop);
            this.ultraGroupMisc.Controls.Add(this.labelBufferLoop);
            this.ultraGroupMisc.Controls.Add(this.labelSampleLoop);
            this.ultraGroupMisc.Controls.Add(this.comboBoxSyringe);
            this.ultraGroupMisc.Controls.Add(this.labelSyringe);
            this.ultraGroupMisc.Dock = System.Windows.Forms.DockStyle.Top;
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            this.ultraGroupMisc.HeaderAppearance = appearance4;
            this.ultraGroupMisc.Location = new System.Drawing.Point(7, 21);
            this.ultraGroupMisc.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupMisc.Name = "ultraGroupMisc";
            this.ultraGroupMisc.Size = new System.Drawing.Size(432, 126);
            this.ultraGroupMisc.TabIndex = 0;
            this.ultraGroupMisc.Text = "Misc";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(332, 97);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(19, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "µL";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(332, 73);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(19, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "µL";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(332, 49);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "µL";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(332, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "µL";
            // 
            // textBoxNeedle
            // 
            this.textBoxNeedle.Location = new System.Drawing.Point(175, 95);
            this.textBoxNeedle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxNeedle.Name = "textBoxNeedle";
            this.textBoxNeedle.Size = new System.Drawing.Size(153, 20);
            this.textBoxNeedle.TabIndex = 6;
            this.textBoxNeedle.TextChanged += new System.EventHandler(this.VolumeValueChanged);
            this.textBoxNeedle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VolumeTextBoxKeyPress);
            // 
            // labelNeedle
            // 
            this.labelNeedle.AutoSize = true;
            this.labelNeedle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNeedle.Location = new System.Drawing.Point(9, 93);
            this.labelNeedle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNeedle.Name = "labelNeedle";
            this.labelNeedle.Size = new System.Drawing.Size(82, 13);
            this.labelNeedle.TabIndex = 0;
            this.labelNeedle.Text = "Needle to valve";
            // 
            // textBoxBufferLoop
            // 
            this.textBoxBufferLoop.Location = new System.Drawing.Point(175, 47);
            this.textBoxBufferLoop.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxBufferLoop.Name = "textBoxBufferLoop";
            this.textBoxBufferLoop.Size = new System.Drawing.Size(153, 20);
            this.textBoxBufferLoop.TabIndex = 12;
            this.textBoxBufferLoop.TextChanged += new System.EventHandler(this.VolumeValueChanged);
            this.textBoxBufferLoop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VolumeTextBoxKeyPress);
            // 
            // textBoxSampleLoop
            // 
            this.textBoxSampleLoop.Location = new System.Drawing.Point(175, 71);
            this.textBoxSampleLoop.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSampleLoop.Name = "textBoxSampleLoop";
            this.textBoxSampleLoop.Size = new System.Drawing.Size(153, 20);
            this.textBoxSampleLoop.TabIndex = 6;
            this.textBoxSampleLoop.TextChanged += new System.EventHandler(this.VolumeValueChanged);
            this.textBoxSampleLoop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VolumeTextBoxKeyPress);
            // 
            // labelBufferLoop
            // 
            this.labelBufferLoop.AutoSize = true;
            this.labelBufferLoop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBufferLoop.Location = new System.Drawing.Point(9, 45);
            this.labelBufferLoop.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelBufferLoop.Name = "labelBufferLoop";
            this.labelBufferLoop.Size = new System.Drawing.Size(58, 13);
            this.labelBufferLoop.TabIndex = 9;
            this.labelBufferLoop.Text = "Buffer loop";
            // 
            // labelSampleLoop
            // 
            this.labelSampleLoop.AutoSize = true;
            this.labelSampleLoop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSampleLoop.Location = new System.Drawing.Point(9, 69);
            this.labelSampleLoop.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSampleLoop.Name = "labelSampleLoop";
            this.labelSampleLoop.Size = new System.Drawing.Size(65, 13);
            this.labelSampleLoop.TabIndex = 0;
            this.labelSampleLoop.Text = "Sample loop";
            // 
            // comboBoxSyringe
            // 
            this.comboBoxSyringe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyringe.FormattingEnabled = true;
            this.comboBoxSyringe.Items.AddRange(new object[] {
            "250",
            "500",
            "1000"});
            this.comboBoxSyringe.Location = new System.Drawing.Point(175, 22);
            this.comboBoxSyringe.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSyringe.Name = "comboBoxSyringe";
            this.comboBoxSyringe.Size = new System.Drawing.Size(153, 21);
            this.comboBoxSyringe.TabIndex = 7;
            this.comboBoxSyringe.SelectedIndexChanged += new System.EventHandler(this.SyringeVolumeChanged);
            // 
            // labelSyringe
            // 
            this.labelSyringe.AutoSize = true;
            this.labelSyringe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSyringe.Location = new System.Drawing.Point(9, 21);
            this.labelSyringe.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSyringe.Name = "labelSyringe";
            this.labelSyringe.Size = new System.Drawing.Size(79, 13);
            this.labelSyringe.TabIndex = 6;
            this.labelSyringe.Text = "Syringe volume";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ConfigUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ultraGroupBoxOptions);
            this.Controls.Add(this.ultraGroupBoxCommunication);
            this.Name = "ConfigUI";
            this.Size = new System.Drawing.Size(446, 347);
            this.Load += new System.EventHandler(this.ConfigUILoad);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).EndInit();
            this.ultraGroupBoxCommunication.ResumeLayout(false);
            this.ultraGroupBoxCommunication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupMisc)).EndInit();
            this.ultraGroupMisc.ResumeLayout(false);
            this.ultraGroupMisc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxCommunication;
        System.Windows.Forms.TextBox textBoxName;
        System.Windows.Forms.Label labelName;
        /// <summary>
        /// Bound to instrumentsBindingSource in ConfigUILoad, with FirmwareReplyType as value and
        /// FullDescription as display text.
        /// </summary>
        System.Windows.Forms.ComboBox comboBoxInstruments;
        System.Windows.Forms.Label labelSerial;
        System.Windows.Forms.Label labelType;
        System.Windows.Forms.TextBox textBoxSerialNumber;
        Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
        System.Windows.Forms.Label labelSampleLoop;
        Infragistics.Win.Misc.UltraGroupBox ultraGroupMisc;
        /// <summary>
        /// A DropDownList with the fixed values "250", "500" and "1000"; its text is parsed with
        /// int.Parse in GetConfigSettings.
        /// </summary>
        System.Windows.Forms.ComboBox comboBoxSyringe;
        System.Windows.Forms.Label labelSyringe;
        System.Windows.Forms.TextBox textBoxSampleLoop;
        System.Windows.Forms.TextBox textBoxBufferLoop;
        System.Windows.Forms.Label labelBufferLoop;
        System.Windows.Forms.TextBox textBoxNeedle;
        System.Windows.Forms.Label labelNeedle;

        System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the volume and rack error texts set by the validators. An empty string clears a
        /// control's icon.
        /// </summary>
        System.Windows.Forms.ErrorProvider errorProvider;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Label label1;
        Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.TextBox textBox1;
        System.Windows.Forms.Label label9;
        /// <summary>
        /// Its items come from the DataSource set in the constructor, which replaces the designer
        /// items.
        /// </summary>
        System.Windows.Forms.ComboBox comboBoxLeftRack;
        System.Windows.Forms.Label label12;
        System.Windows.Forms.ComboBox comboBoxRightRack;
        System.Windows.Forms.Label label6;

        #endregion
    }
}
