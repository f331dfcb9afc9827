/*
 * A WPF dialog panel for setting the Alias cooling-plate temperature by hand. CanExecute enables
 * the temperature box and the Apply and Ok commands from the runtime helper's IsControlAllowed and
 * from the binding's validation state. Executed parses the box, sends a set-point command and then
 * a cooling-on command through the StatusPlugIn data context, and closes the parent window on Ok.
 * On load the control subscribes to the runtime helper's PropertyChanged, so any change there
 * forces WPF to re-run CanExecute.
 */
namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    using Velvivel.IC.RCNet.Generic.ManualControlUI;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Agilent.RapidControl;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.UI.StatusInterfaces;
	using Velvivel.IC.RCNet.PlugIn;

    public partial class CoolingManualControlUI : UserControl, IRCUIStatusBaseEvents, IRCIFBase, ICommandBinding
    {
        private const ELogErrorCodes ValueOutOfRangeErrorCode = ELogErrorCodes.eLogWarningMessage;

        private int temperature;

        private System.Windows.Media.Color color = System.Windows.Media.Color.FromRgb(209, 215, 225);

        public CoolingManualControlUI(object dataContext)
        {
            this.InitializeComponent();
            this.DataContext = dataContext;
        }

        /// <summary>
        /// Both events start with empty handlers, so Invoke runs without a null check even when
        /// nobody has subscribed.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate(string[] requestedItems, ref IRCDriverRequest[] driverRequests) { };

        public event LogEntryEventHandler LogEntry = (localMessage, englishMessage) => { };

        public int ModuleIndex { get; set; }

        public Window ParentWindow { get; set; }

        /// <summary>
        /// The setter also rewrites the text box, so assigning this property shows the value in the
        /// dialog.
        /// </summary>
        public int Temperature
        {
            get
            {
                return this.temperature;
            }
            set
            {
                this.temperature = value;
                this.UpdateDefaultValues(temperature);
            }
        }

        //
        // Summary:
        //     Called when [command binding can execute].
        //
        // Parameters:
        //   sender:
        //     The sender.
        //
        //   e:
        //     The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs" /> instance containing
        //     the event data.
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires the data context to be a StatusPlugIn whose RuntimeHelper is a
            // RuntimeHelper. Otherwise it returns without touching e.CanExecute, which leaves the
            // args' default value.
            var instrumentPlugin = (DataContext as StatusPlugIn)?.RuntimeHelper as RuntimeHelper;
            if (instrumentPlugin == null)
            {
                return;
            }

            this.EnabledControls(instrumentPlugin.IsControlAllowed);

            // Apply and Ok need control permission and a valid temperature binding. Other commands
            // reach here only to update the enabled state of the box.
            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                e.CanExecute = instrumentPlugin.IsControlAllowed && this.ValidateValues();
                return;
            }
        }

        /// <summary>
        /// Returns true when the box has no binding or the binding reports no error. When it
        /// returns false with a ValidationError present, it logs a warning with the error content.
        /// It runs from CanExecute, so the warning can repeat on each requery while the value stays
        /// invalid.
        /// </summary>
        private bool ValidateValues()
        {
            System.Windows.Data.BindingExpression binding;

            binding = this.textBox_AliasCooler_Temp.GetBindingExpression(TextBox.TextProperty);
            if (binding == null || binding.HasError == false)
            {
                return true;
            }

            System.Windows.Controls.ValidationError error = binding.ValidationError;
            if (error != null)
            {
                this.RaiseLogError(ValueOutOfRangeErrorCode, Resource.Info_Validate_Values, "Alias Cooling temperature value out of range: " + error.ErrorContent?.ToString());
            }

            return false;
        }

        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            Trace.WriteLine(String.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            // Passes both the localized and the English message to LogEntry subscribers, after
            // writing the English text and code to the trace output.
            this.LogEntry.Invoke(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        private void EnabledControls(bool enabled)
        {
            this.textBox_AliasCooler_Temp.IsEnabled = enabled;
        }
        //
        // Summary:
        //     Called when [command binding executed].
        //
        // Parameters:
        //   sender:
        //     The sender.
        //
        //   e:
        //     The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the
        //     event data.
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var instrumentPlugIn = this.DataContext as StatusPlugIn;
            if (instrumentPlugIn == null)
            {
                return;
            }

            if (!this.ValidateValues())
            {
                return;
            }

            // Writes straight into the backing field, not the Temperature property, so the text
            // box is not rewritten. Text that isn't a whole number, such as "4.5", aborts without
            // sending anything.
            if (!int.TryParse(this.textBox_AliasCooler_Temp.Text, out temperature))
            {
                return;
            }
            // Set the Alias Cooling Plate temperature.
            int instrumentIndex = this.ModuleIndex;

            // Set Cooling Plate Temperature
            List<CommandParam> param = new List<CommandParam>() { new CommandParam((int)AliasDevicePropertySet.CoolingSetPoint, this.temperature, CommandParam.ParamValueType.Integer) };
            // The set point goes out before the cooling-on command, so cooling starts with the new
            // target. Both commands carry the module index as the instrument index.
            DirectCommand setCoolingPoint = new DirectCommand(Guid.Empty, "SetCoolingPoint", 0, instrumentIndex, param);
            instrumentPlugIn.TurnModuleOnOff(setCoolingPoint);

            // Set Cooling ON
            DirectCommand setCoolingOn = new DirectCommand(Guid.Empty, "SetCoolingOn", 0, instrumentIndex, null);
            instrumentPlugIn.TurnModuleOnOff(setCoolingOn);

            // Close Dialog Window
            if (e.Command == CommandLibrary.CommandOk)
            {
                // Apply leaves the dialog open. Only Ok closes it, and only after both commands
                // have been handed to the plug-in.
                this.ParentWindow.Close();
            }
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the runtime helper, such as IsControlAllowed, makes WPF
            // requery CanExecute, which re-enables or disables the box and the commands.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var instrumentPlugIn = this.DataContext as StatusPlugIn;
            if (instrumentPlugIn == null)
            {
                return;
            }
            var instrumentRuntimeHelper = instrumentPlugIn.RuntimeHelper as RuntimeHelper;
            if (instrumentRuntimeHelper == null)
            {
                return;
            }
            instrumentRuntimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        private void UpdateDefaultValues(double temp)
        {
            // "F0" formats with no decimal places, so a temperature of 4 shows as "4".
            this.textBox_AliasCooler_Temp.Text = temp.ToString("F0");
        }
    }
}
