/*
 * Drives a WPF dialog that sets a peristaltic pump's rate and switches the pump on. Assigning Rate
 * formats it into the text box. Apply/OK are allowed only with control permission and a valid rate
 * binding. Executing them parses the rate, finds the module named "PerPump" whose index equals
 * ModuleIndex, and sends it one DirectCommand through the status plug-in. As in the move dialog, a
 * PropertyChanged subscription made on load makes WPF requery the commands when permission
 * changes.
 */
using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;

using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.Flamingo.ManualControlUI
{
	/// <summary>
    /// Interaction logic for PeristalticPumpManualControlUI.xaml
    /// </summary>
    public partial class PeristalticPumpManualControlUI : UserControl, IRCUIStatusBaseEvents, IRCIFBase, ICommandBinding
    {
        #region Fields

        /// <summary>
        /// Backing field for Rate. It is also the out target of the parse in
        /// CommandBindingExecuted, so a failed parse sets it to 0 without updating the text box.
        /// </summary>
        private int _rate;

        private Color _color = Color.FromRgb(209, 215, 225);

        #endregion Fields

        #region Construction

        /// <summary>
        /// Only loads the XAML and sets the data context; the text box shows no rate until Rate is
        /// assigned.
        /// </summary>
        public PeristalticPumpManualControlUI(object dataContext)
        {
            InitializeComponent();
			DataContext = dataContext;
        }

        #endregion Construction

        #region Public/Protected Events

        /// <summary>
        /// Event to ask for an driver request.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate(string[] args, ref IRCDriverRequest[] ret) { };

        /// <summary>
        /// Event occur when an log entry shows up.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate(String logEntryTexteInLocalLanguage, String logEntryTextInEnglish) { };

        #endregion Public/Protected Events

        #region Public/Protected Properties

        /// <summary>
        /// Gets or sets the module index
        /// </summary>
        public int ModuleIndex { get; set; }

        /// <summary>
        /// Gets or sets the parent window
        /// </summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// The setter writes the new value to the text box through UpdateDefaultValues.
        /// </summary>
        public int Rate
        {
            get { return _rate; }
            set
            {
                _rate = value;
                UpdateDefaultValues();
            }
        }

        #endregion Public/Protected Properties

        #region Private Properties

        /// <summary>
        /// Makes EnabledControls run once, on the first CanExecute query that finds both a plug-in
        /// and a runtime helper.
        /// </summary>
        private bool GuiInitialized { get; set; }

        #endregion Private Properties

        #region Public/Protected Methods

        /// <summary>
        /// Returning early leaves e.CanExecute false. Unlike the move dialog, there is no busy
        /// check here.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            if (!GuiInitialized)
            {
                GuiInitialized = true;
                EnabledControls(runtimeHelper.IsControlAllowed);
            }

            if ((e.Command == CommandLibrary.CommandApply) || (e.Command == CommandLibrary.CommandOk))
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
            }
        }

        /// <summary>
        /// Checks run in order: a plug-in, valid bindings, then a rate that parses. The first
        /// failure returns without sending anything or closing the window.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            if (!ValidateValues())
            {
                return;
            }

            // Allowing thousands separators in the current culture lets the "N0" text round-trip.
            // Example: "1,200" in en-US parses to 1200.
            if (!int.TryParse(textBox_PeristalticPump_Rate.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out _rate))
            {
                return;
            }

            // Module names are compared by exact, case-sensitive string equality.
            foreach (InstrumentsInstrumentModulesModule module in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (module.Name != "PerPump")
                {
                    continue;
                }

                // Only the first matching module receives a command. If no module matches, nothing
                // is sent, but OK still closes the window.
                if (module.Index == ModuleIndex)
                {
                    // The command always switches the pump on together with the new rate; there is
                    // no off path here.
                    OnOff onOff = OnOff.On;
                    int moduleIndex = module.Index;

                    var commandParamList = new System.Collections.Generic.List<CommandParam>
                                                   {
                                                       new CommandParam((int)FlamingoDevicePropertySet.PeristalticPumpRate, _rate, CommandParam.ParamValueType.Integer),
                                                       new CommandParam((int)FlamingoDevicePropertySet.PeristalticPumpOnOff, onOff, CommandParam.ParamValueType.Enum)
                                                   };

                    // Uses device id 0, while the Move command uses its DeviceID constant of 1.
                    var directCommand = new DirectCommand(new Guid(), "SetPeristalticPumpOn", 0, moduleIndex, commandParamList);
                    statusPlugIn.TurnModuleOnOff(directCommand);
                    break;
                }
            }

            // Only OK closes the window, and ParentWindow must be set for it to do so.
            if (e.Command == CommandLibrary.CommandOk)
            {
                ParentWindow.Close();
            }
        }

        #endregion Public/Protected Methods

        #region Non-Public Methods

        /// <summary>
        /// The rate box is the only input, so this is the whole permission effect.
        /// </summary>
        private void EnabledControls(bool enabled)
        {
            textBox_PeristalticPump_Rate.IsEnabled = enabled;
        }

        /// <summary>
        /// The error code goes only to the trace output; LogEntry listeners receive just the two
        /// message texts.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, String errorMessageInLocalLanguage, String errorMessageInEnglish)
        {
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forces WPF to re-evaluate CanExecute, so Apply and OK follow the new permission
            // state.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateDefaultValues()
        {
            // Formats in the current culture with group separators, for example 1200 as "1,200" in
            // en-US.
            textBox_PeristalticPump_Rate.Text = _rate.ToString("N0");
        }

        //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }
            //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// A missing binding counts as valid, and an error with a ValidationError is logged before
        /// false is returned.
        /// </summary>
        private bool ValidateValues()
        {
            var binding = textBox_PeristalticPump_Rate.GetBindingExpression(TextBox.TextProperty);
            if ((binding != null) && binding.HasError)
            {
                if (binding.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.ModouleDriverFailed, Resource.Info_Validate_Values, "Peristaltic pump rate value out of range: " + binding.ValidationError.ErrorContent);
                }
                return false;
            }

            return true;
        }

        #endregion Non-Public Methods
    }
}
