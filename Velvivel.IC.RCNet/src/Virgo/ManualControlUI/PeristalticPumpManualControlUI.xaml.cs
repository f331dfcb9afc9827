/*
 * Provides a WPF panel that sets a peristaltic pump's rate and switches the pump on, for the
 * PerPump module chosen by ModuleIndex, and expects a StatusPlugIn as DataContext.
 * CommandBindingCanExecute enables the rate box and allows Apply and OK only when the runtime
 * helper permits control and the binding has no validation error. CommandBindingExecuted parses
 * the rate and sends one DirectCommand through StatusPlugIn.TurnModuleOnOff. The Loaded handler
 * hooks the helper's PropertyChanged so that changes trigger a requery, and setting Rate fills the
 * text box that Executed reads back.
 */
namespace Velvivel.IC.RCNet.Virgo.ManualControlUI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Globalization;
        
		using System.Windows.Threading;
		using System.Diagnostics;
		
		using Agilent.RapidControl.DataInterfaces;
		using Agilent.RapidControl.UI.StatusInterfaces;
		using Agilent.RapidControl.Types;
		using Velvivel.IC.RCNet.PlugIn;
		using Velvivel.IC.RCNet.Helper;
		using Velvivel.IC.RCNet.Generic.ManualControlUI;
		using Velvivel.IC.Control.Interfaces;

	/// <summary>
	/// Interaction logic for PeristalticPumpManualControlUI.xaml
	/// </summary>
	public partial class PeristalticPumpManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
	{
		#region Private Members
		private Color color = Color.FromRgb(209, 215, 225);      

        /// <summary>
        /// Backing value for Rate. int.TryParse in CommandBindingExecuted writes here directly and
        /// leaves the text box as typed.
        /// </summary>
        int rate;
		#region ICommandBinding Members
		/// <summary>
		/// Target index. It is compared with main-instrument PerPump indices and with extension
		/// indices shifted past the pumps counted before them.
		/// </summary>
		public int ModuleIndex { get; set; }
		#endregion ICommandBinding Members
		#endregion Private Members
		
		#region Constructor
		public PeristalticPumpManualControlUI(object dataContext)
		{
			InitializeComponent();

            this.DataContext = dataContext;
		}		
		#endregion Constructor
		
		#region Event Handlers
		/// <summary>
		/// Both events start with an empty handler, so they can be raised with no subscribers;
		/// RaiseLogError relies on this for LogEntry.
		/// </summary>
		public event DriverRequestEventHandler DriverRequest = new DriverRequestEventHandler((string[] names, ref IRCDriverRequest[] requests) => { });
		public event LogEntryEventHandler LogEntry = new LogEntryEventHandler((etext, exText) => { });
		#endregion Event Handlers
		
		#region Public Properties
		public Window ParentWindow { get; set; }

        /// <summary>
        /// Setting the rate shows it with group separators and no decimals. After a failed parse in
        /// Executed, the getter returns 0.
        /// </summary>
        public int Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                UpdateDefaultValues(rate);
            }
        }
		#endregion Public Properties
		
		#region Public Functions

        /// <summary>
        /// CommandBinding Can Execute event handler.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Without a StatusPlugIn context or a RuntimeHelper, CanExecute keeps its default of
            // false and the rate box keeps its current state.
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            // This runs on every requery for any command, so the rate box follows
            // IsControlAllowed.
            EnabledControls(runtimeHelper.IsControlAllowed);

            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
            }
        }

        /// <summary>
        /// CommandBinding Executed event handler.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            // Rechecks the binding before the text is read, so a value with a validation error is
            // never sent.
            if (!ValidateValues())
            {
                return;
            }

            // UpdateDefaultValues writes N0 text with group separators, so AllowThousands with the
            // current culture is needed to read it back, e.g. 1,200 gives 1200 in en-US. A decimal
            // point or empty text fails, the field becomes 0, and nothing is sent.
            if (!int.TryParse(this.textBox_PeristalticPump_Rate.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out this.rate))
            {
                return;
            }

            var on = OnOff.On;
            // Every command carries both the rate and OnOff.On, so applying a rate always switches
            // the pump on as well.
            var listCommandParam = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.PeristalticPumpRate, rate, CommandParam.ParamValueType.Integer), new CommandParam((int)VirgoDevicePropertySet.PeristalticPumpOnOff, on, CommandParam.ParamValueType.Enum) };
            // The main instrument is searched first, and only a PerPump whose index equals
            // ModuleIndex matches there. The first match sends the command and ends the method, so
            // extensions are searched only when there is no match here.
            foreach (InstrumentsInstrumentModulesModule module in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (module.Name != "PerPump" || module.Index != this.ModuleIndex) continue;
				var command = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdPeristalticPumpOn, 0, module.Index, listCommandParam);
                statusPlugIn.TurnModuleOnOff(command);

                // OK closes ParentWindow after sending, so ParentWindow must be set before OK is
                // executed.
                if (e.Command == CommandLibrary.CommandOk)
                {
                    ParentWindow.Close();
                }
                return;
            }

            // Extension pump indices are shifted by the number of PerPump modules on the main
            // instrument. The count grows by each extension's PerPump modules once it is searched.
            int nModulesForPreviousInstruments =
                statusPlugIn.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == "PerPump").Count;

            
            // The direct cast throws if DeviceHeaderInformation is of another type. Extensions are
            // visited in configured order, and each one's modules come from its firmware reply
            // type.
            foreach (var extension in ((DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
            {
                foreach (InstrumentsInstrumentModulesModule module in InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extension.FirmwareReplyType).Modules.Module)
                {
                    // Example: with 2 PerPumps on the main instrument and ModuleIndex 3, a
                    // first-extension PerPump with index 1 matches (1 + 2 = 3), and the command
                    // goes to the shifted index 3.
                    if (module.Name != "PerPump" || module.Index + nModulesForPreviousInstruments != this.ModuleIndex) continue;

                    var command = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdPeristalticPumpOn, 0, module.Index + nModulesForPreviousInstruments, listCommandParam);
                    statusPlugIn.TurnModuleOnOff(command);
                    if (e.Command == CommandLibrary.CommandOk)
                    {
                        ParentWindow.Close();
                    }
                    return;
                }
                // Only reached when the extension had no match. Example: an offset of 2 plus one
                // PerPump gives 3, so a second extension's pump with index 1 maps to 4. If nothing
                // matches, nothing is sent and the window stays open.
                nModulesForPreviousInstruments += InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extension.FirmwareReplyType).Modules.Module.FindAll(mod => mod.Name == "PerPump").Count;
            }
        }

		#endregion Public Functions
		
		#region Private Functions

        private void EnabledControls(bool enabled)
        {
            this.textBox_PeristalticPump_Rate.IsEnabled = enabled;
        }

        /// <summary>
        /// Log error to context
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            // Writes the code and the English text to trace output, then raises LogEntry with both
            // messages.
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})",errorCode, errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        /// <summary>
        /// RuntimeHelper PropertyChanged event handler. Invalidates the 
        /// RoutedCommand's CanExecute so that the event will be fired.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The requery makes CommandBindingCanExecute run again, which is how the rate box and
            // the buttons follow changes to IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        
        /// <summary>
        /// Updates the default values.
        /// </summary>
        /// <param name="pumpRate">Pump rate</param>
        private void UpdateDefaultValues( int pumpRate )
        {
            // N0 uses the current culture and adds group separators, e.g. 1500 shows as 1,500 in
            // en-US; CommandBindingExecuted parses this form back.
            this.textBox_PeristalticPump_Rate.Text = pumpRate.ToString("N0");
        }

        /// <summary>
        /// UserControl Loaded event handler.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            // From here on, every PropertyChanged on the helper triggers a command requery.
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }
        
        /// <summary>
        /// Validate the input values
        /// </summary>
        private bool ValidateValues()
        {
            // Only the Text binding is checked. With no binding, or a binding without error, the
            // input counts as valid and any parse failure is left to Executed.
            var bindingExpression = this.textBox_PeristalticPump_Rate.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    // The log entry is raised only when an error object exists, but any binding
                    // error still makes the input invalid.
                    RaiseLogError(ELogErrorCodes.GUIValidationFailed, Velvivel.IC.RCNet.Properties.Resource.Info_Validate_Values, String.Format("Peristaltic pump rate value out of range: {0}", bindingExpression.ValidationError.ErrorContent));
                }
				return false;
            }
            return true;
        }


        #endregion Private Functions
	}
}
