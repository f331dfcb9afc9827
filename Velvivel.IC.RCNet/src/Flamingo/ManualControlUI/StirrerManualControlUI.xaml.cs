/*
 * Lets a user enter a stirrer rate and switch the stirrer on. All handlers need the DataContext to
 * be a StatusPlugIn and otherwise do nothing. On load, the control listens to the plug-in's
 * runtime helper so WPF re-queries command state when it changes. CanExecute enables Apply and Ok
 * only while control is allowed and the text box's binding has no error. Executed parses the text,
 * sends a direct command carrying the rate and On through the plug-in, and closes ParentWindow for
 * Ok.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;

using Agilent.RapidControl.UI.StatusInterfaces;
using Agilent.RapidControl.Types;

using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using ic = Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;

namespace Velvivel.IC.RCNet.Flamingo.ManualControlUI
{
    /// <summary>
    /// Interaction logic for StirrerManualControlUI.xaml
    /// </summary>
    public partial class StirrerManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        #region Constructor

        public StirrerManualControlUI(object dataContext)
        {
            this.InitializeComponent();
            this.DataContext = dataContext;
        }

        #endregion

        #region Property

        public int ModuleIndex { get; set; }
        
        public Window ParentWindow { get; set; }

        private int rate;
        /// <summary>
        /// Setting Rate rewrites the text box as a whole number with group separators: 1500 shows
        /// as "1,500" under an en-US culture.
        /// </summary>
        public int Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                UpdateDefaultValues();
            }
        }
        #endregion

        #region Field

        private Color color = Color.FromRgb(209, 215, 225);

        /// <summary>
        /// The text box's enabled state is set on the first CanExecute only, so later changes to
        /// IsControlAllowed still gate Apply and Ok but do not re-enable or disable the text box.
        /// </summary>
        private bool GuiInitialized { get; set; }

        #endregion

        #region Event

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };

        #endregion

        #region ICommandBinding Members

        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            StatusPlugIn pi = DataContext as StatusPlugIn;

            if (pi == null)
                return;

            RuntimeHelper runtimeHelper = pi.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            if (GuiInitialized == false)
            {
                GuiInitialized = true;
                EnabledControls(runtimeHelper.IsControlAllowed);
            }

            // Other commands are left with the CanExecute value they arrived with.
            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
            }
        }

        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StatusPlugIn pi = DataContext as StatusPlugIn;

            if (pi == null)
                return;

            if (ValidateValues() == false)
                return;

            // Parsing goes straight into the backing field, so the text is not reformatted.
            // AllowThousands lets "1,500" parse back to 1500. A failed parse sets rate to 0 and
            // sends nothing.
            if (!Int32.TryParse(this.textBox_Stirrer_Rate.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out rate))
                return;

            ic.OnOff onOff = ic.OnOff.On;
            List<CommandParam> cmdParamList = new List<CommandParam>()
                {
                    new CommandParam((int)FlamingoDevicePropertySet.StirrerRate, rate, CommandParam.ParamValueType.Integer),
                    new CommandParam((int)FlamingoDevicePropertySet.StirrerOnOff, onOff, CommandParam.ParamValueType.Enum),
                };
            
            DirectCommand dc = new DirectCommand(new Guid(), "SetStirrerOn", 0, 0, cmdParamList);

            pi.TurnModuleOnOff(dc);

            // Apply leaves the window open, but Ok closes it and so needs ParentWindow to have
            // been set.
            if (e.Command == CommandLibrary.CommandOk)
            {
                this.ParentWindow.Close();
            }
        }

        #endregion

        #region Private Method

        private void EnabledControls(bool enabled)
        {
            this.textBox_Stirrer_Rate.IsEnabled = enabled;
        }

        private void RaiseLogError(ELogErrorCodes errorCode, 
                                   string errorMessageInLocalLanguage, 
                                   string errorMessageInEnglish)
        {
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            this.LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Invalidating makes WPF call CommandBindingCanExecute again, so Apply and Ok follow
            // changes in IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateDefaultValues()
        {
            this.textBox_Stirrer_Rate.Text = this.rate.ToString("N0");
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn pi = DataContext as StatusPlugIn;

            if (pi == null)
                return;

            RuntimeHelper runtimeHelper = pi.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            runtimeHelper.PropertyChanged += new PropertyChangedEventHandler(RuntimeHelperPropertyChanged);
        }

        /// <summary>
        /// Validity comes only from the binding on the text box's Text: with no binding the value
        /// counts as valid.
        /// </summary>
        private bool ValidateValues()
        {
            BindingExpression be = textBox_Stirrer_Rate.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
                if (be.HasError)
                {
                    // CanExecute calls this on every requery, so the log entry repeats for as long
                    // as the error stays. An error with no ValidationError still fails but is not
                    // logged.
                    if (be.ValidationError != null)
                    {
                        this.RaiseLogError(ELogErrorCodes.USERCONTROL_INPUT_OUT_OF_RANGE,
                                                            Velvivel.IC.RCNet.Properties.Resource.Info_Validate_Values,
                                                            "Stirrer rate value out of range: " + be.ValidationError.ErrorContent);
                    }
                    return false;
                }

            return true;
        }

        #endregion

    }
}
