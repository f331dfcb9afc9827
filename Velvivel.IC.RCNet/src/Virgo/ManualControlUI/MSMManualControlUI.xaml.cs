/*
 * Provides a WPF panel that sets the auto step interval of the suppressor module chosen by
 * ModuleIndex, and expects a StatusPlugIn as its DataContext. WPF command routing drives it.
 * CommandBindingCanExecute enables the text box and allows Apply and OK only when the runtime
 * helper permits control and the binding has no validation error. CommandBindingExecuted parses
 * the text and sends one DirectCommand through StatusPlugIn.TurnModuleOnOff. The Loaded handler
 * hooks the helper's PropertyChanged so that changes trigger a requery, and setting
 * AutoStepInterval fills the text box that Executed reads back.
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
    
    using System.Windows.Threading;


    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.UI.StatusInterfaces;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.Helper;
    
    using System.Diagnostics;

    using Velvivel.IC.RCNet.Generic.ManualControlUI;
    using Velvivel.IC.Control.Interfaces;

    /// <summary>
    /// Interaction logic for MSMManualControlUI.xaml
    /// </summary>
    public partial class MSMManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        #region Private Members
        private Color color = Color.FromRgb(209, 215, 225);

        /// <summary>
        /// Backing value for AutoStepInterval. CommandBindingExecuted also writes it directly
        /// through double.TryParse, so a parsed value lands here without the text box being
        /// reformatted.
        /// </summary>
        double autoStepInterval;
       
        #region ICommandBinding Members
        /// <summary>
        /// Target suppressor index. It is compared with main-instrument indices and with shifted
        /// extension indices in CommandBindingExecuted.
        /// </summary>
        public int ModuleIndex { get; set; }
        #endregion ICommandBinding Members
        #endregion Private Members

        #region Constructor
        public MSMManualControlUI(object dataContext)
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
        /// Setting this also writes the value to the text box with one decimal, e.g. 2 shows as
        /// 2.0. After a failed parse in Executed, the getter returns 0.
        /// </summary>
        public double AutoStepInterval
        {
            get { return this.autoStepInterval; }
            set
            {
                this.autoStepInterval = value;
                UpdateDefaultValues(this.autoStepInterval);
            }
        }
        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// CommandBinding Can Execute event handler.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            // If the context or helper is missing, CanExecute is never set and keeps its default
            // of false, so Apply and OK stay disabled.
            if (statusPlugIn == null)
            {
                return;
            }

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            // This runs on every requery for any command, so the text box follows IsControlAllowed
            // even when the command is not Apply or OK.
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

            // On a parse failure, TryParse stores 0 in the field and the method returns without
            // sending anything or closing the window.
            if (!double.TryParse(Velvivel.IC.RCNet.Helper.Misc.ReplaceDecimalPoint(this.textBox_MSM_AutoStepInterval.Text), out this.autoStepInterval))
            {
                return;
            }
			
			// A single float parameter carries the interval, and the same list is used for
			// whichever module matches below.
			var listCommandParam = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.MSMAutoStepInterval, this.autoStepInterval, CommandParam.ParamValueType.Float)};
			// The main instrument is searched first. The first Suppressor whose own index equals
			// ModuleIndex gets the command and ends the method, so extensions are searched only
			// when there is no match here.
			foreach (InstrumentsInstrumentModulesModule module in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (module.Name != "Suppressor" || module.Index != this.ModuleIndex) continue;
                var command = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdMSMSetAutoStepInterval, 0, module.Index, listCommandParam);
                statusPlugIn.TurnModuleOnOff(command);

                // OK closes ParentWindow after sending, so ParentWindow must be set before OK is
                // executed.
                if (e.Command == CommandLibrary.CommandOk)
                {
                    ParentWindow.Close();
                }
                return;
            }

            // The offset starts at the main instrument's Degasser count. If no suppressor matches
            // anywhere, the method ends without sending a command and the window stays open.
            int nModulesForPreviousInstruments =
                statusPlugIn.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == "Degasser").Count;
            
            // The direct cast throws if DeviceHeaderInformation is of another type. Extensions are
            // visited in configured order, and each one's modules come from its firmware reply
            // type.
            foreach (var extension in ((DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
            {
                foreach (InstrumentsInstrumentModulesModule module in InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extension.FirmwareReplyType).Modules.Module)
                {
                    if (module.Name != "Suppressor") continue;

                    // A suppressor matches on its own index or on its shifted index, and the
                    // command goes to the matched index, ModuleIndex. Example: with 2 degassers and
                    // ModuleIndex 3, an extension suppressor with index 1 matches because 1 + 2 =
                    // 3, and the command goes to index 3.
                    if ((module.Index != this.ModuleIndex) &&
                        (module.Index + nModulesForPreviousInstruments != this.ModuleIndex))
                    {
                        // Example: with 2 degassers and ModuleIndex 4, a first extension
                        // suppressor with index 1 fails both tests (1 and 3). The offset then
                        // becomes 3, and a later suppressor with index 1 matches because 1 + 3 =
                        // 4.
                        nModulesForPreviousInstruments++;
                        continue;
                    }
                    
                    var command = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdMSMSetAutoStepInterval, 0, this.ModuleIndex, listCommandParam);
                    statusPlugIn.TurnModuleOnOff(command);
					Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Format("e.Command={0}", e.Command));
                    if (e.Command == CommandLibrary.CommandOk)
                    {
                        ParentWindow.Close();
                    }
                    return;
                }
            }
        }
        #endregion Public Functions

        #region Private Functions

        private void EnabledControls(bool enabled)
        {
            this.textBox_MSM_AutoStepInterval.IsEnabled = enabled;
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
            // The requery makes CommandBindingCanExecute run again, which is how the text box and
            // the buttons follow changes to IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateDefaultValues( double interval )
        {
            // Formats with the current culture, e.g. 2.46 shows as 2.5 in en-US. Executed passes
            // this text through Misc.ReplaceDecimalPoint before parsing.
            this.textBox_MSM_AutoStepInterval.Text = interval.ToString("F1");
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
            var bindingExpression = this.textBox_MSM_AutoStepInterval.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    // The log entry is raised only when an error object exists, but any binding
                    // error still makes the input invalid.
                    RaiseLogError(ELogErrorCodes.GUIValidationFailed, Velvivel.IC.RCNet.Properties.Resource.Info_Validate_Values, String.Format("MSM auto step interval value out of range: {0}", bindingExpression.ValidationError.ErrorContent));
                }
				return false;
            }
            return true;
        }


        #endregion Private Functions
    }
}
