/*
 * Builds and refreshes a WPF status panel for up to four eluent production slots, each with a
 * bottle graphic, an optional dosing unit and a context menu. The layout is built lazily. The
 * first CanExecute query that finds a StatusPlugIn data context calls FillDefaultValues, which
 * clears gridMain and adds rows for each active level sensor and its linked dosing unit, bound to
 * the RuntimeHelper status lists. After that, every CanExecute pass copies runtime dosing-unit
 * values into five per-slot DosinoDataSource arrays, refreshes labels and overlays, and decides
 * which commands are enabled for the slot last right-clicked (ModuleIndex). Executing a command
 * either opens a modal dialog seeded from those arrays or sends a DirectCommand through
 * StatusPlugIn.TurnModuleOnOff, and RuntimeHelper property changes, subscribed on load, also
 * refresh the sensor warning and progress display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Resources;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.Control;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.EluentPM.ManualControlUI;
using Velvivel.IC.RCNet.EluentPM.StatusUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Generic.StatusUI;
using EluentPMState = Velvivel.IC.RCNet.PlugIn.RunTimeEluentPMStatusHelper.EluentPMState;

namespace Velvivel.IC.RCNet.EluentPM.StatusUI
{
    /// <summary>
    /// Interaction logic for EluentPMStatusUI.xaml
    /// </summary>
    public partial class EluentPMStatusUI : IRCUIStatusBaseEvents
    {
        /// <summary>
        /// Length of a level sensor rod as drawn in the bottle graphic; Long also shows the lower
        /// part of the stick, and any configured Type text other than exactly "Short" maps to Long.
        /// </summary>
        private enum RodType
        {
            Short,
            Long
        }

        /// <summary>
        /// Background fill of the rectangle that AddStatusRectangle lays under each status row.
        /// </summary>
        private readonly Color color = Color.FromRgb(209, 215, 225);

        /// <summary>
        /// The five arrays below each hold four data sources, one per slot, created in
        /// InitializeStatusGui with a fixed control mode; CommandBindingCanExecute keeps their
        /// Index and CylinderVolume in step with runtime status, and a dialog may replace an entry
        /// with its edited copy.
        /// </summary>
        private DosinoDataSource[] dosinoAspirateDataSource;
        private DosinoDataSource[] dosinoDoseDataSource;
        private DosinoDataSource[] dosinoFillDataSource;
        private DosinoDataSource[] dosinoMoveToExchangePosDataSource;
        /// <summary>
        /// Mode-less entries used for the parameterless Empty, Prepare and Stop commands;
        /// CommandBindingExecuted overwrites ControlMode on the slot's entry just before sending,
        /// and the mode stays set afterwards.
        /// </summary>
        private DosinoDataSource[] dosinoUnKnownDataSource;
        /// <summary>
        /// Holds the open dosing dialog only while ShowDialog runs, so CanExecute can push the busy
        /// flag into it; it is null at all other times.
        /// </summary>
        private DosinoManualControlUI dosinoManualControlUI;

        /// <summary>
        /// Last state drawn by ShowDosinoState for each slot, used to skip redraws when the same
        /// state arrives again.
        /// </summary>
        private readonly DeviceState[] latestDosinoState = new DeviceState[4];
        private double[] autoStepInterval;
        /// <summary>
        /// Created on the first Start command and kept afterwards, so each slot's production
        /// settings carry over from one dialog opening to the next.
        /// </summary>
        private EluentProductionData[] eluentProductionData;
        /// <summary>
        /// Read from the data context in CreateModuleStatus and handed to each dosing dialog.
        /// </summary>
        private string instrumentType;
        /// <summary>
        /// Next free row of gridMain; InitializeStatusGrid resets it to 0 and every AddStatusParam
        /// call advances it by one.
        /// </summary>
        private int gridRow;
        private int[] perPumpRate;

        /// <summary>
        /// Both events start with an empty delegate, so raising them never meets a null handler
        /// list.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        /// InitializeComponent has to run first, because InitializeStatusGui reads the named XAML
        /// elements it creates.
        /// </summary>
        public EluentPMStatusUI()
        {
            InitializeComponent();
            InitializeStatusGui();
        }

        public DosinoDataSource MainDataSource { get; set; }

        /// <summary>
        /// Parsed from configuration XML once in CreateModuleStatus; several methods return early
        /// while it is still null.
        /// </summary>
        private EluentPModule EluentPModule { get; set; }

        /// <summary>
        /// Last initialized flag pushed to the status text blocks; InitializeStatusGui starts it at
        /// true, so a first report of true changes nothing.
        /// </summary>
        private bool IsInstrumentInitialized { get; set; }

        /// <summary>
        /// Slot 0 to 3 picked by the last right-click on a module grid; every command and the busy
        /// lookup in CanExecute index four-element arrays with it.
        /// </summary>
        private int ModuleIndex { get; set; }

        /// <summary>
        /// Set once FillDefaultValues has built the grid; while it is false each CanExecute pass
        /// tries to build it again.
        /// </summary>
        private bool StatusInitialized { get; set; }

        /// <summary>
        /// Looks the key up in the dictionary itself, then depth-first through merged dictionaries,
        /// and returns the first non-null hit or null when none has it.
        /// </summary>
        private static object GetResource(ResourceDictionary resources, object resourceKey)
        {
            object resource = resources[resourceKey];
            if (resource != null)
                return resource;

            foreach (ResourceDictionary dic in resources.MergedDictionaries)
            {
                resource = GetResource(dic, resourceKey);
                if (resource != null)
                    return resource;
            }
            return null;
        }

        /// <summary>
        /// Adds one row bound to an arbitrary runtime list: runTimeStatus "RunTimeICMSBStatus",
        /// index 1 and objectName "DosedVolume" give the path
        /// "RuntimeHelper.RunTimeICMSBStatus[1].DosedVolume"; replace swaps the generated label for
        /// name, and binding false leaves the value cell blank.
        /// </summary>
        private void AddStatusParam(int index, string objectName, string runTimeStatus, string format, string unit,
            bool replace = false, bool binding = true, string moduleName = "", string name = "")
        {
            // Label shown when replace is false, with a one-based number: moduleName "Dosino",
            // index 1, objectName "DosedVolume" reads "Dosino 2 DosedVolume".
            var viewedName = string.Format("{0} {1} {2}", moduleName, index + 1, objectName);
            if (replace)
                viewedName = name;

            var bindingPath = string.Format("RuntimeHelper.{0}[{1}].{2}", runTimeStatus, index, objectName);
            if (replace)
                bindingPath = string.Format("RuntimeHelper.{0}[{1}].{2}", runTimeStatus, index, objectName);

            // An empty path makes AddStatusTextBlock set static text instead of a binding; this
            // overload passes "" as that text, so the value cell stays empty.
            if (!binding)
                bindingPath = string.Empty;

            // Every parameter takes one 18-pixel row: background rectangle across all columns,
            // name in column 1, value in column 3, unit in column 5, with the even columns acting
            // as the 2-pixel spacers from InitializeStatusGrid.
            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock("", viewedName, "", "", gridRow, 1, 170, TextAlignment.Left);
            // Value block name joins moduleName, the zero-based index and objectName, for example
            // "Dosino1DosedVolumeValue".
            AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, index, objectName), "", bindingPath, format,
                gridRow, 3, 85, TextAlignment.Right);
            AddStatusTextBlock("", unit, "", "", gridRow, 5, 60, TextAlignment.Left);

            // Moving to the next row is what keeps rows from stacking; a rebuild works only after
            // InitializeStatusGrid has reset the counter.
            gridRow++;
        }

        /// <summary>
        /// Overload bound to RunTimeEluentPMStatus: index 0, moduleName "Sensor", objectName
        /// "Status" gives "RuntimeHelper.RunTimeEluentPMStatus[0].SensorStatus", and replace drops
        /// moduleName from the path; replaceName swaps the label, and value is the static text used
        /// when binding is false.
        /// </summary>
        private void AddStatusParam(int index, string objectName, string format, string unit, 
            bool replaceName = false, bool replace = false, bool binding = true, string moduleName = "", string name = "", string value = "")
        {
            var viewedName = string.Format("{0} {1} {2}", moduleName, index + 1, objectName);
            if (replaceName)
                viewedName = name;

            var bindingPath = string.Format("RuntimeHelper.RunTimeEluentPMStatus[{0}].{1}{2}", index, moduleName, objectName);
            if(replace)
                bindingPath = string.Format("RuntimeHelper.RunTimeEluentPMStatus[{0}].{1}", index, objectName);

            if (!binding)
                bindingPath = string.Empty;

            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock("", viewedName, "", "", gridRow, 1, 170, TextAlignment.Left);
            AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, index, objectName), value, bindingPath, format,
                gridRow, 3, 85, TextAlignment.Right);
            AddStatusTextBlock("", unit, "", "", gridRow, 5, 60, TextAlignment.Left);

            gridRow++;
        }

        /// <summary>
        /// Rectangle is 2 pixels narrower than gridMain and spans all seven columns that
        /// InitializeStatusGrid defines.
        /// </summary>
        private void AddStatusRectangle(int row, int column, Color brushColor)
        {
            var rect = new System.Windows.Shapes.Rectangle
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

        /// <summary>
        /// Creates one grid cell: static text when no path is given, otherwise a one-way binding
        /// that resolves against the DataContext the block inherits, which here is the StatusPlugIn
        /// that exposes RuntimeHelper.
        /// </summary>
        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row,
            int column, int width, TextAlignment textAlignment)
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
                // One-way because the panel only displays runtime values; a format such as "F4"
                // shows a number with four decimals, so 0.5 appears as 0.5000.
                var binding =
                    new Binding(bindingPath)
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

        /// <summary>
        /// Start is allowed only when all four slots are Idle, so one running slot blocks starting
        /// on any other; RunTimeEluentPMStatus must hold at least four entries.
        /// </summary>
        private bool CanStartEluentProduction(RuntimeHelper runtimeHelper)
        {
            for (var i = 0; i < 4; i++)
            {
                var state = runtimeHelper.RunTimeEluentPMStatus[i].State;
                if (state != EluentPMState.Idle)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the slots in order and decides at the first non-idle one: true if that slot is
        /// ModuleIndex, false otherwise, and false when all four are idle. With ModuleIndex 2,
        /// states Idle, Idle, busy, Idle give true; states Idle, busy, busy give false at slot 1.
        /// </summary>
        private bool CanStopEluentProduction(RuntimeHelper runtimeHelper)
        {
            for (var i = 0; i < 4; i++)
            {
                var state = runtimeHelper.RunTimeEluentPMStatus[i].State;
                if (i == ModuleIndex && state != EluentPMState.Idle)
                {
                    return true;
                }

                if (state != EluentPMState.Idle)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps slot 0 to 3 onto bottle_1 to bottle_4; any other index does nothing. It then
        /// searches the templates of the bottle's first merged dictionary for the named Canvas in
        /// the template instance applied to that bottle, and changes the first Path of the given
        /// name it finds.
        /// </summary>
        private void ChangePathVisibility(int index, string controlTemplateName, string name, Visibility visibility)
        {
            UserControl control = null;
            switch (index)
            {
                case 0:
                    control = bottle_1;
                    break;
                case 1:
                    control = bottle_2;
                    break;
                case 2:
                    control = bottle_3;
                    break;
                case 3:
                    control = bottle_4;
                    break;
            }
            if (control == null)
                return;
            // A bottle without merged dictionaries has no templates to search, so the call is
            // silently ignored.
            if (control.Resources.MergedDictionaries.Count <= 0)
                return;
            // The foreach casts every value to ControlTemplate and the lookups below cast to
            // Canvas and Path, so the dictionary and the named elements must be of those types.
            foreach (ControlTemplate controlTemplate in control.Resources.MergedDictionaries[0].Values)
            {
                var canvas = (Canvas)controlTemplate.FindName(controlTemplateName, control);
                if (canvas != null)
                {
                    var path = (System.Windows.Shapes.Path)canvas.FindName(name);
                    if (path != null)
                    {
                        path.Visibility = visibility;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same template search as ChangePathVisibility, but for a named TextBlock whose
        /// visibility, alignment and text are set together; nothing changes when no match is found.
        /// </summary>
        private void ChangeTextBlockVisibility(int index, string controlTemplateName, string name, Visibility visibility,
            TextAlignment textAlignment, string value)
        {
            UserControl control = null;
            switch (index)
            {
                case 0:
                    control = bottle_1;
                    break;
                case 1:
                    control = bottle_2;
                    break;
                case 2:
                    control = bottle_3;
                    break;
                case 3:
                    control = bottle_4;
                    break;
            }
            if (control == null)
                return;
            if (control.Resources.MergedDictionaries.Count <= 0)
                return;
            foreach (ControlTemplate controlTemplate in control.Resources.MergedDictionaries[0].Values)
            {
                var canvas = (Canvas)controlTemplate.FindName(controlTemplateName, control);
                if (canvas != null)
                {
                    var textBlock = (TextBlock)canvas.FindName(name);
                    if (textBlock != null)
                    {
                        textBlock.Visibility = visibility;
                        textBlock.TextAlignment = textAlignment;
                        textBlock.Text = value;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// WPF calls CanExecute each time it re-evaluates commands, so this handler also acts as
        /// the panel's refresh loop: it builds the grid if needed, syncs the data sources, redraws
        /// overlays and labels, and only then answers for the queried command.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // With a non-null data context FillDefaultValues always sets StatusInitialized, so the
            // grid is built once even when configuration is missing and no rows are added.
            if (!StatusInitialized)
                FillDefaultValues();

            // Pushes the flag to the text blocks only when it differs from the last value.
            FillDefaultStatus(runtimeHelper.IsInitialized);

            // Busy flags per slot; slots past RunTimeICMSBStatus.Count, or whose cylinder volume
            // does not parse, stay false.
            bool[] isBusy = new bool[4];
            // The runtime position i is used as the slot index into four-element arrays, so
            // RunTimeICMSBStatus is expected to hold at most four entries.
            for (var i = 0; i < runtimeHelper.RunTimeICMSBStatus.Count; i++)
            {
                var name = string.Format("Dosino{0}CockPosition", i + 1);
                var value = runtimeHelper.RunTimeICMSBStatus[i].CockPosition;
                // Writes the raw cock position first; when the instrument is initialized the later
                // loop overwrites it with the filtered or port value.
                UpdateDosinoStatusValue(name, value);
                // Copies the runtime device index into all five sources, because
                // ExecuteDosinoDirectCommand and the dialogs address the device by this Index.
                dosinoAspirateDataSource[i].Index = runtimeHelper.RunTimeICMSBStatus[i].Index;
                dosinoDoseDataSource[i].Index = runtimeHelper.RunTimeICMSBStatus[i].Index;
                dosinoFillDataSource[i].Index = runtimeHelper.RunTimeICMSBStatus[i].Index;
                dosinoMoveToExchangePosDataSource[i].Index = runtimeHelper.RunTimeICMSBStatus[i].Index;
                dosinoUnKnownDataSource[i].Index = runtimeHelper.RunTimeICMSBStatus[i].Index;
                int cylinderVolume;
                // Volume arrives as text; only an integer parse updates volume, piston position
                // and busy state. For example "20" gives 20, while "20.5" fails and leaves the
                // previous values with isBusy false.
                if (Int32.TryParse(runtimeHelper.RunTimeICMSBStatus[i].CylinderVolume, out cylinderVolume))
                {
                    dosinoAspirateDataSource[i].CylinderVolume = cylinderVolume;
                    // Piston position goes only into the aspirate source.
                    dosinoAspirateDataSource[i].PistonPosition = runtimeHelper.RunTimeICMSBStatus[i].PistonPosition;
                    dosinoDoseDataSource[i].CylinderVolume = cylinderVolume;
                    dosinoFillDataSource[i].CylinderVolume = cylinderVolume;
                    dosinoMoveToExchangePosDataSource[i].CylinderVolume = cylinderVolume;
                    dosinoUnKnownDataSource[i].CylinderVolume = cylinderVolume;

                    // The numeric status is cast to DeviceState; IsDosinoBusy also redraws the
                    // fill and dose overlays as a side effect.
                    var dosinoState = (DeviceState)runtimeHelper.RunTimeICMSBStatus[i].DosinoStatus;
                    var dosinoControlMode = runtimeHelper.RunTimeICMSBStatus[i].DosinoControlMode;

                    isBusy[i] = IsDosinoBusy(i, dosinoState, dosinoControlMode);

                    // Keeps the open dialog's busy flag current, but only for the slot it was
                    // opened on.
                    if (dosinoManualControlUI != null && i == dosinoManualControlUI.ModuleIndex)
                    {
                        dosinoManualControlUI.IsBusy = isBusy[i];
                    }
                }
            }

            // Volume and cock labels are refreshed only once the instrument reports it is
            // initialized.
            if (runtimeHelper.IsInitialized)
            {
                for (var i = 0; i < runtimeHelper.RunTimeICMSBStatus.Count; i++)
                {
                    var name = string.Format("Dosino{0}CylinderVolume", i + 1);
                    var value = runtimeHelper.RunTimeICMSBStatus[i].CylinderVolume;
                    UpdateDosinoStatusValue(name, value);

                    // In ChangePort mode the label shows the eluent port of the same slot instead
                    // of the cock position, so RunTimeEluentPMStatus needs an entry for each
                    // dosing index.
                    value = runtimeHelper.RunTimeICMSBStatus[i].DosinoControlMode ==
                            DosinoDataSource.ControlModeEnum.ChangePort
                        ? runtimeHelper.RunTimeEluentPMStatus[i].Port.ToString()
                        : runtimeHelper.RunTimeICMSBStatus[i].CockPosition;
                    int cockPosition;
                    // A value that does not parse leaves cockPosition at 0, so non-numeric text and
                    // "0" both clear the label. Example: "3" shows 3; "0" or "abc" shows nothing.
                    Int32.TryParse(value, out cockPosition);
                    if (cockPosition == 0)
                        value = "";
                    name = string.Format("Dosino{0}CockPosition", i + 1);
                    UpdateDosinoStatusValue(name, value);
                }
                // Sensor icons are refreshed here too, not only on RuntimeHelper.PropertyChanged.
                UpdateSensorStatus();
            }

            // Start needs control rights, all slots idle and the selected slot's dosing unit not
            // busy.
            if (e.Command == CommandLibrary.CommandEPMStartEluentProduction)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && CanStartEluentProduction(runtimeHelper) &&
                               !isBusy[ModuleIndex];
                return;
            }

            // Stop needs control rights, the selected slot to be the first running one, and its
            // dosing unit not busy.
            if (e.Command == CommandLibrary.CommandEPMStopEluentProduction)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && CanStopEluentProduction(runtimeHelper) &&
                               !isBusy[ModuleIndex];
                return;
            }

            // Manual dosing actions need the unit idle and the slot's production Idle, so they
            // cannot run alongside eluent production on that slot.
            if (e.Command == CommandLibrary.CommandDosinoAspirate ||
                e.Command == CommandLibrary.CommandDosinoDosing ||
                e.Command == CommandLibrary.CommandDosinoEmpty ||
                e.Command == CommandLibrary.CommandDosinoFill ||
                e.Command == CommandLibrary.CommandDosinoMoveToExchangePos ||
                e.Command == CommandLibrary.CommandDosinoPrepare)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed &&
                               !isBusy[ModuleIndex] &&
                               IsEluentProductionIdle(runtimeHelper, ModuleIndex);
                return;
            }

            // Stopping the dosing unit is the reverse on busy: it needs the unit busy but
            // production on the slot still Idle.
            if (e.Command == CommandLibrary.CommandDosinoStop)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed &&
                               isBusy[ModuleIndex] &&
                               IsEluentProductionIdle(runtimeHelper, ModuleIndex);
            }
        }

        /// <summary>
        /// Dispatches by command; every branch acts on the slot in ModuleIndex.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == CommandLibrary.CommandEPMStartEluentProduction)
            {
                // Built on the first Start and each entry gets its slot's configured sensor;
                // GetEluentLevelSensor yields null while EluentPModule is null and otherwise
                // indexes sensors 0 to 3, so four configured sensors are needed.
                if (eluentProductionData == null)
                {
                    eluentProductionData = new[]
                    {
                        new EluentProductionData(),
                        new EluentProductionData(),
                        new EluentProductionData(),
                        new EluentProductionData()
                    };
                    for (var i = 0; i < 4; i++)
                    {
                        eluentProductionData[i].EluentLevelSensor = GetEluentLevelSensor(i);
                    }
                }

                var eluentPmManualControlUI = new EluentPMManualControlUI(DataContext, EluentPModule);
                var eluentProductionWindow = new ManualControlContainer(eluentPmManualControlUI);
                // The control gets its container so it can close the window itself, and its slot
                // and that slot's stored production data before showing.
                eluentPmManualControlUI.ParentWindow = eluentProductionWindow;
                eluentPmManualControlUI.ModuleIndex = ModuleIndex;
                eluentPmManualControlUI.EluentProductionData = eluentProductionData[ModuleIndex];
                var point = eluentPmManualControlUI.TranslatePoint(new Point(0, 0), this);
                eluentProductionWindow.Width = 480;
                eluentProductionWindow.Height = 300;
                eluentProductionWindow.Left = point.X;
                eluentProductionWindow.Top = point.Y;
                eluentProductionWindow.ResizeMode = ResizeMode.NoResize;
                eluentProductionWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // ShowDialog blocks until the window closes; the data read back afterwards becomes
                // the starting point for the next opening on this slot.
                eluentProductionWindow.ShowDialog();

                eluentProductionData[ModuleIndex] = eluentPmManualControlUI.EluentProductionData;
                return;
            }

            if (e.Command == CommandLibrary.CommandEPMStopEluentProduction)
            {
                // Stop is sent straight away with no dialog.
                StopEluentProduction();

                return;
            }

            // Dialog commands pass the array whose entries already carry the matching control
            // mode, so the dialog opens in that mode.
            if (e.Command == CommandLibrary.CommandDosinoAspirate)
            {
                ShowDosinoManualControlUI(dosinoAspirateDataSource);
                return;
            }

            if (e.Command == CommandLibrary.CommandDosinoDosing)
            {
                ShowDosinoManualControlUI(dosinoDoseDataSource);
                return;
            }

            if (e.Command == CommandLibrary.CommandDosinoFill)
            {
                ShowDosinoManualControlUI(dosinoFillDataSource);
                return;
            }

            if (e.Command == CommandLibrary.CommandDosinoMoveToExchangePos)
            {
                ShowDosinoManualControlUI(dosinoMoveToExchangePosDataSource);
                return;
            }

            // Empty needs no parameters, so the slot's mode-less source is switched to Empty and
            // sent at once.
            if (e.Command == CommandLibrary.CommandDosinoEmpty)
            {
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Empty;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
                return;
            }

            // Prepare goes through the same direct path as Empty.
            if (e.Command == CommandLibrary.CommandDosinoPrepare)
            {
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Prepare;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
                return;
            }

            // Stop goes through the same direct path; CanExecute allows it only while the unit is
            // busy.
            if (e.Command == CommandLibrary.CommandDosinoStop)
            {
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Stop;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
            }
        }

        /// <summary>
        /// Reads the instrument configuration, parses EluentPModule once, then walks the configured
        /// sensors in order, adding status rows and showing the matching slot graphics; any missing
        /// configuration piece ends the method without rows.
        /// </summary>
        private void CreateModuleStatus(StatusPlugIn dataContext)
        {
            if (dataContext == null)
                return;

            var deviceHeaderInfo = (DeviceHeaderInformation)dataContext.DeviceHeaderInformation;
            if (deviceHeaderInfo.ConfigurationObject == null)
                return;
            if (deviceHeaderInfo.ConfigurationObject.Instrument.InstrumentEluentPM == null)
                return;

            // The counter is the slot number and also counts inactive sensors, so slots keep their
            // configured position: with sensors inactive, active, the active one becomes slot 1,
            // labelled "Sensor 2 status".
            var sensorCounter = 0;

            // Parsing happens only while EluentPModule is still null, so later rebuilds reuse the
            // first parsed module.
            if (EluentPModule == null && deviceHeaderInfo.ConfigurationObject.Instrument.InstrumentEluentPM.EluentProductionModule != null)
                EluentPModule = EluentPModule.FromXml(deviceHeaderInfo.ConfigurationObject.Instrument.InstrumentEluentPM.EluentProductionModule);
            if (EluentPModule == null)
                return;

            instrumentType = dataContext.InstrumentsInstrument.InstrumentType;

            foreach (var sensor in EluentPModule.EluentLevelSensors)
            {
                if (!sensor.Active)
                {
                    sensorCounter++;
                    continue;
                }
                // Adds the sensor row bound to RunTimeEluentPMStatus[slot].SensorStatus, shown
                // with no decimals.
                AddStatusParam(sensorCounter, "Status", "F0", "", true, false, true, "Sensor",
                    string.Format("Sensor {0} status", sensorCounter + 1), "");

                // Dosing rows use the device's own Index rather than the slot: a device with Index
                // 2 gives "Dosino 3 volume" bound to RunTimeICMSBStatus[2].DosedVolume in ml with
                // four decimals, plus its dosing rate in ml/min with two.
                if (sensor.DosingDevice != null)
                {
                    var dosingDeviceindex = sensor.DosingDevice.Index;
                    AddStatusParam(dosingDeviceindex, "DosedVolume", "RunTimeICMSBStatus",
                        "F4", "ml", true, true, "Dosino",
                        string.Format("Dosino {0} volume", dosingDeviceindex + 1));
                    AddStatusParam(dosingDeviceindex, "DosingRate", "RunTimeICMSBStatus",
                        "F2", "ml/min", true, true, "Dosino",
                        string.Format("Dosino {0} dosing rate", dosingDeviceindex + 1));
                }

                // The comparison is exact and case-sensitive, so any other text, including null,
                // draws a long rod.
                var rodType = sensor.Type == RodType.Short.ToString() ? RodType.Short : RodType.Long;
                ShowSensors(sensorCounter, rodType, sensor.DosingDevice);
                // Progress icon and amount start hidden; UpdateSensorStatus shows them while
                // production runs.
                UpdateEluentPMState(sensorCounter, Visibility.Collapsed, "");

                sensorCounter++;
            }

        }

        /// <summary>
        /// Maps slot 0 to 3 onto that slot's fill and dose overlays; other indices are ignored.
        /// </summary>
        private void EnableDosinoState(int index, Visibility fillVisibility, Visibility doseVisibility)
        {
            switch (index)
            {
                case 0:
                    {
                        Dosino_Fill_1.Visibility = fillVisibility;
                        Dosino_Dose_1.Visibility = doseVisibility;
                        break;
                    }
                case 1:
                    {
                        Dosino_Fill_2.Visibility = fillVisibility;
                        Dosino_Dose_2.Visibility = doseVisibility;
                        break;
                    }
                case 2:
                    {
                        Dosino_Fill_3.Visibility = fillVisibility;
                        Dosino_Dose_3.Visibility = doseVisibility;
                        break;
                    }
                case 3:
                    {
                        Dosino_Fill_4.Visibility = fillVisibility;
                        Dosino_Dose_4.Visibility = doseVisibility;
                        break;
                    }

            }

        }

        /// <summary>
        /// Sends one parameterless command to each configured device whose Type is "800" and whose
        /// Index equals the source's Index; the command name comes from ControlMode, and a mode
        /// without a case, such as UnKnown, sends nothing.
        /// </summary>
        private void ExecuteDosinoDirectCommand(DosinoDataSource dataSource)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var deviceHeaderInfo = statusPlugIn.DeviceHeaderInformation as DeviceHeaderInformation;
            var msbDevices = deviceHeaderInfo.ConfigurationObject.Instrument.MsbDevices.FindAll(device => device.Type == "800");
            foreach (var msbDevice in msbDevices)
            {
                if (msbDevice.Type != "800")
                    continue;
                if (msbDevice.Index != dataSource.Index)
                    continue;

                var commandName = string.Empty;
                switch (dataSource.ControlMode)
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
                    continue;

                // The device is addressed by DeviceId and Index from configuration, with an empty
                // Guid and no parameters.
                var directCommand = new DirectCommand(Guid.Empty, commandName, msbDevice.DeviceId, msbDevice.Index, new List<CommandParam>());
                statusPlugIn.TurnModuleOnOff(directCommand);
            }
        }

        /// <summary>
        /// Acts only when the flag changes, then copies it to every StatusTextBlock placed directly
        /// in gridMain.
        /// </summary>
        private void FillDefaultStatus(bool isInitialized)
        {
            if (IsInstrumentInitialized == isInitialized)
                return;
            IsInstrumentInitialized = isInitialized;

            foreach (var child in gridMain.Children)
            {
                var textBlock = child as StatusTextBlock;
                if (textBlock != null)
                    textBlock.IsInstrumentInitialized = isInitialized;
            }
        }

        /// <summary>
        /// The grid must be reset before CreateModuleStatus, since row placement starts from
        /// gridRow 0.
        /// </summary>
        private void FillDefaultValues()
        {
            var dataContext = DataContext as StatusPlugIn;
            if (dataContext == null)
                return;

            InitializeStatusGrid();
            CreateModuleStatus(dataContext);

            StatusInitialized = true;
        }

        /// <summary>
        /// Returns null while no module has been parsed; otherwise the index must exist in
        /// EluentLevelSensors.
        /// </summary>
        private EluentLevelSensor GetEluentLevelSensor(int index)
        {
            return EluentPModule?.EluentLevelSensors[index];
        }

        /// <summary>
        /// Right-clicking a module grid records its slot, so the context-menu commands that follow
        /// act on that slot; the three handlers below do the same for slots 1 to 3.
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
        /// Defines seven columns: 2-pixel spacers at 0, 2, 4 and 6, with auto-sized name, value and
        /// unit columns at 1, 3 and 5; AddStatusRectangle's span of 7 depends on this count.
        /// </summary>
        private void InitializeStatusGrid()
        {
            gridRow = 0;
            gridMain.ColumnDefinitions.Clear();
            gridMain.RowDefinitions.Clear();
            gridMain.Children.Clear();

            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 95 });

            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 7 });

            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 6.29 });

            gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
        }

        /// <summary>
        /// Runs from the constructor: collapses rows defined in XAML, hides every slot element so
        /// ShowSensors can reveal only configured slots later, and creates the four-entry
        /// data-source arrays that CanExecute and the commands index.
        /// </summary>
        private void InitializeStatusGui()
        {
            IsInstrumentInitialized = true;
            foreach (var childRow in gridMain.RowDefinitions)
            {
                childRow.Height = new GridLength(0);
            }
            gridModule_1.Visibility = Visibility.Hidden;
            EluentPMStatusUIContextMenu_1.Visibility = Visibility.Hidden;
            bottle_1.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_1.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_1.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_1.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_1.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_1.Visibility = Visibility.Hidden;
            Dosino_1.Visibility = Visibility.Hidden;
            Dosino_Dose_1.Visibility = Visibility.Hidden;
            Dosino_Fill_1.Visibility = Visibility.Hidden;
            Dosino1CylinderVolume.Visibility = Visibility.Hidden;
            Dosino1CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino1CockPosition.Visibility = Visibility.Hidden;

            gridModule_2.Visibility = Visibility.Hidden;
            EluentPMStatusUIContextMenu_2.Visibility = Visibility.Hidden;
            bottle_2.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_2.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_2.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_2.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_2.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_2.Visibility = Visibility.Hidden;
            Dosino_2.Visibility = Visibility.Hidden;
            Dosino_Dose_2.Visibility = Visibility.Hidden;
            Dosino_Fill_2.Visibility = Visibility.Hidden;
            Dosino2CylinderVolume.Visibility = Visibility.Hidden;
            Dosino2CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino2CockPosition.Visibility = Visibility.Hidden;

            gridModule_3.Visibility = Visibility.Hidden;
            EluentPMStatusUIContextMenu_3.Visibility = Visibility.Hidden;
            bottle_3.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_3.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_3.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_3.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_3.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_3.Visibility = Visibility.Hidden;
            Dosino_3.Visibility = Visibility.Hidden;
            Dosino_Dose_3.Visibility = Visibility.Hidden;
            Dosino_Fill_3.Visibility = Visibility.Hidden;
            Dosino3CylinderVolume.Visibility = Visibility.Hidden;
            Dosino3CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino3CockPosition.Visibility = Visibility.Hidden;

            gridModule_4.Visibility = Visibility.Hidden;
            EluentPMStatusUIContextMenu_4.Visibility = Visibility.Hidden;
            bottle_4.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_4.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_4.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_4.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_4.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_4.Visibility = Visibility.Hidden;
            Dosino_4.Visibility = Visibility.Hidden;
            Dosino_Dose_4.Visibility = Visibility.Hidden;
            Dosino_Fill_4.Visibility = Visibility.Hidden;
            Dosino4CylinderVolume.Visibility = Visibility.Hidden;
            Dosino4CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino4CockPosition.Visibility = Visibility.Hidden;
            autoStepInterval = new double[4] { 10, 10, 10, 10 };
            perPumpRate = new[] { 1, 1, 1, 1 };

            // Each array gets four sources fixed to one control mode, so a dialog opened from it
            // starts in that mode.
            dosinoAspirateDataSource = new DosinoDataSource[4];
            for (int i = 0; i < 4; i++)
            {
                dosinoAspirateDataSource[i] = 
                    new DosinoDataSource(DosinoDataSource.ControlModeEnum.Aspirate);
            }
            dosinoDoseDataSource = new DosinoDataSource[4];
            for (int i = 0; i < 4; i++)
            {
                dosinoDoseDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.Dose);
            }
            dosinoFillDataSource = new DosinoDataSource[4];
            for (int i = 0; i < 4; i++)
            {
                dosinoFillDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.Fill);
            }
            dosinoMoveToExchangePosDataSource = new DosinoDataSource[4];
            for (int i = 0; i < 4; i++)
            {
                dosinoMoveToExchangePosDataSource[i] = 
                    new DosinoDataSource(DosinoDataSource.ControlModeEnum.MoveToExchangePosition);
            }
            dosinoUnKnownDataSource = new DosinoDataSource[4];
            for (int i = 0; i < 4; i++)
            {
                dosinoUnKnownDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.UnKnown);
            }
        }

        /// <summary>
        /// Works out whether the dosing unit counts as busy for the menu. Unlisted states and fault
        /// or waiting states such as DOS_STAT_TIMEOUT or DOS_STAT_HOLD_DOS count as not busy, so manual
        /// commands stay available. As a side effect it updates the fill and dose overlays: DOS_STAT_BUSY
        /// shows them by control mode, every not-busy state resets them to idle.
        /// </summary>
        private bool IsDosinoBusy(int index, DeviceState deviceState, DosinoDataSource.ControlModeEnum dosinoControlMode)
        {
            bool isDosinoBusy = false;
            switch (deviceState)
            {
                case DeviceState.DOS_STAT_IDLE:
                    break;
                case DeviceState.DOS_STAT_INIT:
                    break;
                case DeviceState.DOS_STAT_POSITION:
                    isDosinoBusy = true;
                    break;
                case DeviceState.BUSY:
                    isDosinoBusy = true;
                    break;
                case DeviceState.IDLE:
                    break;
                case DeviceState.DOS_STAT_FILL:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_EMPTY:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_TOENDDOS:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_BUSY:
                    // DOS_STAT_BUSY is the only busy state that redraws the overlays; other busy
                    // states such as DOS_STAT_FILL leave them as they were.
                    ShowDosinoState(index, DeviceState.DOS_STAT_BUSY, dosinoControlMode);
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_PREPAR:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_DOS:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_EXCHANGE:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_COCK:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_ZEROADJUST:
                    isDosinoBusy = true;
                    break;
                case DeviceState.DOS_STAT_ADJUST:
                    isDosinoBusy = true;
                    break;
                case DeviceState.INIT:
                    isDosinoBusy = true;
                    break;
                case DeviceState.ERROR:
                    break;
                case DeviceState.DOS_STAT_TIMEOUT:
                    break;
                case DeviceState.HOLD:
                    break;
                case DeviceState.MODULE_ERROR:
                    break;
                case DeviceState.DOS_STAT_HOLD_DOS:
                    break;
                case DeviceState.DOS_STAT_HOLD_EXCHANGE:
                    break;
                case DeviceState.DOS_STAT_HOLD_PREPAR:
                    break;
                case DeviceState.DOS_STAT_HOLD_FILL:
                    break;
                case DeviceState.DOS_STAT_UNDEFINED:
                    break;
                case DeviceState.DOS_STAT_HOLD_POSITION:
                    break;
                case DeviceState.UNDEFINED:
                    break;
                case DeviceState.TIMEOUT:
                    break;
            }

            // Any state not listed above also lands here as not busy.
            if (!isDosinoBusy)
                ShowDosinoState(index, DeviceState.DOS_STAT_IDLE, dosinoControlMode);

            return isDosinoBusy;
        }

        /// <summary>
        /// Only Idle counts; ProductionIdle and Error are treated as not idle.
        /// </summary>
        private bool IsEluentProductionIdle(RuntimeHelper runtimeHelper, int index)
        {
            var state = runtimeHelper.RunTimeEluentPMStatus[index].State;

            if (state == EluentPMState.Idle)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Width becomes 300 when the height is over 175, or when slot 3 or 4 has the same
        /// Visibility value as this control; otherwise 150. For example, a visible control 150 high
        /// with both grids Hidden gets 150.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height > 175)
            {
                Width = 300;
                return;
            }
            if (gridModule_3.Visibility == Visibility || gridModule_4.Visibility == Visibility)
            {
                Width = 300;
                return;
            }
            Width = 150;

        }

        /// <summary>
        /// Reacts to every property change, whatever its name, by redrawing the sensor icons.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateSensorStatus();
        }

        /// <summary>
        /// Opens a modal dialog on the selected slot's source; afterwards it stores the returned
        /// source and clears the field, so CanExecute stops forwarding the busy flag.
        /// </summary>
        private void ShowDosinoManualControlUI(DosinoDataSource[] dataSource)
        {
            dosinoManualControlUI = new DosinoManualControlUI(instrumentType, DataContext,
                dataSource[ModuleIndex])
            {
                ModuleIndex = ModuleIndex
            };
            var point = dosinoManualControlUI.TranslatePoint(new Point(0, 0), this);
            dosinoManualControlUI.Width = 480;
            dosinoManualControlUI.Height = 300;
            dosinoManualControlUI.Left = point.X;
            dosinoManualControlUI.Top = point.Y;
            dosinoManualControlUI.ResizeMode = ResizeMode.NoResize;
            dosinoManualControlUI.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dosinoManualControlUI.ShowDialog();

            // The returned object replaces the array entry, and later CanExecute passes write
            // Index and volume into that object.
            dataSource[ModuleIndex] = dosinoManualControlUI.GetDataSource();
            // Command bindings are removed before the reference is dropped.
            dosinoManualControlUI.CommandBindings.Clear();
            dosinoManualControlUI = null;
        }

        /// <summary>
        /// Skips redrawing when the slot's state equals the last one drawn, so a mode change while
        /// the state stays DOS_STAT_BUSY leaves the overlay as drawn for the previous mode.
        /// </summary>
        private void ShowDosinoState(int index, DeviceState deviceState, DosinoDataSource.ControlModeEnum dosinoControlMode)
        {
            if (latestDosinoState[index] == deviceState)
                return;
            latestDosinoState[index] = deviceState;
            // Both overlays default to hidden, so every state except DOS_STAT_BUSY clears them.
            var fillVisibility = Visibility.Hidden;
            var doseVisibility = Visibility.Hidden;
            switch (dosinoControlMode)
            {
                // In Dose mode the dose overlay is shown during DOS_STAT_BUSY; Fill, Empty and Prepare
                // show the fill overlay. Other modes keep both hidden.
                case DosinoDataSource.ControlModeEnum.Dose:
                    {
                        if (deviceState == DeviceState.DOS_STAT_BUSY)
                            doseVisibility = Visibility.Visible;
                        break;
                    }
                case DosinoDataSource.ControlModeEnum.Fill:
                case DosinoDataSource.ControlModeEnum.Empty:
                case DosinoDataSource.ControlModeEnum.Prepare:
                    {
                        if (deviceState == DeviceState.DOS_STAT_BUSY)
                            fillVisibility = Visibility.Visible;
                        break;
                    }
            }
            EnableDosinoState(index, fillVisibility, doseVisibility);
        }

        /// <summary>
        /// Shows the slot's grid and bottle; menu items, dosing unit graphic and labels appear only
        /// when a dosing device is linked, since dosino is only null-checked. Slots 3 and 4 also
        /// widen the control to 300, and a long rod reveals the lower stick part.
        /// </summary>
        private void ShowSensors(int moduleIndex, RodType rodType, object dosino)
        {
            switch (moduleIndex)
            {
                case 0:
                {
                    gridModule_1.Visibility = Visibility.Visible;
                    bottle_1.Visibility = Visibility.Visible;
                    if (dosino != null)
                    {
                        EluentPMStatusUIContextMenu_1.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_1.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_1.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_1.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_1.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_1.Visibility = Visibility.Visible;
                        Dosino_1.Visibility = Visibility.Visible;
                        Dosino1CylinderVolume.Visibility = Visibility.Visible;
                        Dosino1CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino1CockPosition.Visibility = Visibility.Visible;
                    }
                }
                    break;
                case 1:
                {
                    gridModule_2.Visibility = Visibility.Visible;
                    bottle_2.Visibility = Visibility.Visible;
                    if (dosino != null)
                    {
                        EluentPMStatusUIContextMenu_2.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_2.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_2.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_2.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_2.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_2.Visibility = Visibility.Visible;
                        Dosino_2.Visibility = Visibility.Visible;
                        Dosino2CylinderVolume.Visibility = Visibility.Visible;
                        Dosino2CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino2CockPosition.Visibility = Visibility.Visible;
                    }
                }
                    break;
                case 2:
                {
                    gridModule_3.Visibility = Visibility.Visible;
                    bottle_3.Visibility = Visibility.Visible;
                    if (dosino != null)
                    {
                        EluentPMStatusUIContextMenu_3.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_3.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_3.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_3.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_3.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_3.Visibility = Visibility.Visible;
                        Dosino_3.Visibility = Visibility.Visible;
                        Dosino3CylinderVolume.Visibility = Visibility.Visible;
                        Dosino3CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino3CockPosition.Visibility = Visibility.Visible;
                    }
                    Width = 300;
                }
                    break;
                case 3:
                {
                    gridModule_4.Visibility = Visibility.Visible;
                    bottle_4.Visibility = Visibility.Visible;
                    if (dosino != null)
                    {
                        EluentPMStatusUIContextMenu_4.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_4.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_4.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_4.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_4.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_4.Visibility = Visibility.Visible;
                        Dosino_4.Visibility = Visibility.Visible;
                        Dosino4CylinderVolume.Visibility = Visibility.Visible;
                        Dosino4CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino4CockPosition.Visibility = Visibility.Visible;
                    }
                    Width = 300;
                }
                    break;
            }
            if (rodType == RodType.Long)
            {
                ChangePathVisibility(moduleIndex, "EluentPM_bottle", "Stick_Lowerpart", Visibility.Visible);
            }
        }

        /// <summary>
        /// Sends StopEluentProduction with device id 0, the selected slot as index and no
        /// parameters.
        /// </summary>
        private void StopEluentProduction()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var commandParams = new List<CommandParam>();
            var commandName = "StopEluentProduction";
            var directCommand = new DirectCommand(Guid.Empty, commandName, 0, ModuleIndex, commandParams);
            statusPlugIn.TurnModuleOnOff(directCommand);
        }

        /// <summary>
        /// Searches only Grids placed directly in gridManualControl for a TextBlock with the exact
        /// name, updates the first match and stops; a name with no match changes nothing.
        /// </summary>
        private void UpdateDosinoStatusValue(string name, string value)
        {
            
            foreach (var uiElement in gridManualControl.Children)
            {
                var grid = uiElement as Grid;
                if (grid == null)
                    continue;

                foreach (var gridElement in grid.Children)
                {
                    if (!(gridElement is TextBlock))
                        continue;
                    var textBlock = gridElement as TextBlock;
                    if (textBlock.Name != name)
                        continue;
                    WriteToTextBox(textBlock, value);
                    return;
                }
            }
        }

        /// <summary>
        /// Icon, amount and unit share one visibility; the amount is right-aligned and the unit
        /// text is always "ml".
        /// </summary>
        private void UpdateEluentPMState(int moduleIndex, Visibility visibility, string value)
        {
            ChangePathVisibility(moduleIndex, "EluentPM_bottle", "Icon_Processing", visibility);
            ChangeTextBlockVisibility(moduleIndex, "EluentPM_bottle", "Amount", visibility, TextAlignment.Right, value);
            ChangeTextBlockVisibility(moduleIndex, "EluentPM_bottle", "Unit", visibility, TextAlignment.Left, "ml");
        }

        /// <summary>
        /// For each runtime slot, a slot with a dosing unit hides the warning and shows its ejected
        /// volume unless production is Error, Idle or ProductionIdle. A slot without one shows the
        /// warning from its sensor status: MonitoringFull warns at 1, MonitoringEmpty at 0, and
        /// other modes change nothing.
        /// </summary>
        private void UpdateSensorStatus()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // Nothing is drawn before the instrument reports it is initialized.
            if (!runtimeHelper.IsInitialized)
                return;

            if (runtimeHelper.RunTimeEluentPMStatus != null)
            {
                for (var index = 0; index < runtimeHelper.RunTimeEluentPMStatus.Count; index++)
                {
                    var state = runtimeHelper.RunTimeEluentPMStatus[index].SensorStatus;
                    var ejectedVolume = runtimeHelper.RunTimeEluentPMStatus[index].EjectedVolume;
                    var eluentPmState = runtimeHelper.RunTimeEluentPMStatus[index].State;

                    // Returns from the whole method while no module is parsed, for example when
                    // status arrives before the first CanExecute has built the layout.
                    if (EluentPModule == null)
                        return;
                    // The runtime index also indexes the configured sensors and modes, so both
                    // lists need at least as many entries as the runtime list.
                    var sensor = EluentPModule.EluentLevelSensors[index];
                    var mode = EluentPModule.Modes[index];

                    if (sensor.DosingDevice != null)
                    {
                        ChangePathVisibility(index, "EluentPM_bottle", "Icon_Warning", Visibility.Collapsed);
                        var stateVisibility = Visibility.Visible;

                        switch (eluentPmState)
                        {
                            case EluentPMState.Error:
                            case EluentPMState.Idle:
                            case EluentPMState.ProductionIdle:
                                stateVisibility = Visibility.Collapsed;
                                break;
                        }

                        // Math.Round rounds halves to even, so 2.5 ml shows "2" and 3.5 ml shows
                        // "4"; the invariant culture keeps the text free of culture-specific
                        // formatting.
                        UpdateEluentPMState(index, stateVisibility, Math.Round(ejectedVolume).ToString(CultureInfo.InvariantCulture));
                    }
                    else if (mode == EluentPModule.EluentPMMode.MonitoringFull)
                    {
                        ChangePathVisibility(index, "EluentPM_bottle", "Icon_Warning",
                            state == 1 ? Visibility.Visible : Visibility.Collapsed);
                    }
                    else if (mode == EluentPModule.EluentPMMode.MonitoringEmpty)
                    {
                        ChangePathVisibility(index, "EluentPM_bottle", "Icon_Warning",
                            state == 0 ? Visibility.Visible : Visibility.Collapsed);
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes to RuntimeHelper changes once the control is loaded and has a StatusPlugIn
        /// with a RuntimeHelper.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var dataContext = DataContext as StatusPlugIn;
            if (dataContext == null)
                return;

            var runtimeHelper = dataContext.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Delegate type that lets WriteToTextBox marshal itself through Dispatcher.Invoke.
        /// </summary>
        private delegate void TBXTextChanger(TextBlock textBlock, string text);

        /// <summary>
        /// Sets the text directly on this control's UI thread; from another thread it invokes
        /// itself synchronously on the text block's dispatcher, where the direct branch then
        /// applies the text.
        /// </summary>
        private void WriteToTextBox(TextBlock textBlock, string text)
        {
            if (Dispatcher.CheckAccess())
            {
                textBlock.Text = text;
            }
            else
            {
                textBlock.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new TBXTextChanger(WriteToTextBox), textBlock, text);
            }
        } 
    }
}
