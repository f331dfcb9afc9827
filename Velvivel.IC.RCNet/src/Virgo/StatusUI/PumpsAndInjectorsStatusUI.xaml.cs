/*
 * Builds and refreshes a status panel for up to four pump and injector slots, filled from the base
 * instrument's modules and then from its extension modules. The row grid is built lazily on the
 * first CanExecute query. After that, every runtime property change forces a command requery, and
 * CommandBindingCanExecute then refreshes pressure ranges, column pressure limits and injector
 * images. Right-clicking a module panel stores its slot in ModuleIndex. The context menu commands
 * then use that slot to enable, open the pump dialog, switch the pump off or switch the injector.
 * The shared state is pumpData, gridRow, InjectorPosition and ModuleIndex, all of which assume at
 * most four slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using System.Linq;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.Virgo.ManualControlUI;
using Velvivel.IC.Control.Interfaces;
using Agilent.RapidControl.UI.StatusInterfaces;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Interaction logic for PumpsAndInjectorsStatusUI.xaml
    /// </summary>
    public partial class PumpsAndInjectorsStatusUI : IRCUIStatusBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Background of each status row; FillDefaultValues switches it to a darker shade before
        /// the extension modules' rows, so rows after that point get the second color.
        /// </summary>
        private Color color = Color.FromRgb(209, 215, 225);
        /// <summary>
        /// Index of the next free row in gridMain; AddStatusParam uses it and then increments it,
        /// and InitializeStatusGrid resets it to zero.
        /// </summary>
        private int gridRow;
        /// <summary>
        /// Last position drawn per injector slot (1 = inject image, 2 = fill image, -1 = none yet);
        /// only consulted to log a change, so the array fixes the limit of four injector slots.
        /// </summary>
        private readonly int[] InjectorPosition = { -1, -1, -1, -1 };
        /// <summary>
        /// One entry per slot, allocated in InitializeStatusGui; CreateModuleStatus sets the pump
        /// type, CanExecute sets the column pressure limit, and the pump dialog may replace an
        /// entry.
        /// </summary>
        private PumpData[] pumpData;

        public PumpsAndInjectorsStatusUI()
        {
            InitializeComponent();
            InitializeStatusGui();         
        }

        /// <summary>
        /// Slot (0 to 3) whose panel was right-clicked last; every command handler reads it to
        /// choose which pump or injector to act on.
        /// </summary>
        private int ModuleIndex { get; set; }

        /// <summary>
        /// Becomes true once FillDefaultValues has built the rows, so the grid is built only once
        /// and not on every requery.
        /// </summary>
        private bool StatusInitialized { get; set; }

        /// <summary>
        /// Last initialization state pushed to the status text blocks; starts true, so
        /// FillDefaultStatus acts only when the runtime reports a different value.
        /// </summary>
        private bool IsInstrumentInitialized { get; set; }

        /// <summary>
        /// Notification about driver request
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = (string[] messages, ref IRCDriverRequest[] driverRequests) => { };

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event LogEntryEventHandler LogEntry = (message, logLevel) => { };

        /// <summary>
        /// Adds one grid row made of a background rectangle, a header, a bound value and a unit.
        /// For example, module "Pump", index 0 and objectName "Flow" give the header "Pump 1 Flow"
        /// and the path "RuntimeHelper.RunTimeICModuleStatus[0].PumpFlow". When replace is true,
        /// name becomes the header and moduleName replaces module.Name in the path. That lets
        /// callers pass a null module, as the gradient row does.
        /// </summary>
        private void AddStatusParam(InstrumentsInstrumentModulesModule module, int index, string objectName, string format, string unit, bool replace = false, string moduleName = "", string name = "")
        {
            string header = string.Format("{0} {1} {2}", module?.Name, index + 1, objectName);
            if (replace)
            {
                header = name;
            }
            string path = string.Format("RuntimeHelper.RunTimeICModuleStatus[{0}].{1}{2}", index, module?.Name, objectName);
            if (replace)
            {
                path = string.Format("RuntimeHelper.RunTimeICModuleStatus[{0}].{1}{2}", index, moduleName, objectName);
            }
            // A fixed 18-pixel height for every status row.
            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock(string.Empty, header, string.Empty, string.Empty, gridRow, 1, 170, TextAlignment.Left);
            // The value text block is named from moduleName, index and objectName, for example
            // "Pump0FlowValue", and only this column is bound.
            AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, index, objectName), string.Empty, path, format, gridRow, 3, 75, TextAlignment.Right);
            AddStatusTextBlock(string.Empty, unit, string.Empty, string.Empty, gridRow, 5, 70, TextAlignment.Left);
            gridRow++;
        }

        /// <summary>
        /// Draws the row background starting at column 0 and spanning all seven columns that
        /// InitializeStatusGrid defines, two pixels narrower than the grid.
        /// </summary>
        private void AddStatusRectangle(int row, int column, Color brushColor)
        {
            var statusRectangle = new Rectangle
            {
                Fill = new SolidColorBrush(brushColor),
                Width = gridMain.Width - 2
            };

            Grid.SetRow(statusRectangle, row);
            Grid.SetRowSpan(statusRectangle, 1);
            Grid.SetColumn(statusRectangle, column);
            Grid.SetColumnSpan(statusRectangle, 7);
            gridMain.Children.Add(statusRectangle);
        }

        /// <summary>
        /// Creates a StatusTextBlock in one grid cell. It shows the fixed text when no binding path
        /// is given; otherwise it binds Text one-way to the path and ignores the text argument.
        /// </summary>
        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat,
            int row, int column, int width, TextAlignment textAlignment)
        {
            var statusTextBlock = new StatusTextBlock
            {
                Name = name,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = textAlignment,
                FontSize = 12,
                Width = width
            };
            if (string.IsNullOrEmpty(bindingPath))
            {
                statusTextBlock.Text = text;
            }
            else
            {
                // The path is resolved against the inherited DataContext, and StringFormat applies
                // a numeric format such as "F3", which shows 1.5 as "1.500".
                var binding = new Binding(bindingPath)
                {
                    StringFormat = bindingFormat,
                    Mode = BindingMode.OneWay
                };
                statusTextBlock.SetBinding(TextBlock.TextProperty, binding);
            }
            Grid.SetRow(statusTextBlock, row);
            Grid.SetRowSpan(statusTextBlock, 1);
            Grid.SetColumn(statusTextBlock, column);
            Grid.SetColumnSpan(statusTextBlock, 1);
            gridMain.Children.Add(statusTextBlock); 
        }

        /// <summary>
        /// Get Column-IDMax
        /// (If set to Gradient, use smallest value from all four pumps)
        /// </summary>
        private double GetColumnPMax(RuntimeHelper runtimeHelper, int index)
        {
            // A pump that is not part of the gradient uses its own column's pressure limit.
            if (pumpData[index].PumpType != PumpData.PumpTypeEnum.Gradient)
            {
                return runtimeHelper.RunTimeICModuleStatus[index].ColumnIDMaximumPressureMPa;
            }
            // For a gradient pump, the minimum is taken over status entries 0 to 3, whatever their
            // own pump type. For example, limits of 40, 35, 50 and 20 MPa give 20. This loop
            // expects at least four status entries.
            double columnMaxPSmallest = runtimeHelper.RunTimeICModuleStatus[index].ColumnIDMaximumPressureMPa;
            for (int i = 0; i < 4; i++)
            {
                if (pumpData[index].PumpType == PumpData.PumpTypeEnum.Gradient && 
                    columnMaxPSmallest > runtimeHelper.RunTimeICModuleStatus[i].ColumnIDMaximumPressureMPa)
                {
                    columnMaxPSmallest = runtimeHelper.RunTimeICModuleStatus[i].ColumnIDMaximumPressureMPa;
                }
            }
            return columnMaxPSmallest;
        }

        /// <summary>
        /// WPF calls this on every command requery, and RuntimeHelperPropertyChanged triggers a
        /// requery on each runtime change. That makes this method the panel's refresh loop as well
        /// as the enable rule for the four context menu commands. Nothing happens until the
        /// DataContext is a StatusPlugIn with a RuntimeHelper.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;
            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;

            // The rows are built here, not in the constructor, because they need the DataContext's
            // instrument configuration, which is only available once the DataContext is set.
            if (!StatusInitialized)
            {
                FillDefaultValues();
            }
            FillDefaultStatus(runtimeHelper.IsInitialized);

            // Walks every runtime status entry, so more than four entries would overrun pumpData
            // and the four progress bars.
            for (int i = 0; i < runtimeHelper.RunTimeICModuleStatus.Count; i++)
            {
                pumpData[i].ColumnPMaxMPa = GetColumnPMax(runtimeHelper, i);
                switch (i)
                {
                    case 0:
                        // The pressure bar of each slot takes its range from the pump's configured
                        // minimum and maximum pressure.
                        pbStatusPump1.Minimum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMinMPa;
                        pbStatusPump1.Maximum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMaxMPa;
                        break;
                    case 1:
                        pbStatusPump2.Minimum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMinMPa;
                        pbStatusPump2.Maximum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMaxMPa;
                        break;
                    case 2:
                        pbStatusPump3.Minimum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMinMPa;
                        pbStatusPump3.Maximum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMaxMPa;
                        break;
                    case 3:
                        pbStatusPump4.Minimum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMinMPa;
                        pbStatusPump4.Maximum = runtimeHelper.RunTimeICModuleStatus[i].PumpPMaxMPa;
                        break;
                }

                // "inject" shows image position 1 and "fill" shows position 2. A null state or any
                // other string leaves the images as they were.
                if (runtimeHelper.RunTimeICModuleStatus[i].InjectorState != null)
                {
                    switch (runtimeHelper.RunTimeICModuleStatus[i].InjectorState)
                    {
                        case "inject":
                            ShowInjectors(i, 1);
                            break;
                        case "fill":
                            ShowInjectors(i, 2);
                            break;
                    }
                } 
            }

            // Opening the pump dialog needs only control permission. Switching off needs the
            // selected pump to be on, and each injector command is offered only from the opposite
            // state, so inject needs "fill" and fill needs "inject".
            if (e.Command == CommandLibrary.CommandPumpOn)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed;
            }
            else if (e.Command == CommandLibrary.CommandPumpOff)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && runtimeHelper.RunTimeICModuleStatus[ModuleIndex].PumpOnOffState == PumpState.on;
            }
            else if (e.Command == CommandLibrary.CommandInjectorInject)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && runtimeHelper.RunTimeICModuleStatus[ModuleIndex].InjectorState == "fill";
            }
            else if (e.Command == CommandLibrary.CommandInjectorFill)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && runtimeHelper.RunTimeICModuleStatus[ModuleIndex].InjectorState == "inject";
            }
        }

        /// <summary>
        /// Runs the context menu command for the slot stored in ModuleIndex. Only PumpOn is handled
        /// here directly; the other commands delegate to PumpOff or DirectControlInjector.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == CommandLibrary.CommandPumpOn)
            {
                // Opens the pump's manual control modally with the slot's PumpData. When the
                // dialog closes, the dialog's PumpData is written back into pumpData, so later
                // dialogs start from the edited values.
                var manualControlUi = new PumpManualControlUI(DataContext);
                var pumpManualControlWindow = new ManualControlContainer(manualControlUi);
                manualControlUi.ParentWindow = pumpManualControlWindow;
                manualControlUi.ModuleIndex = ModuleIndex;
                manualControlUi.PumpData = pumpData[ModuleIndex];
                var p = manualControlUi.TranslatePoint(new Point(0, 0), this);

                pumpManualControlWindow.Width = 480;
                pumpManualControlWindow.Height = 300;
                pumpManualControlWindow.Left = p.X;
                pumpManualControlWindow.Top = p.Y;
                pumpManualControlWindow.ResizeMode = ResizeMode.NoResize;
                pumpManualControlWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                pumpManualControlWindow.ShowDialog();
                pumpData[ModuleIndex] = manualControlUi.PumpData;
            }
            else if (e.Command == CommandLibrary.CommandPumpOff)
            {
                PumpOff();
            }
            else if (e.Command == CommandLibrary.CommandInjectorFill)
            {
                DirectControlInjector(ControlIF.DirectControlCmdInjectorFill);
            }
            else if (e.Command == CommandLibrary.CommandInjectorInject)
            {
                DirectControlInjector(ControlIF.DirectControlCmdInjectorInject);
            }
        }

        /// <summary>
        /// Adds rows for one module list. All injectors in the list are handled before its pumps.
        /// The offsets are passed by ref so that slot numbering continues across the base
        /// instrument and each extension. For example, a base with two injectors and two pumps uses
        /// slots 0 and 1 for each kind, and an extension's first injector and pump then become slot
        /// 2.
        /// </summary>
        private void CreateModuleStatus(List<InstrumentsInstrumentModulesModule> modules, ref Offsets offsets, ref bool isPartOfGradient)
        {
            foreach (var instrumentsInstrumentModules in modules.FindAll(mod => mod.Name == "Injector"))
            {
                // Slots 4 and above still get a status row, but no injector image, because only
                // four images exist.
                if (offsets.Injector < InjectorPosition.Length)
                    ShowInjectors(offsets.Injector, 1);
                // The row is bound to the "InjectorState" path of its slot and is labeled
                // "Injector N state" with a 1-based number.
                AddStatusParam(instrumentsInstrumentModules, offsets.Injector, "State", "", "", true, "Injector", string.Format("Injector {0} state", offsets.Injector + 1));
                offsets.Injector++;
            }

            foreach (var instrumentsInstrumentModules in modules.FindAll(mod => mod.Name == "Pump"))
            {
                // The gradient check comes first, so a pump listed in both configurations is typed
                // as Gradient. Both checks also write the slot's label text.
                if (IsPartOfGradient(offsets.Pump))
                {
                    isPartOfGradient = true;
                    if (offsets.Pump < pumpData.Length)
                        pumpData[offsets.Pump].PumpType = PumpData.PumpTypeEnum.Gradient;
                }
                else if (IsPartOfDoseInGradient(offsets.Pump) && offsets.Pump < pumpData.Length)
                {
                    pumpData[offsets.Pump].PumpType = PumpData.PumpTypeEnum.DoseInGradient;
                }
                AddStatusParam(instrumentsInstrumentModules, offsets.Pump, "Flow", "F3", " ml/min", true, "Pump", string.Format("Pump {0} flow", offsets.Pump + 1));
                AddStatusParam(instrumentsInstrumentModules, offsets.Pump, "Pressure", "F2", " MPa", true, "Pump", string.Format("Pump {0} pressure", offsets.Pump + 1));
                ShowPumps(offsets.Pump);
                offsets.Pump++;
            }
        }

        /// <summary>
        /// Sends an injector command to the selected slot. It first looks for a base instrument
        /// injector whose Index equals ModuleIndex and sends to that index. If none is found, it
        /// walks the extension modules' injectors with a counter that starts at the number of base
        /// injectors. It sends to the first injector whose own Index or counter value equals
        /// ModuleIndex, using the counter as the module index. If nothing matches, no command is
        /// sent.
        /// </summary>
        private void DirectControlInjector(string command)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            var commandParams = new List<CommandParam>();

            foreach (var instrumentsInstrumentModule in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (instrumentsInstrumentModule.Name != "Injector" || instrumentsInstrumentModule.Index != ModuleIndex) continue;
                var directCommand = new DirectCommand(Guid.Empty,
                    command,
                    0,
                    instrumentsInstrumentModule.Index,
                    commandParams);
                statusPlugIn.TurnModuleOnOff(directCommand);
                return;
            }
            int offsetInstrumentsInstrument = statusPlugIn.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == "Injector").Count;
            foreach (var extensionModule in ((DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
            {
                foreach (var instrumentsInstrumentModule in Helper.InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType).Modules.Module)
                {
                    if (instrumentsInstrumentModule.Name != "Injector") continue;
                    // For example, with two base injectors and ModuleIndex 3, the counter starts
                    // at 2. The first extension injector whose own Index is not 3 raises the
                    // counter to 3, and the next injector then matches and is addressed as 3.
                    if (instrumentsInstrumentModule.Index != ModuleIndex && offsetInstrumentsInstrument != ModuleIndex)
                    {
                        offsetInstrumentsInstrument++;
                        continue;
                    }
                    var directCommand = new DirectCommand(Guid.Empty,
                        command,
                        0,
                        offsetInstrumentsInstrument,
                        commandParams);
                    statusPlugIn.TurnModuleOnOff(directCommand);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds the whole status grid: base instrument rows first, then the rows of
        /// each extension module in configuration order. It returns without setting
        /// StatusInitialized when the DataContext is not a StatusPlugIn, so the next requery tries
        /// again.
        /// </summary>
        private void FillDefaultValues()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            InitializeStatusGrid();
            bool isPartOfGradient = false;

            var offsets = new Offsets();

            CreateModuleStatus(statusPlugIn.InstrumentsInstrument.Modules.Module, ref offsets, ref isPartOfGradient);

            foreach (var extensionModule in ((DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
            {
                // From here on, every row added, including the gradient flow row, uses the darker
                // background.
                color = Color.FromRgb(171, 177, 195);
                var instrumentsInstrument = Helper.InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                CreateModuleStatus(instrumentsInstrument.Modules.Module, ref offsets, ref isPartOfGradient);
            }

            // A single gradient flow row is added at the end when any pump belongs to the
            // gradient. Its path resolves to
            // "RuntimeHelper.RunTimeICModuleStatus[0].PumpGradientInfoFlow".
            if (isPartOfGradient)
            {
                AddStatusParam(null, 0, "GradientInfoFlow", "F3", " ml/min", true, "Pump", "Pump gradient flow");
            }

            StatusInitialized = true;
        }

        /// <summary>
        /// Each right-click handler records which of the four module panels was clicked. This
        /// happens before the context menu's commands read ModuleIndex.
        /// </summary>
        private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 0;
        }

        private void GridModule_2_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 1;
        }

        private void GridModule_3_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 2;
        }

        private void GridModule_4_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 3;
        }

        /// <summary>
        /// Resets the row counter and removes every row, column and child. It then defines seven
        /// columns: a 2-pixel margin, the header column (1), a 12-pixel gap, the value column (3),
        /// a 2-pixel gap, the unit column (5) and a 2-pixel margin.
        /// </summary>
        private void InitializeStatusGrid()
        {
            gridRow = 0;
            gridMain.ColumnDefinitions.Clear();
            gridMain.RowDefinitions.Clear();
            gridMain.Children.Clear();

            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 95 });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 7 });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 6.29 });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
        }

        /// <summary>
        /// Must run after InitializeComponent because it touches named XAML elements. It collapses
        /// any predefined rows and hides all module panels, injector images and context menus until
        /// CreateModuleStatus shows the configured ones. It also allocates exactly four PumpData
        /// entries.
        /// </summary>
        private void InitializeStatusGui()
        {
            IsInstrumentInitialized = true;
            foreach (var d in gridMain.RowDefinitions)
            {
                d.Height = new GridLength(0);
            }

            gridModule_1.Visibility = Visibility.Hidden;
            gridModule_2.Visibility = Visibility.Hidden;
            gridModule_3.Visibility = Visibility.Hidden;
            gridModule_4.Visibility = Visibility.Hidden;

            Injector_1_pos1.Visibility = Visibility.Hidden;
            Injector_2_pos1.Visibility = Visibility.Hidden;
            Injector_3_pos1.Visibility = Visibility.Hidden;
            Injector_4_pos1.Visibility = Visibility.Hidden;
            Injector_1_pos2.Visibility = Visibility.Hidden;
            Injector_2_pos2.Visibility = Visibility.Hidden;
            Injector_3_pos2.Visibility = Visibility.Hidden;
            Injector_4_pos2.Visibility = Visibility.Hidden;

            PumpsAndInjectorsStatusUIContextMenu_1.Visibility = Visibility.Hidden;
            PumpsAndInjectorsStatusUIContextMenu_2.Visibility = Visibility.Hidden;
            PumpsAndInjectorsStatusUIContextMenu_3.Visibility = Visibility.Hidden;
            PumpsAndInjectorsStatusUIContextMenu_4.Visibility = Visibility.Hidden;

            pumpData = new PumpData[4];
            pumpData[0] = new PumpData();
            pumpData[1] = new PumpData();
            pumpData[2] = new PumpData();
            pumpData[3] = new PumpData();
        }

        /// <summary>
        /// Switches off the selected pump with zero flow, zero minimum pressure, a maximum pressure
        /// of 500.0 and zero start-up time. It resolves the slot to a module index in the same way
        /// as DirectControlInjector, but over "Pump" modules, and sends nothing if no pump matches.
        /// </summary>
        private void PumpOff()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            var commandParams = new List<CommandParam>
            {
                new CommandParam((int)VirgoDevicePropertySet.PumpFlow, 0.0, CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpOnOff, OnOff.Off, CommandParam.ParamValueType.Enum),
                new CommandParam((int)VirgoDevicePropertySet.PumpPressureMin, 0.0, CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpPressureMax, 500.0, CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpStartUpTime, 0, CommandParam.ParamValueType.Integer)
            };

            foreach (var instrumentsInstrumentModule in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (instrumentsInstrumentModule.Name != "Pump" || instrumentsInstrumentModule.Index != ModuleIndex) continue;
                var directCommand = new DirectCommand(Guid.Empty,
                    ControlIF.DirectControlCmdPumpOff,
                    0,
                    instrumentsInstrumentModule.Index,
                    commandParams);
                statusPlugIn.TurnModuleOnOff(directCommand);
                return;
            }
            int offsetInstrumentsInstrument = statusPlugIn.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;
            foreach (var extensionModule in ((DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
            {
                foreach (var instrumentsInstrumentModule in Helper.InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType).Modules.Module)
                {
                    if (instrumentsInstrumentModule.Name != "Pump") continue;
                    if (instrumentsInstrumentModule.Index != ModuleIndex && offsetInstrumentsInstrument != ModuleIndex)
                    {
                        offsetInstrumentsInstrument++;
                        continue;
                    }
                    var directCommand = new DirectCommand(Guid.Empty,
                        ControlIF.DirectControlCmdPumpOff,
                        0,
                        offsetInstrumentsInstrument,
                        commandParams);
                    statusPlugIn.TurnModuleOnOff(directCommand);
                    return;
                }
            }
        }

        /// <summary>
        /// Marks all command states as stale, so WPF calls CommandBindingCanExecute again and the
        /// panel refreshes after each runtime change.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// moduleIndex must be in 0 to 3 because it indexes InjectorPosition. Position 1 shows the
        /// first image; any other value shows the second. A log entry is written only when the
        /// position changes, but the visibilities are set on every call.
        /// </summary>
        private void ShowInjectors(int moduleIndex, int pos)
        {
            if (InjectorPosition[moduleIndex] != pos)
            {
                InjectorPosition[moduleIndex] = pos;
                Helper.Debug.LogFormat(Helper.Debug.LogLevelEnum.Info, "moduleIndex={0}, Position={1}", moduleIndex, pos);
            }
            switch (moduleIndex)
            {
                case 0:
                    Injector_1_pos1.Visibility = pos == 1 ? Visibility.Visible : Visibility.Hidden;
                    Injector_1_pos2.Visibility = pos == 1 ? Visibility.Hidden : Visibility.Visible;
                    break;

                case 1:
                    Injector_2_pos1.Visibility = pos == 1 ? Visibility.Visible : Visibility.Hidden;
                    Injector_2_pos2.Visibility = pos == 1 ? Visibility.Hidden : Visibility.Visible;
                    break;

                case 2:
                    Injector_3_pos1.Visibility = pos == 1 ? Visibility.Visible : Visibility.Hidden;
                    Injector_3_pos2.Visibility = pos == 1 ? Visibility.Hidden : Visibility.Visible;
                    break;

                case 3:
                    Injector_4_pos1.Visibility = pos == 1 ? Visibility.Visible : Visibility.Hidden;
                    Injector_4_pos2.Visibility = pos == 1 ? Visibility.Hidden : Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Shows the panel and context menu of one slot and ignores indices above 3. Showing slot 2
        /// or 3 also widens the control to 300 so the third and fourth panels fit.
        /// </summary>
        private void ShowPumps(int moduleIndex)
        {
            switch (moduleIndex)
            {
                case 0:
                    gridModule_1.Visibility = Visibility.Visible;
                    PumpsAndInjectorsStatusUIContextMenu_1.Visibility = Visibility.Visible;
                    break;

                case 1:
                    gridModule_2.Visibility = Visibility.Visible;
                    PumpsAndInjectorsStatusUIContextMenu_2.Visibility = Visibility.Visible; 
                    break;

                case 2:
                    gridModule_3.Visibility = Visibility.Visible;
                    PumpsAndInjectorsStatusUIContextMenu_3.Visibility = Visibility.Visible;
                    Width = 300;
                    break;

                case 3:
                    gridModule_4.Visibility = Visibility.Visible;
                    PumpsAndInjectorsStatusUIContextMenu_4.Visibility = Visibility.Visible;
                    Width = 300;
                    break;
             }
        }

        /// <summary>
        /// Parses the gradient configuration on each call and checks pump A, then B, C and D. The
        /// first pump whose Index equals the slot wins, and its letter becomes the slot's label.
        /// For example, PumpB.Index == 1 labels slot 1 "B". An unassigned letter never matches
        /// because its null Index is not equal to any int.
        /// </summary>
        private bool IsPartOfGradient(int moduleIndex)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return false;
            var helper = (DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation;
            if (helper?.ConfigurationObject?.Instrument?.GradientPump == null) return false;
            var fill = GradientPumpData.FromXml(helper.ConfigurationObject.Instrument.GradientPump);
            if (fill == null) return false;
            bool isPartOfGradient = false;
            string text = "";
            if (fill.Gradient.PumpA?.Index == moduleIndex)
            {
                text = "A";
                isPartOfGradient = true;
            }

            else if (fill.Gradient.PumpB?.Index == moduleIndex)
            {
                text = "B";
                isPartOfGradient = true;
            }

            else if (fill.Gradient.PumpC?.Index == moduleIndex)
            {
                text = "C";
                isPartOfGradient = true;
            }

            else if (fill.Gradient.PumpD?.Index == moduleIndex)
            {
                text = "D";
                isPartOfGradient = true;
            }
            if (isPartOfGradient)
            {
                switch (moduleIndex)
                {
                    case 0:
                        textBlock_PartOf_1.Text = text;
                        break;

                    case 1:
                        textBlock_PartOf_2.Text = text;
                        break;

                    case 2:
                        textBlock_PartOf_3.Text = text;
                        break;

                    case 3:
                        textBlock_PartOf_4.Text = text;
                        break;
                }
            }
            return isPartOfGradient;
        }

        /// <summary>
        /// Finds the first dose-in entry whose pump number equals the slot plus one and whose
        /// Dosinos value is non-zero, then labels the slot "D" plus the 1-based entry number. For
        /// example, Pumps = [0, 2] and Dosinos = [0, 1] label slot 1 "D2". A null Pumps list makes
        /// the loop condition false, so the method returns false.
        /// </summary>
        private bool IsPartOfDoseInGradient(int moduleIndex)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return false;
            var helper = (DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation;
            if (helper?.ConfigurationObject?.Instrument?.DoseIn == null) return false;
            var data = DoseInData.FromXml(helper.ConfigurationObject.Instrument.DoseIn);
            if (data == null) return false;
            int doseInIndex = -1;
            string text = "";
            for (int i = 0; i < data.Pumps?.Count; i++)
            {
                if (data.Pumps[i] != moduleIndex + 1 || data.Dosinos[i] == 0) continue;
                doseInIndex = i;
                text = $"D{i + 1}";
                break;
            }
            if (doseInIndex < 0) return false;

            switch (moduleIndex)
            {
                case 0:
                    textBlock_PartOf_1.Text = text;
                    break;

                case 1:
                    textBlock_PartOf_2.Text = text;
                    break;

                case 2:
                    textBlock_PartOf_3.Text = text;
                    break;

                case 3:
                    textBlock_PartOf_4.Text = text;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Subscribes to runtime property changes once the control is loaded and the DataContext
        /// holds a RuntimeHelper. Without this subscription, the panel refreshes only when WPF
        /// requeries commands for other reasons.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;
            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;

            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Pushes the instrument initialization state to every StatusTextBlock in the grid, but
        /// only when it differs from the last value pushed.
        /// </summary>
        private void FillDefaultStatus(bool isInitialized)
        {
            if (IsInstrumentInitialized != isInitialized)
            {
                IsInstrumentInitialized = isInitialized;
                foreach (object obj in gridMain.Children)
                {
                    var textblock = obj as StatusTextBlock;
                    if (textblock != null)
                        textblock.IsInstrumentInitialized = isInitialized;
                }
            }
        }

        /// <summary>
        /// Width is 300 when the control is taller than 175. Otherwise it is 300 when the slot 3 or
        /// slot 4 panel has the same Visibility as the control itself, and 150 when neither does.
        /// For example, a visible control with slot 3 shown stays 300 wide.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height > 175)
            {
                Width = 300; 
            }
            else
            {
                if (gridModule_3.Visibility == Visibility || gridModule_4.Visibility == Visibility)
                {
                    Width = 300;
                }
                else
                {
                    Width = 150;
                }
            }
        }
    }
}
