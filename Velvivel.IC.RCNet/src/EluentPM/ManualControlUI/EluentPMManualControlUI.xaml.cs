/*
 * Provides a manual-control panel for starting eluent production on one module, plus the
 * EluentProductionData record that carries its mode, volume and dilution factor. Setting
 * EluentProductionData fills the controls from the record and from the module's current mode for
 * ModuleIndex. WPF command bindings ask CommandBindingCanExecute whether Apply or Ok may run; that
 * requires control permission, valid bound text and IsBusy false. CommandBindingExecuted then
 * parses the text, writes it back into the record and sends a StartEluentProduction DirectCommand
 * through the StatusPlugIn data context. Once loaded, the panel re-queries those commands whenever
 * the runtime helper raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.EluentPM.DataBinding;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.EluentPM.ManualControlUI
{
    public class EluentProductionData
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public EluentProductionData()
        {
            // Defaults for a freshly created record; the mode starts at None, which is the first
            // entry of the mode list.
            Sensor = 1;
            EluentLevelSensor = null;
            Mode = EluentPModule.EluentPMMode.None;
            EluentVolume = 2000;
            DilutionFactor = 20.0;
        }

        public int Sensor { get; set; }

        /// <summary>
        /// Current eluent 
        /// </summary>
        public EluentLevelSensor EluentLevelSensor { get; set; }

        public EluentPModule.EluentPMMode Mode { get; set; }

        public int EluentVolume { get; set; }

        public double DilutionFactor { get; set; }
    }

    /// <summary>
    ///     Interaction logic for ManualControlUI.xaml
    /// </summary>
    public partial class EluentPMManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        /// <summary>
        /// Constant device id passed with every DirectCommand; the per-sensor index travels
        /// separately as deviceIndex.
        /// </summary>
        private const Int32 DeviceID = 1;
       
        private enum LiftPosition
        {
            Home = 0,
            Work = 1,
            UserDefined = 2
        } ;

        private enum RackPositionType
        {
            RackPosition = 0,
            ExternalPosition = 1
        } ;

        private enum ExternalPositionType
        {
            Rinse = 0,
            Disposal = 1,
            Special = 2,
            Standard = 3
        } ;



        private EluentPModule EluentPModule { get; set; }

        EluentProductionData eluentProductionData;

        Color color = Color.FromRgb(209, 215, 225);

        /// <summary>
        /// Both events start with empty handlers, so they can be raised without a null check even
        /// when nobody subscribes.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = (string[] commandParameterNames,
            ref IRCDriverRequest[] requests) => { };

        public event LogEntryEventHandler LogEntry = ((logEntryText, logEntryTextEN) => { });


        #region Construction

        /// <summary>
        ///     Ctor
        /// </summary>
        public EluentPMManualControlUI(Object dataContext, EluentPModule eluentPModule)
        {
            // Required to initialize variables
            InitializeComponent();
            DataContext = dataContext;
            EluentPModule = eluentPModule;

            // The list order must match the numeric order of EluentPModule.EluentPMMode, because
            // SelectedIndex is cast to and from that enum.
            this.comboBx_Prepare_Eluent_Mode.ItemsSource = GetPrepareEluentMode();
            // The mode box is not user-editable here; its selection is set in code by
            // UpdateDefaultValues.
            this.comboBx_Prepare_Eluent_Mode.IsEnabled = false;
            this.comboBx_Prepare_Eluent_Mode.SelectedItem =
                    Resource.Enum_TTPrepareEluntEnum_NoneMode;
        }

        #endregion Construction

        public bool IsBusy { get; set; }

        public int ModuleIndex { get; set; }


        public EluentProductionData EluentProductionData
        {
            get
            {
                return eluentProductionData;
            }
            // Assigning a record immediately pushes it into the controls, so ModuleIndex must be
            // set before this setter runs.
            set
            {
                eluentProductionData = value;
                UpdateDefaultValues();
            }
        }

        public Window ParentWindow { get; set; }

        bool GuiInitialized { get; set; }

        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var plugin = DataContext as StatusPlugIn;
            if (plugin == null)
                return;

            var runtimeHelper = plugin.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            if (GuiInitialized == false)
            {
                GuiInitialized = true;
            }

            // The early returns above leave CanExecute at its default of false, which disables
            // Apply and Ok when there is no StatusPlugIn or RuntimeHelper.
            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues();
                e.CanExecute &= IsBusy == false;
            }
        }

        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StatusPlugIn plugin;
            plugin = DataContext as StatusPlugIn;
            if (plugin == null)
            {
                return;
            }

            if (!ValidateValues())
            {
                return ;
            }

            double dilutionFactor;
            int eluentvolume;

            // ValidateValues covers binding errors only; text that fails to parse still makes this
            // method return without sending anything.
            if (!double.TryParse(this.textBox_Prepare_Eluent_Dilution_Factor.Text, out dilutionFactor) ||
                !Int32.TryParse(this.textBox_Prepare_Eluent_Eluent_Volume.Text, out eluentvolume))
            {
                return ;
            }

            int deviceIndex = ModuleIndex;
            int mode = this.comboBx_Prepare_Eluent_Mode.SelectedIndex;

            // Requires EluentProductionData to have been assigned; the record then holds the last
            // values sent.
            eluentProductionData.Mode = (EluentPModule.EluentPMMode)mode;
            eluentProductionData.EluentVolume = eluentvolume;
            eluentProductionData.DilutionFactor = dilutionFactor;

            // Parameters are keyed by numeric ids with explicit value types; the mode goes as its
            // list index, for example 3 for the fourth entry.
            var commandParameters = new List<CommandParam>
                {
                    new CommandParam(7000, dilutionFactor,
                                     CommandParam.ParamValueType.Float),
                    new CommandParam(7001, eluentvolume,
                                     CommandParam.ParamValueType.Integer),
                    new CommandParam(7002, mode,
                                     CommandParam.ParamValueType.Enum),
                    new CommandParam(7003, deviceIndex, CommandParam.ParamValueType.Integer)
                };

            var command = new DirectCommand(Guid.Empty, "StartEluentProduction", DeviceID, deviceIndex, commandParameters);
            plugin.TurnModuleOnOff(command);

            // Ok also closes ParentWindow, which the host must set; Apply leaves the panel open.
            if (e.Command == CommandLibrary.CommandOk)
            {
                ParentWindow.Close();
            }

            return ;
        }

        private static ObservableCollection<string> GetPrepareEluentMode()
        {
            return new ObservableCollection<string>
                       {
                           
                           Resource.Enum_TTPrepareEluntEnum_NoneMode,
                           Resource.Enum_TTPrepareEluntEnum_MonitoringFullMode,
                           Resource.Enum_TTPrepareEluntEnum_MonitoringEmptyMode,
                           Resource.Enum_TTPrepareEluntEnum_ProductionFullMode,
                           Resource.Enum_TTPrepareEluntEnum_ProductionEmptyMode,

                       };
        }

        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish)
        {
            // Only the English text goes to trace output; subscribers receive both versions.
            Trace.WriteLine(String.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})",
                                          errorCode,
                                          errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Makes WPF call CommandBindingCanExecute again, so Apply and Ok reflect changes such
            // as IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UpdateDefaultValues()
        {
            if (EluentPModule != null)
            {
                // The module's current mode for this index replaces the record's mode; volume and
                // dilution keep the record's values.
                var mode = EluentPModule.Modes[ModuleIndex];

                eluentProductionData.Mode = mode;
                
            }

            // Labels are one-based: ModuleIndex 0 shows Sensor 1.
            label__Prepare_Eluent_Description.Content = string.Format("Prepare Eluent [Sensor {0}]", ModuleIndex + 1);
            this.comboBx_Prepare_Eluent_Mode.SelectedIndex = (int)eluentProductionData.Mode;
            // F0 and F2 format the default record as "2000" and "20.00".
            this.textBox_Prepare_Eluent_Eluent_Volume.Text = eluentProductionData.EluentVolume.ToString("F0");
            this.textBox_Prepare_Eluent_Dilution_Factor.Text = eluentProductionData.DilutionFactor.ToString("F2");

        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var plugin = DataContext as StatusPlugIn;
            if (plugin == null)
                return;

            var runtimeHelper = plugin.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // Keeps command availability in step with the runtime state for as long as the
            // subscription lasts.
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;

        }

        /// <summary>
        /// Check all textbox values are correct
        /// </summary>
        /// <returns></returns>
        private bool ValidateValues()
        {
            // Checks WPF binding validation rather than parsing; a textbox without a binding
            // yields null and counts as valid.
            var bindingExpression = textBox_Prepare_Eluent_Eluent_Volume.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.SYST_CRITICAL_INTERNAL_ERROR, Resource.Info_Validate_Values, "Eluent volume value out of range: " + bindingExpression.ValidationError.ErrorContent);
                }

                // Returns on the first failing box, so a dilution error is reported only once the
                // volume is valid.
                return false;
            }

            bindingExpression = textBox_Prepare_Eluent_Dilution_Factor.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null && bindingExpression.HasError)
            {
                if (bindingExpression.ValidationError != null)
                {
                    RaiseLogError(ELogErrorCodes.SYST_CRITICAL_INTERNAL_ERROR, Resource.Info_Validate_Values, "Dilution factor value out of range: " + bindingExpression.ValidationError.ErrorContent);
                }

                return false;
            }

            return true;
        }
    }
}
