/*
 * Shows a WPF status panel for a Flamingo device and lets the user run manual commands on it from
 * a context menu. When the command system requeries, CommandBindingCanExecute builds the status
 * grid once through FillDefaultValues and then pushes the initialised state to the grid's text
 * blocks. It also redraws the pump and stirrer direction arrows and rates, and enables each
 * command from RuntimeHelper state. After UserControlLoaded subscribes to
 * RuntimeHelper.PropertyChanged, every runtime change triggers such a requery. Executing a command
 * either opens a modal manual-control window or sends a DirectCommand through
 * StatusPlugIn.TurnModuleOnOff. Fields such as the pump rate, stirrer rate and move data persist
 * between dialog openings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.ComponentModel;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Agilent.RapidControl.DataInterfaces;

using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Flamingo.ManualControlUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;


namespace Velvivel.IC.RCNet.Flamingo.StatusUI
{
    /// <summary>
    /// Interaction logic for FlamingoStatusUI.xaml
    /// </summary>
    public partial class FlamingoStatusUI : UserControl, IRCUIStatusBaseEvents
    {
        #region Private fields

        /// <summary>
        /// Background colour of the rectangle that AddStatusRectangle places behind each status
        /// row.
        /// </summary>
        readonly Color color = Color.FromRgb((byte)209, (byte)215, (byte)225);
        
        /// <summary>
        /// Index of the next free row in gridMain; InitializeStatusGrid resets it to 0 and
        /// AddStatusParam advances it by one per row.
        /// </summary>
        int gridRow;
        /// <summary>
        /// Move settings kept across openings of the move dialog, so the user sees the last values
        /// again; created lazily on the first move command.
        /// </summary>
        MoveData moveData;
        /// <summary>
        /// Set only while the move dialog is open, so that CommandBindingCanExecute can set its
        /// IsBusy flag from the module state; set back to null when the dialog closes.
        /// </summary>
        MoveManualControlUI moveManualControlUI;
        /// <summary>
        /// Last pump rate chosen in the pump dialog, passed back in on the next opening; 0 becomes
        /// 1 before use.
        /// </summary>
        int rate;
        int stirrerRate;

        #endregion Private fields


        #region Public interface

        /// <summary>
        /// Initialised with an empty handler, so invoking the event never finds a null delegate
        /// even when nobody has subscribed.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = (string[] request, ref IRCDriverRequest[] driverRequests) => { };

        public event LogEntryEventHandler LogEntry = (string source, string message) => { };

        /// <summary>
        /// Builds the XAML tree first, because InitializeStatusGui touches the named elements it
        /// creates.
        /// </summary>
        public FlamingoStatusUI()
        {
            InitializeComponent();

            InitializeStatusGui();
        }

        #endregion Public interface


        #region Private properties

        /// <summary>
        /// Module that the context-menu commands target; set to 0 by a right click on the module
        /// grid, and the on/off and rack methods act only when it is 0.
        /// </summary>
        private int ModuleIndex { get; set; }

        /// <summary>
        /// Set once FillDefaultValues has built the grid, so the grid is not rebuilt on every
        /// requery; it stays false while the DataContext is not a StatusPlugIn, and the build is
        /// retried later.
        /// </summary>
        private bool StatusInitialized { get; set; }

        #endregion Private properties

        #region Private methods

        /// <summary>
        /// Appends one status row: background rectangle, label, bound value and unit, each in its
        /// own grid column. With replace false and module Rack at Index 0, objectName "Position"
        /// gives the label "Rack 1 Position" (Index + 1) and the path
        /// "RuntimeHelper.RunTimeFlamingoModuleStatus[0].RackPosition". With replace true, the
        /// label is name and moduleName replaces module.Name in the path. With binding false, the
        /// value column gets no binding and shows empty text.
        /// </summary>
        private void AddStatusParam(InstrumentsInstrumentModulesModule module, string objectName, string format, string unit,
            bool replace=false, bool binding = true, string moduleName="", string name="")
        {

            string statusParameterName = string.Format("{0} {1} {2}", module.Name, module.Index + 1, objectName);
            if (replace)
            {
                statusParameterName = name;
            }

            string path = string.Format("RuntimeHelper.RunTimeFlamingoModuleStatus[{0}].{1}{2}", module.Index, module.Name, objectName);

            if (replace)
            {
                path = string.Format("RuntimeHelper.RunTimeFlamingoModuleStatus[{0}].{1}{2}", module.Index, moduleName, objectName);
            }
            if (!binding)
            {
                path = string.Empty;
            }
            // Each row is a fixed 18 pixels high; the row must exist before the elements below are
            // placed into it.
            gridMain.RowDefinitions.Add(new RowDefinition() { MinHeight = 0, Height = new GridLength(18) });
            this.AddStatusRectangle(this.gridRow, 0, this.color);
            this.AddStatusTextBlock("", statusParameterName, "", "", this.gridRow, 1, 170, System.Windows.TextAlignment.Left);
            // The value block is named moduleName + index + objectName + "Value", for example
            // "Rack0PositionValue", which is the kind of name UpdateMSMRateStatus searches for.
            // The path is resolved against the DataContext inherited from this control.
            this.AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, module.Index, objectName), "", path, format, this.gridRow, 3, 85, System.Windows.TextAlignment.Right);
            this.AddStatusTextBlock("", unit, "", "", this.gridRow, 5, 60, System.Windows.TextAlignment.Left);
            // Advancing after the row is filled keeps row indices and RowDefinitions in step.
            this.gridRow++;
        }
        
        /// <summary>
        /// Adds a filled rectangle as a row background; it spans all seven columns that
        /// InitializeStatusGrid creates, from the 2-pixel left margin to the 2-pixel right margin.
        /// </summary>
        private void AddStatusRectangle(int row, int column, Color brushColor)
        {
            Rectangle rectangle = new Rectangle()
            {
                Fill = new SolidColorBrush(brushColor),
                Width = gridMain.Width - 2

            };
            Grid.SetRow(rectangle, row);
            Grid.SetRowSpan(rectangle, 1);
            Grid.SetColumn(rectangle, column);
            Grid.SetColumnSpan(rectangle, 7);
            gridMain.Children.Add(rectangle); 
        }

        /// <summary>
        /// Creates a StatusTextBlock that shows either fixed text or a one-way binding, never both:
        /// an empty or null bindingPath selects the fixed text. The format is used as the binding's
        /// StringFormat, so "F0" shows a numeric value with no decimals.
        /// </summary>
        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
        {

            StatusTextBlock textBlock = new StatusTextBlock()
            {
                Name = name,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = textAlignment,
                FontSize = 12,
                Width = width
            };
            if (string.IsNullOrEmpty(bindingPath))
            {
                textBlock.Text = text;
            }
            else
            {
                Binding textBinding = new Binding(bindingPath)
                {
                    StringFormat = bindingFormat,
                    Mode = BindingMode.OneWay
                };
                textBlock.SetBinding(TextBlock.TextProperty, textBinding);
            }
            Grid.SetRow(textBlock, row);
            Grid.SetRowSpan(textBlock, 1);
            Grid.SetColumn(textBlock, column);
            Grid.SetColumnSpan(textBlock, 1);
            gridMain.Children.Add(textBlock);
        }
        
        /// <summary>
        /// Runs on every command requery, so besides setting CanExecute it refreshes the display.
        /// It builds the grid on the first successful pass, syncs the initialised state, and
        /// redraws the pump and stirrer direction and rate from module 0. All six commands also
        /// need IsControlAllowed and an idle module; the two off commands also need the device to
        /// be on.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            // The grid is built here, on first use, because the DataContext and its instrument
            // configuration are not available when the constructor runs.
            if (!StatusInitialized)
            {
                FillDefaultValues();
            }

            // Runs after the grid is built, so any state change reaches the StatusTextBlocks just
            // created.
            FillDefaultStatus(runtimeHelper.IsInitialized);

            //Fill modul status
            if (runtimeHelper.RunTimeFlamingoModuleStatus[0].PeristalticPumpDirection != null)
            {
                // The displayed rate is the absolute value, so a rate of -5 shows as "5"; the
                // arrow already gives the direction.
                UpdatePerPumpDirection(runtimeHelper.RunTimeFlamingoModuleStatus[0].PeristalticPumpDirection);
                PeristalticPump_1_rate.Text = Math.Abs(runtimeHelper.RunTimeFlamingoModuleStatus[0].PeristalticPumpRate).ToString();
            }

            // A rate of exactly 0 overrides any reported direction and hides the arrows and the
            // rate text, even when a direction string is set.
            if(runtimeHelper.RunTimeFlamingoModuleStatus[0].PeristalticPumpRate == 0)
            {
                UpdatePerPumpDirection("");
            }

            // Unlike the pump rate, the stirrer rate is shown with its sign.
            if (runtimeHelper.RunTimeFlamingoModuleStatus[0].StirrerDirection != null)
            {
                this.UpdateStirrerDirection(runtimeHelper.RunTimeFlamingoModuleStatus[0].StirrerDirection);
                this.Stirrer_1_rate.Text = runtimeHelper.RunTimeFlamingoModuleStatus[0].StirrerRate.ToString();
            }

            if (runtimeHelper.RunTimeFlamingoModuleStatus[0].StirrerRate == 0)
            {
                UpdateStirrerDirection("");
            }

            // The display above always uses module 0, while enabling uses ModuleIndex, the module
            // last chosen by a right click.
            bool isModuleIdle = runtimeHelper.RunTimeFlamingoModuleStatus[ModuleIndex].ManualControlState == ManualControlState.Idle;

            if (this.moveManualControlUI != null)
            {
                // Keeps the open move dialog informed that the module is running a manual action,
                // while it is modal.
                this.moveManualControlUI.IsBusy = !isModuleIdle;
            }

            if (e.Command == CommandLibrary.CommandPeristalticPumpOn)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle;
            }
            if (e.Command == CommandLibrary.CommandPeristalticPumpOff)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle && runtimeHelper.RunTimeFlamingoModuleStatus[ModuleIndex].PeristalticPumpOnOffState == PeristalticPumpState.on;
            }

            if (e.Command == CommandLibrary.CommandStirrerOn)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle;
            }
            if (e.Command == CommandLibrary.CommandStirrerOff)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle && runtimeHelper.RunTimeFlamingoModuleStatus[ModuleIndex].StirrerOnOffState == StirrerState.on;
            }

            if (e.Command == CommandLibrary.CommandMove)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle;
            }
            if (e.Command == CommandLibrary.CommandRackInitialize)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && isModuleIdle;
            }
        }

        /// <summary>
        /// Handles the context-menu commands. The on commands and Move open a modal 480x300
        /// ManualControlContainer and read values back after it closes. The off commands and rack
        /// initialise send a device command directly. Pump and stirrer return early, and Move and
        /// RackInitialize are separate checks, so one command runs one branch.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            #region CommandPeristalticPumpOn
            if (e.Command == CommandLibrary.CommandPeristalticPumpOn)
            {
                PeristalticPumpManualControlUI peristalticPumpManualControlUI = new PeristalticPumpManualControlUI(this.DataContext);

                ManualControlContainer windowContainer = new ManualControlContainer(peristalticPumpManualControlUI);

                peristalticPumpManualControlUI.ParentWindow = windowContainer;
                peristalticPumpManualControlUI.ModuleIndex = this.ModuleIndex;

                // A rate of 0 means no value has been chosen yet, so the dialog opens with 1
                // instead.
                if (this.rate == 0)
                {
                    this.rate = 1;
                }
                peristalticPumpManualControlUI.Rate = this.rate;

                Point point = peristalticPumpManualControlUI.TranslatePoint(new Point(0, 0), this);

                windowContainer.Width = 480;
                windowContainer.Height = 300;
                windowContainer.Left = point.X;
                windowContainer.Top = point.Y;
                windowContainer.ResizeMode = ResizeMode.NoResize;
                windowContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // ShowDialog blocks until the window closes, so the rate read back below is the
                // user's final value.
                windowContainer.ShowDialog();

                this.rate = peristalticPumpManualControlUI.Rate;
                return;
            }

            if (e.Command == CommandLibrary.CommandPeristalticPumpOff)
            {
                // Only the off state is sent here; switching on is done from the pump dialog.
                this.PeristalticPumpOnOff(Velvivel.IC.Control.Interfaces.OnOff.Off);
                return;
            }
            #endregion CommandPeristalticPumpOn

            #region CommandStirrerOn
            if (e.Command == CommandLibrary.CommandStirrerOn)
            {
                StirrerManualControlUI stirrerManualControlUI = new StirrerManualControlUI(this.DataContext);

                ManualControlContainer windowContainer = new ManualControlContainer(stirrerManualControlUI);

                stirrerManualControlUI.ParentWindow = windowContainer;
                stirrerManualControlUI.ModuleIndex = this.ModuleIndex;

                if (this.stirrerRate == 0)
                {
                    this.stirrerRate = 1;
                }
                stirrerManualControlUI.Rate = this.stirrerRate;

                Point point = stirrerManualControlUI.TranslatePoint(new Point(0, 0), this);

                windowContainer.Width = 480;
                windowContainer.Height = 300;
                windowContainer.Left = point.X;
                windowContainer.Top = point.Y;
                windowContainer.ResizeMode = ResizeMode.NoResize;
                windowContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                windowContainer.ShowDialog();

                this.stirrerRate = stirrerManualControlUI.Rate;
                return;
            }

            if (e.Command == CommandLibrary.CommandStirrerOff)
            {
                this.StirrerOnOff(Velvivel.IC.Control.Interfaces.OnOff.Off);
                return;
            }
            #endregion CommandStirrerOn

            #region CommandMove
            if (e.Command == CommandLibrary.CommandMove)
            {
                // Created once and then reused, so the move dialog keeps its settings between
                // openings.
                if (this.moveData == null)
                {
                    this.moveData = new MoveData();
                }

                // Stored in the field, not a local, so CommandBindingCanExecute can update its
                // busy state while the dialog is shown.
                moveManualControlUI = new MoveManualControlUI(this.DataContext);

                ManualControlContainer windowContainer = new ManualControlContainer(moveManualControlUI);

                moveManualControlUI.ParentWindow = windowContainer;
                moveManualControlUI.ModuleIndex = this.ModuleIndex;
                moveManualControlUI.MoveData = moveData;

                Point point = moveManualControlUI.TranslatePoint(new Point(0, 0), this);

                windowContainer.Width = 480;
                windowContainer.Height = 300;
                windowContainer.Left = point.X;
                windowContainer.Top = point.Y;
                windowContainer.ResizeMode = ResizeMode.NoResize;
                windowContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                windowContainer.ShowDialog();

                this.moveData = moveManualControlUI.MoveData;
                // Cleared so that later requeries stop setting IsBusy on a closed dialog.
                moveManualControlUI = null;
            }
            #endregion CommandMove

            #region CommandRackInitialize
            if (e.Command == CommandLibrary.CommandRackInitialize)
            {
                this.RackInitialize();
            }
            #endregion CommandRackInitialize
        }

        /// <summary>
        /// Rebuilds the status grid from the instrument configuration. Two rack rows are always
        /// added. Each module named "PerPump" adds pump rows and shows the pump elements. A stirrer
        /// flag set in the device header configuration adds stirrer rows. When pump or stirrer is
        /// missing, its menu items are removed from the context menu rather than collapsed.
        /// </summary>
        private void FillDefaultValues()
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            // Fill Grid Rack status
            InitializeStatusGrid();
            // The rack has no entry in the module list, so a module is built here to supply the
            // index and name that AddStatusParam uses for its paths.
            InstrumentsInstrumentModulesModule module = new InstrumentsInstrumentModulesModule() {Index = 0, Name="Rack"};
            AddStatusParam(module, "Position", "", "", true, true, "Rack", "Rack position");
            AddStatusParam(module, "Type", "", "", true, true, "Rack","Rack type");
            FlamingoStatusUIContextMenu.Visibility = Visibility.Visible;
            this.MenuItemMove.Visibility = Visibility.Visible;
            this.MenuItemRackInitialize.Visibility = Visibility.Visible;

            // Fill Grid PeristalticPump status
            bool isPump = false;
            // Every "PerPump" module gets its own rows, but ShowPeristalticPumps shows elements
            // only for index 0.
            foreach (InstrumentsInstrumentModulesModule perPumpInstrumentModule in statusPlugIn.InstrumentsInstrument.Modules.Module)
            {
                if (perPumpInstrumentModule.Name == "PerPump")
                {
                    this.ShowPeristalticPumps(perPumpInstrumentModule.Index);
                    AddStatusParam(perPumpInstrumentModule, "State", "F0", "", true, true, "PeristalticPump", "Peristaltic pump state");
                    AddStatusParam(perPumpInstrumentModule, "Rate", "F0", "", true, true, "PeristalticPump", "Peristaltic pump rate");
                    isPump = true;
                }
            }
            // Removing the items takes them out of the menu for good, so even a later visibility
            // change cannot show pump commands for an instrument with no pump.
            if (!isPump)
            {
                this.FlamingoStatusUIContextMenu.Items.Remove(this.MenuItemPeristalticPumpOn);
                this.FlamingoStatusUIContextMenu.Items.Remove(this.MenuItemPeristalticPumpOff);
            }

            //Fill Grid Stirrer status
            DeviceHeaderInformation deviceHeaderInformation = (DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation;
            {
                // A null header counts as no stirrer, so the stirrer menu items are removed.
                if (deviceHeaderInformation != null && deviceHeaderInformation.ConfigurationObject.Stirrer == true)
                {
                    InstrumentsInstrumentModulesModule stirrerInstrumentModule = new InstrumentsInstrumentModulesModule() { Index = 0, Name = "Stirrer" };
                    this.ShowStirrer(stirrerInstrumentModule.Index);
                    AddStatusParam(stirrerInstrumentModule, "State", "F0", "", true, true, "Stirrer", "Stirrer state");
                    AddStatusParam(stirrerInstrumentModule, "Rate", "F0", "", true, true, "Stirrer", "Stirrer rate");
                }
                else
                {
                    this.FlamingoStatusUIContextMenu.Items.Remove(this.MenuItemStirrerOn);
                    this.FlamingoStatusUIContextMenu.Items.Remove(this.MenuItemStirrerOff);
                }
            }

            // Set last, so a return before this point leaves the build to be retried on the next
            // requery.
            this.StatusInitialized = true;
        }
        
        /// <summary>
        /// Right-clicking the first module selects module 0 before the context menu opens, so its
        /// commands target that module.
        /// </summary>
        private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ModuleIndex = 0;
        }

        /// <summary>
        /// Clears the grid and defines seven columns: 2-pixel left margin, label (auto, at least
        /// 95), 12-pixel gap, value (auto, at least 7), a zero-width column, unit (auto, at least
        /// 8) and 2-pixel right margin. The AddStatus methods place elements at columns 1, 3 and 5.
        /// </summary>
        private void InitializeStatusGrid()
        {
            this.gridRow = 0;
            this.gridMain.ColumnDefinitions.Clear();
            this.gridMain.RowDefinitions.Clear();
            this.gridMain.Children.Clear();

            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 95 });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(12) });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 7 });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0) });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 8 });
            this.gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
        }
        
        /// <summary>
        /// Puts the control in its startup state: status rows collapsed to zero height and every
        /// menu item, arrow and rate text hidden until FillDefaultValues shows what the
        /// configuration has. IsInstrumentInitialized starts true, so FillDefaultStatus acts on its
        /// first call only when the runtime reports false.
        /// </summary>
        private void InitializeStatusGui()
        {
            this.IsInstrumentInitialized = true;
            foreach (RowDefinition row in this.gridMain.RowDefinitions)
            {
                row.Height = new GridLength(0);
            }

            this.gridPerPump_1.Visibility = Visibility.Visible;

            this.FlamingoStatusUIContextMenu.Visibility = Visibility.Collapsed;
            this.MenuItemMove.Visibility = Visibility.Collapsed;
            this.MenuItemRackInitialize.Visibility = Visibility.Collapsed;
            this.MenuItemPeristalticPumpOn.Visibility = Visibility.Collapsed;
            this.MenuItemPeristalticPumpOff.Visibility = Visibility.Collapsed;
            this.MenuItemStirrerOn.Visibility = Visibility.Collapsed;
            this.MenuItemStirrerOff.Visibility = Visibility.Collapsed;

            this.PeristalticPump_1.Visibility = Visibility.Collapsed;
            this.PeristalticPump_1_B.Visibility = Visibility.Collapsed;
            this.PeristalticPump_1_F.Visibility = Visibility.Collapsed;
            this.PeristalticPump_1_rate.Visibility = Visibility.Collapsed;
            this.Stirrer_1.Visibility = Visibility.Collapsed;
            this.Stirrer_1_Arrow.Visibility = Visibility.Collapsed;
            this.Stirrer_1_rate.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sends a pump on/off command only when module 0 is selected. The command carries one enum
        /// parameter holding the on/off value, and its message text says which state is requested.
        /// </summary>
        private void PeristalticPumpOnOff(Velvivel.IC.Control.Interfaces.OnOff onOff)
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            if (this.ModuleIndex == 0)
            {
                List<CommandParam> cmp = new List<CommandParam>()
                {
                    new CommandParam((int)FlamingoDevicePropertySet.PeristalticPumpOnOff, onOff, CommandParam.ParamValueType.Enum)
                };

                string message = "SetPeristalticPumpOff";
                if (onOff == Velvivel.IC.Control.Interfaces.OnOff.On)
                {
                    message = "SetPeristalticPumpOn";
                }

                DirectCommand directCommand = new DirectCommand(new Guid(), message, 0, 0, cmp);

                statusPlugIn.TurnModuleOnOff(directCommand);
            }
        }

        /// <summary>
        /// Sends a parameterless "RackInitialize" command, again only for module 0.
        /// </summary>
        private void RackInitialize()
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }
            if (this.ModuleIndex != 0)
            {
                return;
            }

            List<CommandParam> cmp = new List<CommandParam>();

            string message = "RackInitialize";

            DirectCommand directCommand = new DirectCommand(new Guid(), message, 0, 0, cmp);

            statusPlugIn.TurnModuleOnOff(directCommand);
        }

        /// <summary>
        /// Any change in the runtime state asks WPF to requery all commands; that requery calls
        /// CommandBindingCanExecute, which refreshes the display as well as the enabled state.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Shows the pump area and its menu items only for module index 0; other indices change
        /// nothing.
        /// </summary>
        private void ShowPeristalticPumps(int moduleIndex)
        {
            if (moduleIndex == 0)
            {
                this.gridPerPump_1.Visibility = Visibility.Visible;
                this.FlamingoStatusUIContextMenu.Visibility = Visibility.Visible;
                this.MenuItemPeristalticPumpOn.Visibility = Visibility.Visible;
                this.MenuItemPeristalticPumpOff.Visibility = Visibility.Visible;
                this.PeristalticPump_1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Uses the same container grid as the pump, so the stirrer is shown in the area the pumps
        /// use.
        /// </summary>
        private void ShowStirrer(int moduleIndex)
        {
            if (moduleIndex == 0)
            {
                this.gridPerPump_1.Visibility = Visibility.Visible;
                this.FlamingoStatusUIContextMenu.Visibility = Visibility.Visible;
                MenuItemStirrerOn.Visibility = Visibility.Visible;
                MenuItemStirrerOff.Visibility = Visibility.Visible;
                this.Stirrer_1.Visibility = Visibility.Visible;
            }
        }

        private void StirrerOnOff(Velvivel.IC.Control.Interfaces.OnOff onOff)
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            if (this.ModuleIndex == 0)
            {
                List<CommandParam> cmp = new List<CommandParam>()
                {
                    new CommandParam((int)FlamingoDevicePropertySet.StirrerOnOff, onOff, CommandParam.ParamValueType.Enum)
                };

                string message = "SetStirrerOff";
                if (onOff == Velvivel.IC.Control.Interfaces.OnOff.On)
                {
                    message = "SetStirrerOn";
                }

                DirectCommand directCommand = new DirectCommand(new Guid(), message, 0, 0, cmp);

                statusPlugIn.TurnModuleOnOff(directCommand);
            }
        }

        /// <summary>
        /// Shows one of two arrows and the rate text by direction: 0 hides all three, 1 shows only
        /// the backward control, 2 shows only the forward control. Any other value leaves
        /// visibility unchanged.
        /// </summary>
        private void SwitchDirection(TextBlock textBlock, int direction, UserControl forwardControl, UserControl backwardControl)
        {
            switch (direction)
            {
                case 0: // off
                    forwardControl.Visibility = Visibility.Collapsed;
                    backwardControl.Visibility = Visibility.Collapsed;
                    textBlock.Visibility = Visibility.Collapsed;
                    break;
                case 1: // backward
                    forwardControl.Visibility = Visibility.Collapsed;
                    backwardControl.Visibility = Visibility.Visible;
                    textBlock.Visibility = Visibility.Visible;
                    break;
                case 2: // forward
                    backwardControl.Visibility = Visibility.Collapsed;
                    forwardControl.Visibility = Visibility.Visible;
                    textBlock.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes sign + value, for example "-" and 12 as "-12", into the first TextBlock in
        /// gridMain whose Name matches, and stops at that match; when no block matches, nothing is
        /// written.
        /// </summary>
        private void UpdateMSMRateStatus(string name, int value, string sign = "")
        {
            foreach (object myChild in this.gridMain.Children)
            {
                if (myChild is TextBlock)
                {
                    TextBlock textBlock = myChild as TextBlock;
                    if (textBlock.Name == name)
                    {
                        WriteToTextBox(textBlock, sign + value.ToString());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the direction text onto SwitchDirection codes: "" is 0, "backward" is 1, "forward"
        /// is 2. Any other string also gives 0 and hides the arrows, while null returns without
        /// changing anything.
        /// </summary>
        private void UpdatePerPumpDirection(string peristalticMsmDirection )
        {
            if (peristalticMsmDirection == null)
            {
                return;
            }
            int direction = 0;
            switch (peristalticMsmDirection)
            {
                case "":
                    direction = 0;
                    break;
                case "backward":
                    direction = 1;
                    break;
                case "forward":
                    direction = 2;
                    break;
            }

            SwitchDirection(PeristalticPump_1_rate, direction, PeristalticPump_1_F, PeristalticPump_1_B);
        }

        private void UpdateStirrerDirection(string stirrerDirection)
        {
            if (stirrerDirection == null)
            {
                return;
            }

            int direction = 0;
            switch (stirrerDirection)
            {
                case "":
                    direction = 0;
                    break;
                case "backward":
                    direction = 1;
                    break;
                case "forward":
                    direction = 2;
                    break;
            }
            // The same arrow is passed as both the forward and the backward control, so it is
            // shown for either direction and hidden only when the code is 0.
            SwitchDirection(Stirrer_1_rate, direction, Stirrer_1_Arrow, Stirrer_1_Arrow);
        }

        /// <summary>
        /// Subscribes to runtime property changes once the control is loaded and has its
        /// DataContext; nothing is subscribed when either cast fails.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }

            runtimeHelper.PropertyChanged += new PropertyChangedEventHandler(this.RuntimeHelperPropertyChanged);
        }

        /// <summary>
        /// Delegate type needed to pass WriteToTextBox to Dispatcher.Invoke.
        /// </summary>
        private delegate void TBXTextChanger(TextBlock textBlock, string text);

        /// <summary>
        /// Sets text directly on the UI thread. From another thread it calls itself through the
        /// dispatcher and waits, and the second call then takes the direct branch.
        /// </summary>
        private void WriteToTextBox(TextBlock textBlock, string text)
        {
            if (this.Dispatcher.CheckAccess())
            {
                textBlock.Text = text;
            }
            else
            {
                textBlock.Dispatcher.Invoke(DispatcherPriority.Normal, new TBXTextChanger(WriteToTextBox), textBlock, text);
            }
        }

        #endregion Private methods

        #region Instrument Status

        bool IsInstrumentInitialized { get; set; }
        
        /// <summary>
        /// Pushes the initialised flag to every StatusTextBlock in the grid, but only when it
        /// differs from the cached value. With the startup value true, repeated calls while the
        /// runtime reports true do nothing.
        /// </summary>
        private void FillDefaultStatus(bool isInitialized)
        {
            if (IsInstrumentInitialized == isInitialized)
            {
                return;
            }
            this.IsInstrumentInitialized = isInitialized;
            foreach (object child in this.gridMain.Children)
            {
                StatusTextBlock statusTextBlock = child as StatusTextBlock;
                if (statusTextBlock != null)
                {
                   statusTextBlock.IsInstrumentInitialized = isInitialized;
                }
            }
        }

        /// <summary>
        /// Picks between two fixed widths by height: a height of 200 gives a width of 300, and a
        /// height of 175 or less gives 150.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Width = e.NewSize.Height > 175 ? 300 :150;
        }

        #endregion Instrument Status

    }
}
