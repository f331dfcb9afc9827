using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.ManualControlUI;
using Agilent.RapidControl;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Represents UI part of the status plug-in regarding the Column and Column Oven status gui without sampling device
    /// </summary>
    public partial class ColumnOvensAndColumnsStatusUI : IRCUIStatusBaseEvents, IRCIFBase
    {
        #region private fields
        /// <summary>
        /// Next free row in gridMain; reset to 0 by InitializeStatusGrid and advanced once per
        /// AddStatusParam call.
        /// </summary>
        private int gridRow;
        private readonly Color color = Color.FromRgb(209, 215, 225);
        /// <summary>
        /// Last set-point per module index, passed to and read back from the set-temperature
        /// dialog; sized 2 in InitializeStatusGui, so ModuleIndex must stay below 2.
        /// </summary>
        private double[] temperature;
        /// <summary>
        /// Device id sent with every column heater DirectCommand.
        /// </summary>
        private const int DeviceID = 0;
        #endregion

        #region events

        /// <summary>
        /// Occurs when the driver is requested.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Occurs when a log entry is written.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnOvensAndColumnsStatusUI" /> class.
        /// </summary>
        public ColumnOvensAndColumnsStatusUI()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it collapses named elements from the XAML;
            // the real layout is built later, in the first CanExecute query, once DataContext is
            // set.
            InitializeStatusGui();
        }

        #endregion

        #region private properties
        /// <summary>
        ///     Gets or sets the module index.
        /// </summary>
        /// <value>
        ///     The module index.
        /// </value>
        private int ModuleIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Gui was initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Gui was initialized; otherwise, <c>false</c>.
        /// </value>
        private bool StatusInitialized { get; set; }
        #endregion

        #region private methods

        #region Status adding 

        /// <summary>
        /// Adds one status row: label, bound value and unit. With replace set, name and moduleName
        /// take the place of the generated label and binding path, e.g. "Thermostat state" bound to
        /// RuntimeHelper.ColumnHeaterState.
        /// </summary>
        private void AddStatusParam(InstrumentsInstrumentModulesModule module, string objectName, string format, string unit, bool replace = false, string moduleName = "", string name = "")
        {
            // Without replace the label shows a one-based index, e.g. module "ColumnHeater" with
            // Index 0 and object "State" gives "ColumnHeater 1 State".
            string statusName = string.Format("{0} {1} {2}", module.Name, module.Index + 1, objectName);
            if (replace) statusName = name;

            string statusValuePath = "RuntimeHelper." + module.Name + objectName;
            if (replace) statusValuePath = "RuntimeHelper." + moduleName + objectName;

            // Rows have a fixed height of 18 so every status line lines up with its background
            // rectangle.
            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock("", statusName, "", "", gridRow, 1, 170, TextAlignment.Left);
            AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, module.Index, objectName), "", statusValuePath, format, gridRow, 3, 85, TextAlignment.Right);
            AddStatusTextBlock("", unit, "", "", gridRow, 5, 60, TextAlignment.Left);
            gridRow++;
        }

        /// <summary>
        /// Background bar spanning all 7 grid columns of the row; it is 2 narrower than the grid.
        /// </summary>
        private void AddStatusRectangle(int row, int column, Color brushColor)
        {
            var rectangle = new Rectangle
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
        /// An empty bindingPath gives a static label; otherwise the text follows the bound value
        /// one-way with bindingFormat applied.
        /// </summary>
        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
        {
            var textBlock = new StatusTextBlock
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
                Binding binding = new Binding(bindingPath)
                {
                    StringFormat = bindingFormat,
                    Mode = BindingMode.OneWay
                };
                textBlock.SetBinding(TextBlock.TextProperty, binding);
            }

            Grid.SetRow(textBlock, row);
            Grid.SetRowSpan(textBlock, 1);
            Grid.SetColumn(textBlock, column);
            Grid.SetColumnSpan(textBlock, 1);
            gridMain.Children.Add(textBlock);
        }
        #endregion

        /// <summary>
        /// On/Off method for the Column Heater
        /// </summary>
        /// <param name="columnHeaterOffOn">The column heater offOn.</param>
        private void ColumnHeaterOnOff(OnOff columnHeaterOffOn)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            // Commands go out only when the instrument has a column heater and module 0 is
            // selected; otherwise the call does nothing.
            if (statusPlugIn.InstrumentsInstrument.ColumnHeater && ModuleIndex == 0)
            {
                // Parameter 201 carries the requested on/off value; the command name also encodes
                // it, so the two must agree.
                var paramList = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.ColumnHeaterOnOff, columnHeaterOffOn, CommandParam.ParamValueType.Enum) };
                string commandName = ControlIF.DirectControlCmdColumnHeaterOff;
                if (columnHeaterOffOn == OnOff.On) commandName = ControlIF.DirectControlCmdColumnHeaterOn;
                var command = new DirectCommand(Guid.Empty, commandName, DeviceID, 0, paramList);

                statusPlugIn.TurnModuleOnOff(command);
            }
        }

        /// <summary>
        /// Handles the CanExecute event, if you want to bind a control to a certain command you need to set the command and
        /// commandParameter in xaml.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">E.</param>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // This handler also refreshes the drawing. It runs whenever WPF requeries commands,
            // which RuntimeHelperPropertyChanged forces on every runtime property change.
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;

            if (runtimeHelper == null) return;
            // The first query with a usable DataContext builds the status grid; the constructor
            // runs too early for that.
            if (!StatusInitialized) FillDefaultValues(); //initialize Gui (if not yet happend)
            FillDefaultStatus(runtimeHelper.IsInitialized);

            // Indexes RunTimeICModuleStatus up to MaxColumn, so that list must hold at least
            // MaxColumn entries; ShowColumns only draws indices 0 to 3.
            for (int i = 0; i < statusPlugIn.InstrumentsInstrument.MaxColumn; i++)
            {
                string serial = runtimeHelper.RunTimeICModuleStatus[i].ColumnIDSerial;
                string catNo = runtimeHelper.RunTimeICModuleStatus[i].ColumnIDCatNo;
                ShowColumns(i, serial, catNo);
            }

            // Maps the runtime enum to ShowColumnHeaterState's code: off becomes 2, any other
            // value becomes 1 (on).
            int columnHeaterOnOffState = runtimeHelper.ColumnHeaterOnOffState == ColumnHeaterOnOffState.off ? 2 : 1;
            ShowColumnHeaterState(columnHeaterOnOffState, runtimeHelper.ColumnHeaterTolerance);

            if (e.Command == CommandLibrary.CommandColumnHeaterOn)
            {
                // Only one of on/off is enabled at a time, matching the current state, and only
                // while control is allowed.
                e.CanExecute = runtimeHelper.IsControlAllowed 
                    && runtimeHelper.ColumnHeaterOnOffState == ColumnHeaterOnOffState.off;
            }
            else if (e.Command == CommandLibrary.CommandColumnHeaterOff)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed 
                    && runtimeHelper.ColumnHeaterOnOffState == ColumnHeaterOnOffState.on;
            }
            else if (e.Command == CommandLibrary.CommandColumnHeaterSetTemp)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed;
            }
        }

        /// <summary>
        /// Handles the execution of an event chosen by its command binding. If you want to bind a control to a
        /// certain command you need to set the command and commandParameter in xaml.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == CommandLibrary.CommandColumnHeaterOn)
            {
                ColumnHeaterOnOff(OnOff.On);
            }
            else if (e.Command == CommandLibrary.CommandColumnHeaterOff)
            {
                ColumnHeaterOnOff(OnOff.Off);
            }
            else if (e.Command == CommandLibrary.CommandColumnHeaterSetTemp)
            {
                // Opens a modal fixed-size dialog seeded with the last set-point for ModuleIndex.
                // After it closes, that value is stored back from the dialog whether or not it was
                // confirmed.
                var columnHeaterManualControlUI = new ColumnHeaterManualControlUI(DataContext);
                var manualControlContainer = new ManualControlContainer(columnHeaterManualControlUI);
                columnHeaterManualControlUI.ParentWindow = manualControlContainer;
                columnHeaterManualControlUI.ModuleIndex = ModuleIndex;
                columnHeaterManualControlUI.Temperature = temperature[ModuleIndex];
                // The point is measured before the dialog is shown; CenterScreen decides the final
                // position anyway.
                var point = columnHeaterManualControlUI.TranslatePoint(new Point(0,0), this);
                manualControlContainer.Width = 480;
                manualControlContainer.Height = 300;
                manualControlContainer.Left = point.X;
                manualControlContainer.Top = point.Y;
                manualControlContainer.ResizeMode = ResizeMode.NoResize;
                manualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                manualControlContainer.ShowDialog();
                temperature[ModuleIndex] = columnHeaterManualControlUI.Temperature;
            }
        }

        /// <summary>
        /// Fills the default values.
        /// </summary>
        private void FillDefaultValues()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            // Clears the grid first so a rebuild never duplicates rows.
            InitializeStatusGrid();

            if (statusPlugIn.InstrumentsInstrument.ColumnHeater)
            {
                //initialize all possible status entries for the column heater module
                var module = new InstrumentsInstrumentModulesModule { Index = 0, Name = "ColumnHeater" };
                AddStatusParam(module, "State", "", " ", true, "ColumnHeater", "Thermostat state");
                AddStatusParam(module, "Temperature", "F1", " °C", true, "ColumnHeater", "Thermostat temperature");
                // Draws the heater as off, tolerance 0, until the first real state arrives.
                ShowColumnHeaterState(2, 0);
            }

            for (int i = 0; i < statusPlugIn.InstrumentsInstrument.MaxColumn; i++)
            {
                // Empty serial and catalogue number draw each present column grey with no tooltip.
                ShowColumns(i, "", "");
            }
            StatusInitialized = true;
        }

        /// <summary>
        /// Grids the module_1_ on mouse right button down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right-click on the oven area selects module 0 before the context menu commands
            // run.
            ModuleIndex = 0;
        }

        /// <summary>
        /// Initializes the grid that contains the module status
        /// </summary>
        private void InitializeStatusGrid()
        {
            // Seven columns: 2-unit spacers around the label, value and unit columns (grid columns
            // 1, 3, 5) that AddStatusParam fills.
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
        /// Initializes the GUI.
        /// </summary>
        private void InitializeStatusGui()
        {
            // Starts as true so the first FillDefaultStatus(false) actually pushes the
            // uninitialised look to the text blocks.
            IsInstrumentInitialized = true;
            foreach (var row in gridMain.RowDefinitions)
            {
                row.Height = new GridLength(0);
            }

            gridModule_1.Visibility = Visibility.Collapsed;
            ColumnOvensAndColumnsStatusUIContextMenu.Visibility = Visibility.Collapsed;

            ColumnHeater_1_pos1.Visibility = Visibility.Collapsed;
            ColumnHeater_1_pos2.Visibility = Visibility.Collapsed;
            textBlock_Temperature.Visibility = Visibility.Collapsed;
            textBlock_Temperature_Unit.Visibility = Visibility.Collapsed;

            ColumnID_1.Visibility = Visibility.Collapsed;
            ColumnID_1.ToolTip = null;
            ColumnID_2.Visibility = Visibility.Collapsed;
            ColumnID_2.ToolTip = null;
            ColumnID_3.Visibility = Visibility.Collapsed;
            ColumnID_3.ToolTip = null;
            ColumnID_4.Visibility = Visibility.Collapsed;
            ColumnID_4.ToolTip = null;

            //temperature array
            temperature = new double[2];
            // Default set-point of 30 °C offered until the operator enters one.
            temperature[0] = 30;
            temperature[1] = 30;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the runtimeHelper.
        /// If you need to check the CanExecute state of the controls of this UI this has to be done explicitly (see below).
        /// Reason for this is that a generic StatusPlugIn has to cover different UIs, because of this a CanExecute refresh
        /// can not be done within the StatusPlugIn.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Makes WPF re-run CommandBindingCanExecute, which also redraws the oven and columns.
            CommandManager.InvalidateRequerySuggested();
        }


        /// <summary>
        /// Shows the column data.
        /// </summary>
        /// <param name="moduleIndex"></param>
        /// <param name="serial"></param>
        /// <param name="catNo"></param>
        private void ShowColumns(int moduleIndex, string serial, string catNo)
        {
            // Indices outside 0 to 3 are ignored; only four column shapes exist.
            switch (moduleIndex)
            {
                case 0:
                    ColumnID_1.Visibility = Visibility.Visible;
                    bool tooltip = UpdateColumnPath(ColumnID_1, serial, catNo);
                    ColumnID_1.ToolTip = tooltip ? ColumnID_1_ToolTip : null;
                    break;
                case 1:
                    ColumnID_2.Visibility = Visibility.Visible;
                    tooltip = UpdateColumnPath(ColumnID_2, serial, catNo);
                    ColumnID_2.ToolTip = tooltip ? ColumnID_2_ToolTip : null;
                    break;
                case 2:
                    ColumnID_3.Visibility = Visibility.Visible;
                    tooltip = UpdateColumnPath(ColumnID_3, serial, catNo);
                    ColumnID_3.ToolTip = tooltip ? ColumnID_3_ToolTip : null;
                    break;
                case 3:
                    ColumnID_4.Visibility = Visibility.Visible;
                    tooltip = UpdateColumnPath(ColumnID_4, serial, catNo);
                    ColumnID_4.ToolTip = tooltip ? ColumnID_4_ToolTip : null;
                    break;
            }
        }

        /// <summary>
        /// Shows the column heater state.
        /// </summary>
        /// <param name="columnHeaterOnOffState"></param>
        /// <param name="columnHeaterTolerance"></param>
        private void ShowColumnHeaterState(int columnHeaterOnOffState, int columnHeaterTolerance)
        {
            // Tolerance colour is set even when the instrument has no heater, before the early
            // returns.
            UpdateColumnHeaterPath(ColumnHeater_1_pos1, columnHeaterTolerance);

            gridModule_1.Visibility = Visibility.Visible;

            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;
            if (!statusPlugIn.InstrumentsInstrument.ColumnHeater) return;

            ColumnOvensAndColumnsStatusUIContextMenu.Visibility = Visibility.Visible;

            // pos2 always stays visible; pos1 appears only while the heater is on.
            if (columnHeaterOnOffState == 1) // COLUMN_HEATER_ON
            {
                ColumnHeater_1_pos1.Visibility = Visibility.Visible;
                ColumnHeater_1_pos2.Visibility = Visibility.Visible;
            }
            else // COLUMN_HEATER_OFF
            {
                ColumnHeater_1_pos1.Visibility = Visibility.Collapsed;
                ColumnHeater_1_pos2.Visibility = Visibility.Visible;
            }

            textBlock_Temperature.Visibility = Visibility.Visible;
            textBlock_Temperature_Unit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Updates the path of the column color.
        /// </summary>
        /// <param name="userControl"></param>
        /// <param name="serial"></param>
        /// <param name="catNo"></param>
        private bool UpdateColumnPath(UserControl userControl, string serial, string catNo)
        {
            // Black with tooltip means a valid ID. Red marks an error serial containing '-'. Grey
            // without tooltip means no usable ID.
            bool tooltip = true;
            SolidColorBrush fillColor = Brushes.Black;

            // A catNo of null makes IsNumeric throw. An empty catNo counts as numeric.
            if (string.IsNullOrEmpty(serial) || serial == "N/A" || !IsNumeric(catNo))
            {
                if (serial != null && serial.Contains("-")) // error state '----------'
                {
                    fillColor = Brushes.Red;
                }
                else
                {
                    fillColor = Brushes.LightGray;
                    tooltip = false;
                }
            }
            // Looks the Path up inside the template; if the template has not been applied yet it
            // can be null and the colour is skipped.
            var label = (Path)userControl.Template.FindName("Column", userControl);
            if (label != null) label.Fill = fillColor;

            return tooltip;
        }

        /// <summary>
        /// Determines whether [is numeric] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is numeric] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsNumeric(string value)
        {
            // Dots and commas are stripped first, so "12.345" or "1,2" count as numeric;
            // char.IsNumber also accepts non-ASCII digits.
            value = value.Replace(".", "").Replace(",", "");
            return value.All(char.IsNumber);
        }

        /// <summary>
        /// Updates the column heater path.
        /// </summary>
        /// <param name="userControl">The user control.</param>
        /// <param name="columnHeaterTolerance"></param>
        private void UpdateColumnHeaterPath(UserControl userControl, int columnHeaterTolerance)
        {
            SolidColorBrush fillColor = Brushes.Black;

            // Tolerance 0 is drawn red; any other value black.
            if (columnHeaterTolerance == 0)
            {
                fillColor = Brushes.Red;
            }

            var label = (Path)userControl.Template.FindName("ColumnHeater", userControl);
            if (label != null) label.Fill = fillColor;
        }

        /// <summary>
        /// Handles the Loaded event and subscribes to the property changes of the runtime helper.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;
            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;
            // Subscribes on every Loaded, and nothing unsubscribes, so reloading the control adds
            // more handlers.
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is instrument initialized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is instrument initialized; otherwise, <c>false</c>.
        /// </value>
        private bool IsInstrumentInitialized { get; set; }

        /// <summary>
        /// Fills the default status.
        /// </summary>
        /// <param name="isInitialized">if set to <c>true</c> [is initialized].</param>
        private void FillDefaultStatus(bool isInitialized)
        {
            // Pushes the state to the text blocks only when it changes, since this runs on every
            // CanExecute query.
            if (IsInstrumentInitialized == isInitialized) return;
            IsInstrumentInitialized = isInitialized;
            foreach (var control in gridMain.Children)
            {
                StatusTextBlock textBlock = control as StatusTextBlock;
                if (textBlock != null)
                {
                    textBlock.IsInstrumentInitialized = isInitialized;
                }
            }
        }

        #endregion

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Switches between a narrow and a wide layout when the height passes 175.
            Width = e.NewSize.Height > 175 ? 300 : 150;
        }
    }
}
