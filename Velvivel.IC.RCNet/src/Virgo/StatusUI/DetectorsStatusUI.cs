/*
 * Shows the live status of up to two conductivity detectors and two amperometric detectors. It
 * does this with analog gauges whose pointers rotate on a log scale, plus a grid of text rows that
 * bind to RuntimeHelper.RunTimeICModuleStatus. RuntimeHelperPropertyChanged is subscribed when the
 * control loads and is marshalled to the UI thread. It redraws gauges and then calls
 * CommandManager.InvalidateRequerySuggested, which makes WPF run CommandBindingCanExecute. That
 * handler also refreshes the control: the first time it builds the grid from the configured
 * detectors, then it tracks each module's cell on/off state, swaps value and "N/A" blocks, and
 * updates or resets the pointers. A right-click on a module sets ModuleIndex, and the context-menu
 * commands then switch that amperometric gauge between current and charge, turn the cell off, or
 * open the heater setpoint dialog. The per-module gauge mode, the last-drawn readings and the cell
 * states are shared between these paths.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Agilent.RapidControl;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.Configuration;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.Properties;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.ManualControlUI;
using Velvivel.IC.RCNet.Virgo.Method;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
    /// <summary>
    /// Interaction logic for DetectorsStatusUI.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    public partial class DetectorsStatusUI : IRCUIStatusBaseEvents
    {
        #region --- Definitions ---

        private const string ChargeUnit = "nC";
        private const string CurrentUnit = "nA";
        private const int MinMeasurement = 0;     // uS/cm or a.u.
        /// <summary>
        /// The full scale for the amperometric gauge in current mode is 20000 nA, so 200 nA lands
        /// at about 3 + 176 * log10(200) / log10(20000) ≈ 97 degrees.
        /// </summary>
        private const int MaxCurrent = 20 * 1000;  // nA
        /// <summary>
        /// The full scale in charge mode is 2000 nC, so the same log scale reaches its end one
        /// decade earlier than in current mode.
        /// </summary>
        private const int MaxCharge = 2 * 1000;   // nC
        /// <summary>
        /// The conductivity full scale, also used as the default maximum in
        /// CalculateDetectorGaugeRotation: 100 µS/cm gives 3 + 176 * 2 / 3 ≈ 120.3 degrees.
        /// </summary>
        private const int MaxConductivity = 1000; // µS/cm
        /// <summary>
        /// The pointer angle range; CalculateDetectorGaugeRotation yields 3 degrees for readings
        /// below 1 and 179 degrees at full scale.
        /// </summary>
        private const int MinAngle = 3;
        private const int MaxAngle = 179;
        /// <summary>
        /// Per amperometric module index (0 or 1), whether its gauge shows current or charge. An
        /// entry exists only once ShowAmperometricDetectors has run for that module, and every
        /// gauge, unit and menu check tests for the key first.
        /// </summary>
        private readonly ConcurrentDictionary<int, AmperometricGaugeDataType> amperometricGaugeSettings =
            new ConcurrentDictionary<int, AmperometricGaugeDataType>();
        /// <summary>
        /// The fixed device ID put into the direct cell on/off command.
        /// </summary>
        private const int DeviceID = 0;
        /// <summary>
        /// The background colour of every status row rectangle.
        /// </summary>
        private readonly System.Windows.Media.Color color = Color.FromRgb(209, 215, 225);
        /// <summary>
        /// The last conductivity drawn per module (index 0 or 1). It starts at 0, so an initial
        /// reading of 0 does not move the pointer.
        /// </summary>
        private readonly double[] lastConductivity = new double[2];
        /// <summary>
        /// The last current drawn per amperometric module, compared with TOLERANCE so that
        /// unchanged readings skip the redraw.
        /// </summary>
        private readonly double[] lastCurrent = new double[2];
        /// <summary>
        /// The last charge drawn per amperometric module; it is kept apart from lastCurrent so that
        /// switching modes compares against the right unit.
        /// </summary>
        private readonly double[] lastCharge = new double[2];
        // One cell state per IC module slot of the runtime status, all Off to start.
        private readonly Velvivel.IC.Control.Interfaces.OnOff[] currentCellState = new Velvivel.IC.Control.Interfaces.OnOff[4];
        /// <summary>
        /// Guards the updates to currentCellState and cellStateSwitched made inside
        /// CommandBindingCanExecute.
        /// </summary>
        private readonly object cellStateLock = new object();
        /// <summary>
        /// Set when any module's cell state changes, and cleared when a module whose cell is off
        /// has its pointer reset. It is one flag for all modules, not one per module.
        /// </summary>
        private bool cellStateSwitched; 
        /// <summary>
        /// The next free row of gridMain for AddStatusParam; InitializeStatusGrid sets it back to 0
        /// before a rebuild.
        /// </summary>
        private int gridRow = 0;
        /// <summary>
        /// The heater setpoint shown when the dialog opens for module 0; it is updated from the
        /// dialog after each close.
        /// </summary>
        private int vaDetector1SetPoint = 35;
        private int vaDetector2SetPoint = 35;
        /// <summary>
        /// A reading must differ from the cached last value by more than this before a pointer is
        /// redrawn.
        /// </summary>
        private double TOLERANCE;
        #endregion
        #region --- Events ---

        /// <summary>
        /// Initialised with an empty delegate, so raising the event needs no null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };
        #endregion

        #region --- Constructor ---

        public DetectorsStatusUI()
        {
            // Builds the XAML parts (gridMain, pointers, module panels, menus) before
            // InitializeStatusGui touches them.
            InitializeComponent();
            // Hides every module until FillDefaultValues knows from the configuration which
            // detectors exist.
            InitializeStatusGui();
        }

        #endregion

        #region --- Properties ---

        /// <summary>
        /// The initialization state last pushed to the status text blocks. CommandBindingCanExecute
        /// compares it with RuntimeHelper.IsInitialized and calls FillDefaultStatus only when the
        /// two differ.
        /// </summary>
        private bool IsInstrumentInitialized { get; set; }
        /// <summary>
        /// The module (0 or 1) whose panel was last right-clicked; all context-menu commands act on
        /// this module.
        /// </summary>
        private int ModuleIndex { get; set; }
        /// <summary>
        /// Becomes true once FillDefaultValues has built the grid with a StatusPlugIn as
        /// DataContext. Until then, every requery tries again.
        /// </summary>
        private bool StatusInitialized { get; set; }
        #endregion

        #region --- Private Functions ---

        /// <summary>
        /// Adds one grid row for a detector value: a background rectangle, the label in column 1,
        /// the bound value in column 3 and the unit in column 5. When replace is true, name becomes
        /// the label and detectorName replaces detector.Name in the binding path. For example,
        /// Index 1, detectorName "VaDetector" and objectName "InfoTemp" give the label passed in
        /// and the path RuntimeHelper.RunTimeICModuleStatus[1].VaDetectorInfoTemp.
        /// </summary>
        private void AddStatusParam(InstrumentDetector detector, string objectName, string format, string unit, bool replace = false,
            string detectorName = "", string name = "")
        {
            string paramName = $"{detector.Name} {detector.Index + 1} {objectName}";
            if (replace)
            {
                paramName = name;
            }

            string bindingPath = $"RuntimeHelper.RunTimeICModuleStatus[{detector.Index}].{detector.Name}{objectName}";
            if (replace)
            {
                bindingPath = $"RuntimeHelper.RunTimeICModuleStatus[{detector.Index}].{detectorName}{objectName}";
            }

            // Each row has a fixed height of 18, and gridRow points at it for all four elements
            // added below.
            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock(
                string.Empty,
                paramName,
                string.Empty,
                string.Empty,
                gridRow,
                1,
                176,
                TextAlignment.Left);

            // Only charge and current get a hidden "N/A" twin in the same cell as the value.
            // UpdateAmperometricDetailsData finds it by name, such as
            // VaDetector1InfoChargeValueNA, and swaps it with the value block when the cell is
            // switched off.
            if (objectName == "InfoCharge" || objectName == "InfoCurrent")
            {
                AddStatusShadowTextBlock(
                    $"{detectorName}{detector.Index + 1}{objectName}ValueNA",
                    "N/A",
                    gridRow,
                    3,
                    72,
                    TextAlignment.Right);
            }

            // The value block's name, such as VaDetector1InfoCurrentValue for Index 0, is the one
            // UpdateAmperometricDetailsData matches. The binding has no explicit source, so it
            // resolves the path against the inherited DataContext.
            AddStatusTextBlock(
                $"{detectorName}{detector.Index + 1}{objectName}Value",
                string.Empty,
                bindingPath,
                format,
                gridRow,
                3,
                72,
                TextAlignment.Right);
            AddStatusTextBlock(
                string.Empty,
                unit,
                string.Empty,
                string.Empty,
                gridRow,
                5,
                60,
                TextAlignment.Left);
            // Moves on so that the next parameter lands in a new row.
            gridRow++;
        }

        private void AddStatusRectangle(int row, int column, Color brushColor)
        {
            // The rectangle spans all seven columns that InitializeStatusGrid creates, which gives
            // each row a full-width band.
            var rect = new Rectangle
            {
                Fill = new SolidColorBrush(brushColor),
                Width = gridMain.Width - 2
            };
            Grid.SetRow(rect, row);
            Grid.SetRowSpan(rect, 1);
            Grid.SetColumn(rect, column);
            Grid.SetColumnSpan(rect, 7);
            gridMain.Children.Add(rect);
        }

        private void AddStatusShadowTextBlock(string name, string text, int row, int column, int width, TextAlignment textAlignment)
        {
            // The block starts hidden and sits in the same grid cell as its value block, so only
            // one of the two is shown at a time.
            var statusTextBlock = new StatusTextBlock
            {
                Text = text,
                Visibility = Visibility.Hidden,
                Name = name,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = textAlignment,
                FontSize = 12,
                Width = width,
            };
            Grid.SetRow(statusTextBlock, row);
            Grid.SetRowSpan(statusTextBlock, 1);
            Grid.SetColumn(statusTextBlock, column);
            Grid.SetColumnSpan(statusTextBlock, 1);
            gridMain.Children.Add(statusTextBlock);
        }

        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row,
                                        int column, int width, TextAlignment textAlignment)
        {
            var statusTextBlock = new StatusTextBlock
            {
                Name = name,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = textAlignment,
                FontSize = 12,
                Width = width,
            };
            // Labels and units carry literal text; values get a one-way binding formatted with
            // bindingFormat, so "F3" shows 12.3456 as 12.346.
            if (string.IsNullOrEmpty(bindingPath))
            {
                statusTextBlock.Text = text;
            }
            else
            {
                Binding binding = new Binding(bindingPath)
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

        private void AmperometricDetectorCellOnOff(Velvivel.IC.Control.Interfaces.OnOff cellOffOn)
        {
            // Without a StatusPlugIn there is nothing to send the command through, so the request
            // is dropped.
            if (!(DataContext is StatusPlugIn plugIn))
            {
                return;
            }

            // Maps the UI on/off value to the CellState enum, which is carried as the single
            // CellOnOff command parameter.
            var paramValue = cellOffOn == Velvivel.IC.Control.Interfaces.OnOff.On ? CellState.On : CellState.Off;
            List<CommandParam> commandParams = new List<CommandParam>
                                               {
                                                   new CommandParam(
                                                       (int)VirgoDevicePropertySet.CellOnOff,
                                                       paramValue,
                                                       CommandParam.ParamValueType.Enum)
                                               };

            string commandName = cellOffOn == Velvivel.IC.Control.Interfaces.OnOff.On ? ControlIF.DirectControlCmdCellOn : ControlIF.DirectControlCmdCellOff;
            // Guid.Empty and index 0 are passed together with the command name that matches the
            // requested state.
            DirectCommand comm = new DirectCommand(
                Guid.Empty,
                commandName,
                deviceID: DeviceID,
                index: 0,
                commandParams
            );

            plugIn.TurnModuleOnOff(comm);
        }

        /// <summary>
        /// Sets the unit label next to the amperometric gauge of module 0 or 1 ("nC" for charge,
        /// "nA" for current). It goes through the label's Dispatcher, so callers need not be on the
        /// UI thread; other module indexes are ignored.
        /// </summary>
        private void ChangeDataUnit(int moduleIndex, AmperometricGaugeDataType dataType)
        {
            switch (moduleIndex)
            {
                case 0:
                    {
                        if (dataType == AmperometricGaugeDataType.Charge)
                        {
                            VADetector_1_Unit.Dispatcher.Invoke((Action) (() => { VADetector_1_Unit.Text = ChargeUnit; }));
                        }
                        else if (dataType == AmperometricGaugeDataType.Current)
                        {
                            VADetector_1_Unit.Dispatcher.Invoke((Action) (() => { VADetector_1_Unit.Text = CurrentUnit; }));
                        }

                        break;
                    }
                case 1:
                    {
                        if (dataType == AmperometricGaugeDataType.Charge)
                        {
                            VADetector_2_Unit.Dispatcher.Invoke((Action) (() => { VADetector_2_Unit.Text = ChargeUnit; }));
                        }
                        else if (dataType == AmperometricGaugeDataType.Current)
                        {
                            VADetector_2_Unit.Dispatcher.Invoke((Action) (() => { VADetector_2_Unit.Text = CurrentUnit; }));
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// WPF calls this for every bound command on each requery, and it also drives the periodic
        /// refresh. The steps run in order: build the grid once, sync the initialization state,
        /// then go through each module's cell state, conductivity and amperometric gauge, and only
        /// after that answer e.CanExecute.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            RuntimeHelper rtHelper = (DataContext as StatusPlugIn)?.RuntimeHelper as RuntimeHelper;
            if (rtHelper == null)
            {
                return;
            }

            // Building is retried on every call until FillDefaultValues finds a StatusPlugIn and
            // marks the grid as done.
            if (!StatusInitialized)
            {
                FillDefaultValues();
            }

            if (IsInstrumentInitialized != rtHelper.IsInitialized)
            {
                FillDefaultStatus(rtHelper.IsInitialized);
            }

            // Goes over every module status entry; the gauge helpers ignore indexes above 1.
            for (int i = 0; i < rtHelper.RunTimeICModuleStatus.Count; i++)
            {
                // If parsing fails, cellOnOffState keeps the enum's default value, and the
                // amperometric branch below still uses that value.
                if (Enum.TryParse(rtHelper.RunTimeICModuleStatus[i].VaDetectorCellState, true, out Velvivel.IC.Control.Interfaces.OnOff cellOnOffState))
                {
                    UpdateCellStatus(i, cellOnOffState);

                    // Each module keeps its own cell state, so each detector has its own N/A display
                    // and Cell off state.
                    if (currentCellState[i] != cellOnOffState)
                    {
                        lock (cellStateLock)
                        {
                            currentCellState[i] = cellOnOffState;
                            UpdateAmperometricDetailsData(i, currentCellState[i]);
                            cellStateSwitched = true;
                        }
                    }
                }

                // Runs even when the cell state could not be parsed; the change check against
                // lastConductivity keeps redraws rare.
                UpdateConductivityDetectorGaugeData(i, rtHelper.RunTimeICModuleStatus[i].ConductivityDetectorConductivity);

                if (amperometricGaugeSettings.ContainsKey(i))
                {
                    // Used only if the mode is neither current nor charge; otherwise it is
                    // replaced by the live reading.
                    var measurement = 1.0d;
                    if (cellOnOffState == Velvivel.IC.Control.Interfaces.OnOff.On)
                    {
                        if (amperometricGaugeSettings.TryGetValue(i, out AmperometricGaugeDataType dataType))
                        {
                            if (dataType == AmperometricGaugeDataType.Current)
                            {
                                measurement = rtHelper.RunTimeICModuleStatus[i].VaDetectorInfoCurrent;
                            }
                            else if (dataType == AmperometricGaugeDataType.Charge)
                            {
                                measurement = rtHelper.RunTimeICModuleStatus[i].VaDetectorInfoCharge;
                            }

                            UpdateVADetectorGaugeData(i, dataType, measurement);
                        }
                    }
                    else if (cellStateSwitched)
                    {
                        lock (cellStateLock)
                        {
                            cellStateSwitched = false;
                            ResetVADetectorGaugeData(i);
                        }
                    }
                }
            }


            if (e.Command == CommandLibrary.CommandAmperometricDetectorCellOff)
            {
                // Cell off is offered only while control is allowed and the cell of the detector
                // the menu was opened on is reported as on.
                e.CanExecute = rtHelper.IsControlAllowed && currentCellState[ModuleIndex] == Velvivel.IC.Control.Interfaces.OnOff.On;
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorSetTemp)
            {
                // The heater setpoint needs only control permission, whatever the cell state.
                e.CanExecute = rtHelper.IsControlAllowed;
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorShowCurrent)
            {
                // "Show current" is enabled only while the module shows charge, so the menu offers
                // only the other mode. The ContainsKey check ensures Single finds exactly one
                // entry.
                e.CanExecute = amperometricGaugeSettings.ContainsKey(ModuleIndex) &&
                               amperometricGaugeSettings
                                   .Single(d => d.Key == ModuleIndex).Value == AmperometricGaugeDataType.Charge;
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorShowCharge)
            {
                // This mirrors the rule above: "Show charge" is enabled only while current is
                // shown.
                e.CanExecute = amperometricGaugeSettings.ContainsKey(ModuleIndex) &&
                               amperometricGaugeSettings
                                   .Single(d => d.Key == ModuleIndex).Value == AmperometricGaugeDataType.Current;
            }
        }

        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Each branch acts on ModuleIndex, which was set by the right-click that opened the
            // menu.
            if (e.Command == CommandLibrary.CommandAmperometricDetectorCellOff)
            {
                // Sends the cell-off command through the plug-in.
                AmperometricDetectorCellOnOff(Velvivel.IC.Control.Interfaces.OnOff.Off);
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorShowCharge)
            {
                // Changing the mode only updates the dictionary and the unit label; the pointer
                // moves on the next refresh that sees a changed charge value.
                if (amperometricGaugeSettings.ContainsKey(ModuleIndex))
                {
                    amperometricGaugeSettings[ModuleIndex] = AmperometricGaugeDataType.Charge;
                    ChangeDataUnit(ModuleIndex, AmperometricGaugeDataType.Charge);
                }
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorShowCurrent)
            {
                if (amperometricGaugeSettings.ContainsKey(ModuleIndex))
                {
                    amperometricGaugeSettings[ModuleIndex] = AmperometricGaugeDataType.Current;
                    ChangeDataUnit(ModuleIndex, AmperometricGaugeDataType.Current);
                }
            }
            else if (e.Command == CommandLibrary.CommandAmperometricDetectorSetTemp)
            {
                // Opens the heater dialog modally with the module's stored setpoint, then stores
                // the temperature the dialog holds after it closes.
                var ctl = new AmperometricDetectorHeaterManualControlUI(DataContext);
                var container = new ManualControlContainer(ctl);
                ctl.ParentWindow = container;

                ctl.ModuleIndex = ModuleIndex;
                ctl.Temperature = ModuleIndex == 0 ? vaDetector1SetPoint : vaDetector2SetPoint;
                Point start = ctl.TranslatePoint(new Point(0, 0), this);
                container.Width = 480;
                container.Height = 300;
                container.Left = start.X;
                container.Top = start.Y;
                container.ResizeMode = ResizeMode.NoResize;
                container.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                container.ShowDialog();
                // The value is saved however the dialog was closed, and it is truncated to an int
                // (35.7 becomes 35).
                UpdateVASetPoint(ModuleIndex, ctl.Temperature);
            }
        }

        /// <summary>
        /// Stores the new state so that CommandBindingCanExecute calls this only on a change, then
        /// pushes it to every StatusTextBlock in the grid.
        /// </summary>
        private void FillDefaultStatus(bool isInitialized)
        {
            IsInstrumentInitialized = isInitialized;

            foreach (object ctrl in gridMain.Children)
            {
                if (ctrl is StatusTextBlock statusTb)
                {
                    statusTb.IsInstrumentInitialized = isInitialized;
                }
            }
        }

        private void FillDefaultValues()
        {
            // Returning here leaves StatusInitialized false, so the next requery tries again.
            if (!(DataContext is StatusPlugIn plugIn))
            {
                return;
            }

            // Clears the grid first, so a rebuild never stacks rows on top of old ones.
            InitializeStatusGrid();

            if (plugIn.InstrumentsInstrument.MaxDetector > 0)
            {
                // Counts detectors of each type in configuration order to number the labels. The
                // first "Detector" becomes "Conductivity detector 1" whatever its Index is.
                var itemPosition = new Offsets();

                foreach (InstrumentDetector d in ((DeviceHeaderInformation)plugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.Detectors)
                {
                    switch (d.Name)
                    {
                        case "Detector":
                            {
                                ShowConductivityDetectors(d.Index);
                                AddStatusParam(d, "Conductivity", "F3", " µS/cm",
                                               true, "ConductivityDetector",
                                               $"Conductivity detector {itemPosition.ConductivityDetector + 1} conductivity");
                                itemPosition.ConductivityDetector++;
                                break;
                            }
                        case "VADetector":
                            {
                                ShowAmperometricDetectors(d.Index);
                                // Five rows per amperometric detector, all bound to
                                // VaDetector-prefixed status properties of module d.Index.
                                AddStatusParam(d, "CellState", "F0", " ", true, "VaDetector",
                                               $"Amperometric detector {itemPosition.VADetector + 1} cell");
                                AddStatusParam(d, "InfoCharge", "F3", " nC", true, "VaDetector",
                                               $"Amperometric detector {itemPosition.VADetector + 1} charge");
                                AddStatusParam(d, "InfoCurrent", "F3", " nA", true, "VaDetector",
                                               $"Amperometric detector {itemPosition.VADetector + 1} current");
                                AddStatusParam(d, "InfoPotential", "F3", " V", true, "VaDetector",
                                               $"Amperometric detector {itemPosition.VADetector + 1} potential");
                                AddStatusParam(d, "InfoTemp", "F1", " °C", true, "VaDetector",
                                               $"Amperometric detector {itemPosition.VADetector + 1} cell Temp");
                                itemPosition.VADetector++;
                                break;
                            }
                    }
                }
            }

            // Set before the N/A update so that a later requery does not rebuild the grid.
            StatusInitialized = true;
            // Applies the current cell states once the "N/A" blocks exist, because they are created
            // hidden.
            UpdateAmperometricDetailsData(0, currentCellState[0]);
            // Only modules 0 and 1 are handled, matching the two amperometric panels.
            UpdateAmperometricDetailsData(1, currentCellState[1]);
        }

        [System.ComponentModel.Localizable(false)]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private void GetConductivityDetectorGaugeData(int index, double meas)
        {
            Debug.Log(Debug.Level.Debug, $"index={index}, conductivity={meas}");

            if (Math.Abs(lastConductivity[index] - meas) > TOLERANCE)
            {
                lastConductivity[index] = meas;
            }
            else
            {
                return;
            }

            RotateTransform rotation = CalculateDetectorGaugeRotation(meas, MaxConductivity);
            Debug.Log(Debug.Level.Debug, $"index={index}, rotation.Angle={rotation.Angle}");

            switch (index)
            {
                case 0:
                    this.detector_Pointer_1.RenderTransform = rotation;
                    break;
                case 1:
                    this.detector_Pointer_2.RenderTransform = rotation;
                    break;
            }
        }

        /// <summary>
        /// Maps a reading onto a log scale from 3 to 179 degrees. The reading is made positive,
        /// capped at maxMeasurement, and readings below 1 are held at 3 degrees. For example, 1000
        /// µS/cm gives 3 + 176 = 179 degrees, and -50 is drawn like 50.
        /// </summary>
        private RotateTransform CalculateDetectorGaugeRotation(double measurement, int maxMeasurement = MaxConductivity)
        {
            measurement = Math.Abs(measurement);

            if (measurement >= maxMeasurement)
            {
                measurement = maxMeasurement;
            }

            if (measurement < 0)
            {
                measurement = 0;
            }

            double angle;

            // Skipping values below 1 keeps Math.Log10 from returning negative results or negative
            // infinity at 0.
            if (Math.Abs(measurement) >= 1)
            {
                angle = 3 +
                        (176 * (Math.Log10(measurement) /
                                Math.Log10(maxMeasurement)));
            }
            else
            {
                angle = 3;
            }

            // The pivot point (7, 9.6) is in the pointer shape's own coordinates, so the pointer
            // turns about a fixed spot rather than its corner.
            return new RotateTransform(angle)
            {
                CenterX = 7,
                CenterY = 9.6f
            };
        }

        [System.ComponentModel.Localizable(false)]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private void GetVADetectorGaugeData(int index, double meas, AmperometricGaugeDataType dataType)
        {
            Debug.Log(Debug.Level.Debug, $"index={index}, {dataType.ToString()}={meas}");
            int maxMeasurement;


            switch (dataType)
            {
                case AmperometricGaugeDataType.Current:
                    if (Math.Abs(lastCurrent[index] - meas) > TOLERANCE)
                    {
                        lastCurrent[index] = meas;
                    }
                    else
                    {
                        return;
                    }

                    maxMeasurement = MaxCurrent;
                    break;

                case AmperometricGaugeDataType.Charge:
                    if (Math.Abs(lastCharge[index] - meas) > TOLERANCE)
                    {
                        lastCharge[index] = meas;
                    }
                    else
                    {
                        return;
                    }

                    maxMeasurement = MaxCharge;
                    break;
                default:
                    // Only current and charge have a scale, so any other data type throws before a
                    // pointer is touched.
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType,
                                                          null);
            }

            RotateTransform rotation = CalculateDetectorGaugeRotation(meas, maxMeasurement);
            Debug.Log(Debug.Level.Debug, $"index={index}, rotation.Angle={rotation.Angle}");

            switch (index)
            {
                case 0:
                    this.va_detector_Pointer_1.RenderTransform = rotation;
                    break;
                case 1:
                    this.va_detector_Pointer_2.RenderTransform = rotation;
                    break;
            }
        }

        /// <summary>
        /// Records which module the context menu was opened on before the menu commands run.
        /// </summary>
        private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 0;
        }

        private void GridModule_2_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 1;
        }

        /// <summary>
        /// Resets the grid to seven columns: spacers of 2, 12, 2 and 2 around the auto-sized label,
        /// value and unit columns. AddStatusParam relies on this layout when it places items in
        /// columns 1, 3 and 5 and spans 7.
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

        private void InitializeStatusGui()
        {
            // Initialize the widgets with default values
            IsInstrumentInitialized = true;

            // Collapses any rows defined in XAML until FillDefaultValues adds real ones.
            foreach (RowDefinition rDef in gridMain.RowDefinitions)
            {
                rDef.Height = new GridLength(0);
            }

            // All detector panels and both amperometric context menus stay hidden until the
            // configuration shows them.
            detector_Module_1.Visibility = Visibility.Hidden;
            detector_Module_2.Visibility = Visibility.Hidden;
            AmperometricDetector1UIContextMenu.Visibility = Visibility.Hidden;
            va_detector_Module_1.Visibility = Visibility.Hidden;
            va_detector_Module_2.Visibility = Visibility.Hidden;
            AmperometricDetector2UIContextMenu.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Uses a wide layout when the control is tall: a height of 200 gives a width of 300, and a
        /// height of 150 gives 150.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Width = e.NewSize.Height > 175 ? 300 : 150;
        }

        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Status events can arrive on other threads, so the handler runs itself again
            // synchronously on the UI thread and then stops.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new System.ComponentModel.PropertyChangedEventHandler(RuntimeHelperPropertyChanged),
                                       sender, e);
                return;
            }

            StatusPlugIn plugIn = this.DataContext as StatusPlugIn;
            RuntimeHelper rtHelper = plugIn?.RuntimeHelper as RuntimeHelper;
            if (rtHelper == null)
            {
                return;
            }

            // Gauges are redrawn only for the matching property name, and only for modules listed
            // in the instrument configuration.
            if (plugIn.InstrumentsInstrument.MaxDetector > 0 && e.PropertyName == "PropertyName")
            {
                foreach (InstrumentsInstrumentModulesModule md in plugIn.InstrumentsInstrument.Modules.Module)
                {
                    switch (md.Name)
                    {
                        case "Detector":
                            {
                                GetConductivityDetectorGaugeData(md.Index,
                                                                 rtHelper.RunTimeICModuleStatus[md.Index]
                                                                         .ConductivityDetectorConductivity);
                                break;
                            }
                        case "VADetector":
                            {
                                // Skips amperometric modules that have no gauge mode yet, meaning
                                // those not yet shown by FillDefaultValues.
                                if (amperometricGaugeSettings.TryGetValue(md.Index, out AmperometricGaugeDataType dataType))
                                {
                                    if (dataType == AmperometricGaugeDataType.Current)
                                    {
                                        GetVADetectorGaugeData(md.Index,
                                                               rtHelper.RunTimeICModuleStatus[md.Index].VaDetectorInfoCurrent,
                                                               AmperometricGaugeDataType.Current);
                                    }
                                    else if (dataType == AmperometricGaugeDataType.Charge)
                                    {
                                        GetVADetectorGaugeData(md.Index,
                                                               rtHelper.RunTimeICModuleStatus[md.Index].VaDetectorInfoCharge,
                                                               AmperometricGaugeDataType.Charge);
                                    }
                                }

                                break;
                            }
                    }
                }
            }
            // Runs for every property change, so CommandBindingCanExecute refreshes the grid, cell
            // states and menus even when no gauge was redrawn.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Makes the panel and context menu of amperometric module 0 or 1 visible, gives it current
        /// mode if it has no mode yet, and sets its unit label to nA. Other indexes do nothing.
        /// </summary>
        private void ShowAmperometricDetectors(int moduleIndex)
        {
            switch (moduleIndex)
            {
                case 0:
                    {
                        va_detector_Module_1.Visibility = Visibility.Visible;
                        AmperometricDetector1UIContextMenu.Visibility = Visibility.Visible;

                        if (!amperometricGaugeSettings.ContainsKey(0))
                        {
                            // The loop ends as soon as the key exists or TryAdd succeeds, so an
                            // entry added meanwhile is kept.
                            while (!amperometricGaugeSettings.ContainsKey(0) &&
                                   !amperometricGaugeSettings.TryAdd(0, AmperometricGaugeDataType.Current))
                            {
                            }
                        }

                        // The unit is set to nA even when an existing entry already holds a mode.
                        ChangeDataUnit(moduleIndex, AmperometricGaugeDataType.Current);
                        break;
                    }
                case 1:
                    {
                        va_detector_Module_2.Visibility = Visibility.Visible;
                        AmperometricDetector2UIContextMenu.Visibility = Visibility.Visible;

                        if (!amperometricGaugeSettings.ContainsKey(1))
                        {
                            while (!amperometricGaugeSettings.ContainsKey(1) &&
                                   !amperometricGaugeSettings.TryAdd(1, AmperometricGaugeDataType.Current))
                            {
                            }
                        }

                        ChangeDataUnit(moduleIndex, AmperometricGaugeDataType.Current);
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the conductivity panel for module 0 or 1; other indexes are ignored.
        /// </summary>
        private void ShowConductivityDetectors(int moduleIndex)
        {
            switch (moduleIndex)
            {
                case 0:
                    detector_Module_1.Visibility = Visibility.Visible;
                    break;
                case 1:
                    detector_Module_2.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        // Based of the VADetector would be add the new Status param "N/A"
        private void UpdateAmperometricDetailsData(int moduleNumber, Velvivel.IC.Control.Interfaces.OnOff cellOnOffState)
        {
            // For cell Off, the charge and current "N/A" blocks are shown and their value blocks
            // hidden; for On, it is the other way round. Potential, temperature and cell state
            // rows stay as they are.
            foreach (object ctrl in gridMain.Children)
            {
                // Only the blocks of this module's detector, e.g. "VaDetector1..." for module 0.
                if (!(ctrl is StatusTextBlock statusTextBlock) || string.IsNullOrEmpty(statusTextBlock.Name) || !statusTextBlock.Name.StartsWith($"VaDetector{moduleNumber + 1}"))
                {
                    continue;
                }

                // Changes go through each block's Dispatcher, so this works whether it is called
                // from a requery or during the grid build.
                statusTextBlock.Dispatcher.Invoke((Action)(() =>
                {
                if (statusTextBlock.Name == "VaDetector1InfoChargeValueNA" ||
                    statusTextBlock.Name == "VaDetector2InfoChargeValueNA" ||
                    statusTextBlock.Name == "VaDetector1InfoCurrentValueNA" ||
                    statusTextBlock.Name == "VaDetector2InfoCurrentValueNA")
                {
                    statusTextBlock.Visibility = cellOnOffState == Velvivel.IC.Control.Interfaces.OnOff.Off ? Visibility.Visible : Visibility.Hidden;
                }

                if (statusTextBlock.Name == "VaDetector1InfoChargeValue" ||
                    statusTextBlock.Name == "VaDetector2InfoChargeValue" ||
                    statusTextBlock.Name == "VaDetector1InfoCurrentValue" ||
                    statusTextBlock.Name == "VaDetector2InfoCurrentValue")
                {
                    statusTextBlock.Visibility = cellOnOffState == Velvivel.IC.Control.Interfaces.OnOff.On ? Visibility.Visible : Visibility.Hidden;
                }
                }));
            }
        }

        /// <summary>
        /// Enables the cell-off menu item of module 0 or 1 when the cell is on and disables it when
        /// it is off. Other modules and states leave the menus unchanged.
        /// </summary>
        private void UpdateCellStatus(int moduleNumber, Velvivel.IC.Control.Interfaces.OnOff cellOnOffState)
        {
            switch (moduleNumber)
            {
                case 0:
                    switch (cellOnOffState)
                    {
                        case Velvivel.IC.Control.Interfaces.OnOff.Off:
                            MenuItemAmperometricDetector1CellOff.IsEnabled = false;
                            break;
                        case Velvivel.IC.Control.Interfaces.OnOff.On:
                            MenuItemAmperometricDetector1CellOff.IsEnabled = true;
                            break;
                    }

                    break;
                case 1:
                    switch (cellOnOffState)
                    {
                        case Velvivel.IC.Control.Interfaces.OnOff.Off:
                            MenuItemAmperometricDetector2CellOff.IsEnabled = false;
                            break;
                        case Velvivel.IC.Control.Interfaces.OnOff.On:
                            MenuItemAmperometricDetector2CellOff.IsEnabled = true;
                            break;
                    }

                    break;
            }
        }

        [System.ComponentModel.Localizable(false)]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private void UpdateConductivityDetectorGaugeData(int moduleNumber, double meas)
        {
            // The requery loop passes every module index, so higher ones must return before they
            // reach the two-entry arrays.
            if (moduleNumber > 1)
                return;

            Debug.Log(Debug.Level.Debug, $"moduleNumber={moduleNumber}, meas={meas}");

            if (Math.Abs(lastConductivity[moduleNumber] - meas) > TOLERANCE)
            {
                lastConductivity[moduleNumber] = meas;
            }
            else
            {
                return;
            }

            RotateTransform rotation = CalculateDetectorGaugeRotation(meas, MaxConductivity);
            Debug.Log(Debug.Level.Debug, $"index={moduleNumber}, rotation.Angle={rotation.Angle}");

            switch (moduleNumber)
            {
                case 0:
                    detector_Pointer_1.Dispatcher.Invoke((Action)(() =>
                    {
                        this.detector_Pointer_1.RenderTransform = rotation;
                    }));
                    break;
                case 1:
                    detector_Pointer_2.Dispatcher.Invoke((Action)(() =>
                    {
                        this.detector_Pointer_2.RenderTransform = rotation;
                    }));
                    break;
            }
        }

        [System.ComponentModel.Localizable(false)]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private void UpdateVADetectorGaugeData(int moduleNumber,
                                               AmperometricGaugeDataType dataType,
                                               double meas)
        {
            if (moduleNumber > 1)
                return;

            Debug.Log(Debug.Level.Debug, $"moduleNumber={moduleNumber}, {dataType.ToString()}={meas}");

            int maxMeasurement;

            switch (dataType)
            {
                case AmperometricGaugeDataType.Current:
                    if (Math.Abs(lastCurrent[moduleNumber] - meas) > TOLERANCE)
                    {
                        lastCurrent[moduleNumber] = meas;
                        maxMeasurement = MaxCurrent;
                    }
                    else
                    {
                        return;
                    }

                    break;

                case AmperometricGaugeDataType.Charge:
                    if (Math.Abs(lastCharge[moduleNumber] - meas) > TOLERANCE)
                    {
                        lastCharge[moduleNumber] = meas;
                        maxMeasurement = MaxCharge;
                    }
                    else
                    {
                        return;
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType,
                                                          null);
            }

            RotateTransform rotation = CalculateDetectorGaugeRotation(meas, maxMeasurement);
            Debug.Log(Debug.Level.Debug, $"index={moduleNumber}, rotation.Angle={rotation.Angle}");

            switch (moduleNumber)
            {
                case 0:
                    va_detector_Pointer_1.Dispatcher.Invoke((Action)(() =>
                    {
                        va_detector_Pointer_1.RenderTransform = rotation;
                    }));
                    break;
                case 1:
                    va_detector_Pointer_2.Dispatcher.Invoke((Action)(() =>
                    {
                        va_detector_Pointer_2.RenderTransform = rotation;
                    }));
                    break;
            }
        }

        [System.ComponentModel.Localizable(false)]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private void ResetVADetectorGaugeData(int moduleNumber)
        {
            Debug.Log(Debug.Level.Debug, $"moduleNumber={moduleNumber}");
            RotateTransform rotation = CalculateDetectorGaugeRotation(0, MaxConductivity);
            Debug.Log(Debug.Level.Debug, $"index={moduleNumber}, rotation.Angle={rotation.Angle}");

            switch (moduleNumber)
            {
                case 0:
                    va_detector_Pointer_1.Dispatcher.Invoke((Action)(() =>
                    {
                        va_detector_Pointer_1.RenderTransform = rotation;
                    }));
                    break;
                case 1:
                    va_detector_Pointer_2.Dispatcher.Invoke((Action)(() =>
                    {
                        va_detector_Pointer_2.RenderTransform = rotation;
                    }));
                    break;
            }
        }

        /// <summary>
        /// Stores the setpoint read back from the heater dialog so that the next opening starts
        /// from it. The value is truncated to an int, and module indexes other than 0 and 1 are
        /// ignored.
        /// </summary>
        private void UpdateVASetPoint(int moduleIndex, double temperature)
        {
            switch (moduleIndex)
            {
                case 0:
                    vaDetector1SetPoint = (int)temperature;
                    break;
                case 1:
                    vaDetector2SetPoint = (int)temperature;
                    break;
            }
        }

        /// <summary>
        /// Links runtime status changes to this control; if the DataContext is not a StatusPlugIn
        /// with a RuntimeHelper when the control loads, nothing is subscribed.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn plugIn = this.DataContext as StatusPlugIn;
            RuntimeHelper rtHelper = plugIn?.RuntimeHelper as RuntimeHelper;
            if (rtHelper == null)
            {
                return;
            }

            rtHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        #endregion

        /// <summary>
        /// Per-type running counters used by FillDefaultValues to number the labels; a new instance
        /// is made for each rebuild, so numbering starts at 1 each time.
        /// </summary>
        private class Offsets
        {
            public int VADetector = 0;
            public int ConductivityDetector = 0;
        }
    }
}
