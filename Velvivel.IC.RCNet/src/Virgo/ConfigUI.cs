using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.DosinoSettings;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.Virgo.Regeneration;
using Dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable RCS1118 // Mark local variable as const
#pragma warning disable RCS0055 // Fix formatting
#pragma warning disable RCS1001 // Add braces (when expression spans over multiple lines).

namespace Velvivel.IC.RCNet.Virgo
{
	/// <summary>
	/// GetConfigSettings, IsDirty, SetConfigSettings, SetReadOnlyMode, ShowHelp and
	/// ValidateConfigSettings check InvokeRequired and re-enter themselves on the UI thread through
	/// Invoke, so the host may call them from another thread.
	/// </summary>
	public class ConfigUI : WinFormsControlBase, IRCUIConfigControl
	{
		/// <summary>
		/// Catalog instruments returned for the three type strings, in query order.
		/// LoadDefaultSettings binds comboBoxInstruments to this list through
		/// instrumentsBindingSource with FirmwareReplyType as the value member, so SelectedValue
		/// lookups match on that field.
		/// </summary>
		readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
		readonly BindingSource instrumentsBindingSource = new BindingSource();

		/// <summary>
		/// Each extension-module combo gets its own list and BindingSource. All three start with a
		/// "None" entry at index 0 followed by the same catalog entries. Separate sources keep the
		/// three combos from sharing one current position, and index 0 is what
		/// UpdateExtensionModules treats as no module.
		/// </summary>
		readonly List<InstrumentsInstrument> extensionModules1 = new List<InstrumentsInstrument>();
		readonly List<InstrumentsInstrument> extensionModules2 = new List<InstrumentsInstrument>();
		readonly List<InstrumentsInstrument> extensionModules3 = new List<InstrumentsInstrument>();
		readonly BindingSource extensionModulesBindingSource1 = new BindingSource();
		readonly BindingSource extensionModulesBindingSource2 = new BindingSource();
		readonly BindingSource extensionModulesBindingSource3 = new BindingSource();

		/// <summary>
		/// Detector choices: index 0 is "None", and 1 and 2 are the two catalog modules. Both lists
		/// hold the same three objects, but each has its own BindingSource so the two combos select
		/// independently. EnableDisableControls enables a configure button only at index 1.
		/// </summary>
		readonly List<InstrumentsInstrumentModulesModule> detectors1 = new List<InstrumentsInstrumentModulesModule>();
		readonly List<InstrumentsInstrumentModulesModule> detectors2 = new List<InstrumentsInstrumentModulesModule>();
		readonly BindingSource detectorsBindingSource1 = new BindingSource();
		readonly BindingSource detectorsBindingSource2 = new BindingSource();

		/// <summary>
		/// MSB choices per slot: "None", then the first catalog instrument for each of the two type
		/// strings, cloned separately for each list. The value member is DisplayType, so
		/// RefreshConfigurationSettings selects by a saved device Type, and the handlers compare
		/// DisplayType against "800".
		/// </summary>
		readonly List<InstrumentsInstrument> msb1 = new List<InstrumentsInstrument>();
		readonly BindingSource msbBindingSource1 = new BindingSource();
		readonly List<InstrumentsInstrument> msb2 = new List<InstrumentsInstrument>();
		readonly BindingSource msbBindingSource2 = new BindingSource();
		/// <summary>
		/// Catalog entry of the selected instrument. It is null until a configuration is loaded or
		/// the user picks an instrument. The list and count helpers return "None"-only lists or
		/// zero while it is null, but UpdateConfigurationObject, GetMsm, AddDosino and the Dosino
		/// creation paths dereference it directly.
		/// </summary>
		InstrumentsInstrument staticInstrumentConfiguration;

		/// <summary>
		/// Working model that every handler edits and GetConfigSettings serializes.
		/// SetConfigSettings replaces the whole object, so nothing may keep a reference to an older
		/// instance or to its lists.
		/// </summary>
		ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);
		/// <summary>
		/// Backing field for Dirty. Set it through the property so DirtyEvent fires on changes.
		/// </summary>
		bool dirty;
		/// <summary>
		/// Rebuilt by every GetGradientPumpList call with one PumpGradient per listed pump,
		/// numbered with the same counter as the "Pump n" strings. GetGradientPump and
		/// UpdateGradientPumps read it, so it reflects only the most recent list build.
		/// </summary>
		private readonly List<PumpGradient> PumpGradientList = new List<PumpGradient>();

		/// <summary>
		/// Combo indexes currently in use. SelectedDosinos spans the eight dose-in and regeneration
		/// dosino combos, SelectedPumps the eight gradient and dose-in pump combos, and
		/// SelectedMsms the four suppressor combos. Owner-draw greys these indexes, and the change
		/// handlers bounce a repeated pick back to 0; index 0 is never treated as taken.
		/// </summary>
		private readonly List<int> SelectedDosinos = new List<int>();
		private readonly List<int> SelectedMsms = new List<int>();
		private readonly List<int> SelectedPumps = new List<int>();

