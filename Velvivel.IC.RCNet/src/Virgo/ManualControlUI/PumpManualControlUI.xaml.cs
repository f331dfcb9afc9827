/*
 * Lets the user edit a pump's flow and its minimum and maximum pressure, and sends them to the
 * instrument. Assigning PumpData builds range-checked bindings and fills the three text boxes. The
 * command bindings handle the rest: CanExecute enables the boxes while control is allowed and
 * requires valid values for Apply and Ok. Executed parses the text, writes it back to PumpData,
 * and sends a pump-on command to the module chosen by ModuleIndex. DataContext must be a
 * StatusPlugIn for the commands to do anything, and ParentWindow must be set before Ok is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Virgo.DataBinding;
using Agilent.RapidControl.UI.StatusInterfaces;

using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.PlugIn.DataBinding;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.Control.Interfaces;
using Debug = Velvivel.IC.RCNet.Helper.Debug;

namespace Velvivel.IC.RCNet.Virgo.ManualControlUI
{
    /// <summary>
    /// Flow Manual Control UI
    /// </summary>
    
    public partial class PumpManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        #region Member
        private readonly Color color = Color.FromRgb(209, 215, 225);
        private PumpData pumpData;
        #endregion

        #region Constructor
        public PumpManualControlUI(object dataContext)
        {
            InitializeComponent();
            // CanExecute and Executed cast this to StatusPlugIn; with any other type they return
            // without acting.
            DataContext = dataContext;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Selects the target pump; Executed compares it with module indexes in the instrument and
        /// in its extension modules.
        /// </summary>
        public int ModuleIndex { get; set; }

        public Window ParentWindow { get; set; }

        public PumpData PumpData
        {
            get { return pumpData; }
            set
            {
                // Reassigning the same instance leaves the user's current edits in the text boxes
                // untouched.
                if (ReferenceEquals(pumpData, value))
                    return;
                pumpData = value;
                UpdateDefaultValues();
            }
        }

        #endregion

        #region IRCUIStatusBaseEvents

        /// <summary>
        /// Both events start with an empty handler, so raising them never needs a null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };

        #endregion

        #region ICommandBinding

        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;
            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // Enabling the text boxes here keeps them in step with the control permission each
            // time WPF requeries the commands.
            EnabledControls(runtimeHelper.IsControlAllowed);

            // Only Apply and Ok also require every text box to pass its range rule; any other
            // command depends on the permission alone.
            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
            else
                e.CanExecute = runtimeHelper.IsControlAllowed;
        }

        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Debug.Log(1, string.Empty);
            try
            {
                var dataContext = DataContext as StatusPlugIn;
                if (dataContext == null)
                {
                    Debug.LogError(1, "dataContext == null");
                    return;
                }

                // Validate values
                if (!ValidateValues())
                {
                    Debug.LogError(1, "Failed to validate values");
                    return;
                }

                // Parse values
                double flow, pMin, pMax;
                // If any of the three fields fails to parse, nothing is written back and no
                // command is sent.
                if (!double.TryParse(Misc.ReplaceDecimalPoint(textBox_Pump_Flow.Text), out flow) ||
                    !double.TryParse(Misc.ReplaceDecimalPoint(textBox_Pump_Pmin.Text), out pMin) ||
                    !double.TryParse(Misc.ReplaceDecimalPoint(textBox_Pump_Pmax.Text), out pMax))
                {
                    Debug.LogError(1, "Failed to parse one of the float values");
                    return;
                }
                // The command always switches the pump on, with a start-up time of zero.
                OnOff onOff = OnOff.On;
                // Write back to data
                pumpData.Flow = flow;
                pumpData.PMinMPa = pMin;
                pumpData.PMaxMPa = pMax;
                const double k = 10.0;
                // The instrument receives both pressure limits multiplied by ten; for example, a
                // maximum of 40.00 is sent as 400.
                double MaxPa = pMax * k, MinPa = pMin * k;

                // Send command to the instrument
                var commandParam = new List<CommandParam>()
                                       {
                                           new CommandParam((int)VirgoDevicePropertySet.PumpFlow, pumpData.Flow,
                                                            CommandParam.ParamValueType.Float),
                                           new CommandParam((int)VirgoDevicePropertySet.PumpOnOff, onOff,
                                                            CommandParam.ParamValueType.Enum),
                                           new CommandParam((int)VirgoDevicePropertySet.PumpPressureMin, MinPa,
                                                            CommandParam.ParamValueType.Float),
                                           new CommandParam((int)VirgoDevicePropertySet.PumpPressureMax, MaxPa,
                                                            CommandParam.ParamValueType.Float),
                                           new CommandParam((int)VirgoDevicePropertySet.PumpStartUpTime, 0,
                                                            CommandParam.ParamValueType.Integer)
                                       };

                // common
                foreach (var module in dataContext.InstrumentsInstrument.Modules.Module)
                {
                    // A pump in the main instrument takes priority: the command goes to that
                    // module, Ok closes the window, and the extension modules are not checked.
                    if (module.Name == "Pump" && module.Index == ModuleIndex)
                    {
                        DirectCommand queryValveState = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdPumpOn, 0, module.Index,
                                                                          commandParam);
                        dataContext.TurnModuleOnOff(queryValveState);
                        Debug.Log(1, string.Format("e.Command={0}", e.Command));

                        if (e.Command == CommandLibrary.CommandOk)
                        {
                            ParentWindow.Close();
                        }
                        return;
                    }
                }

                // Extension pumps are numbered after the main instrument's pumps, so the count
                // starts at the number of main pumps. For example, with one main pump and
                // ModuleIndex 2, the first extension pump raises the count to 2, and the second
                // extension pump is then sent the command with index 2.
                int extensionModuleCount = dataContext.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;
                foreach (var configExtModule in ((DeviceHeaderInformation)dataContext.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
                {
                    foreach (var module in InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configExtModule.FirmwareReplyType).Modules.Module)
                    {
                        if (module.Name == "Pump")
                        {
                            // invalid extension module index
                            if (module.Index != ModuleIndex && extensionModuleCount != ModuleIndex)
                            {
                                extensionModuleCount++;
                                continue;
                            }
                            
                            // The running count, not the module's own index, is used as the module
                            // index of the command.
                            DirectCommand directCommand = new DirectCommand(Guid.Empty, ControlIF.DirectControlCmdPumpOn, 0, extensionModuleCount,
                                                                          commandParam);
                            dataContext.TurnModuleOnOff(directCommand);
                            Debug.Log(1, string.Format("e.Command={0}", e.Command));

                            if (e.Command == CommandLibrary.CommandOk)
                            {
                                ParentWindow.Close();
                            }
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while building or sending the command is only logged, and
                // the window stays open.
                Debug.LogError(1, ex.Message);
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// Binds the text box two-way to the named PumpDataSource property and updates the source
        /// on every keystroke. A ModuleRangeRule with the given limits, step, format and excluded
        /// value validates each change. ValidateValues later reads the error state of that binding.
        /// </summary>
        private void CreateNewBinding(TextBox textBox, PumpDataSource pumpDataSource, String propertyName,
                                      Double min, Double max, Double step, String format, ModuleRangeRule.RangeValueType valueType = ModuleRangeRule.RangeValueType.UnKnown, double excludedValue = 999999)
        {
            var binding = new Binding
                              {
                                  StringFormat = format,
                                  Path = new PropertyPath(typeof(PumpDataSource).GetProperty(propertyName)),
                                  Source = pumpDataSource,
                                  Mode = BindingMode.TwoWay,
                                  UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                              };

            var rangeRule = new ModuleRangeRule
                                {
                                    Min = min,
                                    Max = max,
                                    Step = step,
                                    Format = format,
                                    DataSource = pumpDataSource,
                                    ValueType = valueType,
                                    ExcludedValue = excludedValue
                                };


            binding.ValidationRules.Add(rangeRule);
            textBox.SetBinding(TextBox.TextProperty, binding);
        }

        private void EnabledControls(bool enabled)
        {
            textBox_Pump_Flow.IsEnabled = enabled;
            textBox_Pump_Pmin.IsEnabled = enabled;
            textBox_Pump_Pmax.IsEnabled = enabled;
        }

        /// <summary>
        /// The English text goes to the trace; the LogEntry event receives both the localized and
        /// the English message.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Makes WPF query CanExecute again, which refreshes both the enabled state of the
            // boxes and the command availability.
            CommandManager.InvalidateRequerySuggested();
        }


        private void UpdateDefaultValues()
        {
            // A fresh data source supplies the default pressure limits, which are then compared
            // with the column limit.
            var dataSource = new PumpDataSource();
            // The column limit applies only when it is positive and below the default maximum. For
            // example, with a column limit of 35, Pmin may range from 0 to just under 35 and Pmax
            // from the default minimum up to 35, both in steps of 0.01. Otherwise no binding is
            // created here, and ValidateValues treats boxes without a binding as valid.
            if (pumpData.ColumnPMaxMPa < dataSource.PMaxMPa && pumpData.ColumnPMaxMPa > 0)
            {
                dataSource.PMaxMPa = pumpData.ColumnPMaxMPa;
                CreateNewBinding(textBox_Pump_Pmin, dataSource, "PMinMPa", 0.0, dataSource.PMaxMPa - 0.01f, 0.01f,
                                 "F2", ModuleRangeRule.RangeValueType.MinValue);
                CreateNewBinding(textBox_Pump_Pmax, dataSource, "PMaxMPa", dataSource.PMinMPa, dataSource.PMaxMPa, 0.01f,
                                 "F2", ModuleRangeRule.RangeValueType.MaxValue);
            } 
            // Clamps the stored maximum to the default or column limit before it is shown.
            if (pumpData.PMaxMPa > dataSource.PMaxMPa)
            {
                pumpData.PMaxMPa = dataSource.PMaxMPa;
            }
            // Flow is shown with three decimals and the pressures with two, the same precision the
            // bindings use.
            textBox_Pump_Flow.Text = pumpData.Flow.ToString("N3");
            textBox_Pump_Pmin.Text = pumpData.PMinMPa.ToString("N2");
            textBox_Pump_Pmax.Text = pumpData.PMaxMPa.ToString("N2");
        }

        /// <summary>
        /// Subscribing only once the control is loaded requires a StatusPlugIn DataContext with a
        /// RuntimeHelper; otherwise permission changes never trigger a requery.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var dataContext = DataContext as StatusPlugIn;
            if (dataContext == null)
                return;

            var runtimeHelper = dataContext.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;
            // Add property changed eventhandler
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Validate input values
        /// </summary>
        private bool ValidateValues()
        {
            // Every box is checked, even after a failure, so each invalid field gets its own log
            // entry. Because CanExecute calls this method for Apply and Ok, a lasting error is
            // logged again on every requery.
            var result = true;

            var bindingExpression = textBox_Pump_Flow.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.ValueNotValidInformationMustCloseManualControlUI,
                                  Properties.Resource.Info_Validate_Values,
                                  "Pump flow value out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                result = false;
            }

            bindingExpression = textBox_Pump_Pmin.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.ValueNotValidInformationMustCloseManualControlUI,
                                  Properties.Resource.Info_Validate_Values,
                                  "Pump pressure min value out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                result = false;
            }

            bindingExpression = textBox_Pump_Pmax.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.ValueNotValidInformationMustCloseManualControlUI,
                                  Properties.Resource.Info_Validate_Values,
                                  "Pump pressure max value out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                result = false;
            }


            return result;
        }


        #endregion
    }
}
