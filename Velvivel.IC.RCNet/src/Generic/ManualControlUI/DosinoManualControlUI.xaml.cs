/*
 * Provides a WPF dialog for manually driving one dosing module, plus a numeric text box that
 * filters keyboard input and opens help on F1. The window edits port, rate, filling rate and
 * volume on the data source object returned by Clone, through two-way bindings that carry range
 * rules. WPF requeries the command CanExecute handler often, and the window forces extra requeries
 * whenever the runtime helper reports a property change. Each requery copies the live piston
 * position into the working data source, refreshes which fields are visible and enabled, and gates
 * Apply and Ok. Executing Apply or Ok parses the boxes, writes the values back, and sends one
 * named command to the configured device whose index matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;


using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.PlugIn.DataBinding;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
	public partial class DosinoManualControlUI : Window, IRCUIStatusBaseEvents
	{
        #region Fields
        private const int TOLERANCE = 0;
        private readonly DosinoDataSource dosinoDataSource;
        private Color color = Color.FromRgb(209, 215, 225);
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initialized to an empty delegate so the event can be raised without a null check, even
        /// when nothing has subscribed.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Also starts as an empty delegate, so RaiseLogError can invoke it directly.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        /// Keeps the object returned by dataSource.Clone() rather than the caller's instance, so
        /// edits stay in the window until the caller reads them through GetDataSource.
        /// </summary>
        public DosinoManualControlUI(string instrumentType, object dataContext, DosinoDataSource dataSource)
        {
            InitializeComponent();
            this.InstrumentType = instrumentType;
            this.DataContext = dataContext;
            this.dosinoDataSource = dataSource.Clone();

            // Runs last because it needs both the named controls from InitializeComponent and the
            // stored data source.
            UpdateDefaultValues();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// When true, CanExecute disables Apply and Ok whatever the validation result.
        /// </summary>
        public bool IsBusy
        {
            get;
            set;
        }

        /// <summary>
        /// Index into the runtime status lists read in CanExecute; if it is not below the list
        /// count, no piston position is copied.
        /// </summary>
        public int ModuleIndex { get; set; }

        public Window ParentWindow { get; set; }

        /// <summary>
        /// Compared with "858" in CanExecute to choose which runtime status list supplies the
        /// piston position.
        /// </summary>
        private string InstrumentType { get; }

        #endregion Properties

        #region Methods

        #region [Event Binding]

        /// <summary>
        /// Returns early when the context is not a StatusPlugIn, has no RuntimeHelper, or has no
        /// data source; e.CanExecute then keeps its default of false.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            StatusPlugIn currentPlugIn = DataContext as StatusPlugIn;
            if (currentPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = currentPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            if (this.dosinoDataSource == null)
            {
                return;
            }

            // Both branches do the same work and differ only in which runtime status list they
            // read.
            if (this.InstrumentType == "858")
            {
                // The count check keeps ModuleIndex in range, and any nonzero difference counts as
                // a change. For example, a stored position of 1200 against a runtime value of 1250
                // triggers the copy, while equal values skip the rebind entirely.
                if (runtimeHelper.RunTimeFlamingoMSBStatus.Count > ModuleIndex && Math.Abs(dosinoDataSource.PistonPosition -
                    runtimeHelper.RunTimeFlamingoMSBStatus[ModuleIndex].PistonPosition) > 0)
                {
                    dosinoDataSource.PistonPosition = runtimeHelper.RunTimeFlamingoMSBStatus[ModuleIndex].PistonPosition;

                    // SetBinding replaces the earlier Volume binding and its range rule, so
                    // MaxVolume is read again. The Text assignment then redraws the box from the
                    // Volume the data source now reports.
                    this.CreateNewBinding(this.textBox_Volume, "Volume", 0, dosinoDataSource.MaxVolume, 0.0001f, "F4", ModuleRangeRule.RangeValueType.UnKnown, 999999);
                    this.textBox_Volume.Text = dosinoDataSource.Volume.ToString("N4");
                }
            }
            else
            {
                if (runtimeHelper.RunTimeICMSBStatus.Count > ModuleIndex && Math.Abs(dosinoDataSource.PistonPosition -
                    runtimeHelper.RunTimeICMSBStatus[ModuleIndex].PistonPosition) > 0)
                {
                    dosinoDataSource.PistonPosition = runtimeHelper.RunTimeICMSBStatus[ModuleIndex].PistonPosition;

                    this.CreateNewBinding(this.textBox_Volume, "Volume", 0, this.dosinoDataSource.MaxVolume, 0.0001f, "F4", ModuleRangeRule.RangeValueType.UnKnown, 999999);
                    this.textBox_Volume.Text = dosinoDataSource.Volume.ToString("N4");
                }
            }

            // Because this runs on every requery, visibility and enablement track IsControlAllowed
            // while the window is open.
            this.EnabledControls(runtimeHelper.IsControlAllowed);

            // Only Apply and Ok are gated here; any other command routed to this handler keeps the
            // default CanExecute value.
            if (Equals(e.Command, CommandLibrary.CommandApply) || Equals(e.Command, CommandLibrary.CommandOk))
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && this.ValidateValues() && !IsBusy;
            }
        }

        /// <summary>
        /// Validates again before acting, because the bound values may have changed since the last
        /// CanExecute.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StatusPlugIn currentPlugIn = DataContext as StatusPlugIn;
            if (currentPlugIn == null)
            {
                return;
            }

            if (!this.ValidateValues())
            {
                return;
            }

            double rate = 0;
            double fillingRate = 0;
            double volume = 0;
            int port = 0;
            // All four boxes are parsed even when the current mode hides some of them; if any one
            // fails, the handler returns and sends nothing. Port is parsed as a plain integer
            // without the decimal handling used for the other three.
            if (!double.TryParse(Misc.ReplaceDecimalPoint(textBox_Rate.Text), out rate) ||
                !double.TryParse(Misc.ReplaceDecimalPoint(textBox_FillingRate.Text), out fillingRate) ||
                !double.TryParse(Misc.ReplaceDecimalPoint(textBox_Volume.Text), out volume) ||
                !int.TryParse(textBox_Port.Text, out port))
            {
                return;
            }

            // The cast relies on the items in GetVolumeInputs keeping the enum's numbering, so
            // index 0 maps to the member with value 0.
            DosinoDataSource.VolumeInputEnum volumeInputEnum = (DosinoDataSource.VolumeInputEnum)this.comboBox_VolumeInput.SelectedIndex;

            // The parsed values are written back into the working data source, so GetDataSource
            // returns what was last sent.
            this.dosinoDataSource.Port = port;
            this.dosinoDataSource.Rate = rate;
            this.dosinoDataSource.FillingRate = fillingRate;
            this.dosinoDataSource.VolumeInput = (DosinoDataSource.VolumeInputEnum)this.comboBox_VolumeInput.SelectedIndex;
            this.dosinoDataSource.Volume = volume;

            // Every parameter is sent whatever the control mode, each paired with a numeric id and
            // its value type.
            List<CommandParam> commandParams = new List<CommandParam>()
            {
                new CommandParam(5000,port,CommandParam.ParamValueType.Integer),
                new CommandParam(5001,rate,CommandParam.ParamValueType.Float),
                new CommandParam(5002,fillingRate,CommandParam.ParamValueType.Float),
                new CommandParam(5003,volumeInputEnum,CommandParam.ParamValueType.Enum),
                new CommandParam(5004,volume,CommandParam.ParamValueType.Float),
            };

            // Only configured devices of type "800" are searched, and the first one whose Index
            // equals the data source's Index receives the command. If no device matches, nothing
            // is sent.
            foreach (InstrumentMsbDevice device in ((DeviceHeaderInformation)(object)currentPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.MsbDevices.FindAll(device => device.Type == "800"))
            {
                if (device.Type == "800" && device.Index == dosinoDataSource.Index)
                {
                    string commandName = string.Empty;
                    // A ControlMode without a case here leaves the name empty, which ends the loop
                    // at the check below without sending.
                    switch (dosinoDataSource.ControlMode)
                    {
                        case DosinoDataSource.ControlModeEnum.Dose:
                            commandName = "DosinoDose";
                            break;
                        case DosinoDataSource.ControlModeEnum.Aspirate:
                            commandName = "DosinoAspirate";
                            break;
                        case DosinoDataSource.ControlModeEnum.Fill:
                            commandName = "DosinoFill";
                            break;
                        case DosinoDataSource.ControlModeEnum.Eject:
                            commandName = "DosinoEject";
                            break;
                        case DosinoDataSource.ControlModeEnum.ChangePort:
                            commandName = "DosinoChangePort";
                            break;
                        case DosinoDataSource.ControlModeEnum.Empty:
                            commandName = "DosinoEmpty";
                            break;
                        case DosinoDataSource.ControlModeEnum.Prepare:
                            commandName = "DosinoPrepare";
                            break;
                        case DosinoDataSource.ControlModeEnum.MoveToExchangePosition:
                            commandName = "DosinoMoveToExchangePosition";
                            break;
                        case DosinoDataSource.ControlModeEnum.Stop:
                            commandName = "DosinoStop";
                            break;
                    }

                    if (string.IsNullOrEmpty(commandName))
                    {
                        break;
                    }

                    // The command carries an empty Guid, the device's id and index, and the
                    // parameter list built above; TurnModuleOnOff on the plug-in sends it.
                    DirectCommand command = new DirectCommand(Guid.Empty, commandName, device.DeviceId, device.Index, commandParams);
                    currentPlugIn.TurnModuleOnOff(command);
                    break;
                }
            }

            // Ok closes the window once execution gets this far, even if no matching device was
            // found; Apply leaves the window open.
            if (Equals(e.Command, CommandLibrary.CommandOk))
            {
                this.Close();
            }
        }

		#endregion [Event Binding]

		#region [Public Methods]
        /// <summary>
        /// Returns Clone() of the working data source, including the values written back by the
        /// last executed command.
        /// </summary>
        public DosinoDataSource GetDataSource()
        {
            return dosinoDataSource.Clone();
        }

        #endregion [Public Methods]

        #region [Privates Methods]

        /// <summary>
        /// Item order must follow VolumeInputEnum, because CommandBindingExecuted casts the combo
        /// box's SelectedIndex to that enum.
        /// </summary>
        private static ObservableCollection<string> GetVolumeInputs()
        {
            return new ObservableCollection<string>()
            {
                Resource.Enum_VolumeInputEnum_FromMethod,
            };
        }

        /// <summary>
        /// propertyName must name a public DosinoDataSource property, which is looked up by
        /// reflection. With the PropertyChanged trigger, every edit pushes to the source through
        /// the range rule. The rule is the first validation rule on the binding, which is the
        /// position NumericTextBox reads its Format from. Calling this again on the same box
        /// replaces the earlier binding.
        /// </summary>
        private void CreateNewBinding(TextBox textBox, string propertyName, double min, double max, double step, string format, ModuleRangeRule.RangeValueType valueType = ModuleRangeRule.RangeValueType.UnKnown, double excludedValue = 999999)
        {
            Binding binding = new Binding()
            {
                StringFormat = format,
                Path = new PropertyPath(typeof(DosinoDataSource).GetProperty(propertyName)),
                Source = this.dosinoDataSource,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            ModuleRangeRule rule = new ModuleRangeRule()
            {
                Min = min,
                Max = max,
                Step = step,
                Format = format,
                DataSource = null,
                ValueType = valueType,
                ExcludedValue = excludedValue,
            };

            binding.ValidationRules.Add(rule);

            textBox.SetBinding(TextBox.TextProperty, binding);
        }

        /// <summary>
        /// Only ever sets fields to Visible, never to Hidden; the hidden starting state comes from
        /// UpdateDefaultValues. For example, Fill shows port and rate while filling rate and volume
        /// stay hidden, and Empty and Prepare have no case, so only the port shown by default
        /// remains visible.
        /// </summary>
        private void EnabledControls(bool enabled)
        {
            if (this.dosinoDataSource == null)
            {
                return;
            }

            switch (this.dosinoDataSource.ControlMode)
            {
                case DosinoDataSource.ControlModeEnum.Dose:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    this.label_Rate.Visibility = Visibility.Visible;
                    this.textBox_Rate.Visibility = Visibility.Visible;
                    this.label_Rate_Unit.Visibility = Visibility.Visible;
                    this.label_FillingRate.Visibility = Visibility.Visible;
                    this.textBox_FillingRate.Visibility = Visibility.Visible;
                    this.label_FillingRate_Unit.Visibility = Visibility.Visible;
                    this.label_Volume.Visibility = Visibility.Visible;
                    this.textBox_Volume.Visibility = Visibility.Visible;
                    this.label_Volume_Unit.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.Aspirate:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    this.label_Rate.Visibility = Visibility.Visible;
                    this.textBox_Rate.Visibility = Visibility.Visible;
                    this.label_Rate_Unit.Visibility = Visibility.Visible;
                    this.label_Volume.Visibility = Visibility.Visible;
                    this.textBox_Volume.Visibility = Visibility.Visible;
                    this.label_Volume_Unit.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.Fill:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    this.label_Rate.Visibility = Visibility.Visible;
                    this.textBox_Rate.Visibility = Visibility.Visible;
                    this.label_Rate_Unit.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.Eject:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    this.label_Rate.Visibility = Visibility.Visible;
                    this.textBox_Rate.Visibility = Visibility.Visible;
                    this.label_Rate_Unit.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.ChangePort:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.MoveToExchangePosition:
                    this.label_Port.Visibility = Visibility.Visible;
                    this.textBox_Port.Visibility = Visibility.Visible;
                    this.label_Rate.Visibility = Visibility.Visible;
                    this.textBox_Rate.Visibility = Visibility.Visible;
                    this.label_Rate_Unit.Visibility = Visibility.Visible;
                    break;
                case DosinoDataSource.ControlModeEnum.Stop:
                    break;
            }

            // Enablement applies to every input, including those the current mode keeps hidden.
            this.textBox_Port.IsEnabled = enabled;
            this.textBox_Rate.IsEnabled = enabled;
            this.textBox_FillingRate.IsEnabled = enabled;
            this.textBox_Volume.IsEnabled = enabled;
            this.comboBox_VolumeInput.IsEnabled = enabled;
        }

        /// <summary>
        /// Writes the error code and English text to the trace output, then passes only the two
        /// messages to LogEntry subscribers.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            System.Diagnostics.Trace.WriteLine(String.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        /// <summary>
        /// Any property change on the runtime helper makes CommandManager requery, which runs
        /// CommandBindingCanExecute again to sync the piston position and control state.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Appends the mode in brackets to the description label, with readable text for
        /// MoveToExchangePosition in place of the enum name. Because it uses +=, a second call
        /// would append again.
        /// </summary>
        private void UpdateDefaultValues()
        {
            string tmp = string.Format(" [{0}]", this.dosinoDataSource.ControlMode);
            if (this.dosinoDataSource.ControlMode == DosinoDataSource.ControlModeEnum.MoveToExchangePosition)
            {
                tmp = " [Move to exchange position]";
            }

            this.label_Description.Content += tmp;
            this.label_Description.Width = 280;

            //Dosino port
            this.label_Port.Visibility = Visibility.Visible;
            this.textBox_Port.Visibility = Visibility.Visible;
            // Port accepts 1 to 4 in whole steps, and F0 makes NumericTextBox accept digits only
            // for this box.
            this.CreateNewBinding(this.textBox_Port, "Port", 1, 4, 1, "F0", ModuleRangeRule.RangeValueType.UnKnown, 999999);
            // Setting Text on a two-way bound box also pushes the value back through the range
            // rule.
            this.textBox_Port.Text = dosinoDataSource.Port.ToString("N0");

            //Rate
            this.label_Rate.Visibility = Visibility.Hidden;
            this.textBox_Rate.Visibility = Visibility.Hidden;
            // Rate and filling rate both range from 0.01 to MaxRate in steps of 0.01 and start
            // hidden.
            this.CreateNewBinding(this.textBox_Rate, "Rate", 0.01f, this.dosinoDataSource.MaxRate, 0.01f, "F2", ModuleRangeRule.RangeValueType.UnKnown, 999999);
            this.textBox_Rate.Text = dosinoDataSource.Rate.ToString("N2");
            this.label_Rate_Unit.Visibility = Visibility.Hidden;

            //FillingRate
            this.label_FillingRate.Visibility = Visibility.Hidden;
            this.textBox_FillingRate.Visibility = Visibility.Hidden;
            this.CreateNewBinding(this.textBox_FillingRate, "FillingRate", 0.01f, this.dosinoDataSource.MaxRate, 0.01f, "F2", ModuleRangeRule.RangeValueType.UnKnown, 999999);
            this.textBox_FillingRate.Text = dosinoDataSource.FillingRate.ToString("N2");
            this.label_FillingRate_Unit.Visibility = Visibility.Hidden;

            //Volume
            this.label_Volume.Visibility = Visibility.Hidden;
            this.textBox_Volume.Visibility = Visibility.Hidden;
            // Volume ranges from 0 to MaxVolume in steps of 0.0001; CanExecute rebinds it when the
            // piston position changes.
            this.CreateNewBinding(this.textBox_Volume, "Volume", 0, this.dosinoDataSource.MaxVolume, 0.0001f, "F4", ModuleRangeRule.RangeValueType.UnKnown, 999999);
            this.textBox_Volume.Text = dosinoDataSource.Volume.ToString("N4");
            this.label_Volume_Unit.Visibility = Visibility.Hidden;

            //VolumeUnit
            this.label_VolumeInput.Visibility = Visibility.Hidden;
            this.comboBox_VolumeInput.Visibility = Visibility.Hidden;
            this.comboBox_VolumeInput.ItemsSource = GetVolumeInputs();
            // Selection works by string equality with the single resource item, which makes
            // SelectedIndex 0.
            this.comboBox_VolumeInput.SelectedItem = Resource.Enum_VolumeInputEnum_FromMethod;
            this.comboBox_VolumeInput.IsEditable = false;
        }

        /// <summary>
        /// Hooks runtime-helper change notifications so that status updates trigger the requery
        /// that refreshes this window.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn currentPlugIn = DataContext as StatusPlugIn;
            if (currentPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = currentPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Checks filling rate, rate, volume and port in that order, stops at the first binding
        /// with an error, and logs it when a ValidationError is present. Hidden boxes count too.
        /// Because CanExecute calls this on every requery, a box that stays invalid logs again each
        /// time.
        /// </summary>
        private bool ValidateValues()
        {
            BindingExpression bindingExpression = this.textBox_FillingRate.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    this.RaiseLogError(ELogErrorCodes.ELFValidationFailed, Resource.Info_Validate_Values, "Dosino filling rate out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                return false;
            }

            bindingExpression = this.textBox_Rate.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    this.RaiseLogError(ELogErrorCodes.ELFValidationFailed, Resource.Info_Validate_Values, "Dosino rate out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                return false;
            }

            bindingExpression = this.textBox_Volume.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    this.RaiseLogError(ELogErrorCodes.ELFValidationFailed, Resource.Info_Validate_Values, "Dosino volume out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                return false;
            }

            bindingExpression = this.textBox_Port.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    this.RaiseLogError(ELogErrorCodes.ELFValidationFailed, Resource.Info_Validate_Values, "Dosino port out of range: " + bindingExpression.ValidationError.ErrorContent);
                }
                return false;
            }

            return true;
        }

        #endregion [Privates Methods]

        #endregion Methods
    }

    /// <summary>
    /// Text box that rejects non-numeric typing and opens context help on F1.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        #region Constructor

        public NumericTextBox()
        {
            PreviewTextInput += TextBox_PreviewTextInput;
            PreviewKeyDown += this.TextBox_PreviewKeyDown;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Ignores every key except F1, then resolves a help topic from the type of an ancestor
        /// control.
        /// </summary>
        public void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.F1)
            {
                // It is not the key that we are interested. Skip this event.
                return;
            }

            TextBox textBlock = (sender as TextBox);
            if (textBlock == null)
            {
                // It is not a text box, skip.
                return;
            }

            string manualControl = this.GetUserControlName(textBlock);

            if (!string.IsNullOrEmpty(manualControl))
            {
                HelpProvider.ShowHelp(manualControl);
            }
        }

        /// <summary>
        /// By default it allows digits and the current culture's decimal separator, which is
        /// escaped for the pattern. Only the incoming text is matched, not the resulting content. A
        /// first ModuleRangeRule with format N0 or F0 replaces this pattern.
        /// </summary>
        public void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string decimalSepa = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[0-9]*(?:\" + decimalSepa + @"[0-9]*)?$");

            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                Binding b = BindingOperations.GetBinding(textBox, TextProperty);

                if (b != null && b.ValidationRules.Count > 0)
                {
                    ModuleRangeRule validationRule = b.ValidationRules[0] as ModuleRangeRule;

                    if (validationRule != null)
                    {
                        switch (validationRule.Format)
                        {
                            case "N0":
                            case "F0":
                                // Negative whole numbers allowed: digits and "-" are accepted, and
                                // the return skips the separator check below.
                                if (validationRule.Min < 0)
                                {
                                    regex = new System.Text.RegularExpressions.Regex(@"^[0-9]*(?:\-[0-9]*)?$");
                                    if (regex.IsMatch(e.Text))
                                    {
                                        // A second minus is rejected once the box already contains
                                        // one.
                                        if (e.Text == "-" && ((TextBox)sender).Text.Contains(e.Text))
                                        {
                                            e.Handled = true;
                                        }
                                        else
                                        {
                                            e.Handled = false;
                                        }
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }

                                    return;
                                }
                                else
                                {
                                    // Non-negative whole numbers: only digits match, so the
                                    // decimal separator is rejected. For example, a rule with Min
                                    // 1 and F0, as built for the port box, takes "3" but not ".".
                                    regex = new System.Text.RegularExpressions.Regex(@"^[0-9]*(?:[0-9]*)?$");
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

            if (regex.IsMatch(e.Text))
            {
                // Blocks a second decimal separator. For example, with "," as separator and "1,5"
                // already typed, a further "," is handled and never inserted.
                if (e.Text == decimalSepa && ((TextBox)sender).Text.Contains(e.Text))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Walks four logical Parent levels up from the box and returns that ancestor's full type
        /// name. If any step is null or not a FrameworkElement, it returns an empty string and no
        /// help is shown.
        /// </summary>
        private string GetUserControlName(object sender)
        {
            string uiNmae = string.Empty;
            FrameworkElement textBlock = (sender as FrameworkElement);
            var parent = (((textBlock?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent;
            if (parent != null)
            {
                uiNmae = parent.GetType().FullName;
            }
            return uiNmae;
        }

        #endregion Methods
    }
}