		/// <summary>
		/// Fills the choice lists from the catalog helper before any configuration exists. Binding
		/// them to combos is deferred to LoadDefaultSettings, which runs on Load.
		/// </summary>
		public ConfigUI()
		{
			Debug.Log(1, string.Empty);

			Application.EnableVisualStyles();
			this.InitializeComponent();

			try
			{
				this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("930"));
				this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("940"));
				this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("945"));
				this.instrumentsBindingSource.DataSource = this.instruments;

				// A hand-built placeholder with Type "None", so setting detector SelectedValue to
				// "None" in ChangeInstrumentType resolves to index 0.
				var noneModule = new InstrumentsInstrumentModulesModule { Type = "None", Description = "None" };
				var module18 = InstrumentConfigurationsHelper.GetModuleByType("18509010").Clone();
				var module38 = InstrumentConfigurationsHelper.GetModuleByType("38501060").Clone();
				this.detectors1.Add(noneModule);
				this.detectors1.Add(module18);
				this.detectors1.Add(module38);
				this.detectors2.Add(noneModule);
				this.detectors2.Add(module18);
				this.detectors2.Add(module38);
				this.detectorsBindingSource1.DataSource = this.detectors1;
				this.detectorsBindingSource2.DataSource = this.detectors2;

				this.extensionModules1.Add(new InstrumentsInstrument { FullDescription = "None" });
				this.extensionModules1.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("942"));
				this.extensionModules2.Add(new InstrumentsInstrument { FullDescription = "None" });
				this.extensionModules2.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("942"));
				this.extensionModules3.Add(new InstrumentsInstrument { FullDescription = "None" });
				this.extensionModules3.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("942"));
				this.extensionModulesBindingSource1.DataSource = this.extensionModules1;
				this.extensionModulesBindingSource2.DataSource = this.extensionModules2;
				this.extensionModulesBindingSource3.DataSource = this.extensionModules3;

				this.msb1.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
				// First() needs at least one catalog instrument of each type. An empty result
				// throws InvalidOperationException, which ends in the catch below.
				this.msb1.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("770").First().Clone());
				this.msb1.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());
				this.msb2.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
				this.msb2.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("770").First().Clone());
				this.msb2.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());
				this.msbBindingSource1.DataSource = this.msb1;
				this.msbBindingSource2.DataSource = this.msb2;
			}
			catch (Exception ex)
			{
				// Logged and rethrown unchanged, so the host sees construction fail instead of
				// receiving a control with partial lists.
				Debug.LogError(1, ex.Message);
				throw;
			}
		}

		/// <summary>
		/// Raises DirtyEvent only on a real transition. Repeated Dirty = true from several handlers
		/// therefore notifies the host once until the flag is cleared.
		/// </summary>
		bool Dirty
		{
			get => this.dirty;

			set
			{
				if (this.dirty == value)
				{
					return;
				}

				this.dirty = value;
				this.DirtyEvent.Invoke();
			}
		}

		private DoseInData DoseInDataObject { get; set; }

		private GradientPumpData GradientPumpObject { get; set; }

		private RegenerationData RegenerationObject { get; set; }

		#region IRCUIConfigControl implementation

		/// <summary>
		/// Every event starts with an empty handler, so the Dirty setter can call DirtyEvent.Invoke
		/// without a null check even when the host never subscribes.
		/// </summary>
		public event DirectControlEventHandler DirectControl = new DirectControlEventHandler(c => { });

		public event DirtyEventHandler DirtyEvent = new DirtyEventHandler(() => { });

		public event DriverRequestEventHandler DriverRequest = new DriverRequestEventHandler((string[] c, ref IRCDriverRequest[] d) => { });

		public event LogEntryEventHandler LogEntry = new LogEntryEventHandler((c, d) => { });

		public event RequestResponseEventHandler RequestResponse = new RequestResponseEventHandler(c => { });

		/// <summary>
		/// Runs UpdateConfigurationObject first so the XML includes edits still held only in the
		/// controls. It then clears Dirty, so handing out the settings counts as the save point.
		/// </summary>
		public void GetConfigSettings(out string xmlConfigSettings)
		{
			if (this.InvokeRequired)
			{
				var settings = string.Empty;
				// An out parameter cannot be captured by a lambda, so the UI-thread call writes to
				// a local that is copied out afterwards.
				this.Invoke((Action)(() => { this.GetConfigSettings(out settings); }));
				xmlConfigSettings = settings;
				return;
			}

			this.UpdateConfigurationObject();
			SerializableHelper.GetXml(this.configurationObject, out xmlConfigSettings);
			Debug.Log(1, xmlConfigSettings);
			this.Dirty = false;
		}

		/// <summary>
		/// Refreshes the address from the serial number box, then returns the ConnectionInfo
		/// instance the model itself holds.
		/// </summary>
		public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
		{
			Debug.Log(1, string.Empty);
			this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
			connectionInfo = this.configurationObject.ConnectionInfo;
		}

		/// <summary>
		/// Returns the cached flag after marshalling; it does not compare the controls with the
		/// model.
		/// </summary>
		public bool IsDirty()
		{
			if (this.InvokeRequired)
			{
				return (bool)this.Invoke((Func<bool>)this.IsDirty);
			}

			return this.Dirty;
		}

		public void ReturnedRequestResponse(string xmlResponse) =>
			throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");

		/// <summary>
		/// Logs the incoming XML before the thread check, so a cross-thread call logs it twice:
		/// once on the caller's thread and again inside the marshalled call.
		/// </summary>
		public void SetConfigSettings(string xmlConfigSettings)
		{
			Debug.Log(1, xmlConfigSettings);

			if (this.InvokeRequired)
			{
				this.Invoke((Action)(() => { this.SetConfigSettings(xmlConfigSettings); }));
				return;
			}

			// SetXml fills configurationObject through its out parameter. On a false return the
			// load stops with RCFatalException before any control is refreshed.
			if (!SerializableHelper.SetXml(out this.configurationObject, xmlConfigSettings))
			{
				throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
			}

			// LoadDefaultSettings rebinds every combo's data source with events off. It runs
			// after staticInstrumentConfiguration is replaced, so its refresh sees the instrument
			// of the loaded configuration, not the previous one.
			this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configurationObject.Instrument.FirmwareReplyType);
			this.LoadDefaultSettings();
			// LoadDefaultSettings has already re-enabled events, so they are switched off again
			// here. Otherwise the programmatic selections in RefreshConfigurationSettings would
			// run the instrument, extension and MSB handlers, which discard dose-in and
			// regeneration XML and set Dirty.
			this.EnableDisableControlEvents(false);
			try
			{
				this.RefreshConfigurationSettings();
			}
			finally
			{
				// Reattached in finally so a failure during refresh cannot leave the control
				// without its handlers. Disable and enable calls must always come in pairs.
				this.EnableDisableControlEvents(true);
			}

			// Loading ends with Dirty false, whatever the refresh set along the way.
			this.Dirty = false;
		}

		public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
		{
			Debug.Log(1, string.Empty);
			// The cast requires a USBConnectionInfo; any other implementation throws
			// InvalidCastException. Setting the text afterwards fires TextChanged, and its
			// IsConfigChanged comparison then finds no difference.
			this.configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;
			this.textBoxSerialNumber.Text = this.configurationObject.ConnectionInfo.Address;
		}

		public void SetReadOnlyMode(bool readOnly)
		{
			if (this.InvokeRequired)
			{
				this.Invoke((Action)(() => { this.SetReadOnlyMode(readOnly); }));
				return;
			}

			// Disabling the control disables all child controls with it, which covers every editor
			// on the page.
			this.Enabled = !readOnly;
		}

		public void ShowHelp()
		{
			Debug.Log(1, string.Empty);
			if (this.InvokeRequired)
			{
				this.Invoke((Action)this.ShowHelp);
				return;
			}

			HelpProvider.ShowHelp(this);
		}

		/// <summary>
		/// Returns false at the first failing rule, checked in this order: serial length,
		/// instrument selected, name non-empty, Dosino details, gradient slots. Besides checking,
		/// it writes the current controls into configurationObject, including regenerated dose-in
		/// and regeneration XML, without touching Dirty.
		/// </summary>
		public bool ValidateConfigSettings()
		{
			Debug.Log(1, string.Empty);

			if (this.InvokeRequired)
			{
				return (bool)this.Invoke((Func<bool>)this.ValidateConfigSettings);
			}

			if (!IsValidSerialnumber(this.textBoxSerialNumber.Text))
			{
				return false;
			}

			if (this.comboBoxInstruments.SelectedIndex == -1)
			{
				return false;
			}

			// Runs only after an instrument is selected because it reads
			// staticInstrumentConfiguration. The name check and the later checks then work on the
			// synced model.
			this.UpdateConfigurationObject();

			if (this.textBoxName.Text == string.Empty)
			{
				return false;
			}

			if (!this.IsValidMsbDevices())
			{
				return false;
			}

			if (!this.IsValidGradient())
			{
				return false;
			}

			Debug.Log(1, "valid=true");
			return true;
		}

		#endregion

		#region Control's Events

		private void ButtonConfigureDetector1_Click(object sender, EventArgs e) => this.ShowDetectorConfigurationForm(0);

		private void ButtonConfigureDetector2_Click(object sender, EventArgs e) => this.ShowDetectorConfigurationForm(1);

		/// <summary>
		/// Only an "800" entry has settings here; with a "770" entry or "None" selected, the click
		/// does nothing.
		/// </summary>
		private void ButtonConfigureMSB1_Click(object sender, EventArgs e)
		{
			if (((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800")
			{
				this.ShowDosinoSettingsForm(0);
			}
		}

		private void ButtonConfigureMSB2_Click(object sender, EventArgs e)
		{
			if (((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800")
			{
				this.ShowDosinoSettingsForm(1);
			}
		}

		/// <summary>
		/// Adapts the page to the selected instrument's limits. MaxDetector 2 shows the second
		/// detector row, MaxMsb 2 shows the second MSB row, and MaxExtModule shows that many
		/// extension combos (2 shows Ext1 and Ext2 and hides Ext3). When the model has no detectors
		/// yet, it preselects defaults by firmware reply type and records them.
		/// </summary>
		private void ChangeInstrumentType()
		{
			Debug.Log(1, string.Empty);

			if (this.staticInstrumentConfiguration == null)
			{
				return;
			}

			this.comboBoxDetector2.Visible = this.staticInstrumentConfiguration.MaxDetector == 2;
			this.buttonConfigureDetector2.Visible = this.staticInstrumentConfiguration.MaxDetector == 2;
			this.labelDetector2.Visible = this.staticInstrumentConfiguration.MaxDetector == 2;

			// Defaults apply only to a configuration without detectors, so a loaded detector set
			// is never overwritten. A reply type not listed leaves the combos as they are, and the
			// two UpdateDetectorConfiguration calls then record whatever is selected.
			if (this.configurationObject.Instrument.Detectors.Count == 0)
			{
				switch (this.staticInstrumentConfiguration.FirmwareReplyType)
				{
					case "0945.0010":
						this.comboBoxDetector1.SelectedValue = "18509010";
						this.comboBoxDetector2.SelectedValue = "None";
						break;

					case "0945.0020":
						this.comboBoxDetector1.SelectedValue = "38501060";
						this.comboBoxDetector2.SelectedValue = "None";
						break;

					case "0945.0030":
						this.comboBoxDetector1.SelectedValue = "18509010";
						this.comboBoxDetector2.SelectedValue = "38501060";
						break;
				}

				this.UpdateDetectorConfiguration(this.comboBoxDetector1, 0);
				this.UpdateDetectorConfiguration(this.comboBoxDetector2, 1);
			}

			this.comboBoxMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb == 2;
			this.buttonConfigureMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb == 2;
			this.labelMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb == 2;
			this.buttonConfigureMSB1.Enabled = this.comboBoxMSB1.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800";
			this.buttonConfigureMSB2.Enabled = this.comboBoxMSB2.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800";

			// Before the extension group is hidden for an instrument without modules, each combo
			// is put back to "None". UpdateExtensionModules reads SelectedIndex regardless of
			// visibility, so a hidden selection would otherwise still add a module.
			if (this.staticInstrumentConfiguration.MaxExtModule == 0 && this.ultraGroupBoxExtensionModules.Visible)
			{
				if (this.comboBoxExt1.Items.Count > 0)
				{
					this.comboBoxExt1.SelectedIndex = 0;
				}

				if (this.comboBoxExt2.Items.Count > 0)
				{
					this.comboBoxExt2.SelectedIndex = 0;
				}

				if (this.comboBoxExt3.Items.Count > 0)
				{
					this.comboBoxExt3.SelectedIndex = 0;
				}
			}

			this.ultraGroupBoxExtensionModules.Visible = this.staticInstrumentConfiguration.MaxExtModule > 0;
			this.comboBoxExt1.Visible = this.staticInstrumentConfiguration.MaxExtModule > 0;
			this.labelExt1.Visible = this.staticInstrumentConfiguration.MaxExtModule > 0;
			this.comboBoxExt2.Visible = this.staticInstrumentConfiguration.MaxExtModule > 1;
			this.labelExt2.Visible = this.staticInstrumentConfiguration.MaxExtModule > 1;
			this.comboBoxExt3.Visible = this.staticInstrumentConfiguration.MaxExtModule > 2;
			this.labelExt3.Visible = this.staticInstrumentConfiguration.MaxExtModule > 2;
		}

		/// <summary>
		/// Records or removes detector 0 in the model at once. An existing entry keeps its cell
		/// constant and thermostat.
		/// </summary>
		private void ComboBoxDetector1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.UpdateDetectorConfiguration((ComboBox)sender, 0);
			this.Dirty = true;
		}

		private void ComboBoxDetector2_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.UpdateDetectorConfiguration((ComboBox)sender, 1);
			this.Dirty = true;
		}

		/// <summary>
		/// The dosino beside a dose-in pump is usable only while a pump is selected. Returning the
		/// pump to "None" also resets the dosino to "None"; that goes through
		/// ComboBoxDosino_SelectedIndexChanged and frees the dosino index. The shared pump logic
		/// then checks for a duplicate pick.
		/// </summary>
		private void ComboBoxDoseInPumpA_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxDoseInPumpA.SelectedIndex > 0;
			this.comboBoxDoseInDosinoA.Enabled = enable;
			if (!enable)
			{
				this.comboBoxDoseInDosinoA.SelectedIndex = 0;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxDoseInPumpB_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxDoseInPumpB.SelectedIndex > 0;
			this.comboBoxDoseInDosinoB.Enabled = enable;
			if (!enable)
			{
				this.comboBoxDoseInDosinoB.SelectedIndex = 0;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxDoseInPumpC_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxDoseInPumpC.SelectedIndex > 0;
			this.comboBoxDoseInDosinoC.Enabled = enable;
			if (!enable)
			{
				this.comboBoxDoseInDosinoC.SelectedIndex = 0;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxDoseInPumpD_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxDoseInPumpD.SelectedIndex > 0;
			this.comboBoxDoseInDosinoD.Enabled = enable;
			if (!enable)
			{
				this.comboBoxDoseInDosinoD.SelectedIndex = 0;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		/// <summary>
		/// Owner-draw for the dosino combos. An index already in SelectedDosinos is painted grey on
		/// a window background, with no highlight or focus rectangle, while other items use the
		/// normal highlight colours. Greyed items can still be clicked, and the change handler
		/// undoes such a pick.
		/// </summary>
		private void ComboBoxDosino_DrawItem(object sender, DrawItemEventArgs e)
		{
			var comboBoxDosino = (ComboBox)sender;

			if (e.Index < 0)
			{
				return;
			}

			if (this.IsDosinoItemDisabled(e.Index))
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
				e.Graphics.DrawString(comboBoxDosino.Items[e.Index].ToString(), comboBoxDosino.Font, Brushes.LightSlateGray, e.Bounds);
				return;
			}

			e.DrawBackground();
			// Bitwise test of the Selected state flag. The highlighted item gets HighlightText
			// over the background drawn by DrawBackground.
			var brush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
			e.Graphics.DrawString(comboBoxDosino.Items[e.Index].ToString(), comboBoxDosino.Font, brush, e.Bounds);
			e.DrawFocusRectangle();
		}

		private void ComboBoxDosino_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedDosinos still holds the indexes from before this change, so picking one used
			// by any dosino combo resets this combo to 0. Example: dose-in A holds 1 and
			// regeneration B picks 1, so B returns to "None". Setting index 0 re-enters this
			// handler, which then rebuilds the list.
			if (this.IsDosinoItemDisabled(((ComboBox)sender).SelectedIndex) && ((ComboBox)sender).Items.Count > 0)
			{
				((ComboBox)sender).SelectedIndex = 0;
			}

			if (((ComboBox)sender).SelectedIndex >= 0)
			{
				this.UpdateSelectedDosinos(sender);
			}
		}

		/// <summary>
		/// A different extension module changes the pump and suppressor counts. Dose-in and
		/// regeneration data are therefore dropped and all dependent lists are rebuilt.
		/// </summary>
		private void ComboBoxExt1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.InitializeGradientPumps(true); // release dose-in / regeneration data
			this.Dirty = true;
		}

		private void ComboBoxExt2_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.InitializeGradientPumps(true); // release dose-in / regeneration data
			this.Dirty = true;
		}

		private void ComboBoxExt3_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.InitializeGradientPumps(true); // release dose-in / regeneration data
			this.Dirty = true;
		}

		/// <summary>
		/// Pump A enables its eluent name box and fills in "Eluent A" only when the box is empty,
		/// so a loaded name survives. The slot gets the Pump whose name matches the combo text;
		/// "None" finds no match and clears the slot. Deselecting also zeroes the A start
		/// percentage and empties the name.
		/// </summary>
		private void ComboBoxGradientPumpA_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxGradientPumpA.SelectedIndex > 0;
			this.textBoxGradientEluentA.Enabled = enable;
			if (enable && string.IsNullOrEmpty(this.textBoxGradientEluentA.Text))
			{
				this.textBoxGradientEluentA.Text = "Eluent A";
			}

			this.UpdateActiveGradientPumps(0, this.comboBoxGradientPumpA.Text);
			if (!enable)
			{
				if (this.GradientPumpObject?.Gradient != null)
				{
					this.GradientPumpObject.Gradient.EluentAStartPercentage = 0;
				}

				this.textBoxGradientEluentA.Text = string.Empty;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxGradientPumpB_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxGradientPumpB.SelectedIndex > 0;
			this.textBoxGradientEluentB.Enabled = enable;
			if (enable && string.IsNullOrEmpty(this.textBoxGradientEluentB.Text))
			{
				this.textBoxGradientEluentB.Text = "Eluent B";
			}

			this.UpdateActiveGradientPumps(1, this.comboBoxGradientPumpB.Text);
			if (!enable)
			{
				if (this.GradientPumpObject?.Gradient != null)
				{
					this.GradientPumpObject.Gradient.EluentBStartPercentage = 0;
				}

				this.textBoxGradientEluentB.Text = string.Empty;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxGradientPumpC_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxGradientPumpC.SelectedIndex > 0;
			this.textBoxGradientEluentC.Enabled = enable;
			if (enable && string.IsNullOrEmpty(this.textBoxGradientEluentC.Text))
			{
				this.textBoxGradientEluentC.Text = "Eluent C";
			}

			this.UpdateActiveGradientPumps(2, this.comboBoxGradientPumpC.Text);
			if (!enable)
			{
				if (this.GradientPumpObject?.Gradient != null)
				{
					this.GradientPumpObject.Gradient.EluentCStartPercentage = 0;
				}

				this.textBoxGradientEluentC.Text = string.Empty;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		private void ComboBoxGradientPumpD_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxGradientPumpD.SelectedIndex > 0;
			this.textBoxGradientEluentD.Enabled = enable;
			if (enable && string.IsNullOrEmpty(this.textBoxGradientEluentD.Text))
			{
				this.textBoxGradientEluentD.Text = "Eluent D";
			}

			this.UpdateActiveGradientPumps(3, this.comboBoxGradientPumpD.Text);
			if (!enable)
			{
				if (this.GradientPumpObject?.Gradient != null)
				{
					this.GradientPumpObject.Gradient.EluentDStartPercentage = 0;
				}

				this.textBoxGradientEluentD.Text = string.Empty;
			}

			this.ComboBoxPump_SelectedIndexChanged(sender);
		}

		/// <summary>
		/// Ignores the transient null item seen while rebinding. UpdateConfigurationObject runs
		/// before ChangeInstrumentType and the list rebuild, so the model's firmware reply type,
		/// extension modules and MSB devices already match the new instrument when pumps and
		/// suppressors are counted.
		/// </summary>
		private void ComboBoxInstruments_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBoxInstruments.SelectedItem == null)
			{
				return;
			}

			this.staticInstrumentConfiguration = (InstrumentsInstrument)this.comboBoxInstruments.SelectedItem;
			this.UpdateConfigurationObject();
			// Only a change raised by a ComboBox discards dose-in and regeneration data; a call
			// with another sender keeps it.
			if (sender is ComboBox)
			{
				this.InitializeGradientPumps(true); // release dose-in / regeneration data
			}

			this.ChangeInstrumentType();
			this.Dirty = true;
		}

		/// <summary>
		/// Compares the displayed text, which is the catalog FullDescription, with "800 Dosino".
		/// Any other MSB choice removes this slot's Dosino and MSB entry and discards dose-in and
		/// regeneration XML. The dose-in and regeneration lists are then rebuilt for the new Dosino
		/// count.
		/// </summary>
		private void ComboBoxMsb1SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((sender as ComboBox)?.Text == "800 Dosino")
			{
				// AddDosino adds nothing unless the model already has an MSB device for slot 0
				// with a Volume string. Otherwise the Dosino is created later, by
				// UpdateConfigurationObject or by the settings dialog.
				this.AddDosino(0);
			}
			else
			{
				this.RemoveDosino(0);
			}

			this.InitializeDoseInModules();
			this.InitializeRegenerationModules();

			this.EnableDisableControls();
			this.Dirty = true;
		}

		private void ComboBoxMsb2SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((sender as ComboBox)?.Text == "800 Dosino")
			{
				this.AddDosino(1);
			}
			else
			{
				this.RemoveDosino(1);
			}

			this.InitializeDoseInModules();
			this.InitializeRegenerationModules();

			this.EnableDisableControls();
			this.Dirty = true;
		}

		/// <summary>
		/// Same greying rule as the dosino combos, using SelectedMsms.
		/// </summary>
		private void ComboBoxMsm_DrawItem(object sender, DrawItemEventArgs e)
		{
			var comboBoxMsm = (ComboBox)sender;

			if (e.Index < 0)
			{
				return;
			}

			if (this.IsMsmItemDisabled(e.Index))
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
				e.Graphics.DrawString(comboBoxMsm.Items[e.Index].ToString(), comboBoxMsm.Font, Brushes.LightSlateGray, e.Bounds);
				return;
			}

			e.DrawBackground();
			var brush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
			e.Graphics.DrawString(comboBoxMsm.Items[e.Index].ToString(), comboBoxMsm.Font, brush, e.Bounds);
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Shared tail of the four suppressor handlers. It bounces a suppressor index already taken
		/// by another combo back to 0, then rebuilds SelectedMsms.
		/// </summary>
		private void ComboBoxMsm_SelectedIndexChanged(object sender)
		{
			if (this.IsMsmItemDisabled(((ComboBox)sender).SelectedIndex) && ((ComboBox)sender).Items.Count > 0)
			{
				((ComboBox)sender).SelectedIndex = 0;
			}

			if (((ComboBox)sender).SelectedIndex >= 0)
			{
				this.UpdateSelectedMsms(sender);
			}
		}

		private void ComboBoxPump_DrawItem(object sender, DrawItemEventArgs e)
		{
			var comboBoxPump = (ComboBox)sender;

			if (e.Index < 0)
			{
				return;
			}

			if (this.IsPumpItemDisabled(e.Index))
			{
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
				e.Graphics.DrawString(comboBoxPump.Items[e.Index].ToString(), comboBoxPump.Font, Brushes.LightSlateGray, e.Bounds);
				return;
			}

			e.DrawBackground();
			var brush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
			e.Graphics.DrawString(comboBoxPump.Items[e.Index].ToString(), comboBoxPump.Font, brush, e.Bounds);
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Shared tail of the gradient and dose-in pump handlers. One SelectedPumps pool spans both
		/// tabs, so a pump used in the gradient cannot also be chosen for dose-in.
		/// </summary>
		private void ComboBoxPump_SelectedIndexChanged(object sender)
		{
			if (this.IsPumpItemDisabled(((ComboBox)sender).SelectedIndex) && ((ComboBox)sender).Items.Count > 0)
			{
				((ComboBox)sender).SelectedIndex = 0;
			}

			if (((ComboBox)sender).SelectedIndex >= 0)
			{
				this.UpdateSelectedPumps(sender);
			}
		}

		/// <summary>
		/// The regeneration dosino is usable only while a suppressor is chosen; choosing "None"
		/// resets the dosino to "None" as well.
		/// </summary>
		private void ComboBoxRegenerationMsmA_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxRegenerationMsmA.SelectedIndex > 0;
			this.comboBoxRegenerationDosinoA.Enabled = enable;
			if (!enable)
			{
				this.comboBoxRegenerationDosinoA.SelectedIndex = 0;
			}

			this.ComboBoxMsm_SelectedIndexChanged(sender);
		}

		private void ComboBoxRegenerationMsmB_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxRegenerationMsmB.SelectedIndex > 0;
			this.comboBoxRegenerationDosinoB.Enabled = enable;
			if (!enable)
			{
				this.comboBoxRegenerationDosinoB.SelectedIndex = 0;
			}

			this.ComboBoxMsm_SelectedIndexChanged(sender);
		}

		private void ComboBoxRegenerationMsmC_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxRegenerationMsmC.SelectedIndex > 0;
			this.comboBoxRegenerationDosinoC.Enabled = enable;
			if (!enable)
			{
				this.comboBoxRegenerationDosinoC.SelectedIndex = 0;
			}

			this.ComboBoxMsm_SelectedIndexChanged(sender);
		}

		private void ComboBoxRegenerationMsmD_SelectedIndexChanged(object sender, EventArgs e)
		{
			var enable = this.comboBoxRegenerationMsmD.SelectedIndex > 0;
			this.comboBoxRegenerationDosinoD.Enabled = enable;
			if (!enable)
			{
				this.comboBoxRegenerationDosinoD.SelectedIndex = 0;
			}

			this.ComboBoxMsm_SelectedIndexChanged(sender);
		}

		/// <summary>
		/// Combos are bound only when the control loads. If SetConfigSettings ran earlier,
		/// staticInstrumentConfiguration is already set, and RefreshConfigurationSettings applies
		/// the loaded values during this binding.
		/// </summary>
		private void ConfigUI_Load(object sender, EventArgs e) => this.LoadDefaultSettings();

		/// <summary>
		/// Default dose-in data: four slots A to D, all at index 0 ("None"), and four empty
		/// gradient entries. The four-element lists satisfy the Count &gt; 3 checks in
		/// InitializeDoseInControls.
		/// </summary>
		private DoseInData CreateDoseInObject()
		{
			var doseInData = new DoseInData
			{
				Pumps = new List<int> { 0, 0, 0, 0 },
				Dosinos = new List<int> { 0, 0, 0, 0 },
				DoseInGradientData = new List<DoseIn.DoseInGradientData>()
			};

			for (var i = 0; i < 4; i++)
			{
				doseInData.DoseInGradientData.Add(new DoseIn.DoseInGradientData());
			}

			return doseInData;
		}

		/// <summary>
		/// Default gradient with no pumps assigned. Pumps gets one zero per slot A to D, and
		/// AllPumps gets four null placeholders. UpdateGradientPumps replaces them, or
		/// RemoveEmptyGradientPumps strips them, before serialization. Flow 0.5, Pmax 350, Pmin 0
		/// and StartUpTime 1 are the starting values.
		/// </summary>
		private GradientPumpData CreateGradientPumpObject()
		{
			var gradient = new Velvivel.IC.Method.Instruments.Modules.Gradient
			{
				AllPumps = new List<Pump>(),
				Description = "Gradient",
				DeviceID = 0,
				Index = 0,
				InstrumentID = 1,
				Name = "Gradient",
				EluentA = string.Empty,
				EluentAStartPercentage = 0,
				EluentB = string.Empty,
				EluentBStartPercentage = 0,
				EluentC = string.Empty,
				EluentCStartPercentage = 0,
				EluentD = string.Empty,
				EluentDStartPercentage = 0,
				Flow = 0.5f,
				NumberOfPumps = 0,
				Pmax = 350,
				Pmin = 0,
				PumpA = null,
				PumpB = null,
				PumpC = null,
				PumpD = null,
				StartUpTime = 1,
				Type = string.Empty,
				UseStartUpTime = false,
			};

			var gradientPumpData = new GradientPumpData
			{
				Pumps = new List<int>(),
				Gradient = gradient,
			};

			for (var i = 0; i < 4; i++)
			{
				gradientPumpData.Gradient.AllPumps.Add(null);
				gradientPumpData.Pumps.Add(0);
			}

			return gradientPumpData;
		}

		/// <summary>
		/// Lists every suppressor as an Msm with one running index: main instrument first, then
		/// each extension module in model order. Two main suppressors get 0 and 1, and a single
		/// extension suppressor then gets 2. Only InitializeRegenerationControls calls it, after
		/// MsmCount reported at least one, which implies staticInstrumentConfiguration is set.
		/// </summary>
		private RegenerationData CreateRegenerationObject()
		{
			var regenerationData = new Regeneration.RegenerationData
			{
				Msms = new List<int> { 0, 0, 0, 0 },
				MsmModules = new List<Msm>()
			};

			// suppressors in Virgo main instrument
			var suppressors = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Suppressor");
			var index = 0;
			foreach (var sup in suppressors)
			{
				var msm = Msm.CreateNew(1, 0, index, sup.Description, sup.Name, sup.Type);
				regenerationData.MsmModules.Add(msm);
				index++;
			}

			// suppressors in every extension module
			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				var moduleList = instrument.Modules.Module.FindAll(mod => mod.Name == "Suppressor");
				foreach (var mod in moduleList)
				{
					var msm = Msm.CreateNew(1, 0, index, mod.Description, mod.Name, mod.Type);
					regenerationData.MsmModules.Add(msm);
					index++;
				}
			}

			return regenerationData;
		}

		/// <summary>
		/// Copies a Dosino by an XML round trip, so only the members XmlSerializer writes survive.
		/// The settings dialog edits such a copy, and the stored Dosino changes only when the
		/// result is copied back on OK.
		/// </summary>
		private static Dosino DeepClone(Dosino source) => Deserialize(Serialize(source));

		/// <summary>
		/// Unknown elements and attributes do not stop deserialization: XmlSerializer skips them
		/// and the handlers log each one. The as cast yields null if the result is not a Dosino.
		/// </summary>
		private static Dosino Deserialize(string dosinoXml)
		{
			Debug.Log(1, "start");
			var serializer = new XmlSerializer(typeof(Dosino));
			serializer.UnknownNode += OnDeserializeUnknownNode;
			serializer.UnknownAttribute += OnDeserializeUnknownAttribute;

			using (var reader = new StringReader(dosinoXml))
			{
				Debug.Log(1, "end");
				return serializer.Deserialize(reader) as Dosino;
			}
		}

		/// <summary>
		/// Detaches or attaches the handlers that would discard data or set Dirty if triggered
		/// programmatically. InitializeComponent already attaches most of them, so calls must
		/// alternate disable then enable to keep exactly one subscription each; two enables in a
		/// row would run each handler twice. comboBoxInstruments gets its handler only here.
		/// </summary>
		private void EnableDisableControlEvents(bool enable)
		{
			Debug.Log(1, $"enable={enable}");

			if (enable)
			{
				this.comboBoxInstruments.SelectedIndexChanged += this.ComboBoxInstruments_SelectedIndexChanged;
				this.comboBoxExt1.SelectedIndexChanged += this.ComboBoxExt1_SelectedIndexChanged;
				this.comboBoxExt2.SelectedIndexChanged += this.ComboBoxExt2_SelectedIndexChanged;
				this.comboBoxExt3.SelectedIndexChanged += this.ComboBoxExt3_SelectedIndexChanged;
				this.comboBoxMSB1.SelectedIndexChanged += this.ComboBoxMsb1SelectedIndexChanged;
				this.comboBoxMSB2.SelectedIndexChanged += this.ComboBoxMsb2SelectedIndexChanged;
				this.comboBoxDetector1.SelectedIndexChanged += this.ComboBoxDetector1_SelectedIndexChanged;
				this.comboBoxDetector2.SelectedIndexChanged += this.ComboBoxDetector2_SelectedIndexChanged;
				this.textBoxSerialNumber.KeyPress += this.TextBoxSerialNumber_KeyPress;
				return;
			}

			this.comboBoxInstruments.SelectedIndexChanged -= this.ComboBoxInstruments_SelectedIndexChanged;
			this.comboBoxExt1.SelectedIndexChanged -= this.ComboBoxExt1_SelectedIndexChanged;
			this.comboBoxExt2.SelectedIndexChanged -= this.ComboBoxExt2_SelectedIndexChanged;
			this.comboBoxExt3.SelectedIndexChanged -= this.ComboBoxExt3_SelectedIndexChanged;
			this.comboBoxMSB1.SelectedIndexChanged -= this.ComboBoxMsb1SelectedIndexChanged;
			this.comboBoxMSB2.SelectedIndexChanged -= this.ComboBoxMsb2SelectedIndexChanged;
			this.comboBoxDetector1.SelectedIndexChanged -= this.ComboBoxDetector1_SelectedIndexChanged;
			this.comboBoxDetector2.SelectedIndexChanged -= this.ComboBoxDetector2_SelectedIndexChanged;
			this.textBoxSerialNumber.KeyPress -= this.TextBoxSerialNumber_KeyPress;
		}

		/// <summary>
		/// Detector configure buttons are enabled only at index 1, the module fetched by
		/// "18509010", matching the check in ShowDetectorConfigurationForm. The MSB buttons need a
		/// selected instrument and an "800" entry.
		/// </summary>
		private void EnableDisableControls()
		{
			this.buttonConfigureDetector1.Enabled = this.comboBoxDetector1.SelectedIndex == 1;
			this.buttonConfigureDetector2.Enabled = this.comboBoxDetector2.SelectedIndex == 1;

			this.buttonConfigureMSB1.Enabled = this.comboBoxInstruments.SelectedIndex > -1 && this.comboBoxMSB1.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800";
			this.buttonConfigureMSB2.Enabled = this.comboBoxInstruments.SelectedIndex > -1 && this.comboBoxMSB2.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800";
		}

		/// <summary>
		/// Inverse of GetSerialNumbers: { "1234", "5678" } becomes "1234;5678".
		/// </summary>
		private string GetAddress(string[] serialNumbers) => string.Join(";", serialNumbers);

		/// <summary>
		/// Looks up by position in Dosinos, not by the Dosino Index field. Returns null for a null
		/// list or a position past the end, because a lifted comparison with null is false. Callers
		/// pass the combo index minus one, which matches the order of GetDosinoList.
		/// </summary>
		private Dosino GetDosino(int index)
		{
			if (this.configurationObject.Dosinos?.Count > index)
			{
				return this.configurationObject.Dosinos[index];
			}

			return null;
		}

		/// <summary>
		/// Builds the combo items: "None", then "Dosino n" with n = Index + 1, in list order. It
		/// first fills Dosinos from the MSB devices when the list is empty. With Dosinos at Index 0
		/// and 1 the items are None, Dosino 1, Dosino 2; with only Index 1 they are None, Dosino 2,
		/// and combo index 1 maps to position 0 in GetDosino.
		/// </summary>
		private List<string> GetDosinoList()
		{
			var list = new List<string> { "None" };

			if (this.staticInstrumentConfiguration == null)
			{
				return list;
			}

			if (this.configurationObject.Dosinos == null || this.configurationObject.Dosinos.Count == 0)
			{
				// Needs staticInstrumentConfiguration, which the null check above ensures.
				this.UpdateDosinoCollection();
			}

			if (this.configurationObject.Dosinos != null)
			{
				foreach (var dosino in this.configurationObject.Dosinos)
				{
					var name = $"Dosino {dosino.Index + 1}";
					list.Add(name);
				}
			}

			return list;
		}

		private Pump GetGradientPump(string name)
		{
			if (this.PumpGradientList == null)
			{
				return null;
			}

			foreach (var pump in this.PumpGradientList)
			{
				if (pump.Name == name)
				{
					return pump.Pump;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns "None" plus "Pump n" for each pump module, main instrument first, then each
		/// extension module, numbered continuously from 1 so that the combo index equals n. Two
		/// main pumps and one extension pump give None, Pump 1, Pump 2, Pump 3. As side effects it
		/// syncs the model's extension modules from the combos and rebuilds PumpGradientList.
		/// </summary>
		private List<string> GetGradientPumpList()
		{
			var list = new List<string> { "None" };

			if (this.staticInstrumentConfiguration == null)
			{
				return list;
			}

			this.PumpGradientList.Clear();
			// Refreshes ExtensionModules from the combos so the loop below counts the pumps of the
			// modules currently selected.
			this.UpdateExtensionModules();
			var pumps = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Pump");
			var count = 1;

			foreach (var pump in pumps)
			{
				var name = $"{pump.Name} {count}";
				list.Add(name);
				this.PumpGradientList.Add(new PumpGradient(count));
				count++;
			}

			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				var moduleList = instrument.Modules.Module.FindAll(mod => mod.Name == "Pump");

				foreach (var mod in moduleList)
				{
					var name = $"{mod.Name} {count}";
					list.Add(name);
					this.PumpGradientList.Add(new PumpGradient(count));
					count++;
				}
			}

			return list;
		}

		/// <summary>
		/// Finds the suppressor behind a regeneration combo index (0 is None) and wraps it as an
		/// Msm with the chosen Dosino and the whole Dosino list. Each candidate's module Index plus
		/// the number of suppressors already passed is compared with index minus one. When every
		/// module Index is 0 this sum is the position, so index 3 picks the third suppressor across
		/// the main instrument and extensions. Returns null when nothing matches.
		/// </summary>
		private Msm GetMsm(int index, Dosino dosino)
		{
			var suppressors = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Suppressor");

			var suppressorOffset = 0;

			foreach (var item in suppressors)
			{
				if (item.Index + suppressorOffset == index - 1)
				{
					var msm = Msm.CreateNew(1, 0, item.Index + suppressorOffset, item.Description, item.Name, item.Type);
					msm.DosingDevice = dosino;
					msm.Dosinos = this.configurationObject.Dosinos;
					return msm;
				}

				suppressorOffset++;
			}

			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				var moduleList = instrument.Modules.Module.FindAll(mod => mod.Name == "Suppressor");

				foreach (var mod in moduleList)
				{
					if (mod.Index + suppressorOffset == index - 1)
					{
						var msm = Msm.CreateNew(1, 0, mod.Index + suppressorOffset, mod.Description, mod.Name, mod.Type);
						msm.DosingDevice = dosino;
						msm.Dosinos = this.configurationObject.Dosinos;
						return msm;
					}

					suppressorOffset++;
				}
			}

			return null;
		}

		/// <summary>
		/// Same walk as CreateRegenerationObject, but yields display names "MSM n" from 1, so a
		/// combo index is the suppressor's 1-based position. It syncs the extension modules first.
		/// </summary>
		private List<string> GetMsmList()
		{
			var list = new List<string> { "None" };

			if (this.staticInstrumentConfiguration == null)
			{
				return list;
			}

			this.UpdateExtensionModules();
			var modules = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Suppressor");
			int number = 1;

			foreach (var mod in modules)
			{
				var name = $"MSM {number}";
				list.Add(name);
				number++;
			}

			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				var moduleList = instrument.Modules.Module.FindAll(mod => mod.Name == "Suppressor");

				foreach (var mod in moduleList)
				{
					var name = $"MSM {number}";
					list.Add(name);
					number++;
				}
			}

			return list;
		}

		/// <summary>
		/// Counts AllPumps entries flagged IsPartOfGradient. It needs AllPumps free of null
		/// placeholders, which IsValidGradient ensures by calling UpdateGradientPumpObject first.
		/// </summary>
		private int GradientPumpsCount()
		{
			if (this.GradientPumpObject?.Gradient == null)
			{
				return 0;
			}

			var pumpsUsed = 0;

			foreach (var item in this.GradientPumpObject.Gradient.AllPumps)
			{
				if (item.IsPartOfGradient)
				{
					pumpsUsed++;
				}
			}

			return pumpsUsed;
		}

		/// <summary>
		/// Checks that each of the first count slots holds a pump: 2 needs A and B, 3 needs A to C,
		/// 4 needs A to D. A count of 1 always fails. A count of 0 or above 4 matches no case and
		/// passes, as does the case with no gradient object.
		/// </summary>
		private bool AllPumpsSelected(int count)
		{
			if (this.GradientPumpObject?.Gradient == null)
			{
				return true;
			}

			switch (count)
			{
				case 1:
					return false;
				case 2 when this.GradientPumpObject.Gradient.PumpA == null || this.GradientPumpObject.Gradient.PumpB == null:
					return false;
				case 3 when this.GradientPumpObject.Gradient.PumpA == null || this.GradientPumpObject.Gradient.PumpB == null ||
					this.GradientPumpObject.Gradient.PumpC == null:
					return false;
				case 4 when this.GradientPumpObject.Gradient.PumpA == null || this.GradientPumpObject.Gradient.PumpB == null ||
					this.GradientPumpObject.Gradient.PumpC == null || this.GradientPumpObject.Gradient.PumpD == null:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Splits on ';' and drops empty parts, so "1234;;5678;" gives two serial numbers.
		/// </summary>
		private static string[] GetSerialNumbers(string address)
		{
			var delimeter = new[] { ';' };
			return address.Split(delimeter, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Length 4 to 6 inclusive: "1234" and "123456" pass, "123" fails. Digits are enforced only
		/// by the KeyPress filter.
		/// </summary>
		private static bool IsValidSerialnumber(string serialNumber) => serialNumber.Length >= 4 && serialNumber.Length <= 6;

		/// <summary>
		/// Shows the dose-in tab only when the model has at least one MSB device and at least one
		/// pump. The number of visible pump/dosino rows equals the MSB device count, which includes
		/// every device, Dosino or not. Counts above 4 match no case and leave visibility
		/// unchanged. Each combo is rebound to a fresh list and reset to None before
		/// InitializeDoseInControls restores saved choices.
		/// </summary>
		private void InitializeDoseInModules()
		{
			// load list items
			this.GetGradientPumpList();
			// Called for its side effect of filling Dosinos from the MSB devices when the list is
			// empty; the returned list is discarded.
			this.GetDosinoList();

			var pumpCount = this.PumpsCount();
			var dosinoCount = this.configurationObject.Instrument.MsbDevices.Count;

			if (dosinoCount == 0 || pumpCount == 0)
			{
				this.comboBoxDoseInPumpA.Visible = false;
				this.comboBoxDoseInDosinoA.Visible = false;
				this.comboBoxDoseInPumpB.Visible = false;
				this.comboBoxDoseInDosinoB.Visible = false;
				this.comboBoxDoseInPumpC.Visible = false;
				this.comboBoxDoseInDosinoC.Visible = false;
				this.comboBoxDoseInPumpD.Visible = false;
				this.comboBoxDoseInDosinoD.Visible = false;

				this.ultraTabControl.Tabs[1].Visible = false;
				this.UpdateTabControlVisibility();

				return;
			}

			this.ultraTabControl.Tabs[1].Visible = true; //Dose ini
			this.ultraTabControl.Visible = true;

			if (dosinoCount > 0)
			{
				// Cleared before rebinding so the selections made while binding are not judged
				// against indexes from the previous lists.
				this.SelectedDosinos.Clear();

				// Each combo gets its own list instance; binding one list to several combos would
				// make them share a single selection.
				this.comboBoxDoseInDosinoA.DataSource = this.GetDosinoList();
				if (this.comboBoxDoseInDosinoA.Items.Count > 0)
				{
					this.comboBoxDoseInDosinoA.SelectedIndex = 0;
				}

				this.comboBoxDoseInDosinoB.DataSource = this.GetDosinoList();
				if (this.comboBoxDoseInDosinoB.Items.Count > 0)
				{
					this.comboBoxDoseInDosinoB.SelectedIndex = 0;
				}

				this.comboBoxDoseInDosinoC.DataSource = this.GetDosinoList();
				if (this.comboBoxDoseInDosinoC.Items.Count > 0)
				{
					this.comboBoxDoseInDosinoC.SelectedIndex = 0;
				}

				this.comboBoxDoseInDosinoD.DataSource = this.GetDosinoList();
				if (this.comboBoxDoseInDosinoD.Items.Count > 0)
				{
					this.comboBoxDoseInDosinoD.SelectedIndex = 0;
				}
			}

			switch (dosinoCount)
			{
				case 1:
					this.comboBoxDoseInPumpA.Visible = true;
					this.comboBoxDoseInDosinoA.Visible = true;
					this.comboBoxDoseInPumpB.Visible = false;
					this.comboBoxDoseInDosinoB.Visible = false;
					this.comboBoxDoseInPumpC.Visible = false;
					this.comboBoxDoseInDosinoC.Visible = false;
					this.comboBoxDoseInPumpD.Visible = false;
					this.comboBoxDoseInDosinoD.Visible = false;
					break;

				case 2:
					this.comboBoxDoseInPumpA.Visible = true;
					this.comboBoxDoseInDosinoA.Visible = true;
					this.comboBoxDoseInPumpB.Visible = true;
					this.comboBoxDoseInDosinoB.Visible = true;
					this.comboBoxDoseInPumpC.Visible = false;
					this.comboBoxDoseInDosinoC.Visible = false;
					this.comboBoxDoseInPumpD.Visible = false;
					this.comboBoxDoseInDosinoD.Visible = false;
					break;

				case 3:
					this.comboBoxDoseInPumpA.Visible = true;
					this.comboBoxDoseInDosinoA.Visible = true;
					this.comboBoxDoseInPumpB.Visible = true;
					this.comboBoxDoseInDosinoB.Visible = true;
					this.comboBoxDoseInPumpC.Visible = true;
					this.comboBoxDoseInDosinoC.Visible = true;
					this.comboBoxDoseInPumpD.Visible = false;
					this.comboBoxDoseInDosinoD.Visible = false;
					break;

				case 4:
					this.comboBoxDoseInPumpA.Visible = true;
					this.comboBoxDoseInDosinoA.Visible = true;
					this.comboBoxDoseInPumpB.Visible = true;
					this.comboBoxDoseInDosinoB.Visible = true;
					this.comboBoxDoseInPumpC.Visible = true;
					this.comboBoxDoseInDosinoC.Visible = true;
					this.comboBoxDoseInPumpD.Visible = true;
					this.comboBoxDoseInDosinoD.Visible = true;
					break;
			}

			this.SelectedPumps.Clear();

			// SelectedPumps was cleared just above for the same reason. Each call here also
			// rebuilds PumpGradientList.
			this.comboBoxDoseInPumpA.DataSource = this.GetGradientPumpList();
			if (this.comboBoxDoseInPumpA.Items.Count > 0)
			{
				this.comboBoxDoseInPumpA.SelectedIndex = 0;
			}

			this.comboBoxDoseInPumpB.DataSource = this.GetGradientPumpList();
			if (this.comboBoxDoseInPumpB.Items.Count > 0)
			{
				this.comboBoxDoseInPumpB.SelectedIndex = 0;
			}

			this.comboBoxDoseInPumpC.DataSource = this.GetGradientPumpList();
			if (this.comboBoxDoseInPumpC.Items.Count > 0)
			{
				this.comboBoxDoseInPumpC.SelectedIndex = 0;
			}

			this.comboBoxDoseInPumpD.DataSource = this.GetGradientPumpList();
			if (this.comboBoxDoseInPumpD.Items.Count > 0)
			{
				this.comboBoxDoseInPumpD.SelectedIndex = 0;
			}

			// Saved dose-in choices are restored only after all eight combos have their items,
			// because each saved index is checked against the item count.
			this.InitializeDoseInControls();
		}

		/// <summary>
		/// Rebuilds the gradient, dose-in and regeneration tabs after the instrument, modules or
		/// Dosinos change. The dose-in and regeneration tabs are hidden first, and each Initialize
		/// call shows its tab again when it applies. clearData also drops their objects and XML.
		/// The gradient tab needs at least two pumps.
		/// </summary>
		private void InitializeGradientPumps(bool clearData)
		{
			this.ultraTabControl.Tabs[1].Visible = false; //Dose ini
			this.ultraTabControl.Tabs[2].Visible = false; //Regeneration

			if (clearData)
			{
				this.DoseInDataObject = null;
				this.configurationObject.Instrument.DoseIn = string.Empty;
				this.RegenerationObject = null;
				this.configurationObject.Instrument.Regeneration = string.Empty;
			}

			this.InitializeDoseInModules();
			this.InitializeRegenerationModules();

			// load list items
			this.GetGradientPumpList();

			var count = this.PumpsCount();
			// With fewer than two pumps, the method returns before touching the gradient combos or
			// GradientPumpObject.
			if (count < 2)
			{
				this.ultraTabControl.Tabs[0].Visible = false; //Gradient
				this.UpdateTabControlVisibility();
				return;
			}

			this.ultraTabControl.Tabs[0].Visible = true; //Gradient
			this.ultraTabControl.Visible = true;

			// PumpA - D
			this.SelectedPumps.Clear();

			this.comboBoxGradientPumpA.DataSource = this.GetGradientPumpList();
			if (this.comboBoxGradientPumpA.Items.Count > 0)
			{
				this.comboBoxGradientPumpA.SelectedIndex = 0;
				// Each slot of the current object is zeroed along with its combo.
				// InitializeGradientPumpsControls then rebuilds GradientPumpObject from the saved
				// XML or from defaults.
				if (this.GradientPumpObject?.Pumps?.Count > 0)
				{
					this.GradientPumpObject.Pumps[0] = 0;
				}
			}

			this.comboBoxGradientPumpB.DataSource = this.GetGradientPumpList();
			if (this.comboBoxGradientPumpB.Items.Count > 0)
			{
				this.comboBoxGradientPumpB.SelectedIndex = 0;
				if (this.GradientPumpObject?.Pumps?.Count > 1)
				{
					this.GradientPumpObject.Pumps[1] = 0;
				}
			}

			this.comboBoxGradientPumpC.DataSource = this.GetGradientPumpList();
			if (this.comboBoxGradientPumpC.Items.Count > 0)
			{
				this.comboBoxGradientPumpC.SelectedIndex = 0;
				if (this.GradientPumpObject?.Pumps?.Count > 2)
				{
					this.GradientPumpObject.Pumps[2] = 0;
				}
			}

			this.comboBoxGradientPumpD.DataSource = this.GetGradientPumpList();
			if (this.comboBoxGradientPumpD.Items.Count > 0)
			{
				this.comboBoxGradientPumpD.SelectedIndex = 0;
				if (this.GradientPumpObject?.Pumps?.Count > 3)
				{
					this.GradientPumpObject.Pumps[3] = 0;
				}
			}

			this.InitializeGradientPumpsControls();

			this.numericUpDownGradientNumberOfPumps.Minimum = 2;
			// The spin box range runs from 2 to the pump count and never goes below 2; a count of
			// 3 gives 2..3. NumberOfPumpsValueChanged is then applied by hand to enable or reset
			// the pump combos for the current value.
			this.numericUpDownGradientNumberOfPumps.Maximum = count <= 2 ? 2 : count;
			this.NumberOfPumpsValueChanged(null, null);
		}

		/// <summary>
		/// Creates DoseInDataObject from the saved XML, or from defaults when there is none, and
		/// restores each saved index that fits its combo. Saved pumps [2,0,0,0] select Pump 2 in A
		/// only if A has at least three items. Saved lists shorter than four entries are ignored.
		/// </summary>
		private void InitializeDoseInControls()
		{
			if (this.PumpsCount() < 1)
			{
				// nothing to show
				return;
			}

			this.DoseInDataObject = string.IsNullOrEmpty(this.configurationObject.Instrument.DoseIn)
				? this.CreateDoseInObject()
				: DoseInData.FromXml(this.configurationObject.Instrument.DoseIn);

			if (this.DoseInDataObject.Pumps != null && this.DoseInDataObject.Pumps.Count > 3)
			{
				if (this.comboBoxDoseInPumpA.Items.Count > this.DoseInDataObject.Pumps[0])
				{
					this.comboBoxDoseInPumpA.SelectedIndex = this.DoseInDataObject.Pumps[0];
				}

				if (this.comboBoxDoseInPumpB.Items.Count > this.DoseInDataObject.Pumps[1])
				{
					this.comboBoxDoseInPumpB.SelectedIndex = this.DoseInDataObject.Pumps[1];
				}

				if (this.comboBoxDoseInPumpC.Items.Count > this.DoseInDataObject.Pumps[2])
				{
					this.comboBoxDoseInPumpC.SelectedIndex = this.DoseInDataObject.Pumps[2];
				}

				if (this.comboBoxDoseInPumpD.Items.Count > this.DoseInDataObject.Pumps[3])
				{
					this.comboBoxDoseInPumpD.SelectedIndex = this.DoseInDataObject.Pumps[3];
				}
			}

			if (this.DoseInDataObject.Dosinos != null && this.DoseInDataObject.Dosinos.Count > 3)
			{
				if (this.comboBoxDoseInDosinoA.Items.Count > this.DoseInDataObject.Dosinos[0])
				{
					this.comboBoxDoseInDosinoA.SelectedIndex = this.DoseInDataObject.Dosinos[0];
				}

				if (this.comboBoxDoseInDosinoB.Items.Count > this.DoseInDataObject.Dosinos[1])
				{
					this.comboBoxDoseInDosinoB.SelectedIndex = this.DoseInDataObject.Dosinos[1];
				}

				if (this.comboBoxDoseInDosinoC.Items.Count > this.DoseInDataObject.Dosinos[2])
				{
					this.comboBoxDoseInDosinoC.SelectedIndex = this.DoseInDataObject.Dosinos[2];
				}

				if (this.comboBoxDoseInDosinoD.Items.Count > this.DoseInDataObject.Dosinos[3])
				{
					this.comboBoxDoseInDosinoD.SelectedIndex = this.DoseInDataObject.Dosinos[3];
				}
			}
		}

		/// <summary>
		/// Needs at least two pumps. It loads or creates GradientPumpObject, restores slot
		/// selections and binds the eluent boxes. Both comparisons below set Gradient.NumberOfPumps
		/// to pumpCount, so it always ends equal to the pump count: a saved 4 with 3 pumps becomes
		/// 3.
		/// </summary>
		private void InitializeGradientPumpsControls()
		{
			var pumpCount = this.PumpsCount();

			if (pumpCount > 1)
			{
				this.GradientPumpObject = string.IsNullOrEmpty(this.configurationObject.Instrument.GradientPump)
					? this.CreateGradientPumpObject()
					: GradientPumpData.FromXml(this.configurationObject.Instrument.GradientPump);

				if (this.GradientPumpObject.Pumps != null && this.GradientPumpObject.Pumps.Count > 3)
				{
					if (this.comboBoxGradientPumpA.Items.Count > this.GradientPumpObject.Pumps[0])
					{
						this.comboBoxGradientPumpA.SelectedIndex = this.GradientPumpObject.Pumps[0];
					}

					if (this.comboBoxGradientPumpB.Items.Count > this.GradientPumpObject.Pumps[1])
					{
						this.comboBoxGradientPumpB.SelectedIndex = this.GradientPumpObject.Pumps[1];
					}

					if (this.comboBoxGradientPumpC.Items.Count > this.GradientPumpObject.Pumps[2])
					{
						this.comboBoxGradientPumpC.SelectedIndex = this.GradientPumpObject.Pumps[2];
					}

					if (this.comboBoxGradientPumpD.Items.Count > this.GradientPumpObject.Pumps[3])
					{
						this.comboBoxGradientPumpD.SelectedIndex = this.GradientPumpObject.Pumps[3];
					}
				}

				this.SetTextBinding(this.textBoxGradientEluentA, nameof(this.textBoxGradientEluentA.Text), this.GradientPumpObject.Gradient, nameof(this.GradientPumpObject.Gradient.EluentA));
				this.SetTextBinding(this.textBoxGradientEluentB, nameof(this.textBoxGradientEluentB.Text), this.GradientPumpObject.Gradient, nameof(this.GradientPumpObject.Gradient.EluentB));
				this.SetTextBinding(this.textBoxGradientEluentC, nameof(this.textBoxGradientEluentC.Text), this.GradientPumpObject.Gradient, nameof(this.GradientPumpObject.Gradient.EluentC));
				this.SetTextBinding(this.textBoxGradientEluentD, nameof(this.textBoxGradientEluentD.Text), this.GradientPumpObject.Gradient, nameof(this.GradientPumpObject.Gradient.EluentD));

				if (this.GradientPumpObject.Gradient.NumberOfPumps < pumpCount)
				{
					this.GradientPumpObject.Gradient.NumberOfPumps = pumpCount;
				}

				if (this.GradientPumpObject.Gradient.NumberOfPumps > pumpCount)
				{
					this.GradientPumpObject.Gradient.NumberOfPumps = pumpCount;
					this.NumberOfPumpsValueChanged(null, null);
				}

				// Maximum is set before binding because NumericUpDown rejects a Value outside
				// Minimum..Maximum with ArgumentOutOfRangeException.
				this.numericUpDownGradientNumberOfPumps.Maximum = pumpCount;
				this.SetNumberBinding(this.numericUpDownGradientNumberOfPumps, nameof(this.numericUpDownGradientNumberOfPumps.Value), this.GradientPumpObject.Gradient, nameof(this.GradientPumpObject.Gradient.NumberOfPumps), "D");
			}
		}

		/// <summary>
		/// Same restore pattern as dose-in, for the four suppressor and four dosino combos.
		/// RegenerationObject comes from the saved XML or from CreateRegenerationObject.
		/// </summary>
		private void InitializeRegenerationControls()
		{
			// suppressors
			var msmCount = this.MsmCount();

			if (msmCount < 1)
			{
				// nothing to show
				return;
			}

			this.RegenerationObject = string.IsNullOrEmpty(this.configurationObject.Instrument.Regeneration)
				? this.CreateRegenerationObject()
				: RegenerationData.FromXml(this.configurationObject.Instrument.Regeneration);

			if (this.RegenerationObject.Msms != null && this.RegenerationObject.Msms.Count > 3)
			{
				if (this.comboBoxRegenerationMsmA.Items.Count > this.RegenerationObject.Msms[0])
				{
					this.comboBoxRegenerationMsmA.SelectedIndex = this.RegenerationObject.Msms[0];
				}

				if (this.comboBoxRegenerationMsmB.Items.Count > this.RegenerationObject.Msms[1])
				{
					this.comboBoxRegenerationMsmB.SelectedIndex = this.RegenerationObject.Msms[1];
				}

				if (this.comboBoxRegenerationMsmC.Items.Count > this.RegenerationObject.Msms[2])
				{
					this.comboBoxRegenerationMsmC.SelectedIndex = this.RegenerationObject.Msms[2];
				}

				if (this.comboBoxRegenerationMsmD.Items.Count > this.RegenerationObject.Msms[3])
				{
					this.comboBoxRegenerationMsmD.SelectedIndex = this.RegenerationObject.Msms[3];
				}
			}

			if (this.RegenerationObject.Dosinos != null && this.RegenerationObject.Dosinos.Count > 3)
			{
				if (this.comboBoxRegenerationDosinoA.Items.Count > this.RegenerationObject.Dosinos[0])
				{
					this.comboBoxRegenerationDosinoA.SelectedIndex = this.RegenerationObject.Dosinos[0];
				}

				if (this.comboBoxRegenerationDosinoB.Items.Count > this.RegenerationObject.Dosinos[1])
				{
					this.comboBoxRegenerationDosinoB.SelectedIndex = this.RegenerationObject.Dosinos[1];
				}

				if (this.comboBoxRegenerationDosinoC.Items.Count > this.RegenerationObject.Dosinos[2])
				{
					this.comboBoxRegenerationDosinoC.SelectedIndex = this.RegenerationObject.Dosinos[2];
				}

				if (this.comboBoxRegenerationDosinoD.Items.Count > this.RegenerationObject.Dosinos[3])
				{
					this.comboBoxRegenerationDosinoD.SelectedIndex = this.RegenerationObject.Dosinos[3];
				}
			}
		}

		/// <summary>
		/// Shows the regeneration tab only when the model has at least one suppressor and one
		/// Dosino. Otherwise RegenerationObject is dropped, so the next UpdateRegenerationObject
		/// writes an empty Regeneration string. Row B is shown only for exactly two Dosinos and
		/// more than one suppressor; rows C and D are not touched here.
		/// </summary>
		private void InitializeRegenerationModules()
		{
			// load list items
			this.GetMsmList();
			this.GetDosinoList();

			var msmCount = this.MsmCount();
			// Counts Dosino objects, unlike the dose-in tab, which counts MSB devices.
			// GetDosinoList above may just have filled this list.
			var dosinoCount = this.configurationObject.Dosinos.Count;

			if (msmCount == 0 || dosinoCount == 0)
			{
				this.ultraTabControl.Tabs[2].Visible = false;
				this.UpdateTabControlVisibility();

				// release
				this.RegenerationObject = null;

				return;
			}

			this.ultraTabControl.Tabs[2].Visible = true;
			this.ultraTabControl.Visible = true;

			// add dosinos to comboboxes
			if (dosinoCount > 0)
			{
				this.comboBoxRegenerationDosinoA.DataSource = this.GetDosinoList();
				if (this.comboBoxRegenerationDosinoA.Items.Count > 0)
				{
					this.comboBoxRegenerationDosinoA.SelectedIndex = 0;
				}

				this.comboBoxRegenerationDosinoB.DataSource = this.GetDosinoList();
				if (this.comboBoxRegenerationDosinoB.Items.Count > 0)
				{
					this.comboBoxRegenerationDosinoB.SelectedIndex = 0;
				}

				this.comboBoxRegenerationDosinoC.DataSource = this.GetDosinoList();
				if (this.comboBoxRegenerationDosinoC.Items.Count > 0)
				{
					this.comboBoxRegenerationDosinoC.SelectedIndex = 0;
				}

				this.comboBoxRegenerationDosinoD.DataSource = this.GetDosinoList();
				if (this.comboBoxRegenerationDosinoD.Items.Count > 0)
				{
					this.comboBoxRegenerationDosinoD.SelectedIndex = 0;
				}
			}

			// add suppressors to comboboxes
			if (msmCount <= 0)
			{
				return;
			}

			// show or hide second controls
			if (dosinoCount == 2 && msmCount > 1)
			{
				this.comboBoxRegenerationMsmB.Visible = true;
				this.comboBoxRegenerationDosinoB.Visible = true;
			}
			else
			{
				this.comboBoxRegenerationMsmB.Visible = false;
				this.comboBoxRegenerationDosinoB.Visible = false;
			}

			// Msm
			this.SelectedMsms.Clear();

			this.comboBoxRegenerationMsmA.DataSource = this.GetMsmList();
			if (this.comboBoxRegenerationMsmA.Items.Count > 0)
			{
				this.comboBoxRegenerationMsmA.SelectedIndex = 0;
			}

			this.comboBoxRegenerationMsmB.DataSource = this.GetMsmList();
			if (this.comboBoxRegenerationMsmB.Items.Count > 0)
			{
				this.comboBoxRegenerationMsmB.SelectedIndex = 0;
			}

			this.comboBoxRegenerationMsmC.DataSource = this.GetMsmList();
			if (this.comboBoxRegenerationMsmC.Items.Count > 0)
			{
				this.comboBoxRegenerationMsmC.SelectedIndex = 0;
			}

			this.comboBoxRegenerationMsmD.DataSource = this.GetMsmList();
			if (this.comboBoxRegenerationMsmD.Items.Count > 0)
			{
				this.comboBoxRegenerationMsmD.SelectedIndex = 0;
			}

			// Saved choices are restored only after every combo is bound.
			this.InitializeRegenerationControls();
		}

		private bool IsConfigChanged() => this.textBoxSerialNumber.Text != this.configurationObject.ConnectionInfo.Address;

		/// <summary>
		/// Index 0 ("None") is never disabled, so every combo can always be cleared. Any other
		/// index counts as taken when it is in the shared list.
		/// </summary>
		private bool IsDosinoItemDisabled(int index) => index != 0 && this.SelectedDosinos.Contains(index);

		private bool IsMsmItemDisabled(int index) => index != 0 && this.SelectedMsms.Contains(index);

		private bool IsPumpItemDisabled(int index) => index != 0 && this.SelectedPumps.Contains(index);

		/// <summary>
		/// Syncs GradientPumpObject from the combos first, which also strips null placeholders,
		/// then checks the assigned slots. With no gradient object there is nothing to validate.
		/// </summary>
		private bool IsValidGradient()
		{
			// at least two pumps
			this.UpdateGradientPumpObject();

			if (this.GradientPumpObject?.Gradient == null)
			{
				return true;
			}

			var pumpCount = this.GradientPumpsCount();

			return this.AllPumpsSelected(pumpCount);
		}

		/// <summary>
		/// Every MSB slot showing "800 Dosino" needs a Dosino with the same Index, a non-empty
		/// serial number and a non-zero volume; an MSB1 Dosino with volume 0 fails. Slots holding
		/// other devices are not checked.
		/// </summary>
		private bool IsValidMsbDevices()
		{
			// dosino check
			if (this.comboBoxMSB1.Text == "800 Dosino")
			{
				var dosino1 = this.configurationObject.Dosinos.Find(dos => dos.Index == 0);

				if (dosino1 == null || string.IsNullOrEmpty(dosino1.SerialNumber) || dosino1.Volume == 0)
				{
					return false;
				}
			}

			if (this.comboBoxMSB2.Text != "800 Dosino")
			{
				return true;
			}

			var dosino2 = this.configurationObject.Dosinos.Find(dos => dos.Index == 1);

			return dosino2 != null && !string.IsNullOrEmpty(dosino2.SerialNumber) && dosino2.Volume != 0;
		}

		/// <summary>
		/// Binds the combos to their BindingSources with the value members
		/// RefreshConfigurationSettings selects by: FirmwareReplyType, Type and DisplayType. Events
		/// are off because assigning DataSource changes selections. With no instrument known yet,
		/// comboBoxInstruments is set to index -1, so ValidateConfigSettings fails until the user
		/// picks one.
		/// </summary>
		private void LoadDefaultSettings()
		{
			Debug.Log(1, string.Empty);

			this.EnableDisableControlEvents(false);
			try
			{
				this.comboBoxInstruments.DataSource = this.instrumentsBindingSource;
				this.comboBoxInstruments.ValueMember = "FirmwareReplyType";
				this.comboBoxInstruments.DisplayMember = "FullDescription";

				this.comboBoxExt1.DataSource = this.extensionModulesBindingSource1;
				this.comboBoxExt1.ValueMember = "FirmwareReplyType";
				this.comboBoxExt1.DisplayMember = "FullDescription";
				this.comboBoxExt2.DataSource = this.extensionModulesBindingSource2;
				this.comboBoxExt2.ValueMember = "FirmwareReplyType";
				this.comboBoxExt2.DisplayMember = "FullDescription";
				this.comboBoxExt3.DataSource = this.extensionModulesBindingSource3;
				this.comboBoxExt3.ValueMember = "FirmwareReplyType";
				this.comboBoxExt3.DisplayMember = "FullDescription";

				this.comboBoxDetector1.DataSource = this.detectorsBindingSource1;
				this.comboBoxDetector1.ValueMember = "Type";
				this.comboBoxDetector1.DisplayMember = "Description";
				this.comboBoxDetector2.DataSource = this.detectorsBindingSource2;
				this.comboBoxDetector2.ValueMember = "Type";
				this.comboBoxDetector2.DisplayMember = "Description";

				this.comboBoxMSB1.DataSource = this.msbBindingSource1;
				this.comboBoxMSB1.ValueMember = "DisplayType";
				this.comboBoxMSB1.DisplayMember = "FullDescription";
				this.comboBoxMSB2.DataSource = this.msbBindingSource2;
				this.comboBoxMSB2.ValueMember = "DisplayType";
				this.comboBoxMSB2.DisplayMember = "FullDescription";

				if (this.staticInstrumentConfiguration != null)
				{
					this.RefreshConfigurationSettings();
				}
				else
				{
					this.comboBoxInstruments.SelectedIndex = -1;
				}
			}
			finally
			{
				this.EnableDisableControlEvents(true);
			}
		}

		/// <summary>
		/// Suppressors in the selected instrument plus those in the extension modules recorded in
		/// the model. It therefore lags behind the combos until UpdateExtensionModules or
		/// UpdateConfigurationObject has run.
		/// </summary>
		private int MsmCount()
		{
			if (this.staticInstrumentConfiguration == null)
			{
				return 0;
			}

			var msmCount = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Suppressor").Count;

			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				msmCount += instrument.Modules.Module.FindAll(mod => mod.Name == "Suppressor").Count;
			}

			return msmCount;
		}

		/// <summary>
		/// Enables the first N gradient pump combos for N from 2 to 4 and puts the rest back to
		/// "None"; through their handlers this also clears eluent names and start percentages. The
		/// decimal Value is compared with integer case constants, and other values change nothing.
		/// It is also called directly with null arguments.
		/// </summary>
		private void NumberOfPumpsValueChanged(object sender, EventArgs e)
		{
			switch (this.numericUpDownGradientNumberOfPumps.Value)
			{
				case 2:
					this.comboBoxGradientPumpA.Enabled = true;
					this.comboBoxGradientPumpB.Enabled = true;
					this.comboBoxGradientPumpC.Enabled = false;
					if (this.comboBoxGradientPumpC.Items.Count > 0)
					{
						this.comboBoxGradientPumpC.SelectedIndex = 0;
					}

					this.comboBoxGradientPumpD.Enabled = false;
					if (this.comboBoxGradientPumpD.Items.Count > 0)
					{
						this.comboBoxGradientPumpD.SelectedIndex = 0;
					}
					break;
				case 3:
					this.comboBoxGradientPumpA.Enabled = true;
					this.comboBoxGradientPumpB.Enabled = true;
					this.comboBoxGradientPumpC.Enabled = true;
					this.comboBoxGradientPumpD.Enabled = false;
					if (this.comboBoxGradientPumpD.Items.Count > 0)
					{
						this.comboBoxGradientPumpD.SelectedIndex = 0;
					}

					break;
				case 4:
					this.comboBoxGradientPumpA.Enabled = true;
					this.comboBoxGradientPumpB.Enabled = true;
					this.comboBoxGradientPumpC.Enabled = true;
					this.comboBoxGradientPumpD.Enabled = true;
					break;
			}
		}

		private static void OnDeserializeUnknownAttribute(object sender, XmlAttributeEventArgs e) =>
			Debug.LogErrorFormat(1, @"Unknown attribute: {0}=""{1}""", e.Attr.Name, e.Attr.Value);

		private static void OnDeserializeUnknownNode(object sender, XmlNodeEventArgs e) =>
			Debug.LogErrorFormat(1, "Unknown node: {0}, {1}", e.Name, e.Text);

		/// <summary>
		/// Pump modules in the instrument plus those in the model's extension modules. Two main
		/// pumps and one extension with one pump give 3.
		/// </summary>
		private int PumpsCount()
		{
			if (this.staticInstrumentConfiguration == null)
			{
				return 0;
			}

			var pumpsCount = this.staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;

			foreach (var ext in this.configurationObject.Instrument.ExtensionModules)
			{
				var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);
				pumpsCount += instrument.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;
			}

			return pumpsCount;
		}

		/// <summary>
		/// Pushes the model into the controls, after ChangeInstrumentType has set visibility and
		/// default detectors. Callers detach only the handlers listed in
		/// EnableDisableControlEvents, so the gradient, dose-in and regeneration combo handlers
		/// still run while InitializeGradientPumps rebinds.
		/// </summary>
		private void RefreshConfigurationSettings()
		{
			this.textBoxSerialNumber.Text = this.configurationObject.ConnectionInfo.Address;
			this.textBoxName.Text = this.configurationObject.DeviceName;
			this.ChangeInstrumentType();

			//no list of instruments..
			if (this.staticInstrumentConfiguration == null)
			{
				return;
			}

			this.comboBoxInstruments.SelectedValue = this.configurationObject.Instrument.FirmwareReplyType;

			// Each detector entry is routed by its own Index, not by list position. If both
			// entries carry the same Index, entry 0 is applied last and wins.
			if (this.configurationObject.Instrument.Detectors.Count > 1)
			{
				if (this.configurationObject.Instrument.Detectors[1].Index == 0)
				{
					this.comboBoxDetector1.SelectedValue = this.configurationObject.Instrument.Detectors[1].Type;
				}
				else
				{
					this.comboBoxDetector2.SelectedValue = this.configurationObject.Instrument.Detectors[1].Type;
				}
			}

			if (this.configurationObject.Instrument.Detectors.Count > 0)
			{
				if (this.configurationObject.Instrument.Detectors[0].Index == 0)
				{
					this.comboBoxDetector1.SelectedValue = this.configurationObject.Instrument.Detectors[0].Type;
				}
				else
				{
					this.comboBoxDetector2.SelectedValue = this.configurationObject.Instrument.Detectors[0].Type;
				}
			}

			var extModuleInstrument1 = this.configurationObject.Instrument.ExtensionModules.Find(ext => ext.Index == 0);
			if (extModuleInstrument1 != null)
			{
				this.comboBoxExt1.SelectedValue = extModuleInstrument1.FirmwareReplyType;
			}

			var extModuleInstrument2 = this.configurationObject.Instrument.ExtensionModules.Find(ext => ext.Index == 1);
			if (extModuleInstrument2 != null)
			{
				this.comboBoxExt2.SelectedValue = extModuleInstrument2.FirmwareReplyType;
			}

			var extModuleInstrument3 = this.configurationObject.Instrument.ExtensionModules.Find(ext => ext.Index == 2);
			if (extModuleInstrument3 != null)
			{
				this.comboBoxExt3.SelectedValue = extModuleInstrument3.FirmwareReplyType;
			}

			// Only MSB devices with Index 0 and 1 are shown; other indexes are ignored.
			foreach (var msbDevice in this.configurationObject.Instrument.MsbDevices)
			{
				switch (msbDevice.Index)
				{
					case 0:
						this.comboBoxMSB1.SelectedValue = msbDevice.Type;
						break;

					case 1:
						this.comboBoxMSB2.SelectedValue = msbDevice.Type;
						break;
				}
			}

			// false keeps the saved dose-in and regeneration XML, so InitializeDoseInControls and
			// InitializeRegenerationControls can restore it.
			this.InitializeGradientPumps(false);
			this.EnableDisableControls();
		}

		/// <summary>
		/// List.Remove takes out one null per call and returns false once none is left, so the loop
		/// strips all placeholders: [p1, null, p2, null] becomes [p1, p2].
		/// </summary>
		private void RemoveEmptyGradientPumps()
		{
			if (this.GradientPumpObject?.Gradient?.AllPumps == null)
			{
				return;
			}

			while (this.GradientPumpObject.Gradient.AllPumps.Remove(null))
			{
			}
		}

		/// <summary>
		/// Serializes with the runtime type so members of a derived type are written too. Any
		/// exception is logged and an empty string is returned.
		/// </summary>
		private static string Serialize(Dosino dosino)
		{
			Debug.Log(1, "Start");
			var serialized = string.Empty;

			try
			{
				var serializer = new XmlSerializer(dosino.GetType());
				using (var writer = new StringWriter())
				{
					serializer.Serialize(writer, dosino);
					serialized = writer.ToString();
				}
			}
			catch (Exception ex)
			{
				Debug.LogErrorFormat(1, "{0}", ex);
			}

			Debug.Log(1, "End");
			return serialized;
		}

		/// <summary>
		/// Opens the detector dialog only for a detector whose selected value is "18509010". The
		/// dialog is seeded from the model entry with the same Index, which
		/// UpdateDetectorConfiguration or UpdateConfigurationObject creates when a detector is
		/// selected. On OK, the cell constant is written back only when it differs by more than
		/// 0.01 (16.7 against 16.705 is left alone) and the thermostat only when unequal; each
		/// write sets Dirty.
		/// </summary>
		private void ShowDetectorConfigurationForm(int index)
		{
			if ((index == 0 && (string)this.comboBoxDetector1.SelectedValue == "18509010") ||
				(index == 1 && (string)this.comboBoxDetector2.SelectedValue == "18509010"))
			{
				var detectorConfig = new DetectorConfig
				{
					CellConstant = this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).CellConstant,
					Thermostat = this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).Thermostat,
					DetectorNumber = index + 1,
					ConfigurationObject = this.configurationObject
				};

				if (detectorConfig.ShowDialog(this) == DialogResult.OK)
				{
					if (Math.Abs(this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).CellConstant - detectorConfig.CellConstant) > 0.01)
					{
						this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).CellConstant = detectorConfig.CellConstant;
						this.Dirty = true;
					}

					if (this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).Thermostat != detectorConfig.Thermostat)
					{
						this.configurationObject.Instrument.Detectors.Find(det => det.Index == index).Thermostat = detectorConfig.Thermostat;
						this.Dirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Edits the Dosino of one MSB slot. DeviceId starts as 2 when both MSB combos hold a
		/// device, 1 when one does and 0 when none; volume starts as 10. An existing MSB entry
		/// overrides both, and a Volume that fails TryParse sets volume to 0. When the slot has no
		/// Dosino, one is created and added before the dialog opens, and it stays in the list
		/// whatever the dialog returns.
		/// </summary>
		private void ShowDosinoSettingsForm(int msbIndex)
		{
			var volume = 10;
			int deviceId;
			var serialNumber = string.Empty;

			if (this.comboBoxMSB1.SelectedIndex > 0 && this.comboBoxMSB2.SelectedIndex > 0)
			{
				deviceId = 2;
			}
			else if (this.comboBoxMSB1.SelectedIndex > 0 || this.comboBoxMSB2.SelectedIndex > 0)
			{
				deviceId = 1;
			}
			else
			{
				deviceId = 0;
			}

			var msbDevice = this.configurationObject.Instrument.MsbDevices.Find(dev => dev.Index == msbIndex);
			if (msbDevice != null)
			{
				if (msbDevice.Volume != null)
				{
					int.TryParse(msbDevice.Volume, out volume);
				}

				deviceId = msbDevice.DeviceId;
				serialNumber = msbDevice.Serial;
			}

			var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbIndex);

			if (dosino == null)
			{
				dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, deviceId, msbIndex, this.staticInstrumentConfiguration.FullDescription, serialNumber, "800", volume);
				this.configurationObject.Dosinos.Add(dosino);
			}
			else
			{
				if (string.IsNullOrEmpty(dosino.SerialNumber))
				{
					dosino.SerialNumber = serialNumber;
				}

				if (dosino.Volume == 0)
				{
					dosino.Volume = volume;
				}

				dosino.DeviceID = deviceId;
			}

			var dosinoSettings = new DosinoSettings.DosinoSettings
			{
				MethodDosino = DeepClone(dosino)
			};

			// On OK, the MSB entry is created or its volume updated, and the slot's Dosino is
			// replaced by a fresh copy of the dialog result. The list is then sorted by Index and
			// renumbered: Indexes 1 then 0 become DeviceID 1 for Index 0 and DeviceID 2 for Index
			// 1.
			if (dosinoSettings.ShowDialog(this) == DialogResult.OK)
			{
				// no msb-dosino device, creating new device from dosino
				if (msbDevice == null)
				{
					var device = new InstrumentMsbDevice
					{
						Type = msbIndex == 0 ? ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType : ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType,
						Index = msbIndex,
						Description = msbIndex == 0 ? ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).Description : ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).Description,
						Name = "DosUnits",
						DeviceId = deviceId,
						Volume = dosinoSettings.MethodDosino.Volume.ToString()
					};
					this.configurationObject.Instrument.MsbDevices.Add(device);
				}
				else
				//update MSB-Dosino device
				{
					msbDevice.Volume = dosinoSettings.MethodDosino.Volume.ToString();
				}

				// update dosino
				this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == msbIndex);
				dosino = DeepClone(dosinoSettings.MethodDosino);
				this.configurationObject.Dosinos.Add(dosino);

				this.configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));
				for (var i = 0; i < this.configurationObject.Dosinos.Count; i++)
				{
					this.configurationObject.Dosinos[i].DeviceID = i + 1;
				}
			}

			// The lists are rebuilt whatever the dialog result, keeping the saved dose-in and
			// regeneration XML.
			this.InitializeGradientPumps(false);
			dosinoSettings.Dispose();
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so a key is swallowed when it is a printable
		/// non-digit, or when it is printable and the box already holds six characters. Backspace
		/// and other control characters always pass; with "123456" in the box, typing 7 is blocked.
		/// </summary>
		private void TextBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) || this.textBoxSerialNumber.Text.Length >= 6 && !char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Dirty follows the comparison in both directions, so typing the stored serial number back
		/// sets it to false again.
		/// </summary>
		private void TextBoxSerialNumber_TextChanged(object sender, EventArgs e)
		{
			this.EnableDisableControls();
			this.Dirty = this.IsConfigChanged();
		}

		/// <summary>
		/// Assigns the Pump matched by display name to slot 0..3 (A..D) and rebuilds AllPumps. A
		/// name without a match stores null in that slot. Without a gradient object nothing is
		/// stored.
		/// </summary>
		private void UpdateActiveGradientPumps(int index, string name)
		{
			var pump = this.GetGradientPump(name);
			if (this.GradientPumpObject?.Gradient == null)
			{
				return;
			}

			switch (index)
			{
				case 0:
					this.GradientPumpObject.Gradient.PumpA = pump;
					break;

				case 1:
					this.GradientPumpObject.Gradient.PumpB = pump;
					break;

				case 2:
					this.GradientPumpObject.Gradient.PumpC = pump;
					break;

				case 3:
					this.GradientPumpObject.Gradient.PumpD = pump;
					break;
			}

			this.UpdateGradientPumps();
		}

		/// <summary>
		/// Creates a Dosino for each MSB device of type "800" that has no Dosino with the same
		/// Index yet; existing Dosinos are kept unchanged. The device Volume must be an integer
		/// string for int.Parse.
		/// </summary>
		private void UpdateDosinoCollection()
		{
			Debug.Log(1, string.Empty);

			if (this.configurationObject.Instrument?.MsbDevices == null)
			{
				return;
			}

			foreach (var msbDevice in this.configurationObject.Instrument.MsbDevices)
			{
				if (msbDevice.Type != "800")
				{
					continue;
				}

				var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);

				if (dosino == null)
				{
					dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, msbDevice.DeviceId, msbDevice.Index, this.staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", int.Parse(msbDevice.Volume));
					this.configurationObject.Dosinos.Add(dosino);
				}
			}
		}

		/// <summary>
		/// Writes every control into configurationObject, then regenerates the gradient, dose-in
		/// and regeneration XML; it dereferences staticInstrumentConfiguration. Extension modules,
		/// MSB devices and detectors are cleared and rebuilt from the combos, carrying over
		/// per-index values from the old entries.
		/// </summary>
		private void UpdateConfigurationObject()
		{
			this.configurationObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.staticInstrumentConfiguration.FirmwareReplyType).AutoConfigId;
			this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
			this.configurationObject.SerialNumber = this.textBoxSerialNumber.Text;
			this.configurationObject.Instrument.FirmwareReplyType = this.staticInstrumentConfiguration.FirmwareReplyType;
			this.configurationObject.DeviceName = this.textBoxName.Text;
			this.configurationObject.Instrument.ExtensionModules.Clear();

			if (this.comboBoxExt1.SelectedIndex > 0)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt1.SelectedItem).FirmwareReplyType,
					Index = 0
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}

			if (this.comboBoxExt2.SelectedIndex > 0)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt2.SelectedItem).FirmwareReplyType,
					Index = 1
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}

			if (this.comboBoxExt3.SelectedIndex > 0 && this.staticInstrumentConfiguration.MaxExtModule == 3)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt3.SelectedItem).FirmwareReplyType,
					Index = 2
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}

			// Volume and serial of each MSB slot, saved by Index before the list is cleared. A
			// slot without an entry starts with volume "0" and an empty serial.
			var volumes = new[] { "0", "0" };
			var serials = new[] { string.Empty, string.Empty };

			foreach (var msbDevice in this.configurationObject.Instrument.MsbDevices)
			{
				switch (msbDevice.Index)
				{
					case 0:
						volumes[0] = msbDevice.Volume;
						serials[0] = msbDevice.Serial;
						break;

					case 1:
						volumes[1] = msbDevice.Volume;
						serials[1] = msbDevice.Serial;
						break;
				}
			}

			this.configurationObject.Instrument.MsbDevices.Clear();

			// The rebuilt device's Name follows its type: "RemBox" for "770", "DosUnits"
			// otherwise.
			if (this.comboBoxMSB1.SelectedIndex > 0)
			{
				var msbDevice = new InstrumentMsbDevice
				{
					Type = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType,
					Index = 0,
					Description = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).Description,
					Name = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "770" ? "RemBox" : "DosUnits",
					DeviceId = 1,
					Serial = serials[0],
					Volume = volumes[0]
				};

				this.configurationObject.Instrument.MsbDevices.Add(msbDevice);

				// update Dosino
				if (msbDevice.Type == "800")
				{
					// check for existing dosino first
					var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == 0);

					// An existing Dosino for this slot is kept with its settings. A new one takes
					// serial and volume from the rebuilt device, whose Volume string must be
					// accepted by int.Parse.
					if (dosino == null)
					{
						dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, msbDevice.DeviceId, 0, this.staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", int.Parse(msbDevice.Volume));

						// add
						this.configurationObject.Dosinos.Add(dosino);
					}
				}
				//remove dosino
				else
				{
					// A slot that is empty or not "800" loses its Dosino.
					this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 0);
				}
			}
			//remove dosino
			else
			{
				this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 0);
			}

			// Slot 2 gets DeviceId 2 when slot 1 is in use and 1 otherwise; MSB1 None with MSB2
			// set gives MSB2 DeviceId 1.
			if (this.comboBoxMSB2.SelectedIndex > 0)
			{
				var msbDevice = new InstrumentMsbDevice
				{
					Type = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType,
					Index = 1,
					Description = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).Description,
					Name = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "770" ? "RemBox" : "DosUnits",
					DeviceId = this.comboBoxMSB1.SelectedIndex > 0 ? 2 : 1,
					Serial = serials[1],
					Volume = volumes[1]
				};

				this.configurationObject.Instrument.MsbDevices.Add(msbDevice);

				//update Dosino
				if (msbDevice.Type == "800")
				{
					// check for existing dosino first
					var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == 1);

					if (dosino == null)
					{
						dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, msbDevice.DeviceId, 1, this.staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", int.Parse(msbDevice.Volume));

						// add
						this.configurationObject.Dosinos.Add(dosino);
					}
				}
				//remove dosino
				else
				{
					this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 1);
				}
			}
			//remove dosino
			else
			{
				this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 1);
			}

			// Cell constants and thermostats survive the rebuild by Index. A detector without a
			// previous entry gets 16.7 and 5, the same defaults as in UpdateDetectorConfiguration.
			var cellConstant1 = this.configurationObject.Instrument.Detectors.Exists(det => det.Index == 0)
								? this.configurationObject.Instrument.Detectors.Find(det => det.Index == 0).CellConstant
								: 16.7;

			var cellConstant2 = this.configurationObject.Instrument.Detectors.Exists(det => det.Index == 1)
								? this.configurationObject.Instrument.Detectors.Find(det => det.Index == 1).CellConstant
								: 16.7;

			var thermostat1 = this.configurationObject.Instrument.Detectors.Exists(det => det.Index == 0)
				? this.configurationObject.Instrument.Detectors.Find(det => det.Index == 0).Thermostat
				: 5;

			var thermostat2 = this.configurationObject.Instrument.Detectors.Exists(det => det.Index == 1)
				? this.configurationObject.Instrument.Detectors.Find(det => det.Index == 1).Thermostat
				: 5;

			this.configurationObject.Instrument.Detectors.Clear();

			if (this.comboBoxDetector1.SelectedIndex > 0)
			{
				var instrumentDetector = new InstrumentDetector
				{
					Type = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector1.SelectedItem).Type,
					Description = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector1.SelectedItem).Description,
					Name = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector1.SelectedItem).Name,
					CellConstant = cellConstant1,
					Thermostat = thermostat1,
					Index = 0
				};

				this.configurationObject.Instrument.Detectors.Add(instrumentDetector);
			}

			if (this.comboBoxDetector2.SelectedIndex > 0)
			{
				var instrumentDetector = new InstrumentDetector
				{
					Type = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector2.SelectedItem).Type,
					Description = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector2.SelectedItem).Description,
					Name = ((InstrumentsInstrumentModulesModule)this.comboBoxDetector2.SelectedItem).Name,
					CellConstant = cellConstant2,
					Thermostat = thermostat2,
					Index = 1
				};

				this.configurationObject.Instrument.Detectors.Add(instrumentDetector);
			}

			// Runs last because Dosinos is final only now, and the dose-in and regeneration
			// updates resolve dosino combo positions against that list.
			this.UpdateGradientPumpObject();
			this.UpdateDoseInObject();
			this.UpdateRegenerationObject();
		}

		/// <summary>
		/// Adds a detector entry with default values only when none exists for this index. An
		/// existing entry keeps its Type, cell constant and thermostat until
		/// UpdateConfigurationObject rebuilds it from the combo. "None" (index 0) removes the
		/// entry.
		/// </summary>
		private void UpdateDetectorConfiguration(ComboBox comboBox, int detectorIndex)
		{
			if (comboBox.SelectedIndex > 0)
			{
				// new device?
				if (!this.configurationObject.Instrument.Detectors.Exists(det => det.Index == detectorIndex))
				{
					var instrumentDetector = new InstrumentDetector
					{
						Type = ((InstrumentsInstrumentModulesModule)comboBox.SelectedItem).Type,
						Description = ((InstrumentsInstrumentModulesModule)comboBox.SelectedItem).Description,
						Name = ((InstrumentsInstrumentModulesModule)comboBox.SelectedItem).Name,
						CellConstant = 16.7,
						Thermostat = 5,
						Index = detectorIndex
					};

					this.configurationObject.Instrument.Detectors.Add(instrumentDetector);
				}
			}
			else // none
			{
				this.configurationObject.Instrument.Detectors.RemoveAll(det => det.Index == detectorIndex);
			}
		}

		/// <summary>
		/// Adds a Dosino for the slot only when none exists and the model has an MSB device for
		/// that Index with a non-null Volume; a Volume that fails TryParse gives 0. The list is
		/// then sorted by Index and DeviceID is renumbered from 1.
		/// </summary>
		private void AddDosino(int msbIndex)
		{
			// update dosino
			var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbIndex);
			if (dosino != null)
			{
				return;
			}

			var msbDevice = this.configurationObject.Instrument.MsbDevices.Find(dev => dev.Index == msbIndex);
			if (msbDevice == null)
			{
				return;
			}

			if (msbDevice.Volume == null)
			{
				return;
			}

			_ = int.TryParse(msbDevice.Volume, out var volume);
			var deviceId = msbDevice.DeviceId;
			var serialNumber = msbDevice.Serial;

			dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, deviceId, msbIndex, this.staticInstrumentConfiguration.FullDescription, serialNumber, "800", volume);
			this.configurationObject.Dosinos.Add(dosino);

			this.configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));
			for (var i = 0; i < this.configurationObject.Dosinos.Count; i++)
			{
				this.configurationObject.Dosinos[i].DeviceID = i + 1;
			}
		}

		/// <summary>
		/// Removes the slot's Dosino and MSB device and renumbers the remaining DeviceID and
		/// DeviceId values from 1 in Index order. Removing slot 0 from devices at Index 0 and 1
		/// leaves Index 1 with DeviceId 1. Dose-in and regeneration data are discarded, since their
		/// stored dosino positions would otherwise point at shifted list entries.
		/// </summary>
		private void RemoveDosino(int msbIndex)
		{
			// update dosino
			var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbIndex);
			if (dosino != null)
			{
				this.configurationObject.Dosinos.Remove(dosino);

				this.configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));
				for (var i = 0; i < this.configurationObject.Dosinos.Count; i++)
				{
					this.configurationObject.Dosinos[i].DeviceID = i + 1;
				}
			}

			// update msb-dosino device
			var msbDevice = this.configurationObject.Instrument.MsbDevices.Find(dos => dos.Index == msbIndex);
			if (msbDevice != null)
			{
				this.configurationObject.Instrument.MsbDevices.Remove(msbDevice);

				this.configurationObject.Instrument.MsbDevices.Sort((x, y) => x.Index.CompareTo(y.Index));
				for (var i = 0; i < this.configurationObject.Instrument.MsbDevices.Count; i++)
				{
					this.configurationObject.Instrument.MsbDevices[i].DeviceId = i + 1;
				}
			}

			// free dose-in object
			this.DoseInDataObject = null;
			this.configurationObject.Instrument.DoseIn = string.Empty;

			// free regeneration object
			this.RegenerationObject = null;
			this.configurationObject.Instrument.Regeneration = string.Empty;
		}

		/// <summary>
		/// Same extension-module rebuild as in UpdateConfigurationObject, without touching anything
		/// else. Ext3 counts only for an instrument with MaxExtModule 3.
		/// </summary>
		private void UpdateExtensionModules()
		{
			this.configurationObject.Instrument.ExtensionModules.Clear();

			if (this.comboBoxExt1.SelectedIndex > 0)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt1.SelectedItem).FirmwareReplyType,
					Index = 0
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}

			if (this.comboBoxExt2.SelectedIndex > 0)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt2.SelectedItem).FirmwareReplyType,
					Index = 1
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}

			if (this.comboBoxExt3.SelectedIndex > 0 && this.staticInstrumentConfiguration.MaxExtModule == 3)
			{
				var extInstrument = new InstrumentExtensionModule
				{
					FirmwareReplyType = ((InstrumentsInstrument)this.comboBoxExt3.SelectedItem).FirmwareReplyType,
					Index = 2
				};

				this.configurationObject.Instrument.ExtensionModules.Add(extInstrument);
			}
		}

		/// <summary>
		/// Rebuilds AllPumps in PumpGradientList order. A listed pump whose Index equals that of
		/// the pump in slot A, B, C or D is replaced by that slot's Pump object, once per matching
		/// slot. Any other pump is added with Active true and IsPartOfGradient false.
		/// </summary>
		private void UpdateGradientPumps()
		{
			if (this.GradientPumpObject?.Gradient == null)
			{
				return;
			}


			this.GradientPumpObject?.Gradient.AllPumps.Clear();

			foreach (var item in this.PumpGradientList)
			{
				var found = false;
				var pump = item.Pump;

				if (this.GradientPumpObject.Gradient.PumpA != null && pump.Index == this.GradientPumpObject.Gradient.PumpA.Index)
				{
					this.GradientPumpObject?.Gradient.AllPumps.Add(this.GradientPumpObject.Gradient.PumpA);
					found = true;
				}

				if (this.GradientPumpObject.Gradient.PumpB != null && pump.Index == this.GradientPumpObject.Gradient.PumpB.Index)
				{
					this.GradientPumpObject?.Gradient.AllPumps.Add(this.GradientPumpObject.Gradient.PumpB);
					found = true;
				}

				if (this.GradientPumpObject.Gradient.PumpC != null && pump.Index == this.GradientPumpObject.Gradient.PumpC.Index)
				{
					this.GradientPumpObject?.Gradient.AllPumps.Add(this.GradientPumpObject.Gradient.PumpC);
					found = true;
				}

				if (this.GradientPumpObject.Gradient.PumpD != null && pump.Index == this.GradientPumpObject.Gradient.PumpD.Index)
				{
					this.GradientPumpObject?.Gradient.AllPumps.Add(this.GradientPumpObject.Gradient.PumpD);
					found = true;
				}

				if (found)
				{
					continue;
				}

				pump.Active = true;
				pump.IsPartOfGradient = false;
				this.GradientPumpObject?.Gradient.AllPumps.Add(pump);
			}
		}

		/// <summary>
		/// Copies the eight dose-in combo indexes into DoseInDataObject and resets the four
		/// gradient entries. For each slot with a dosino chosen, it attaches Dosinos[index - 1] and
		/// marks that same Dosino object in the model with PartOf DoseIn; dosino combo B at index 2
		/// attaches Dosinos[1]. Without a dose-in object, the XML is cleared.
		/// </summary>
		private void UpdateDoseInObject()
		{
			if (this.DoseInDataObject == null)
			{
				// nothing to update, clean xml
				this.configurationObject.Instrument.DoseIn = string.Empty;
				return;
			}

			// update pumps
			this.DoseInDataObject.Pumps = new List<int>
			{
				this.comboBoxDoseInPumpA.SelectedIndex,
				this.comboBoxDoseInPumpB.SelectedIndex,
				this.comboBoxDoseInPumpC.SelectedIndex,
				this.comboBoxDoseInPumpD.SelectedIndex
			};

			// update dosinos
			this.DoseInDataObject.Dosinos = new List<int>
			{
				this.comboBoxDoseInDosinoA.SelectedIndex,
				this.comboBoxDoseInDosinoB.SelectedIndex,
				this.comboBoxDoseInDosinoC.SelectedIndex,
				this.comboBoxDoseInDosinoD.SelectedIndex
			};

			// intialize dose-in gradient data
			if (this.DoseInDataObject.DoseInGradientData == null)
			{
				this.DoseInDataObject.DoseInGradientData = new List<DoseIn.DoseInGradientData>();
			}

			this.DoseInDataObject.DoseInGradientData.Clear();

			for (var i = 0; i < 4; i++)
			{
				this.DoseInDataObject.DoseInGradientData.Add(new DoseIn.DoseInGradientData());
			}

			// set dosino
			if (this.comboBoxDoseInDosinoA.SelectedIndex > 0)
			{
				if (this.DoseInDataObject.Dosinos?.Count > 0)
				{
					// index for A
					var pos = this.DoseInDataObject.Dosinos[0] - 1;
					var dos = this.GetDosino(pos);
					dos.PartOf = PartOfEnum.DoseIn;
					this.DoseInDataObject.DoseInGradientData[0].GradientDosino = dos;
				}
			}

			if (this.comboBoxDoseInDosinoB.SelectedIndex > 0)
			{
				if (this.DoseInDataObject.Dosinos?.Count > 1)
				{
					// index for B
					var pos = this.DoseInDataObject.Dosinos[1] - 1;
					var dos = this.GetDosino(pos);
					dos.PartOf = PartOfEnum.DoseIn;
					this.DoseInDataObject.DoseInGradientData[1].GradientDosino = dos;
				}
			}

			if (this.comboBoxDoseInDosinoC.SelectedIndex > 0)
			{
				if (this.DoseInDataObject.Dosinos?.Count > 2)
				{
					// index for C
					var pos = this.DoseInDataObject.Dosinos[2] - 1;
					var dos = this.GetDosino(pos);
					dos.PartOf = PartOfEnum.DoseIn;
					this.DoseInDataObject.DoseInGradientData[2].GradientDosino = dos;
				}
			}

			if (this.comboBoxDoseInDosinoD.SelectedIndex > 0)
			{
				if (this.DoseInDataObject.Dosinos?.Count > 3)
				{
					// index for D
					var pos = this.DoseInDataObject.Dosinos[3] - 1;
					var dos = this.GetDosino(pos);
					dos.PartOf = PartOfEnum.DoseIn;
					this.DoseInDataObject.DoseInGradientData[3].GradientDosino = dos;
				}
			}

			this.configurationObject.Instrument.DoseIn = this.DoseInDataObject.Xml();
		}

		/// <summary>
		/// Copies the gradient combo indexes and strips null placeholders. It sets UseStartUpTime
		/// when StartUpTime &gt; 0, sets NumberOfPumps to the total pump count, and defaults
		/// EluentAStartPercentage to 100 when it is 0, then serializes the result into
		/// Instrument.GradientPump. Without an object, the saved XML is left as it is.
		/// </summary>
		private void UpdateGradientPumpObject()
		{
			if (this.GradientPumpObject == null)
			{
				return;
			}

			// update pumps
			this.GradientPumpObject.Pumps = new List<int>
			{
				this.comboBoxGradientPumpA.SelectedIndex,
				this.comboBoxGradientPumpB.SelectedIndex,
				this.comboBoxGradientPumpC.SelectedIndex,
				this.comboBoxGradientPumpD.SelectedIndex
			};

			// update gradient
			if (this.GradientPumpObject.Gradient != null)
			{
				// remove empty items first
				this.RemoveEmptyGradientPumps();
				this.GradientPumpObject.Gradient.UseStartUpTime = this.GradientPumpObject.Gradient.StartUpTime > 0;

				var count = 0;
				if (this.GradientPumpObject.Gradient.AllPumps != null)
				{
					count = this.PumpsCount();
				}

				this.GradientPumpObject.Gradient.NumberOfPumps = count;
				if (this.GradientPumpObject.Gradient.EluentAStartPercentage == 0)
				{
					this.GradientPumpObject.Gradient.EluentAStartPercentage = 100;
				}
			}

			// convert object to xml settings
			this.configurationObject.Instrument.GradientPump = this.GradientPumpObject.Xml();
		}

		/// <summary>
		/// Copies the eight regeneration combo indexes and rebuilds MsmModules from the chosen
		/// suppressors, each paired through GetMsm with Dosinos[index - 1]. Without a regeneration
		/// object, the XML is cleared.
		/// </summary>
		private void UpdateRegenerationObject()
		{
			if (this.RegenerationObject == null)
			{
				// nothing to update, clean xml
				this.configurationObject.Instrument.Regeneration = string.Empty;
				return;
			}

			// update suppressors
			this.RegenerationObject.Msms = new List<int>
			{
				this.comboBoxRegenerationMsmA.SelectedIndex,
				this.comboBoxRegenerationMsmB.SelectedIndex,
				this.comboBoxRegenerationMsmC.SelectedIndex,
				this.comboBoxRegenerationMsmD.SelectedIndex
			};

			// update dosinos
			this.RegenerationObject.Dosinos = new List<int>
			{
				this.comboBoxRegenerationDosinoA.SelectedIndex,
				this.comboBoxRegenerationDosinoB.SelectedIndex,
				this.comboBoxRegenerationDosinoC.SelectedIndex,
				this.comboBoxRegenerationDosinoD.SelectedIndex
			};

			this.RegenerationObject.MsmModules ??= new List<Msm>();

			this.RegenerationObject.MsmModules.Clear();

			// set dosino for suppressor
			if (this.comboBoxRegenerationMsmA.SelectedIndex > 0)
			{
				if (this.RegenerationObject.Dosinos?.Count > 0)
				{
					// index for A
					var pos = this.RegenerationObject.Dosinos[0] - 1;
					var dos = this.GetDosino(pos);

					this.RegenerationObject.MsmModules.Add(this.GetMsm(this.comboBoxRegenerationMsmA.SelectedIndex, dos));
				}
			}

			if (this.comboBoxRegenerationMsmB.SelectedIndex > 0)
			{
				if (this.RegenerationObject.Dosinos?.Count > 1)
				{
					// index for B
					var pos = this.RegenerationObject.Dosinos[1] - 1;
					var dos = this.GetDosino(pos);

					this.RegenerationObject.MsmModules.Add(this.GetMsm(this.comboBoxRegenerationMsmB.SelectedIndex, dos));
				}
			}

			if (this.comboBoxRegenerationMsmC.SelectedIndex > 0)
			{
				if (this.RegenerationObject.Dosinos?.Count > 2)
				{
					// index for C
					var pos = this.RegenerationObject.Dosinos[2] - 1;
					var dos = this.GetDosino(pos);

					this.RegenerationObject.MsmModules.Add(this.GetMsm(this.comboBoxRegenerationMsmC.SelectedIndex, dos));
				}
			}

			if (this.comboBoxRegenerationMsmD.SelectedIndex > 0)
			{
				if (this.RegenerationObject.Dosinos?.Count > 3)
				{
					// index for D
					var pos = this.RegenerationObject.Dosinos[3] - 1;
					var dos = this.GetDosino(pos);

					this.RegenerationObject.MsmModules.Add(this.GetMsm(this.comboBoxRegenerationMsmD.SelectedIndex, dos));
				}
			}

			this.configurationObject.Instrument.Regeneration = this.RegenerationObject.Xml();
		}

		/// <summary>
		/// Recollects the indexes of all eight dosino combos across dose-in and regeneration, with
		/// Contains dropping duplicates. Entries of 0 or -1 change nothing, because
		/// IsDosinoItemDisabled ignores 0 and no item has index -1. The sender only decides whether
		/// the rebuild happens.
		/// </summary>
		private void UpdateSelectedDosinos(object sender)
		{
			if (((ComboBox)sender).SelectedIndex < 0)
			{
				return;
			}

			this.SelectedDosinos.Clear();

			if (!this.SelectedDosinos.Contains(this.comboBoxDoseInDosinoA.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxDoseInDosinoA.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxDoseInDosinoB.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxDoseInDosinoB.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxDoseInDosinoC.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxDoseInDosinoC.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxDoseInDosinoD.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxDoseInDosinoD.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxRegenerationDosinoA.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxRegenerationDosinoA.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxRegenerationDosinoB.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxRegenerationDosinoB.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxRegenerationDosinoC.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxRegenerationDosinoC.SelectedIndex);
			}

			if (!this.SelectedDosinos.Contains(this.comboBoxRegenerationDosinoD.SelectedIndex))
			{
				this.SelectedDosinos.Add(this.comboBoxRegenerationDosinoD.SelectedIndex);
			}
		}

		/// <summary>
		/// Same rebuild for the four suppressor combos.
		/// </summary>
		private void UpdateSelectedMsms(object sender)
		{
			if (((ComboBox)sender).SelectedIndex < 0)
			{
				return;
			}

			this.SelectedMsms.Clear();

			if (!this.SelectedMsms.Contains(this.comboBoxRegenerationMsmA.SelectedIndex))
			{
				this.SelectedMsms.Add(this.comboBoxRegenerationMsmA.SelectedIndex);
			}

			if (!this.SelectedMsms.Contains(this.comboBoxRegenerationMsmB.SelectedIndex))
			{
				this.SelectedMsms.Add(this.comboBoxRegenerationMsmB.SelectedIndex);
			}

			if (!this.SelectedMsms.Contains(this.comboBoxRegenerationMsmC.SelectedIndex))
			{
				this.SelectedMsms.Add(this.comboBoxRegenerationMsmC.SelectedIndex);
			}

			if (!this.SelectedMsms.Contains(this.comboBoxRegenerationMsmD.SelectedIndex))
			{
				this.SelectedMsms.Add(this.comboBoxRegenerationMsmD.SelectedIndex);
			}
		}

		/// <summary>
		/// One pool covers the four gradient and the four dose-in pump combos.
		/// </summary>
		private void UpdateSelectedPumps(object sender)
		{
			if (((ComboBox)sender).SelectedIndex < 0)
			{
				return;
			}

			this.SelectedPumps.Clear();

			if (!this.SelectedPumps.Contains(this.comboBoxGradientPumpA.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxGradientPumpA.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxGradientPumpB.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxGradientPumpB.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxGradientPumpC.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxGradientPumpC.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxGradientPumpD.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxGradientPumpD.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxDoseInPumpA.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxDoseInPumpA.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxDoseInPumpB.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxDoseInPumpB.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxDoseInPumpC.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxDoseInPumpC.SelectedIndex);
			}

			if (!this.SelectedPumps.Contains(this.comboBoxDoseInPumpD.SelectedIndex))
			{
				this.SelectedPumps.Add(this.comboBoxDoseInPumpD.SelectedIndex);
			}
		}

		/// <summary>
		/// Hides the whole tab control when all three tabs are hidden and shows it when any tab is
		/// visible.
		/// </summary>
		private void UpdateTabControlVisibility()
		{
			var visible = false;
			foreach (var tab in this.ultraTabControl.Tabs)
			{
				if (!tab.Visible)
				{
					continue;
				}

				visible = true;
				break;
			}

			this.ultraTabControl.Visible = visible;
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Releases the designer container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Tabs are added as Gradient, DoseInGradient and Regeneration, so
		/// Tabs[0], Tabs[1] and Tabs[2] in the code above address them in that order. The pump,
		/// dosino and suppressor combos are OwnerDrawFixed so the DrawItem handlers can grey taken
		/// items. The spin box starts at 2 with range 2 to 4, and comboBoxInstruments gets no
		/// handler here.
		/// </summary>
		private void InitializeComponent()
		{
			var appearance3 = new Infragistics.Win.Appearance();
			var resources = new ComponentResourceManager(typeof(ConfigUI));
			this.ultraTabPageControlGradient = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraGroupBoxGradientPumps = new Infragistics.Win.Misc.UltraGroupBox();
			this.labelGradientEluentName = new Label();
			this.labelGradientPumpName = new Label();
			this.textBoxGradientEluentD = new TextBox();
			this.textBoxGradientEluentC = new TextBox();
			this.textBoxGradientEluentB = new TextBox();
			this.textBoxGradientEluentA = new TextBox();
			this.comboBoxGradientPumpD = new ComboBox();
			this.labelGradientPumpD = new Label();
			this.comboBoxGradientPumpC = new ComboBox();
			this.labelGradientPumpC = new Label();
			this.comboBoxGradientPumpB = new ComboBox();
			this.labelGradientPumpB = new Label();
			this.comboBoxGradientPumpA = new ComboBox();
			this.labelGradientPumpA = new Label();
			this.labelGradientNumberOfPumps = new Label();
			this.numericUpDownGradientNumberOfPumps = new NumericUpDown();
			this.ultraTabPageControlDoseIn = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraGroupBoxDoseIn = new Infragistics.Win.Misc.UltraGroupBox();
			this.comboBoxDoseInDosinoD = new ComboBox();
			this.comboBoxDoseInDosinoC = new ComboBox();
			this.comboBoxDoseInDosinoB = new ComboBox();
			this.comboBoxDoseInDosinoA = new ComboBox();
			this.labelRegenerationPumpName = new Label();
			this.labelDoseInPumpName = new Label();
			this.comboBoxDoseInPumpD = new ComboBox();
			this.comboBoxDoseInPumpC = new ComboBox();
			this.comboBoxDoseInPumpB = new ComboBox();
			this.comboBoxDoseInPumpA = new ComboBox();
			this.ultraTabPageControlRegeneration = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.ultraGroupBoxRegeneration = new Infragistics.Win.Misc.UltraGroupBox();
			this.comboBoxRegenerationDosinoD = new ComboBox();
			this.comboBoxRegenerationDosinoC = new ComboBox();
			this.comboBoxRegenerationDosinoB = new ComboBox();
			this.comboBoxRegenerationDosinoA = new ComboBox();
			this.label5 = new Label();
			this.labelRegenerationMsmName = new Label();
			this.comboBoxRegenerationMsmD = new ComboBox();
			this.comboBoxRegenerationMsmC = new ComboBox();
			this.comboBoxRegenerationMsmB = new ComboBox();
			this.comboBoxRegenerationMsmA = new ComboBox();
			this.panelDummy = new Panel();
			this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraGroupBoxExtensionModules = new Infragistics.Win.Misc.UltraGroupBox();
			this.comboBoxExt1 = new ComboBox();
			this.comboBoxExt3 = new ComboBox();
			this.labelExt1 = new Label();
			this.labelExt3 = new Label();
			this.labelExt2 = new Label();
			this.comboBoxExt2 = new ComboBox();
			this.ultraGroupBoxMSB = new Infragistics.Win.Misc.UltraGroupBox();
			this.buttonConfigureMSB2 = new Button();
			this.comboBoxMSB1 = new ComboBox();
			this.comboBoxMSB2 = new ComboBox();
			this.labelMSB1 = new Label();
			this.labelMSB2 = new Label();
			this.buttonConfigureMSB1 = new Button();
			this.ultraGroupBoxDetectors = new Infragistics.Win.Misc.UltraGroupBox();
			this.buttonConfigureDetector2 = new Button();
			this.comboBoxDetector1 = new ComboBox();
			this.comboBoxDetector2 = new ComboBox();
			this.labelDetector1 = new Label();
			this.labelDetector2 = new Label();
			this.buttonConfigureDetector1 = new Button();
			this.ultraGroupBoxCommunication = new Infragistics.Win.Misc.UltraGroupBox();
			this.labelType = new Label();
			this.textBoxSerialNumber = new TextBox();
			this.comboBoxInstruments = new ComboBox();
			this.labelName = new Label();
			this.labelSerial = new Label();
			this.textBoxName = new TextBox();
			ultraTabPageControlGradient.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxGradientPumps).BeginInit();
			ultraGroupBoxGradientPumps.SuspendLayout();
			((ISupportInitialize)numericUpDownGradientNumberOfPumps).BeginInit();
			ultraTabPageControlDoseIn.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxDoseIn).BeginInit();
			ultraGroupBoxDoseIn.SuspendLayout();
			ultraTabPageControlRegeneration.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxRegeneration).BeginInit();
			ultraGroupBoxRegeneration.SuspendLayout();
			panelDummy.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxOptions).BeginInit();
			ultraGroupBoxOptions.SuspendLayout();
			((ISupportInitialize)ultraTabControl).BeginInit();
			ultraTabControl.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxExtensionModules).BeginInit();
			ultraGroupBoxExtensionModules.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxMSB).BeginInit();
			ultraGroupBoxMSB.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxDetectors).BeginInit();
			ultraGroupBoxDetectors.SuspendLayout();
			((ISupportInitialize)ultraGroupBoxCommunication).BeginInit();
			ultraGroupBoxCommunication.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControlGradient
			// 
			ultraTabPageControlGradient.Controls.Add(ultraGroupBoxGradientPumps);
			resources.ApplyResources(ultraTabPageControlGradient, "ultraTabPageControlGradient");
			ultraTabPageControlGradient.Name = "ultraTabPageControlGradient";
			// 
			// ultraGroupBoxGradientPumps
			// 
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientEluentName);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientPumpName);
			ultraGroupBoxGradientPumps.Controls.Add(textBoxGradientEluentD);
			ultraGroupBoxGradientPumps.Controls.Add(textBoxGradientEluentC);
			ultraGroupBoxGradientPumps.Controls.Add(textBoxGradientEluentB);
			ultraGroupBoxGradientPumps.Controls.Add(textBoxGradientEluentA);
			ultraGroupBoxGradientPumps.Controls.Add(comboBoxGradientPumpD);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientPumpD);
			ultraGroupBoxGradientPumps.Controls.Add(comboBoxGradientPumpC);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientPumpC);
			ultraGroupBoxGradientPumps.Controls.Add(comboBoxGradientPumpB);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientPumpB);
			ultraGroupBoxGradientPumps.Controls.Add(comboBoxGradientPumpA);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientPumpA);
			ultraGroupBoxGradientPumps.Controls.Add(labelGradientNumberOfPumps);
			ultraGroupBoxGradientPumps.Controls.Add(numericUpDownGradientNumberOfPumps);
			resources.ApplyResources(ultraGroupBoxGradientPumps, "ultraGroupBoxGradientPumps");
			appearance3.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxGradientPumps.HeaderAppearance = appearance3;
			ultraGroupBoxGradientPumps.Name = "ultraGroupBoxGradientPumps";
			// 
			// labelGradientEluentName
			// 
			resources.ApplyResources(labelGradientEluentName, "labelGradientEluentName");
			labelGradientEluentName.Name = "labelGradientEluentName";
			// 
			// labelGradientPumpName
			// 
			resources.ApplyResources(labelGradientPumpName, "labelGradientPumpName");
			labelGradientPumpName.Name = "labelGradientPumpName";
			// 
			// textBoxGradientEluentD
			// 
			resources.ApplyResources(textBoxGradientEluentD, "textBoxGradientEluentD");
			textBoxGradientEluentD.Name = "textBoxGradientEluentD";
			// 
			// textBoxGradientEluentC
			// 
			resources.ApplyResources(textBoxGradientEluentC, "textBoxGradientEluentC");
			textBoxGradientEluentC.Name = "textBoxGradientEluentC";
			// 
			// textBoxGradientEluentB
			// 
			resources.ApplyResources(textBoxGradientEluentB, "textBoxGradientEluentB");
			textBoxGradientEluentB.Name = "textBoxGradientEluentB";
			// 
			// textBoxGradientEluentA
			// 
			resources.ApplyResources(textBoxGradientEluentA, "textBoxGradientEluentA");
			textBoxGradientEluentA.Name = "textBoxGradientEluentA";
			// 
			// comboBoxGradientPumpD
			// 
			comboBoxGradientPumpD.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxGradientPumpD.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxGradientPumpD.FormattingEnabled = true;
			resources.ApplyResources(comboBoxGradientPumpD, "comboBoxGradientPumpD");
			comboBoxGradientPumpD.Name = "comboBoxGradientPumpD";
			comboBoxGradientPumpD.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxGradientPumpD.SelectedIndexChanged += this.ComboBoxGradientPumpD_SelectedIndexChanged;
			// 
			// labelGradientPumpD
			// 
			resources.ApplyResources(labelGradientPumpD, "labelGradientPumpD");
			labelGradientPumpD.Name = "labelGradientPumpD";
			// 
			// comboBoxGradientPumpC
			// 
			comboBoxGradientPumpC.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxGradientPumpC.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxGradientPumpC.FormattingEnabled = true;
			resources.ApplyResources(comboBoxGradientPumpC, "comboBoxGradientPumpC");
			comboBoxGradientPumpC.Name = "comboBoxGradientPumpC";
			comboBoxGradientPumpC.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxGradientPumpC.SelectedIndexChanged += this.ComboBoxGradientPumpC_SelectedIndexChanged;
			// 
			// labelGradientPumpC
			// 
			resources.ApplyResources(labelGradientPumpC, "labelGradientPumpC");
			labelGradientPumpC.Name = "labelGradientPumpC";
			// 
			// comboBoxGradientPumpB
			// 
			comboBoxGradientPumpB.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxGradientPumpB.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxGradientPumpB.FormattingEnabled = true;
			resources.ApplyResources(comboBoxGradientPumpB, "comboBoxGradientPumpB");
			comboBoxGradientPumpB.Name = "comboBoxGradientPumpB";
			comboBoxGradientPumpB.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxGradientPumpB.SelectedIndexChanged += this.ComboBoxGradientPumpB_SelectedIndexChanged;
			// 
			// labelGradientPumpB
			// 
			resources.ApplyResources(labelGradientPumpB, "labelGradientPumpB");
			labelGradientPumpB.Name = "labelGradientPumpB";
			// 
			// comboBoxGradientPumpA
			// 
			comboBoxGradientPumpA.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxGradientPumpA.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxGradientPumpA.FormattingEnabled = true;
			resources.ApplyResources(comboBoxGradientPumpA, "comboBoxGradientPumpA");
			comboBoxGradientPumpA.Name = "comboBoxGradientPumpA";
			comboBoxGradientPumpA.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxGradientPumpA.SelectedIndexChanged += this.ComboBoxGradientPumpA_SelectedIndexChanged;
			// 
			// labelGradientPumpA
			// 
			resources.ApplyResources(labelGradientPumpA, "labelGradientPumpA");
			labelGradientPumpA.Name = "labelGradientPumpA";
			// 
			// labelGradientNumberOfPumps
			// 
			resources.ApplyResources(labelGradientNumberOfPumps, "labelGradientNumberOfPumps");
			labelGradientNumberOfPumps.Name = "labelGradientNumberOfPumps";
			// 
			// numericUpDownGradientNumberOfPumps
			// 
			resources.ApplyResources(numericUpDownGradientNumberOfPumps, "numericUpDownGradientNumberOfPumps");
			numericUpDownGradientNumberOfPumps.Maximum = new decimal(new[] { 4, 0, 0, 0 });
			numericUpDownGradientNumberOfPumps.Minimum = new decimal(new[] { 2, 0, 0, 0 });
			numericUpDownGradientNumberOfPumps.Name = "numericUpDownGradientNumberOfPumps";
			numericUpDownGradientNumberOfPumps.Value = new decimal(new[] { 2, 0, 0, 0 });
			numericUpDownGradientNumberOfPumps.ValueChanged += this.NumberOfPumpsValueChanged;
			// 
			// ultraTabPageControlDoseIn
			// 
			ultraTabPageControlDoseIn.Controls.Add(ultraGroupBoxDoseIn);
			resources.ApplyResources(ultraTabPageControlDoseIn, "ultraTabPageControlDoseIn");
			ultraTabPageControlDoseIn.Name = "ultraTabPageControlDoseIn";
			// 
			// ultraGroupBoxDoseIn
			// 
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInDosinoD);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInDosinoC);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInDosinoB);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInDosinoA);
			ultraGroupBoxDoseIn.Controls.Add(labelRegenerationPumpName);
			ultraGroupBoxDoseIn.Controls.Add(labelDoseInPumpName);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInPumpD);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInPumpC);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInPumpB);
			ultraGroupBoxDoseIn.Controls.Add(comboBoxDoseInPumpA);
			resources.ApplyResources(ultraGroupBoxDoseIn, "ultraGroupBoxDoseIn");
			var appearance4 = new Infragistics.Win.Appearance();
			appearance4.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxDoseIn.HeaderAppearance = appearance4;
			ultraGroupBoxDoseIn.Name = "ultraGroupBoxDoseIn";
			// 
			// comboBoxDoseInDosinoD
			// 
			comboBoxDoseInDosinoD.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInDosinoD.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInDosinoD.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInDosinoD, "comboBoxDoseInDosinoD");
			comboBoxDoseInDosinoD.Name = "comboBoxDoseInDosinoD";
			comboBoxDoseInDosinoD.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxDoseInDosinoD.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxDoseInDosinoC
			// 
			comboBoxDoseInDosinoC.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInDosinoC.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInDosinoC.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInDosinoC, "comboBoxDoseInDosinoC");
			comboBoxDoseInDosinoC.Name = "comboBoxDoseInDosinoC";
			comboBoxDoseInDosinoC.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxDoseInDosinoC.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxDoseInDosinoB
			// 
			comboBoxDoseInDosinoB.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInDosinoB.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInDosinoB.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInDosinoB, "comboBoxDoseInDosinoB");
			comboBoxDoseInDosinoB.Name = "comboBoxDoseInDosinoB";
			comboBoxDoseInDosinoB.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxDoseInDosinoB.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxDoseInDosinoA
			// 
			comboBoxDoseInDosinoA.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInDosinoA.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInDosinoA.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInDosinoA, "comboBoxDoseInDosinoA");
			comboBoxDoseInDosinoA.Name = "comboBoxDoseInDosinoA";
			comboBoxDoseInDosinoA.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxDoseInDosinoA.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// labelRegenerationPumpName
			// 
			resources.ApplyResources(labelRegenerationPumpName, "labelRegenerationPumpName");
			labelRegenerationPumpName.Name = "labelRegenerationPumpName";
			// 
			// labelDoseInPumpName
			// 
			resources.ApplyResources(labelDoseInPumpName, "labelDoseInPumpName");
			labelDoseInPumpName.Name = "labelDoseInPumpName";
			// 
			// comboBoxDoseInPumpD
			// 
			comboBoxDoseInPumpD.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInPumpD.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInPumpD.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInPumpD, "comboBoxDoseInPumpD");
			comboBoxDoseInPumpD.Name = "comboBoxDoseInPumpD";
			comboBoxDoseInPumpD.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxDoseInPumpD.SelectedIndexChanged += this.ComboBoxDoseInPumpD_SelectedIndexChanged;
			// 
			// comboBoxDoseInPumpC
			// 
			comboBoxDoseInPumpC.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInPumpC.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInPumpC.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInPumpC, "comboBoxDoseInPumpC");
			comboBoxDoseInPumpC.Name = "comboBoxDoseInPumpC";
			comboBoxDoseInPumpC.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxDoseInPumpC.SelectedIndexChanged += this.ComboBoxDoseInPumpC_SelectedIndexChanged;
			// 
			// comboBoxDoseInPumpB
			// 
			comboBoxDoseInPumpB.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInPumpB.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInPumpB.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInPumpB, "comboBoxDoseInPumpB");
			comboBoxDoseInPumpB.Name = "comboBoxDoseInPumpB";
			comboBoxDoseInPumpB.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxDoseInPumpB.SelectedIndexChanged += this.ComboBoxDoseInPumpB_SelectedIndexChanged;
			// 
			// comboBoxDoseInPumpA
			// 
			comboBoxDoseInPumpA.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxDoseInPumpA.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDoseInPumpA.FormattingEnabled = true;
			resources.ApplyResources(comboBoxDoseInPumpA, "comboBoxDoseInPumpA");
			comboBoxDoseInPumpA.Name = "comboBoxDoseInPumpA";
			comboBoxDoseInPumpA.DrawItem += this.ComboBoxPump_DrawItem;
			comboBoxDoseInPumpA.SelectedIndexChanged += this.ComboBoxDoseInPumpA_SelectedIndexChanged;
			// 
			// ultraTabPageControlRegeneration
			// 
			ultraTabPageControlRegeneration.Controls.Add(ultraGroupBoxRegeneration);
			resources.ApplyResources(ultraTabPageControlRegeneration, "ultraTabPageControlRegeneration");
			ultraTabPageControlRegeneration.Name = "ultraTabPageControlRegeneration";
			// 
			// ultraGroupBoxRegeneration
			// 
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationDosinoD);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationDosinoC);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationDosinoB);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationDosinoA);
			ultraGroupBoxRegeneration.Controls.Add(label5);
			ultraGroupBoxRegeneration.Controls.Add(labelRegenerationMsmName);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationMsmD);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationMsmC);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationMsmB);
			ultraGroupBoxRegeneration.Controls.Add(comboBoxRegenerationMsmA);
			resources.ApplyResources(ultraGroupBoxRegeneration, "ultraGroupBoxRegeneration");
			var appearance5 = new Infragistics.Win.Appearance();
			appearance5.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxRegeneration.HeaderAppearance = appearance5;
			ultraGroupBoxRegeneration.Name = "ultraGroupBoxRegeneration";
			// 
			// comboBoxRegenerationDosinoD
			// 
			comboBoxRegenerationDosinoD.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationDosinoD.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationDosinoD.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationDosinoD, "comboBoxRegenerationDosinoD");
			comboBoxRegenerationDosinoD.Name = "comboBoxRegenerationDosinoD";
			comboBoxRegenerationDosinoD.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxRegenerationDosinoD.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxRegenerationDosinoC
			// 
			comboBoxRegenerationDosinoC.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationDosinoC.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationDosinoC.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationDosinoC, "comboBoxRegenerationDosinoC");
			comboBoxRegenerationDosinoC.Name = "comboBoxRegenerationDosinoC";
			comboBoxRegenerationDosinoC.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxRegenerationDosinoC.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxRegenerationDosinoB
			// 
			comboBoxRegenerationDosinoB.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationDosinoB.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationDosinoB.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationDosinoB, "comboBoxRegenerationDosinoB");
			comboBoxRegenerationDosinoB.Name = "comboBoxRegenerationDosinoB";
			comboBoxRegenerationDosinoB.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxRegenerationDosinoB.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// comboBoxRegenerationDosinoA
			// 
			comboBoxRegenerationDosinoA.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationDosinoA.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationDosinoA.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationDosinoA, "comboBoxRegenerationDosinoA");
			comboBoxRegenerationDosinoA.Name = "comboBoxRegenerationDosinoA";
			comboBoxRegenerationDosinoA.DrawItem += this.ComboBoxDosino_DrawItem;
			comboBoxRegenerationDosinoA.SelectedIndexChanged += this.ComboBoxDosino_SelectedIndexChanged;
			// 
			// label5
			// 
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// 
			// labelRegenerationMsmName
			// 
			resources.ApplyResources(labelRegenerationMsmName, "labelRegenerationMsmName");
			labelRegenerationMsmName.Name = "labelRegenerationMsmName";
			// 
			// comboBoxRegenerationMsmD
			// 
			comboBoxRegenerationMsmD.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationMsmD.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationMsmD.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationMsmD, "comboBoxRegenerationMsmD");
			comboBoxRegenerationMsmD.Name = "comboBoxRegenerationMsmD";
			comboBoxRegenerationMsmD.DrawItem += this.ComboBoxMsm_DrawItem;
			comboBoxRegenerationMsmD.SelectedIndexChanged += this.ComboBoxRegenerationMsmD_SelectedIndexChanged;
			// 
			// comboBoxRegenerationMsmC
			// 
			comboBoxRegenerationMsmC.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationMsmC.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationMsmC.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationMsmC, "comboBoxRegenerationMsmC");
			comboBoxRegenerationMsmC.Name = "comboBoxRegenerationMsmC";
			comboBoxRegenerationMsmC.DrawItem += this.ComboBoxMsm_DrawItem;
			comboBoxRegenerationMsmC.SelectedIndexChanged += this.ComboBoxRegenerationMsmC_SelectedIndexChanged;
			// 
			// comboBoxRegenerationMsmB
			// 
			comboBoxRegenerationMsmB.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationMsmB.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationMsmB.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationMsmB, "comboBoxRegenerationMsmB");
			comboBoxRegenerationMsmB.Name = "comboBoxRegenerationMsmB";
			comboBoxRegenerationMsmB.DrawItem += this.ComboBoxMsm_DrawItem;
			comboBoxRegenerationMsmB.SelectedIndexChanged += this.ComboBoxRegenerationMsmB_SelectedIndexChanged;
			// 
			// comboBoxRegenerationMsmA
			// 
			comboBoxRegenerationMsmA.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxRegenerationMsmA.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxRegenerationMsmA.FormattingEnabled = true;
			resources.ApplyResources(comboBoxRegenerationMsmA, "comboBoxRegenerationMsmA");
			comboBoxRegenerationMsmA.Name = "comboBoxRegenerationMsmA";
			comboBoxRegenerationMsmA.DrawItem += this.ComboBoxMsm_DrawItem;
			comboBoxRegenerationMsmA.SelectedIndexChanged += this.ComboBoxRegenerationMsmA_SelectedIndexChanged;
			// 
			// panelDummy
			// 
			panelDummy.Controls.Add(ultraGroupBoxOptions);
			panelDummy.Controls.Add(ultraGroupBoxCommunication);
			resources.ApplyResources(panelDummy, "panelDummy");
			panelDummy.Name = "panelDummy";
			// 
			// ultraGroupBoxOptions
			// 
			ultraGroupBoxOptions.ContentPadding.Bottom = 2;
			ultraGroupBoxOptions.ContentPadding.Left = 4;
			ultraGroupBoxOptions.ContentPadding.Right = 4;
			ultraGroupBoxOptions.ContentPadding.Top = 2;
			ultraGroupBoxOptions.Controls.Add(ultraTabControl);
			ultraGroupBoxOptions.Controls.Add(ultraGroupBoxExtensionModules);
			ultraGroupBoxOptions.Controls.Add(ultraGroupBoxMSB);
			ultraGroupBoxOptions.Controls.Add(ultraGroupBoxDetectors);
			resources.ApplyResources(ultraGroupBoxOptions, "ultraGroupBoxOptions");
			var appearance2 = new Infragistics.Win.Appearance();
			appearance2.BackColor = Color.FromArgb(225, 227, 229);
			appearance2.FontData.Name = resources.GetString("resource.Name");
			appearance2.FontData.SizeInPoints = (float)resources.GetObject("resource.SizeInPoints");
			ultraGroupBoxOptions.HeaderAppearance = appearance2;
			ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
			// 
			// ultraTabControl
			// 
			resources.ApplyResources(ultraTabControl, "ultraTabControl");
			ultraTabControl.Controls.Add(ultraTabSharedControlsPage1);
			ultraTabControl.Controls.Add(ultraTabPageControlGradient);
			ultraTabControl.Controls.Add(ultraTabPageControlDoseIn);
			ultraTabControl.Controls.Add(ultraTabPageControlRegeneration);
			ultraTabControl.Name = "ultraTabControl";
			ultraTabControl.SharedControlsPage = ultraTabSharedControlsPage1;
			var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "Gradient", TabPage = ultraTabPageControlGradient };
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			var ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "DoseInGradient", TabPage = ultraTabPageControlDoseIn };
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			var ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "Regeneration", TabPage = ultraTabPageControlRegeneration };
			resources.ApplyResources(ultraTab3, "ultraTab3");
			ultraTab3.ForceApplyResources = "";
			ultraTabControl.Tabs.AddRange(new[] { ultraTab1, ultraTab2, ultraTab3 });
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// ultraGroupBoxExtensionModules
			// 
			ultraGroupBoxExtensionModules.Controls.Add(comboBoxExt1);
			ultraGroupBoxExtensionModules.Controls.Add(comboBoxExt3);
			ultraGroupBoxExtensionModules.Controls.Add(labelExt1);
			ultraGroupBoxExtensionModules.Controls.Add(labelExt3);
			ultraGroupBoxExtensionModules.Controls.Add(labelExt2);
			ultraGroupBoxExtensionModules.Controls.Add(comboBoxExt2);
			resources.ApplyResources(ultraGroupBoxExtensionModules, "ultraGroupBoxExtensionModules");
			var appearance6 = new Infragistics.Win.Appearance();
			appearance6.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxExtensionModules.HeaderAppearance = appearance6;
			ultraGroupBoxExtensionModules.Name = "ultraGroupBoxExtensionModules";
			// 
			// comboBoxExt1
			// 
			comboBoxExt1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxExt1.FormattingEnabled = true;
			resources.ApplyResources(comboBoxExt1, "comboBoxExt1");
			comboBoxExt1.Name = "comboBoxExt1";
			comboBoxExt1.SelectedIndexChanged += this.ComboBoxExt1_SelectedIndexChanged;
			// 
			// comboBoxExt3
			// 
			comboBoxExt3.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxExt3.FormattingEnabled = true;
			resources.ApplyResources(comboBoxExt3, "comboBoxExt3");
			comboBoxExt3.Name = "comboBoxExt3";
			comboBoxExt3.SelectedIndexChanged += this.ComboBoxExt3_SelectedIndexChanged;
			// 
			// labelExt1
			// 
			resources.ApplyResources(labelExt1, "labelExt1");
			labelExt1.Name = "labelExt1";
			// 
			// labelExt3
			// 
			resources.ApplyResources(labelExt3, "labelExt3");
			labelExt3.Name = "labelExt3";
			// 
			// labelExt2
			// 
			resources.ApplyResources(labelExt2, "labelExt2");
			labelExt2.Name = "labelExt2";
			// 
			// comboBoxExt2
			// 
			comboBoxExt2.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxExt2.FormattingEnabled = true;
			resources.ApplyResources(comboBoxExt2, "comboBoxExt2");
			comboBoxExt2.Name = "comboBoxExt2";
			comboBoxExt2.SelectedIndexChanged += this.ComboBoxExt2_SelectedIndexChanged;
			// 
			// ultraGroupBoxMSB
			// 
			ultraGroupBoxMSB.Controls.Add(buttonConfigureMSB2);
			ultraGroupBoxMSB.Controls.Add(comboBoxMSB1);
			ultraGroupBoxMSB.Controls.Add(comboBoxMSB2);
			ultraGroupBoxMSB.Controls.Add(labelMSB1);
			ultraGroupBoxMSB.Controls.Add(labelMSB2);
			ultraGroupBoxMSB.Controls.Add(buttonConfigureMSB1);
			resources.ApplyResources(ultraGroupBoxMSB, "ultraGroupBoxMSB");
			var appearance7 = new Infragistics.Win.Appearance();
			appearance7.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxMSB.HeaderAppearance = appearance7;
			ultraGroupBoxMSB.Name = "ultraGroupBoxMSB";
			// 
			// buttonConfigureMSB2
			// 
			resources.ApplyResources(buttonConfigureMSB2, "buttonConfigureMSB2");
			buttonConfigureMSB2.Name = "buttonConfigureMSB2";
			buttonConfigureMSB2.UseVisualStyleBackColor = true;
			buttonConfigureMSB2.Click += this.ButtonConfigureMSB2_Click;
			// 
			// comboBoxMSB1
			// 
			comboBoxMSB1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxMSB1.FormattingEnabled = true;
			resources.ApplyResources(comboBoxMSB1, "comboBoxMSB1");
			comboBoxMSB1.Name = "comboBoxMSB1";
			comboBoxMSB1.SelectedIndexChanged += this.ComboBoxMsb1SelectedIndexChanged;
			// 
			// comboBoxMSB2
			// 
			comboBoxMSB2.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxMSB2.FormattingEnabled = true;
			resources.ApplyResources(comboBoxMSB2, "comboBoxMSB2");
			comboBoxMSB2.Name = "comboBoxMSB2";
			comboBoxMSB2.SelectedIndexChanged += this.ComboBoxMsb2SelectedIndexChanged;
			// 
			// labelMSB1
			// 
			resources.ApplyResources(labelMSB1, "labelMSB1");
			labelMSB1.Name = "labelMSB1";
			// 
			// labelMSB2
			// 
			resources.ApplyResources(labelMSB2, "labelMSB2");
			labelMSB2.Name = "labelMSB2";
			// 
			// buttonConfigureMSB1
			// 
			resources.ApplyResources(buttonConfigureMSB1, "buttonConfigureMSB1");
			buttonConfigureMSB1.Name = "buttonConfigureMSB1";
			buttonConfigureMSB1.UseVisualStyleBackColor = true;
			buttonConfigureMSB1.Click += this.ButtonConfigureMSB1_Click;
			// 
			// ultraGroupBoxDetectors
			// 
			ultraGroupBoxDetectors.Controls.Add(buttonConfigureDetector2);
			ultraGroupBoxDetectors.Controls.Add(comboBoxDetector1);
			ultraGroupBoxDetectors.Controls.Add(comboBoxDetector2);
			ultraGroupBoxDetectors.Controls.Add(labelDetector1);
			ultraGroupBoxDetectors.Controls.Add(labelDetector2);
			ultraGroupBoxDetectors.Controls.Add(buttonConfigureDetector1);
			resources.ApplyResources(ultraGroupBoxDetectors, "ultraGroupBoxDetectors");
			var appearance8 = new Infragistics.Win.Appearance();
			appearance8.BackColor = Color.FromArgb(225, 227, 229);
			ultraGroupBoxDetectors.HeaderAppearance = appearance8;
			ultraGroupBoxDetectors.Name = "ultraGroupBoxDetectors";
			// 
			// buttonConfigureDetector2
			// 
			resources.ApplyResources(buttonConfigureDetector2, "buttonConfigureDetector2");
			buttonConfigureDetector2.Name = "buttonConfigureDetector2";
			buttonConfigureDetector2.UseVisualStyleBackColor = true;
			buttonConfigureDetector2.Click += this.ButtonConfigureDetector2_Click;
			// 
			// comboBoxDetector1
			// 
			comboBoxDetector1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDetector1.FormattingEnabled = true;
			comboBoxDetector1.Items.AddRange(new object[] { resources.GetString("comboBoxDetector1.Items"), resources.GetString("comboBoxDetector1.Items1") });
			resources.ApplyResources(comboBoxDetector1, "comboBoxDetector1");
			comboBoxDetector1.Name = "comboBoxDetector1";
			comboBoxDetector1.SelectedIndexChanged += this.ComboBoxDetector1_SelectedIndexChanged;
			// 
			// comboBoxDetector2
			// 
			comboBoxDetector2.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDetector2.FormattingEnabled = true;
			comboBoxDetector2.Items.AddRange(new object[] { resources.GetString("comboBoxDetector2.Items"), resources.GetString("comboBoxDetector2.Items1") });
			resources.ApplyResources(comboBoxDetector2, "comboBoxDetector2");
			comboBoxDetector2.Name = "comboBoxDetector2";
			comboBoxDetector2.SelectedIndexChanged += this.ComboBoxDetector2_SelectedIndexChanged;
			// 
			// labelDetector1
			// 
			resources.ApplyResources(labelDetector1, "labelDetector1");
			labelDetector1.Name = "labelDetector1";
			// 
			// labelDetector2
			// 
			resources.ApplyResources(labelDetector2, "labelDetector2");
			labelDetector2.Name = "labelDetector2";
			// 
			// buttonConfigureDetector1
			// 
			resources.ApplyResources(buttonConfigureDetector1, "buttonConfigureDetector1");
			buttonConfigureDetector1.Name = "buttonConfigureDetector1";
			buttonConfigureDetector1.UseVisualStyleBackColor = true;
			buttonConfigureDetector1.Click += this.ButtonConfigureDetector1_Click;
			// 
			// ultraGroupBoxCommunication
			// 
			ultraGroupBoxCommunication.ContentPadding.Bottom = 2;
			ultraGroupBoxCommunication.ContentPadding.Left = 4;
			ultraGroupBoxCommunication.ContentPadding.Right = 4;
			ultraGroupBoxCommunication.ContentPadding.Top = 2;
			ultraGroupBoxCommunication.Controls.Add(labelType);
			ultraGroupBoxCommunication.Controls.Add(textBoxSerialNumber);
			ultraGroupBoxCommunication.Controls.Add(comboBoxInstruments);
			ultraGroupBoxCommunication.Controls.Add(labelName);
			ultraGroupBoxCommunication.Controls.Add(labelSerial);
			ultraGroupBoxCommunication.Controls.Add(textBoxName);
			resources.ApplyResources(ultraGroupBoxCommunication, "ultraGroupBoxCommunication");
			var appearance1 = new Infragistics.Win.Appearance();
			appearance1.BackColor = Color.FromArgb(225, 227, 229);
			appearance1.FontData.Name = resources.GetString("resource.Name1");
			appearance1.FontData.SizeInPoints = (float)resources.GetObject("resource.SizeInPoints1");
			ultraGroupBoxCommunication.HeaderAppearance = appearance1;
			ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
			// 
			// labelType
			// 
			resources.ApplyResources(labelType, "labelType");
			labelType.Name = "labelType";
			// 
			// textBoxSerialNumber
			// 
			resources.ApplyResources(textBoxSerialNumber, "textBoxSerialNumber");
			textBoxSerialNumber.Name = "textBoxSerialNumber";
			textBoxSerialNumber.TextChanged += this.TextBoxSerialNumber_TextChanged;
			textBoxSerialNumber.KeyPress += this.TextBoxSerialNumber_KeyPress;
			// 
			// comboBoxInstruments
			// 
			comboBoxInstruments.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxInstruments.FormattingEnabled = true;
			resources.ApplyResources(comboBoxInstruments, "comboBoxInstruments");
			comboBoxInstruments.Name = "comboBoxInstruments";
			// 
			// labelName
			// 
			resources.ApplyResources(labelName, "labelName");
			labelName.Name = "labelName";
			// 
			// labelSerial
			// 
			resources.ApplyResources(labelSerial, "labelSerial");
			labelSerial.Name = "labelSerial";
			// 
			// textBoxName
			// 
			resources.ApplyResources(textBoxName, "textBoxName");
			textBoxName.Name = "textBoxName";
			// 
			// ConfigUI
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(panelDummy);
			this.Name = "ConfigUI";
			this.Load += this.ConfigUI_Load;
			ultraTabPageControlGradient.ResumeLayout(false);
			((ISupportInitialize)ultraGroupBoxGradientPumps).EndInit();
			ultraGroupBoxGradientPumps.ResumeLayout(false);
			ultraGroupBoxGradientPumps.PerformLayout();
			((ISupportInitialize)numericUpDownGradientNumberOfPumps).EndInit();
			ultraTabPageControlDoseIn.ResumeLayout(false);
			((ISupportInitialize)ultraGroupBoxDoseIn).EndInit();
			ultraGroupBoxDoseIn.ResumeLayout(false);
			ultraGroupBoxDoseIn.PerformLayout();
			ultraTabPageControlRegeneration.ResumeLayout(false);
			((ISupportInitialize)ultraGroupBoxRegeneration).EndInit();
			ultraGroupBoxRegeneration.ResumeLayout(false);
			ultraGroupBoxRegeneration.PerformLayout();
			panelDummy.ResumeLayout(false);
			((ISupportInitialize)ultraGroupBoxOptions).EndInit();
			ultraGroupBoxOptions.ResumeLayout(false);
			((ISupportInitialize)ultraTabControl).EndInit();
			ultraTabControl.ResumeLayout(false);
			((ISupportInitialize)ultraGroupBoxExtensionModules).EndInit();
			ultraGroupBoxExtensionModules.ResumeLayout(false);
			ultraGroupBoxExtensionModules.PerformLayout();
			((ISupportInitialize)ultraGroupBoxMSB).EndInit();
			ultraGroupBoxMSB.ResumeLayout(false);
			ultraGroupBoxMSB.PerformLayout();
			((ISupportInitialize)ultraGroupBoxDetectors).EndInit();
			ultraGroupBoxDetectors.ResumeLayout(false);
			ultraGroupBoxDetectors.PerformLayout();
			((ISupportInitialize)ultraGroupBoxCommunication).EndInit();
			ultraGroupBoxCommunication.ResumeLayout(false);
			ultraGroupBoxCommunication.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Designer container released by Dispose.
		/// </summary>
		private IContainer components;
		private Panel panelDummy;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxExtensionModules;
		/// <summary>
		/// The three extension combos map to ExtensionModules Index 0, 1 and 2.
		/// </summary>
		private ComboBox comboBoxExt1;
		private ComboBox comboBoxExt3;
		private Label labelExt1;
		private Label labelExt3;
		private Label labelExt2;
		private ComboBox comboBoxExt2;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMSB;
		private Button buttonConfigureMSB2;
		/// <summary>
		/// The MSB combos map to MSB device Index 0 and 1.
		/// </summary>
		private ComboBox comboBoxMSB1;
		private ComboBox comboBoxMSB2;
		private Label labelMSB1;
		private Label labelMSB2;
		private Button buttonConfigureMSB1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxDetectors;
		private Button buttonConfigureDetector2;
		/// <summary>
		/// The detector combos map to detector Index 0 and 1.
		/// </summary>
		private ComboBox comboBoxDetector1;
		private ComboBox comboBoxDetector2;
		private Label labelDetector1;
		private Label labelDetector2;
		private Button buttonConfigureDetector1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxCommunication;
		private Label labelType;
		/// <summary>
		/// UpdateConfigurationObject copies its text into both ConnectionInfo.Address and
		/// SerialNumber.
		/// </summary>
		private TextBox textBoxSerialNumber;
		/// <summary>
		/// Bound to the instrument catalog; its handler is attached only by
		/// EnableDisableControlEvents.
		/// </summary>
		private ComboBox comboBoxInstruments;
		private Label labelName;
		private Label labelSerial;
		private TextBox textBoxName;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxGradientPumps;
		private Label labelGradientEluentName;
		private Label labelGradientPumpName;
		private TextBox textBoxGradientEluentD;
		private TextBox textBoxGradientEluentC;
		private TextBox textBoxGradientEluentB;
		private TextBox textBoxGradientEluentA;
		private ComboBox comboBoxGradientPumpD;
		private Label labelGradientPumpD;
		private ComboBox comboBoxGradientPumpC;
		private Label labelGradientPumpC;
		private ComboBox comboBoxGradientPumpB;
		private Label labelGradientPumpB;
		private ComboBox comboBoxGradientPumpA;
		private Label labelGradientPumpA;
		private Label labelGradientNumberOfPumps;
		/// <summary>
		/// Bound to Gradient.NumberOfPumps with format "D"; its range is reset in
		/// InitializeGradientPumps and InitializeGradientPumpsControls.
		/// </summary>
		private NumericUpDown numericUpDownGradientNumberOfPumps;
		/// <summary>
		/// Tab 0 is gradient, 1 is dose-in and 2 is regeneration; UpdateTabControlVisibility hides
		/// the control when no tab is visible.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlGradient;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlDoseIn;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControlRegeneration;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxDoseIn;
		private Label labelRegenerationPumpName;
		private Label labelDoseInPumpName;
		private ComboBox comboBoxDoseInPumpD;
		private ComboBox comboBoxDoseInPumpC;
		private ComboBox comboBoxDoseInPumpB;
		private ComboBox comboBoxDoseInPumpA;
		private ComboBox comboBoxDoseInDosinoD;
		private ComboBox comboBoxDoseInDosinoC;
		private ComboBox comboBoxDoseInDosinoB;
		private ComboBox comboBoxDoseInDosinoA;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxRegeneration;
		private ComboBox comboBoxRegenerationDosinoD;
		private ComboBox comboBoxRegenerationDosinoC;
		private ComboBox comboBoxRegenerationDosinoB;
		private ComboBox comboBoxRegenerationDosinoA;
		private Label label5;
		private Label labelRegenerationMsmName;
		private ComboBox comboBoxRegenerationMsmD;
		private ComboBox comboBoxRegenerationMsmC;
		private ComboBox comboBoxRegenerationMsmB;
		private ComboBox comboBoxRegenerationMsmA;

		#endregion
	}
}
#pragma warning restore IDE0028 // Simplify collection initialization
#pragma warning restore IDE0027 // Use auto property
#pragma warning restore IDE0060 // Remove unused parameter
