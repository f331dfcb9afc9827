/*
 * Lets a user run one syringe action by hand: the data source's Mode picks whether Fill, Eject,
 * Aspirate or Dispense is sent, and the port, speed and volume fields edit that same data source
 * through WPF bindings. The constructor creates the bindings once in UpdateDefaultValues; after
 * that, the form and SyringeData stay in step with no further code. Command routing calls
 * CommandBindingCanExecute to enable Apply and OK and to refresh which inputs are editable. It
 * calls CommandBindingExecuted to pack the values into a direct command for the status plug-in. A
 * runtime helper property change, subscribed on Loaded, makes WPF ask CanExecute again.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Alias.DataBinding;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.PlugIn.DataBinding;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    /// <summary>
    /// Interaction logic for SyringeManualControlUI.xaml
    /// </summary>
    public partial class SyringeManualControlUI : UserControl,
        Agilent.RapidControl.UI.StatusInterfaces.IRCUIStatusBaseEvents, ICommandBinding
    {
        #region Fields

        /// <summary>
        /// Sent as the device id of every direct command this control builds.
        /// </summary>
        private const int DeviceID = 1;

        #endregion Fields

        #region Events

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check even when
        /// nobody has subscribed.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest =
             new DriverRequestEventHandler((string[] listeningDevices, ref IRCDriverRequest[] request) =>
             { });

        public event LogEntryEventHandler LogEntry = new LogEntryEventHandler((c, d) => { });

        #endregion Events

        #region Constructors

        /// <summary>
        /// dataContext is expected to be a StatusPlugIn; anything else leaves the commands disabled
        /// and nothing is sent. dataSource must be non-null, because UpdateDefaultValues reads its
        /// Mode straight away.
        /// </summary>
        public SyringeManualControlUI(object dataContext, AliasSyringeDataSource dataSource)
        {
            this.InitializeComponent();
            this.DataContext = dataContext;

            // SyringeData must be set before UpdateDefaultValues runs, since every binding created
            // there uses it as the source.
            this.SyringeData = dataSource;

            this.UpdateDefaultValues();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Not changed in this control; while it is true, Apply and OK stay disabled.
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// Copied into each direct command as its module index.
        /// </summary>
        public int ModuleIndex { get; set; }

        /// <summary>
        /// OK closes this window, so it has to be assigned before OK can run.
        /// </summary>
        public Window ParentWindow { get; set; }

        public AliasSyringeDataSource SyringeData { get; set; }

        /// <summary>
        /// Builds a fresh list on each read, in the order Fast, Normal, Slow; the speed combo box
        /// keeps the list it received when it was bound.
        /// </summary>
        public ObservableCollection<string> SyringeSpeeds
        {
            get
            {
                return new ObservableCollection<string>
                {
                SyringeSpeed.Fast.ToString(),
                SyringeSpeed.Normal.ToString(),
                SyringeSpeed.Slow.ToString(),
                };
            }
        }

        /// <summary>
        /// Wash is the only port that enables the speed box, in EnabledControls and in
        /// SyringePortSelectionChanged.
        /// </summary>
        private static ObservableCollection<string> SyringePorts
        {
            get
            {
                return new ObservableCollection<string>
                {
                 SyringePort.Wash.ToString(),
                 SyringePort.Needle.ToString(),
                 SyringePort.Waste.ToString(),
                };
            }
        }

        #endregion Properties

        #region Methods

        #region GUI Events

        /// <summary>
        /// If the data context, its runtime helper or SyringeData is missing, the method returns
        /// early and leaves CanExecute at its false default, so Apply and OK stay disabled.
        /// Otherwise each requery also refreshes which inputs are editable. Apply and OK then need
        /// control to be allowed, a volume without a validation error, and IsBusy false.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var parentWindow = DataContext as StatusPlugIn;
            if (parentWindow == null) return;
            var runtimeHelper = parentWindow.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;

            if (SyringeData == null) return;
            EnabledControls(runtimeHelper.IsControlAllowed);

            if (Equals(e.Command, CommandLibrary.CommandApply) || Equals(e.Command, CommandLibrary.CommandOk))
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues() && !IsBusy;
            }
        }

        /// <summary>
        /// Example: in Aspirate mode with Normal speed and volume 50, it sends an Aspirate direct
        /// command whose three parameters carry port, speed and volume. It then closes the window
        /// only when the command was OK rather than Apply.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            // A volume with a validation error stops the send, and OK then does not close the
            // window either.
            if (!ValidateValues()) return;
            // Volume is always included. In Fill and Eject its box is hidden, so it carries
            // whatever the data source holds, which is 1 unless changed.
            var parameters = new List<CommandParam>()
            {
                new CommandParam((int)AliasDevicePropertySet.SyringePort, this.SyringeData.Port,CommandParam.ParamValueType.Enum),
                new CommandParam((int)AliasDevicePropertySet.SyringeSpeed, this.SyringeData.Speed,CommandParam.ParamValueType.Enum),
                new CommandParam((int)AliasDevicePropertySet.SyringeVolume, this.SyringeData.Volume,CommandParam.ParamValueType.Integer)
            };
            string directCommandId = String.Empty;
            int moduleIndex = this.ModuleIndex;
            switch (SyringeData.Mode)
            {
                case SyringeMode.Fill:
                    directCommandId = "Fill";
                    break;
                case SyringeMode.Eject:
                    directCommandId = "Eject";
                    break;
                case SyringeMode.Aspirate:
                    directCommandId = "Aspirate";
                    break;
                case SyringeMode.Dispense:
                    directCommandId = "Dispense";
                    break;
                // A mode outside the four cases leaves the id empty, so no command is sent, yet OK
                // below still closes the window.
                default:
                    break;
            }
            if (!String.IsNullOrEmpty(directCommandId))
            {
                DirectCommand command = new DirectCommand(new Guid(), directCommandId,
                   DeviceID, moduleIndex, parameters);
                // Hands the command to the status plug-in; any return value is not used here.
                statusPlugIn.TurnModuleOnOff(command);
            }

            if (Equals(e.Command, CommandLibrary.CommandOk))
            {
                ParentWindow.Close();
            }
        }

        /// <summary>
        /// ItemsSource binds one-way to the fixed list, while Text binds two-way to the named
        /// property. Picking an item writes its text into the data object, and the data object's
        /// current value shows as the box text.
        /// </summary>
        private void CreateSelectionBinding(ComboBox comboBox, string propertyName, object sourceItems, object bindDataObject)
        {
            var binding = new Binding();
            binding.Mode = BindingMode.OneWay;
            binding.Source = sourceItems;
            comboBox.SetBinding(ComboBox.ItemsSourceProperty, binding);

            var bindingDataSource = new Binding(propertyName)
            {
                Source = bindDataObject,
                Mode = BindingMode.TwoWay
            };
            comboBox.SetBinding(ComboBox.TextProperty, bindingDataSource);
        }
        /// <param name="excludedValue"> currently a value can not be used as
        /// max, step or min value. 999999d value is excluded in most modules.</param>
        private void CreateTextBinding(TextBox textBox, string propertyName, double min, double max, double step,
            string format, ModuleRangeRule.RangeValueType valueType = ModuleRangeRule.RangeValueType.UnKnown, double excludedValue = 999999d)
        {
            // The property is found by reflection and the binding path is built from its
            // PropertyInfo, so the name must match a public property of AliasSyringeDataSource.
            var dataSourceProperty = typeof(AliasSyringeDataSource).GetProperty(propertyName);
            // The PropertyChanged trigger pushes and validates on every keystroke, so CanExecute
            // sees an error as soon as it is typed, not only when focus leaves the box.
            var binding = new Binding()
            {

                StringFormat = format,
                Path = new PropertyPath(dataSourceProperty),
                Source = SyringeData,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            var rangeRule = new ModuleRangeWithStepRule
            {
                Min = min,
                Max = max,
                Step = step,
                Format = format,
                DataSource = null,
                ValueType = valueType,
                ExcludedValue = excludedValue,
            };

            // A failing rule marks the binding as having an error, which ValidateValues reads to
            // disable Apply and OK.
            binding.ValidationRules.Add(rangeRule);

            textBox.SetBinding(TextBox.TextProperty, binding);
        }

        private void EnabledControls(bool enabled)
        {
            if (this.SyringeData == null) return;
            this.textBox_Volume.IsEnabled = enabled;
            this.ComboBox_Port.IsEnabled = enabled;
            // The speed box is enabled only when control is allowed and the port text is Wash.
            this.ComboBox_Speed.IsEnabled = enabled & (this.ComboBox_Port.Text == SyringePort.Wash.ToString());
        }

        /// <summary>
        /// Making WPF re-run CanExecute also calls EnabledControls with the new IsControlAllowed
        /// value.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void SyringePortSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a single added item is handled; a change that adds nothing leaves the speed box
            // as it was. This handler ignores IsControlAllowed, which EnabledControls applies
            // again on the next requery.
            if (e.AddedItems.Count == 1)
            {
                this.ComboBox_Speed.IsEnabled = (e.AddedItems[0].ToString() == SyringePort.Wash.ToString());
            }
        }

        /// <summary>
        /// Example: Mode Dispense shows "Dispense" as the title and binds the volume box to Volume
        /// with Min 1, Max 999, Step 1 and format F0, then binds both combo boxes. In Fill or
        /// Eject, the volume label, box and unit are hidden and the box gets no binding.
        /// </summary>
        private void UpdateDefaultValues()
        {
            this.label_Description.Content = SyringeData.Mode.ToString();

            if (SyringeData.Mode == SyringeMode.Fill || (int)SyringeData.Mode == (int)SyringeMode.Eject)
            {
                this.label_Vol.Visibility = Visibility.Hidden;
                this.label_Volume_Unit.Visibility = Visibility.Hidden;
                this.textBox_Volume.Visibility = Visibility.Hidden;
            }
            else
            {
                this.CreateTextBinding(textBox_Volume, "Volume", 1, 999, 1, "F0");
            }
            this.CreateSelectionBinding(this.ComboBox_Port, "Port", SyringePorts, SyringeData);
            this.CreateSelectionBinding(this.ComboBox_Speed, "Speed", SyringeSpeeds, SyringeData);
        }

        /// <summary>
        /// Without this subscription, changes on the runtime helper would not refresh button and
        /// control states until WPF requeries for some other reason.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = DataContext as StatusPlugIn;
            if (parentWindow == null) return;
            var runtimeHelper = parentWindow.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;
            runtimeHelper.PropertyChanged += new PropertyChangedEventHandler(RuntimeHelperPropertyChanged);
        }

        /// <summary>
        /// With no binding on the volume box, as in Fill and Eject, the pattern match fails and the
        /// method returns true; only a binding that currently has a validation error gives false.
        /// </summary>
        private bool ValidateValues()
        {
            if (this.textBox_Volume.GetBindingExpression(TextBox.TextProperty) is System.Windows.Data.BindingExpression textVolume
                && textVolume.HasError)
            {
                var error = textVolume.ValidationError;
                return false;
            }
            return true;
        }

        #endregion GUI Events
        #endregion Methods
    }
}
