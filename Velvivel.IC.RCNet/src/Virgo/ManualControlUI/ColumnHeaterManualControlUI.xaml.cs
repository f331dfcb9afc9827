/*
 * Backs a WPF manual-control panel with one text box for the column heater temperature.
 * CommandBindingCanExecute and CommandBindingExecuted handle the routed Apply and Ok commands, and
 * both depend on the data context being a StatusPlugIn. On Loaded, the panel subscribes to the
 * plug-in's RuntimeHelper so that any of its property changes re-query those commands. CanExecute
 * enables the box and allows Apply/Ok only while control is allowed and the binding has no
 * validation error. Executed parses the box and sends a column-heater set-temperature direct
 * command for ModuleIndex, but only when the instrument reports a column heater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.Method;
using NumericTextBox = Velvivel.IC.RCNet.Generic.ManualControlUI.NumericTextBox;

namespace Velvivel.IC.RCNet.Virgo.ManualControlUI
{
    public partial class ColumnHeaterManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        /// <summary>
        /// Backing value of Temperature; CommandBindingExecuted parses straight into it, so a
        /// failed parse there leaves it at 0.
        /// </summary>
        private double m_Temperature;
        private readonly Color ControlDisabledColor = Color.FromRgb(209, 215, 225);

        /// <summary>
        ///     Initializes a new instance of the ColumnHeaterManualControlUI class.
        /// </summary>
        /// <param name="dataContext">The data context of the user control.</param>
        public ColumnHeaterManualControlUI(object dataContext)
        {
            InitializeComponent();
            // The data context is expected to be a StatusPlugIn; any other object makes Loaded,
            // CanExecute and Executed return early with no effect.
            DataContext = dataContext;
        }

        /// <summary>
        ///     Gets or sets the module index.
        /// </summary>
        public int ModuleIndex { get; set; }

        /// <summary>
        ///     Gets or sets the parent window.
        /// </summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// Setting this also rewrites the text box with the value rounded to whole units, e.g. 45.7
        /// shows as "46"; the getter still returns 45.7.
        /// </summary>
        public double Temperature
        {
            get { return m_Temperature; }
            set 
            { 
                m_Temperature = value;
                UpdateDefaultValues(m_Temperature);
            }
        }

        /// <summary>
        ///     See IRCUIStatusBaseEvents.LogEntry
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        ///     See IRCUIStatusBaseEvents.DriverRequest.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// The error code reaches only the trace output; LogEntry listeners receive just the
        /// localized and English messages.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})",
                                          errorCode, errorMessageInEnglish));
            LogEntry.Invoke(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        /// <summary>
        /// The event handler for loading the user control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribes only when the plug-in's RuntimeHelper is the concrete RuntimeHelper type;
            // otherwise command states refresh only on WPF's own requery triggers.
            var statusPlugin = DataContext as StatusPlugIn;
            if (statusPlugin == null)
                return;
            var runtimeHelper = statusPlugin.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;
            // Any RuntimeHelper property change, not only IsControlAllowed, forces a requery
            // through RuntimeHelperPropertyChanged.
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// When the Commands.CanExecute event is raised.
        /// </summary>
        /// <param name="sender">The command binding.</param>
        /// <param name="e">The event arguments.</param>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugin = DataContext as StatusPlugIn;
            if (statusPlugin == null)
                return;
            var runtimeHelper = statusPlugin.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // Runs on every requery for any routed command, so the text box follows
            // IsControlAllowed as a side effect of command evaluation.
            EnabledControls(runtimeHelper.IsControlAllowed);

            // Only Apply and Ok get a verdict here; for other commands, and when either early
            // return above fires, e.CanExecute is left as it was.
            if ((ReferenceEquals(e.Command, CommandLibrary.CommandApply)) ||
                (ReferenceEquals(e.Command, CommandLibrary.CommandOk)))
            {
                // ValidateValues runs on each requery, so an invalid entry logs its error again
                // every time the commands are re-evaluated.
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
            }
        }

        /// <summary>
        /// When the Commands.Executed event is raised.
        /// </summary>
        /// <param name="sender">The command binding.</param>
        /// <param name="e">The event arguments.</param>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugin = DataContext as StatusPlugIn;
            if (statusPlugin == null)
                return;

            if (!ValidateValues())
                return;

            // Parses into the field directly, bypassing the Temperature setter, so the box keeps
            // the text as typed; on failure the field becomes 0 and nothing is sent.
            if (!double.TryParse(Misc.ReplaceDecimalPoint(textBox_ColumnHeater_Temp.Text), out m_Temperature))
                return;
            // Without a column heater, the parsed value is only stored and no command is sent, yet
            // Ok below still closes the window.
            if (statusPlugin.InstrumentsInstrument.ColumnHeater)
            {
                var moduleIndex = ModuleIndex;
                // A single Float parameter, keyed by the column heater temperature property id,
                // carries the new value for the module at ModuleIndex.
                var paramList = new List<CommandParam>
                                    {
                                        new CommandParam((int)VirgoDevicePropertySet.ColumnHeaterTemperature,
                                                         m_Temperature,
                                                         CommandParam.ParamValueType.Float),
                                    };
                var directCommand = new DirectCommand(new Guid(), ControlIF.DirectControlCmdColumnHeaterSetTemp, 0, moduleIndex, paramList);
                statusPlugin.TurnModuleOnOff(directCommand);
            }

            // Ok closes ParentWindow whether or not a command was sent, so ParentWindow must be
            // set by then; Apply leaves the window open.
            if (ReferenceEquals(e.Command, CommandLibrary.CommandOk))
                ParentWindow.Close();
        }

        private bool ValidateValues()
        {
            // Relies on the validation rules of the XAML binding on Text; if there is no binding,
            // the value always counts as valid.
            var bindingExpression = textBox_ColumnHeater_Temp.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                    RaiseLogError(ELogErrorCodes.EGeneralNullReferenceException, Velvivel.IC.RCNet.Properties.Resource.Info_Validate_Values,
                                  "Column Heater temperature value out of range: " + bindingExpression.ValidationError.ErrorContent);
                return false;
            }

            return true;
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateDefaultValues(double temp)
        {
            textBox_ColumnHeater_Temp.Text = temp.ToString("F0");
        }

        private void EnabledControls(bool enabled)
        {
            // Only the temperature box is toggled here; whether Apply and Ok are available comes
            // from e.CanExecute.
            textBox_ColumnHeater_Temp.IsEnabled = enabled;
        }
    }
}
