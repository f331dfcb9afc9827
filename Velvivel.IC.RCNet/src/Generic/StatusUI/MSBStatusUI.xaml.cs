/*
 * Shows a status panel for up to four MSB module slots, each holding either a dosino (device type
 * "800") or a remote box (device type "770") from the instrument configuration. The first command
 * requery that finds a RuntimeHelper builds the status grid from the configuration, and its value
 * rows bind to the RuntimeHelper status collection that matches the instrument type. Each later
 * requery pushes the current runtime values into named text blocks, copies index and volume into
 * the per-slot data sources, works out a busy flag per slot and uses it to enable or disable
 * commands. A right click on a slot sets ModuleIndex, and executed commands then act on that slot,
 * either through a manual control dialog or as a direct command sent through the StatusPlugIn.
 * RuntimeHelper PropertyChanged events call CommandManager.InvalidateRequerySuggested, which is
 * what drives the refresh cycle.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.Generic.StatusUI
{
    public partial class MSBStatusUI : Agilent.RapidControl.UI.StatusInterfaces.IRCUIStatusBaseEvents, Agilent.RapidControl.IRCIFBase
    {
        #region data

        /// <summary>
        /// Background color of the rectangle that AddStatusParam places behind every status row in
        /// gridMain.
        /// </summary>
        private readonly System.Windows.Media.Color color = System.Windows.Media.Color.FromRgb(209, 215, 225);
        /// <summary>
        /// Aspirate-mode data source per slot, indexed by module index 0 to 3.
        /// ShowDosinoManualControlUI swaps in the instance its dialog returns, and the requery path
        /// refreshes Index, CylinderVolume and PistonPosition on it.
        /// </summary>
        private DosinoDataSource[] dosinoAspirateDataSource;
        /// <summary>
        /// Dose-mode data source per slot. The requery path keeps its Index and CylinderVolume
        /// current, and the Dosing command opens the dialog with it.
        /// </summary>
        private DosinoDataSource[] dosinoDoseDataSource;
        /// <summary>
        /// Fill-mode data source per slot. The requery path refreshes it the same way, and the Fill
        /// command opens the dialog with it.
        /// </summary>
        private DosinoDataSource[] dosinoFillDataSource;
        /// <summary>
        /// Data source per slot for the move-to-exchange-position dialog. The requery path
        /// refreshes it the same way as the other modes.
        /// </summary>
        private DosinoDataSource[] dosinoMoveToExchangePosDataSource;
        /// <summary>
        /// Data source per slot for the direct Empty, Prepare and Stop commands.
        /// CommandBindingExecuted overwrites its ControlMode just before sending, so it keeps the
        /// mode of the last direct command.
        /// </summary>
        private DosinoDataSource[] dosinoUnKnownDataSource;
        /// <summary>
        /// Next free row in gridMain. InitializeStatusGrid resets it to zero, and each
        /// AddStatusParam call uses it and then advances it by one.
        /// </summary>
        private int gridRow;
        /// <summary>
        /// Set from the instrument configuration in FillDefaultValues. "858" selects the
        /// RunTimeFlamingoMSBStatus collection, and any other value selects the RunTimeICMSBStatus
        /// collection. It is also handed to the dosino dialog.
        /// </summary>
        private string instrumentType;
        /// <summary>
        /// Last state ShowDosinoState acted on for each of the four slots. Elements start at
        /// default(DeviceState), so the first call with any other state updates the indicators.
        /// </summary>
        private readonly DeviceState[] latestDosinoState = new DeviceState[4];
        /// <summary>
        /// One remote box data source per slot. The set-lines dialog receives it and writes it back
        /// when it closes.
        /// </summary>
        private RemoteBoxDataSource[] remoteBoxDataSource;

        #endregion

        #region event

        /// <summary>
        /// Both events start with an empty delegate, so raising them needs no null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };

        #endregion

        #region construction

        /// <summary>
        /// InitializeComponent has to run first because InitializeStatusGui hides the named XAML
        /// elements and resets the rows that it creates.
        /// </summary>
        public MSBStatusUI()
        {
            InitializeComponent();
            InitializeStatusGui();
        }

        #endregion

        #region Properties

        public DosinoDataSource MainDataSource { get; set; }
        /// <summary>
        /// Non-null only while ShowDosinoManualControlUI has its modal dialog open. During that
        /// time the requery path sets the dialog's IsBusy for the slot whose ModuleIndex matches.
        /// </summary>
        private DosinoManualControlUI dosinoManualControlUI;
        private int ActualRate { get; set; }
        /// <summary>
        /// Starts true in InitializeStatusGui and then follows runtimeHelper.IsInitialized through
        /// FillDefaultStatus. While false, UpdateStatusValue writes "N/A" in place of runtime
        /// values.
        /// </summary>
        private bool IsInstrumentInitialized { get; set; }
        /// <summary>
        /// Slot 0 to 3 targeted by commands. The right-click handlers set it and it defaults to 0.
        /// It indexes isDosinoBusy and every data source array.
        /// </summary>
        private int ModuleIndex { get; set; }
        /// <summary>
        /// Set to true in FillDefaultValues when a configured dosino belongs to a dose-in gradient
        /// or a regeneration. On the IC path it enables the FillDefaultRate call for each slot.
        /// </summary>
        private bool PartOfGradientOfRegeneration { get; set; }
        /// <summary>
        /// Set once FillDefaultValues has run with a StatusPlugIn as DataContext, so the grid is
        /// built once and not on every requery.
        /// </summary>
        private bool StatusInitialized { get; set; }

        #endregion

        #region member

        /// <summary>
        /// Renders the low eight bits of a decimal string as a binary text with the highest bit
        /// first. For example "5" becomes "00000101" and "300" (0x12C) becomes "00101100", since
        /// bit 8 is dropped. Null, empty or non-numeric input gives an empty string.
        /// </summary>
        private static string GetInputSignals(string value)
        {
            var signalMap = string.Empty;
            int inputSignal;
            if (!string.IsNullOrEmpty(value) && int.TryParse(value, out inputSignal))
            {
                // Bit 0 goes in first and each higher bit is prepended, so the finished string
                // reads from bit 7 down to bit 0.
                signalMap = HasBitSet(inputSignal, 0);
                signalMap = HasBitSet(inputSignal, 1) + signalMap;
                signalMap = HasBitSet(inputSignal, 2) + signalMap;
                signalMap = HasBitSet(inputSignal, 3) + signalMap;
                signalMap = HasBitSet(inputSignal, 4) + signalMap;
                signalMap = HasBitSet(inputSignal, 5) + signalMap;
                signalMap = HasBitSet(inputSignal, 6) + signalMap;
                signalMap = HasBitSet(inputSignal, 7) + signalMap;
            }
            return signalMap;
        }

        /// <summary>
        /// Same scheme as GetInputSignals but over bits 0 to 13. For example "8193" (bit 13 and bit
        /// 0 set) becomes "1" followed by twelve "0" and a final "1". Non-numeric input gives an
        /// empty string.
        /// </summary>
        private static string GetOutputSignals(string value)
        {
            string signalMap = string.Empty;
            int outputSignal;
            if (!string.IsNullOrEmpty(value) && int.TryParse(value, out outputSignal))
            {
                signalMap = HasBitSet(outputSignal, 0);
                signalMap = HasBitSet(outputSignal, 1) + signalMap;
                signalMap = HasBitSet(outputSignal, 2) + signalMap;
                signalMap = HasBitSet(outputSignal, 3) + signalMap;
                signalMap = HasBitSet(outputSignal, 4) + signalMap;
                signalMap = HasBitSet(outputSignal, 5) + signalMap;
                signalMap = HasBitSet(outputSignal, 6) + signalMap;
                signalMap = HasBitSet(outputSignal, 7) + signalMap;
                signalMap = HasBitSet(outputSignal, 8) + signalMap;
                signalMap = HasBitSet(outputSignal, 9) + signalMap;
                signalMap = HasBitSet(outputSignal, 10) + signalMap;
                signalMap = HasBitSet(outputSignal, 11) + signalMap;
                signalMap = HasBitSet(outputSignal, 12) + signalMap;
                signalMap = HasBitSet(outputSignal, 13) + signalMap;
            }
            return signalMap;
        }

        /// <summary>
        /// Returns "1" when the given bit of value is set and "0" when it is not. For example value
        /// 6 and bit 1 give "1", and bit 0 gives "0".
        /// </summary>
        private static string HasBitSet(int value, int bit) => (value & (1 << bit)) != 0 ? "1" : "0";

        /// <summary>
        /// Appends one 18-pixel row to gridMain: a background rectangle, a label in column 1, a
        /// value text block in column 3 and the unit in column 5. The value block is named from the
        /// zero-based index, so index 0, objectName "DosingRate" and moduleName "Dosino" give
        /// "Dosino0DosingRateValue". FillDefaultRate and UpdateStatusValue find the block by that
        /// name.
        /// </summary>
        private void AddStatusParam(int index, string objectName, string runTimeStatus, string format, string unit, bool replace = false, bool binding = true, string moduleName = "", string name = "")
        {
            // Default label, for example "Dosino 1 DosedVolume" for index 0. With replace set, the
            // caller's name is used instead, such as "Dosino 1 volume".
            string elementName = string.Format("{0} {1} {2}", moduleName, index + 1, objectName);
            if (replace)
                elementName = name;

            // Path resolved against DataContext, for example
            // "RuntimeHelper.RunTimeICMSBStatus[0].DosedVolume", so the value follows the runtime
            // collection entry with the same index.
            string bindingPath = string.Format("RuntimeHelper.{0}[{1}].{2}", runTimeStatus, index, objectName);
            if (replace)
                bindingPath = string.Format("RuntimeHelper.{0}[{1}].{2}", runTimeStatus, index, objectName);
            // Unbound rows (the remote box signals) start empty. CommandBindingCanExecute later
            // fills them by name with the binary strings.
            if (!binding)
                bindingPath = string.Empty;

            gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
            // The rectangle goes in before the text blocks of the same row, so it is added to
            // Children first and lies underneath them.
            AddStatusRectangle(gridRow, 0, color);
            AddStatusTextBlock(string.Empty, elementName, string.Empty, string.Empty, gridRow, 1, 170, TextAlignment.Left);
            AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, index, objectName), string.Empty, bindingPath, format, gridRow, 3, 85, TextAlignment.Right);
            AddStatusTextBlock(string.Empty, unit, string.Empty, string.Empty, gridRow, 5, 60, TextAlignment.Left);
            gridRow++;
        }

        private void AddStatusRectangle(int row, int column, System.Windows.Media.Color brushColor)
        {
            // The rectangle starts in column 0 and spans all seven columns that
            // InitializeStatusGrid defines, so it forms the band behind the whole row.
            var rectangle = new System.Windows.Shapes.Rectangle { Fill = new System.Windows.Media.SolidColorBrush(brushColor), Width = gridMain.Width - 2 };
            Grid.SetRow(rectangle, row);
            Grid.SetRowSpan(rectangle, 1);
            Grid.SetColumn(rectangle, column);
            Grid.SetColumnSpan(rectangle, 7);
            gridMain.Children.Add(rectangle);
        }

        private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
        {
            var statusTextBlock = new StatusTextBlock { Name = name, VerticalAlignment = VerticalAlignment.Center, TextAlignment = textAlignment, FontSize = 12.0, Width = width };
            // With no binding path the text is fixed. Otherwise a OneWay binding applies the
            // format, so with "F4" a value of 1.5 shows as "1.5000" and with "F2" as "1.50".
            if (string.IsNullOrEmpty(bindingPath))
            {
                statusTextBlock.Text = text;
            }
            else
            {
                BindingBase binding = new Binding(bindingPath) { StringFormat = bindingFormat, Mode = BindingMode.OneWay };
                statusTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, binding);
            }

            // The cell takes one row and one column. The caller chooses the column from the
            // content columns 1, 3 or 5 set up by InitializeStatusGrid.
            Grid.SetRow(statusTextBlock, row);
            Grid.SetRowSpan(statusTextBlock, 1);
            Grid.SetColumn(statusTextBlock, column);
            Grid.SetColumnSpan(statusTextBlock, 1);
            gridMain.Children.Add(statusTextBlock);
        }

        /// <summary>
        /// Runs on every command requery and does all the periodic refresh work before it answers
        /// for the command. It builds the grid on the first call, syncs the initialized flag,
        /// updates each slot from the runtime collection, then sets CanExecute. Without a
        /// RuntimeHelper it returns early and leaves CanExecute at its default of false.
        /// </summary>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            var runtimeHelper = statusPlugIn?.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            // The grid needs DataContext and the configuration, so it is built here on the first
            // requery that has a RuntimeHelper and not in the constructor.
            if (!StatusInitialized)
            {
                FillDefaultValues();
            }
            FillDefaultStatus(runtimeHelper.IsInitialized);
            // One flag per slot. A slot the runtime collection does not report, or one whose
            // cylinder volume does not parse, stays false. For that slot Stop is disabled and the
            // other dosino commands depend only on IsControlAllowed.
            var isDosinoBusy = new[] { false, false, false, false };
            switch (instrumentType)
            {
                // The "858" collection has no gradient or regeneration states, so DOS_STAT_IDLE is
                // passed for both. IsDosinoBusy then decides from the unit's own state alone.
                case "858":
                    {
                        for (var index = 0; index < runtimeHelper.RunTimeFlamingoMSBStatus.Count; index++)
                        {
                            // Remote box value names use the zero-based index, matching
                            // AddStatusParam, for example "RemoteBox0InputSignalValue". A name
                            // with no matching block is skipped.
                            string statusName = string.Format("RemoteBox{0}InputSignalValue", index);                            
                            var statusBinding = GetInputSignals(runtimeHelper.RunTimeFlamingoMSBStatus[index].InputSignal);
                            UpdateStatusValue(statusName, statusBinding);

                            statusName = string.Format("RemoteBox{0}OutputSignalValue", index);
                            statusBinding = GetOutputSignals(runtimeHelper.RunTimeFlamingoMSBStatus[index].OutputSignal);
                            UpdateStatusValue(statusName, statusBinding);

                            // Dosino names use index + 1, for example "Dosino1CylinderVolume" for
                            // entry 0, and are looked up in gridManualControl and not in gridMain.
                            statusName = string.Format("Dosino{0}CylinderVolume", index + 1);
                            statusBinding = runtimeHelper.RunTimeFlamingoMSBStatus[index].CylinderVolume;
                            UpdateDosinoStatusValue(statusName, statusBinding);

                            statusName = string.Format("Dosino{0}CockPosition", index + 1);
                            statusBinding = runtimeHelper.RunTimeFlamingoMSBStatus[index].CockPosition;
                            UpdateDosinoStatusValue(statusName, statusBinding);

                            // Every mode's data source gets the reported Index because
                            // ExecuteDosinoDirectCommand picks the configured device by comparing
                            // it with this value.
                            dosinoAspirateDataSource[index].Index = runtimeHelper.RunTimeFlamingoMSBStatus[index].Index;
                            dosinoDoseDataSource[index].Index = runtimeHelper.RunTimeFlamingoMSBStatus[index].Index;
                            dosinoFillDataSource[index].Index = runtimeHelper.RunTimeFlamingoMSBStatus[index].Index;
                            dosinoMoveToExchangePosDataSource[index].Index = runtimeHelper.RunTimeFlamingoMSBStatus[index].Index;
                            dosinoUnKnownDataSource[index].Index = runtimeHelper.RunTimeFlamingoMSBStatus[index].Index;

                            int cylinderVolume;
                            // When CylinderVolume is not an integer such as "10", none of the data
                            // sources change and the slot's busy flag stays false for this pass.
                            if (int.TryParse(runtimeHelper.RunTimeFlamingoMSBStatus[index].CylinderVolume, out cylinderVolume))
                            {
                                dosinoAspirateDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoAspirateDataSource[index].PistonPosition = runtimeHelper.RunTimeFlamingoMSBStatus[index].PistonPosition;
                                dosinoDoseDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoFillDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoMoveToExchangePosDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoUnKnownDataSource[index].CylinderVolume = cylinderVolume;
                                // The numeric status is cast straight to DeviceState, so it has to
                                // use the same numbering as that enum.
                                var dosinoStatus = (DeviceState) runtimeHelper.RunTimeFlamingoMSBStatus[index].DosinoStatus;
                                var controlMode = runtimeHelper.RunTimeFlamingoMSBStatus[index].DosinoControlMode;
                                isDosinoBusy[index] = IsDosinoBusy(index, dosinoStatus, DeviceState.DOS_STAT_IDLE, DeviceState.DOS_STAT_IDLE, controlMode);
                                // While a dosino dialog is open, its busy state follows the slot
                                // it was opened for.
                                if (dosinoManualControlUI != null)
                                {
                                    if (index == dosinoManualControlUI.ModuleIndex)
                                    {
                                        dosinoManualControlUI.IsBusy = isDosinoBusy[index];
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    {
                        // Same per-slot update as the "858" branch, but reads RunTimeICMSBStatus
                        // and also passes the gradient and regeneration states to IsDosinoBusy.
                        for (var index = 0; index < runtimeHelper.RunTimeICMSBStatus.Count; index++)
                        {
                            // A negative dosing rate clears the initialized flag of that slot's
                            // rate cell ("Dosino{index}DosingRateValue"). Zero or more sets it.
                            if (PartOfGradientOfRegeneration)
                                FillDefaultRate(index, (runtimeHelper.RunTimeICMSBStatus[index].DosingRate >= 0));

                            string statusName = string.Format("RemoteBox{0}InputSignalValue", index);
                            var statusBinding = GetInputSignals(runtimeHelper.RunTimeICMSBStatus[index].InputSignal);
                            UpdateStatusValue(statusName, statusBinding);

                            statusName = string.Format("RemoteBox{0}OutputSignalValue", index);
                            statusBinding = GetOutputSignals(runtimeHelper.RunTimeICMSBStatus[index].OutputSignal);
                            UpdateStatusValue(statusName, statusBinding);

                            statusName = string.Format("Dosino{0}CylinderVolume", index + 1);
                            statusBinding = runtimeHelper.RunTimeICMSBStatus[index].CylinderVolume;
                            UpdateDosinoStatusValue(statusName, statusBinding);

                            statusName = string.Format("Dosino{0}CockPosition", index + 1);
                            statusBinding = runtimeHelper.RunTimeICMSBStatus[index].CockPosition;
                            UpdateDosinoStatusValue(statusName, statusBinding);

                            dosinoAspirateDataSource[index].Index = runtimeHelper.RunTimeICMSBStatus[index].Index;
                            dosinoDoseDataSource[index].Index = runtimeHelper.RunTimeICMSBStatus[index].Index;
                            dosinoFillDataSource[index].Index = runtimeHelper.RunTimeICMSBStatus[index].Index;
                            dosinoMoveToExchangePosDataSource[index].Index = runtimeHelper.RunTimeICMSBStatus[index].Index;
                            dosinoUnKnownDataSource[index].Index = runtimeHelper.RunTimeICMSBStatus[index].Index;

                            int cylinderVolume;
                            if (int.TryParse(runtimeHelper.RunTimeICMSBStatus[index].CylinderVolume, out cylinderVolume))
                            {
                                dosinoAspirateDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoAspirateDataSource[index].PistonPosition = runtimeHelper.RunTimeICMSBStatus[index].PistonPosition;
                                dosinoDoseDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoFillDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoMoveToExchangePosDataSource[index].CylinderVolume = cylinderVolume;
                                dosinoUnKnownDataSource[index].CylinderVolume = cylinderVolume;
                                var dosinoStatus = (DeviceState) runtimeHelper.RunTimeICMSBStatus[index].DosinoStatus;
                                var dosinoDoseInGradientStatus = (DeviceState) runtimeHelper.RunTimeICMSBStatus[index].DosinoDoseInGradientStatus;
                                var dosinoRegenerationStatus = (DeviceState) runtimeHelper.RunTimeICMSBStatus[index].DosinoRegenerationStatus;
                                var controlMode = runtimeHelper.RunTimeICMSBStatus[index].DosinoControlMode;
                                isDosinoBusy[index] = IsDosinoBusy(index, dosinoStatus, dosinoDoseInGradientStatus, dosinoRegenerationStatus, controlMode);
                                if (dosinoManualControlUI != null)
                                {
                                    if (index == dosinoManualControlUI.ModuleIndex)
                                    {
                                        dosinoManualControlUI.IsBusy = isDosinoBusy[index];
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            // The checks are independent ifs, and commands not listed here keep the CanExecute
            // value WPF supplied.
            if (e.Command == CommandLibrary.CommandRemoteBoxSetLines)
            {
                e.CanExecute = runtimeHelper.IsControlAllowed;
            }
            if (e.Command == CommandLibrary.CommandDosinoAspirate || e.Command == CommandLibrary.CommandDosinoDosing ||
                e.Command == CommandLibrary.CommandDosinoEmpty || e.Command == CommandLibrary.CommandDosinoFill ||
                e.Command == CommandLibrary.CommandDosinoMoveToExchangePos || e.Command == CommandLibrary.CommandDosinoPrepare)
            {
                // Commands that start a dosino action need control rights and need the selected
                // slot to be idle. For example, with slot 1 busy and ModuleIndex 1, Fill is
                // disabled.
                e.CanExecute = runtimeHelper.IsControlAllowed && !isDosinoBusy[ModuleIndex];
            }
            if (e.Command == CommandLibrary.CommandDosinoStop)
            {
                // Stop is the inverse of the other dosino commands: it is available only while the
                // selected slot is busy.
                e.CanExecute = runtimeHelper.IsControlAllowed && isDosinoBusy[ModuleIndex];
            }
        }

        /// <summary>
        /// Dispatches on the command: remote box lines and the parameterised dosino actions open
        /// modal dialogs, while Empty, Prepare and Stop are sent straight away for the slot in
        /// ModuleIndex.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == CommandLibrary.CommandRemoteBoxSetLines)
            {
                ShowRemoteBoxManualControlUI();
            }
            if (e.Command == CommandLibrary.CommandDosinoAspirate)
            {
                ShowDosinoManualControlUI(dosinoAspirateDataSource);
            }
            if (e.Command == CommandLibrary.CommandDosinoDosing)
            {
                ShowDosinoManualControlUI(dosinoDoseDataSource);
            }
            if (e.Command == CommandLibrary.CommandDosinoFill)
            {
                ShowDosinoManualControlUI(dosinoFillDataSource);
            }
            if (e.Command == CommandLibrary.CommandDosinoMoveToExchangePos)
            {
                ShowDosinoManualControlUI(dosinoMoveToExchangePosDataSource);
            }
            if (e.Command == CommandLibrary.CommandDosinoEmpty)
            {
                // The mode is written before the call because ExecuteDosinoDirectCommand picks the
                // command text from ControlMode.
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Empty;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
            }
            if (e.Command == CommandLibrary.CommandDosinoPrepare)
            {
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Prepare;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
            }
            if (e.Command == CommandLibrary.CommandDosinoStop)
            {
                dosinoUnKnownDataSource[ModuleIndex].ControlMode = DosinoDataSource.ControlModeEnum.Stop;
                ExecuteDosinoDirectCommand(dosinoUnKnownDataSource[ModuleIndex]);
            }
        }

        /// <summary>
        /// Sets the fill and dose indicator visibility of slot 0 to 3. Any other index changes
        /// nothing.
        /// </summary>
        private void EnableDosinoState(int index, Visibility fillVisibility, Visibility doseVisibility)
        {
            switch (index)
            {
                case 0:
                    {
                        Dosino_Fill_1.Visibility = fillVisibility;
                        Dosino_Dose_1.Visibility = doseVisibility;
                    }
                    break;
                case 1:
                    {
                        Dosino_Fill_2.Visibility = fillVisibility;
                        Dosino_Dose_2.Visibility = doseVisibility;
                    }
                    break;
                case 2:
                    {
                        Dosino_Fill_3.Visibility = fillVisibility;
                        Dosino_Dose_3.Visibility = doseVisibility;
                    }
                    break;
                case 3:
                    {
                        Dosino_Fill_4.Visibility = fillVisibility;
                        Dosino_Dose_4.Visibility = doseVisibility;
                    }
                    break;
            }
        }

        /// <summary>
        ///   Executes the Dosino direct command.
        /// </summary>
        private void ExecuteDosinoDirectCommand(DosinoDataSource dataSource)
        {
            // Without a StatusPlugIn nothing is sent.
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var deviceHeaderInformation = (DeviceHeaderInformation) statusPlugIn.DeviceHeaderInformation;
            var instrument = deviceHeaderInformation.ConfigurationObject.Instrument;
            // Only dosinos (type "800") can receive these commands. The device whose configured
            // Index equals the data source Index gets the command.
            var dosinos = instrument.MsbDevices.FindAll(device => device.Type == "800");
            foreach (var dosino in dosinos)
            {
                if (dosino.Type == "800")
                {
                    if (dosino.Index == dataSource.Index)
                    {
                        string command = string.Empty;
                        // Maps the data source mode to a command name. UnKnown, and any mode not
                        // listed, leaves the name empty, and then nothing is sent.
                        switch (dataSource.ControlMode)
                        {
                            case DosinoDataSource.ControlModeEnum.Dose:
                                command = "DosinoDose";
                                break;
                            case DosinoDataSource.ControlModeEnum.Aspirate:
                                command = "DosinoAspirate";
                                break;
                            case DosinoDataSource.ControlModeEnum.Fill:
                                command = "DosinoFill";
                                break;
                            case DosinoDataSource.ControlModeEnum.Eject:
                                command = "DosinoEject";
                                break;
                            case DosinoDataSource.ControlModeEnum.ChangePort:
                                command = "DosinoChangePort";
                                break;
                            case DosinoDataSource.ControlModeEnum.Empty:
                                command = "DosinoEmpty";
                                break;
                            case DosinoDataSource.ControlModeEnum.Prepare:
                                command = "DosinoPrepare";
                                break;
                            case DosinoDataSource.ControlModeEnum.MoveToExchangePosition:
                                command = "DosinoMoveToExchangePosition";
                                break;
                            case DosinoDataSource.ControlModeEnum.Stop:
                                command = "DosinoStop";
                                break;
                        }

                        if (!string.IsNullOrEmpty(command))
                        {
                            // The direct command carries an empty Guid and an empty parameter
                            // list, and it goes out through the plug-in's TurnModuleOnOff.
                            var directCommand = new Helper.DirectCommand(Guid.Empty, command, dosino.DeviceId, dosino.Index, new System.Collections.Generic.List<Helper.CommandParam>());
                            statusPlugIn.TurnModuleOnOff(directCommand);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds gridMain from the instrument configuration. It picks the runtime collection by
        /// instrument type, shows each configured dosino and remote box slot, and adds two rows for
        /// each. StatusInitialized is set at the end even when MaxMsb is zero or the configuration
        /// has no instrument, so an empty grid is not rebuilt.
        /// </summary>
        private void FillDefaultValues()
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            // The grid is cleared before rows are added, so running this again does not duplicate
            // rows.
            InitializeStatusGrid();

            if (statusPlugIn.InstrumentsInstrument.MaxMsb > 0)
            {
                var deviceHeaderInformation = (DeviceHeaderInformation) statusPlugIn.DeviceHeaderInformation;
                if (deviceHeaderInformation != null)
                {
                    // The collection name becomes part of every binding path. "858" switches the
                    // rows to the Flamingo collection, so the bound value rows must match the
                    // collection CommandBindingCanExecute reads.
                    var runtimeStatus = "RunTimeICMSBStatus";
                    instrumentType = statusPlugIn.InstrumentsInstrument.InstrumentType;
                    if (instrumentType == "858")
                    {
                        runtimeStatus = "RunTimeFlamingoMSBStatus";
                    }

                    var instrument = deviceHeaderInformation.ConfigurationObject?.Instrument;
                    if (instrument != null)
                    {
                        var dosinos = instrument.MsbDevices.FindAll(device => device.Type == "800");
                        foreach (var dosino in dosinos)
                        {
                            ShowDosinoDevice(dosino.Index);
                            // Both checks also write the slot's "part of" label, D for a gradient
                            // and M for a regeneration. Regeneration is checked only when the
                            // dosino is not in a gradient.
                            if (IsPartOfDoseInGradient(dosino.Index))
                            {
                                PartOfGradientOfRegeneration = true;
                            }
                            else if (IsPartOfRegeneration(dosino.Index))
                            {
                                PartOfGradientOfRegeneration = true;
                            }
                            // Dosino rows bind to DosedVolume (four decimals, ml) and DosingRate
                            // (two decimals, ml/min) of the runtime entry with the same index. The
                            // labels are one-based, for example "Dosino 1 volume".
                            AddStatusParam(dosino.Index, "DosedVolume", runtimeStatus, "F4", "ml", replace: true, binding: true, moduleName: "Dosino", name: string.Format("Dosino {0} volume", dosino.Index + 1));
                            AddStatusParam(dosino.Index, "DosingRate", runtimeStatus, "F2", "ml/min", replace: true, binding: true, moduleName: "Dosino", name: string.Format("Dosino {0} dosing rate", dosino.Index + 1));
                        }

                        var remoteBoxes = instrument.MsbDevices.FindAll(device => device.Type == "770");
                        foreach (var remoteBox in remoteBoxes)
                        {
                            // Showing a remote box takes the dosino items out of that slot's
                            // context menu, so each slot's menu fits the device type configured
                            // there.
                            ShowRemoteBoxDevice(remoteBox.Index);
                            // Signal rows are unbound. CommandBindingCanExecute writes the binary
                            // strings into "RemoteBox{index}InputSignalValue" and
                            // "RemoteBox{index}OutputSignalValue".
                            AddStatusParam(remoteBox.Index, "InputSignal", runtimeStatus, "F0", "", replace: true, binding: false, moduleName: "RemoteBox", name: string.Format("Remote Box {0} input signal", remoteBox.Index + 1));
                            AddStatusParam(remoteBox.Index, "OutputSignal", runtimeStatus, "F0", "", replace: true, binding: false, moduleName: "RemoteBox", name: string.Format("Remote Box {0} output signal", remoteBox.Index + 1));
                        }
                    }
                }
            }

            StatusInitialized = true;
        }

        /// <summary>
        /// Makes slot 0 the target of the next command from the context menu.
        /// </summary>
        private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 0;
        }

        /// <summary>
        /// Makes slot 1 the target of the next command from the context menu.
        /// </summary>
        private void GridModule_2_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 1;
        }

        /// <summary>
        /// Makes slot 2 the target of the next command from the context menu.
        /// </summary>
        private void GridModule_3_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 2;
        }

        /// <summary>
        /// Makes slot 3 the target of the next command from the context menu.
        /// </summary>
        private void GridModule_4_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ModuleIndex = 3;
        }

        /// <summary>
        /// Empties gridMain and defines seven columns: 2-pixel spacers at 0, 2, 4 and 6, and
        /// auto-width content columns at 1, 3 and 5. AddStatusParam places the label, value and
        /// unit in those content columns.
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
        /// Puts the control into its empty state: all four slots and their menu items hidden, and
        /// fresh data sources for every slot. FillDefaultValues later makes visible only the
        /// configured slots.
        /// </summary>
        private void InitializeStatusGui()
        {
            // Starting at true means the first FillDefaultStatus call does nothing unless the
            // runtime reports the instrument as not initialized.
            IsInstrumentInitialized = true;
            // reset size
            foreach (RowDefinition rowDefinition in gridMain.RowDefinitions)
            {
                // Collapses every row that gridMain has at construction, before any status rows
                // are built.
                rowDefinition.Height = new GridLength(0);
            }
            gridModule_1.Visibility = Visibility.Hidden;
            MSBStatusUIContextMenu_1.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_1.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_1.Visibility = Visibility.Hidden;
            MenuItemDosinoEmpty_1.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_1.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_1.Visibility = Visibility.Hidden;
            MenuItemDosinoPrepare_1.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_1.Visibility = Visibility.Hidden;
            MenuItemRemoteBoxSetLines_1.Visibility = Visibility.Hidden;
            RemoteBox_1.Visibility = Visibility.Hidden;
            Dosino_1.Visibility = Visibility.Hidden;
            Dosino_Dose_1.Visibility = Visibility.Hidden;
            Dosino_Fill_1.Visibility = Visibility.Hidden;
            Dosino1CylinderVolume.Visibility = Visibility.Hidden;
            Dosino1CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino1CockPosition.Visibility = Visibility.Hidden;

            gridModule_2.Visibility = Visibility.Hidden;
            MSBStatusUIContextMenu_2.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_2.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_2.Visibility = Visibility.Hidden;
            MenuItemDosinoEmpty_2.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_2.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_2.Visibility = Visibility.Hidden;
            MenuItemDosinoPrepare_2.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_2.Visibility = Visibility.Hidden;
            MenuItemRemoteBoxSetLines_2.Visibility = Visibility.Hidden;
            RemoteBox_2.Visibility = Visibility.Hidden;
            Dosino_2.Visibility = Visibility.Hidden;
            Dosino_Dose_2.Visibility = Visibility.Hidden;
            Dosino_Fill_2.Visibility = Visibility.Hidden;
            Dosino2CylinderVolume.Visibility = Visibility.Hidden;
            Dosino2CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino2CockPosition.Visibility = Visibility.Hidden;

            gridModule_3.Visibility = Visibility.Hidden;
            MSBStatusUIContextMenu_3.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_3.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_3.Visibility = Visibility.Hidden;
            MenuItemDosinoEmpty_3.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_3.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_3.Visibility = Visibility.Hidden;
            MenuItemDosinoPrepare_3.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_3.Visibility = Visibility.Hidden;
            MenuItemRemoteBoxSetLines_3.Visibility = Visibility.Hidden;
            RemoteBox_3.Visibility = Visibility.Hidden;
            Dosino_3.Visibility = Visibility.Hidden;
            Dosino_Dose_3.Visibility = Visibility.Hidden;
            Dosino_Fill_3.Visibility = Visibility.Hidden;
            Dosino3CylinderVolume.Visibility = Visibility.Hidden;
            Dosino3CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino3CockPosition.Visibility = Visibility.Hidden;

            gridModule_4.Visibility = Visibility.Hidden;
            MSBStatusUIContextMenu_4.Visibility = Visibility.Hidden;
            MenuItemDosinoAspirate_4.Visibility = Visibility.Hidden;
            MenuItemDosinoDosing_4.Visibility = Visibility.Hidden;
            MenuItemDosinoEmpty_4.Visibility = Visibility.Hidden;
            MenuItemDosinoFill_4.Visibility = Visibility.Hidden;
            MenuItemDosinoMoveToExchangePos_4.Visibility = Visibility.Hidden;
            MenuItemDosinoPrepare_4.Visibility = Visibility.Hidden;
            MenuItemDosinoStop_4.Visibility = Visibility.Hidden;
            MenuItemRemoteBoxSetLines_4.Visibility = Visibility.Hidden;
            RemoteBox_4.Visibility = Visibility.Hidden;
            Dosino_4.Visibility = Visibility.Hidden;
            Dosino_Dose_4.Visibility = Visibility.Hidden;
            Dosino_Fill_4.Visibility = Visibility.Hidden;
            Dosino4CylinderVolume.Visibility = Visibility.Hidden;
            Dosino4CylinderVolumeUnit.Visibility = Visibility.Hidden;
            Dosino4CockPosition.Visibility = Visibility.Hidden;

            // Four entries per array, one per slot. Each dosino array is built with its own mode,
            // and the Empty, Prepare and Stop commands use the UnKnown array.
            remoteBoxDataSource = new RemoteBoxDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                remoteBoxDataSource[i] = new RemoteBoxDataSource();
            }
            dosinoAspirateDataSource = new DosinoDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                dosinoAspirateDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.Aspirate);
            }
            dosinoDoseDataSource = new DosinoDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                dosinoDoseDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.Dose);
            }
            dosinoFillDataSource = new DosinoDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                dosinoFillDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.Fill);
            }
            dosinoMoveToExchangePosDataSource = new DosinoDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                dosinoMoveToExchangePosDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.MoveToExchangePosition);
            }
            dosinoUnKnownDataSource = new DosinoDataSource[4];
            for (var i = 0; i < 4; i++)
            {
                dosinoUnKnownDataSource[i] = new DosinoDataSource(DosinoDataSource.ControlModeEnum.UnKnown);
            }
        }

        /// <summary>
        /// Derives a unit's busy flag from its own device state first. Only an idle-type state then
        /// checks the gradient and regeneration states. DOS_STAT_BUSY also updates the running
        /// indicator. Indicators are reset through ShowDosinoState with DOS_STAT_UNDEFINED only on the
        /// not-busy path.
        /// </summary>
        private bool IsDosinoBusy(int index, DeviceState deviceState, DeviceState dosinoDoseInGradientStatus, DeviceState dosinoRegenerationStatus, DosinoDataSource.ControlModeEnum dosinoControlMode)
        {
            var isBusy = false;
            switch (deviceState)
            {
                // Motion and positioning states count as busy without touching the indicators.
                case DeviceState.DOS_STAT_FILL:
                case DeviceState.DOS_STAT_EXCHANGE:
                case DeviceState.DOS_STAT_POSITION:
                case DeviceState.DOS_STAT_ZEROADJUST:
                case DeviceState.DOS_STAT_ADJUST:
                case DeviceState.DOS_STAT_COCK:
                case DeviceState.DOS_STAT_TOENDDOS:
                case DeviceState.DOS_STAT_DOS:
                case DeviceState.DOS_STAT_PREPAR:
                case DeviceState.DOS_STAT_EMPTY:
                    {
                        isBusy = true;
                    }
                    break;
                case DeviceState.DOS_STAT_BUSY:
                    {
                        ShowDosinoState(index, deviceState, dosinoControlMode);
                        isBusy = true;
                    }
                    break;
                // Initialising and generic busy states also count as busy.
                case DeviceState.DOS_STAT_INIT:
                case DeviceState.INIT:
                case DeviceState.BUSY:
                    {
                        isBusy = true;
                    }
                    break;
                // Idle, hold, error, timeout and undefined states leave isBusy false. So does any
                // state not listed, because the switch has no default branch.
                case DeviceState.DOS_STAT_UNDEFINED:
                case DeviceState.UNDEFINED:
                case DeviceState.DOS_STAT_IDLE:
                case DeviceState.ERROR:
                case DeviceState.IDLE:
                case DeviceState.MODULE_ERROR:
                case DeviceState.HOLD:
                case DeviceState.DOS_STAT_HOLD_FILL:
                case DeviceState.DOS_STAT_HOLD_EXCHANGE:
                case DeviceState.DOS_STAT_HOLD_POSITION:
                case DeviceState.DOS_STAT_HOLD_ZEROADJUST:
                case DeviceState.DOS_STAT_TIMEOUT:
                case DeviceState.TIMEOUT:
                case DeviceState.DOS_STAT_HOLD_ADJUST:
                    {
                    }
                    break;
            }
            if (!isBusy)
            {
                // A busy gradient state counts only for a dosino that belongs to a dose-in
                // gradient, and a busy regeneration state only for one that does not. For example,
                // own state IDLE with regeneration BUSY on a dosino outside any gradient returns
                // true, and the indicators are not reset.
                if (dosinoDoseInGradientStatus == DeviceState.DOS_STAT_BUSY && IsPartOfDoseInGradient(index))
                {
                    return true;
                }
                if (dosinoRegenerationStatus == DeviceState.DOS_STAT_BUSY && !IsPartOfDoseInGradient(index))
                {
                    return true;
                }
                // The not-busy path resets the indicators through an undefined state.
                // ShowDosinoState skips this when the undefined state is already recorded.
                ShowDosinoState(index, DeviceState.DOS_STAT_UNDEFINED, dosinoControlMode);
            }
            return isBusy;
        }

        /// <summary>
        /// Parses the dose-in XML on each call and looks for the gradient entry whose dosino Index
        /// equals moduleIndex. For the match to count, the pump entry at the same position must
        /// exist and be greater than zero. On a match it writes "D" plus the one-based position to
        /// the slot's label. For example, a match at position 1 with Pumps[1] = 2 writes "D2" and
        /// returns true.
        /// </summary>
        private bool IsPartOfDoseInGradient(int moduleIndex)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return false;

            var deviceHeaderInformation = (DeviceHeaderInformation) statusPlugIn.DeviceHeaderInformation;
            if (deviceHeaderInformation == null)
                return false;
            var doseIn = deviceHeaderInformation.ConfigurationObject?.Instrument?.DoseIn;
            if (doseIn == null)
                return false;
            var doseInData = Virgo.DoseIn.DoseInData.FromXml(doseIn);
            if (doseInData == null)
                return false;

            var index = -1;
            var text = "";
            // When DoseInGradientData is null, the lifted comparison is false and the loop does
            // not run.
            for (int i = 0; i < doseInData.DoseInGradientData?.Count; i++)
            {
                if (doseInData.DoseInGradientData[i].GradientDosino?.Index == moduleIndex)
                {
                    // A missing or non-positive pump entry ends the search with false and leaves
                    // the label unchanged.
                    if (!(doseInData.Pumps?.Count > i) || doseInData.Pumps[i] <= 0)
                        return false;
                    index = i;
                    if (doseInData.Pumps?.Count > i)
                        text = string.Format("D{0}", i + 1);
                    break;
                }
            }

            // No gradient entry for this dosino returns false, and the label is not touched.
            if (index < 0)
                return false;

            // Slots outside 0 to 3 get no label, but the method still returns true.
            switch (moduleIndex)
                {
                    case 0:
                        {
                            textBlock_PartOf_1.Text = text;
                        }
                        break;
                    case 1:
                        {
                            textBlock_PartOf_2.Text = text;
                        }
                        break;
                    case 2:
                        {
                            textBlock_PartOf_3.Text = text;
                        }
                        break;
                    case 3:
                        {
                            textBlock_PartOf_4.Text = text;
                        }
                        break;
                }

            return true;
        }

        /// <summary>
        /// Same search as IsPartOfDoseInGradient over the regeneration XML, matching
        /// MsmModules[i].DosingDevice.Index to moduleIndex and requiring Msms[i] &gt; 0. The label
        /// uses the Msms value itself and not the position, so a match at position 0 with Msms[0] =
        /// 3 writes "M3".
        /// </summary>
        private bool IsPartOfRegeneration(int moduleIndex)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return false;

            var deviceHeaderInformation = (DeviceHeaderInformation) statusPlugIn.DeviceHeaderInformation;
            if (deviceHeaderInformation == null)
                return false;
            var regeneration = deviceHeaderInformation.ConfigurationObject?.Instrument?.Regeneration;
            if (regeneration == null)
                return false;
            var regenerationData = Virgo.Regeneration.RegenerationData.FromXml(regeneration);
            if (regenerationData == null)
                return false;

            var index = -1;
            var text = "";
            for (int i = 0; i < regenerationData.MsmModules?.Count; i++)
            {
                if (regenerationData.MsmModules[i].DosingDevice?.Index == moduleIndex)
                {
                    // A missing or non-positive entry returns false without touching the label.
                    if (!(regenerationData.Msms?.Count > i) || regenerationData.Msms[i] <= 0)
                        return false;
                    index = i;
                    if (regenerationData.Msms?.Count > i)
                        text = string.Format("M{0}", regenerationData.Msms[i]);
                    break;
                }
            }

            // No regeneration entry for this dosino returns false.
            if (index < 0)
                return false;

            switch (moduleIndex)
            {
                case 0:
                    {
                        textBlock_PartOf_1.Text = text;
                    }
                    break;
                case 1:
                    {
                        textBlock_PartOf_2.Text = text;
                    }
                    break;
                case 2:
                    {
                        textBlock_PartOf_3.Text = text;
                    }
                    break;
                case 3:
                    {
                        textBlock_PartOf_4.Text = text;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Takes the seven dosino items out of the slot's context menu. This removes them from
        /// Items, which goes further than hiding them. Indices outside 0 to 3 change nothing.
        /// </summary>
        private void RemoveDosinoMenus(int index)
        {
            switch (index)
            {
                case 0:
                    {
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoAspirate_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoDosing_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoEmpty_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoFill_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoMoveToExchangePos_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoPrepare_1);
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemDosinoStop_1);
                    }
                    break;
                case 1:
                    {
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoAspirate_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoDosing_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoEmpty_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoFill_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoMoveToExchangePos_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoPrepare_2);
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemDosinoStop_2);
                    }
                    break;
                case 2:
                    {
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoAspirate_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoDosing_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoEmpty_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoFill_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoMoveToExchangePos_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoPrepare_3);
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemDosinoStop_3);
                    }
                    break;
                case 3:
                    {
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoAspirate_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoDosing_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoEmpty_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoFill_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoMoveToExchangePos_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoPrepare_4);
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemDosinoStop_4);
                    }
                    break;
            }
        }

        /// <summary>
        /// Any RuntimeHelper property change makes WPF requery commands, and that requery runs
        /// CommandBindingCanExecute, which does the actual status refresh.
        /// </summary>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            var runtimeHelper = statusPlugIn?.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Makes a dosino slot visible with its dosino menu items and value fields, and removes the
        /// remote box item from that slot's menu. Slots 2 and 3 also widen the control to 300.
        /// </summary>
        private void ShowDosinoDevice(int index)
        {
            switch (index)
            {
                case 0:
                    {
                        gridModule_1.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_1.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_1.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_1.Visibility = Visibility.Visible;
                        MenuItemDosinoEmpty_1.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_1.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_1.Visibility = Visibility.Visible;
                        MenuItemDosinoPrepare_1.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_1.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_1.Items.Remove(MenuItemRemoteBoxSetLines_1);
                        Dosino_1.Visibility = Visibility.Visible;
                        Dosino1CylinderVolume.Visibility = Visibility.Visible;
                        Dosino1CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino1CockPosition.Visibility = Visibility.Visible;
                        break;
                    }
                case 1:
                    {
                        gridModule_2.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_2.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_2.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_2.Visibility = Visibility.Visible;
                        MenuItemDosinoEmpty_2.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_2.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_2.Visibility = Visibility.Visible;
                        MenuItemDosinoPrepare_2.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_2.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_2.Items.Remove(MenuItemRemoteBoxSetLines_2);
                        Dosino_2.Visibility = Visibility.Visible;
                        Dosino2CylinderVolume.Visibility = Visibility.Visible;
                        Dosino2CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino2CockPosition.Visibility = Visibility.Visible;
                        break;
                    }
                case 2:
                    {
                        gridModule_3.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_3.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_3.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_3.Visibility = Visibility.Visible;
                        MenuItemDosinoEmpty_3.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_3.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_3.Visibility = Visibility.Visible;
                        MenuItemDosinoPrepare_3.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_3.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_3.Items.Remove(MenuItemRemoteBoxSetLines_3);
                        Dosino_3.Visibility = Visibility.Visible;
                        Dosino3CylinderVolume.Visibility = Visibility.Visible;
                        Dosino3CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino3CockPosition.Visibility = Visibility.Visible;
                        // A third or fourth slot needs the wider layout, which OnSizeChanged also
                        // applies when either of those slots is shown.
                        Width = 300;
                        break;
                    }
                case 3:
                    {
                        gridModule_4.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_4.Visibility = Visibility.Visible;
                        MenuItemDosinoAspirate_4.Visibility = Visibility.Visible;
                        MenuItemDosinoDosing_4.Visibility = Visibility.Visible;
                        MenuItemDosinoEmpty_4.Visibility = Visibility.Visible;
                        MenuItemDosinoFill_4.Visibility = Visibility.Visible;
                        MenuItemDosinoMoveToExchangePos_4.Visibility = Visibility.Visible;
                        MenuItemDosinoPrepare_4.Visibility = Visibility.Visible;
                        MenuItemDosinoStop_4.Visibility = Visibility.Visible;
                        MenuItemRemoteBoxSetLines_4.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_4.Items.Remove(MenuItemRemoteBoxSetLines_4);
                        Dosino_4.Visibility = Visibility.Visible;
                        Dosino4CylinderVolume.Visibility = Visibility.Visible;
                        Dosino4CylinderVolumeUnit.Visibility = Visibility.Visible;
                        Dosino4CockPosition.Visibility = Visibility.Visible;
                        Width = 300;
                        break;
                    }
            }
        }

        /// <summary>
        /// Opens a modal dosino dialog for the slot in ModuleIndex, using the data source of the
        /// chosen mode. The field stays set while ShowDialog blocks, so requeries during that time
        /// can update the dialog's IsBusy. Afterwards the slot's data source becomes the one the
        /// dialog returns.
        /// </summary>
        private void ShowDosinoManualControlUI(DosinoDataSource[] dataSource)
        {
            dosinoManualControlUI = new DosinoManualControlUI(instrumentType, DataContext, dataSource[ModuleIndex]) { ModuleIndex = ModuleIndex };
            var point = dosinoManualControlUI.TranslatePoint(new Point(0, 0), this);
            dosinoManualControlUI.Width = 480;
            dosinoManualControlUI.Height = 300;
            dosinoManualControlUI.Left = point.X;
            dosinoManualControlUI.Top = point.Y;
            dosinoManualControlUI.ResizeMode = ResizeMode.NoResize;
            dosinoManualControlUI.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dosinoManualControlUI.ShowDialog();
            dataSource[ModuleIndex] = dosinoManualControlUI.GetDataSource();
            // Command bindings are cleared and the field set to null, so later requeries stop
            // updating the closed dialog.
            dosinoManualControlUI.CommandBindings.Clear();
            dosinoManualControlUI = null;
        }

        /// <summary>
        /// Updates the fill and dose indicators only when the state differs from the last one
        /// recorded for this unit, so repeated requeries do not reset visibility. Dose mode shows
        /// the dose indicator and Fill or Eject the fill indicator, only while DOS_STAT_BUSY.
        /// </summary>
        private void ShowDosinoState(int index, DeviceState deviceState, DosinoDataSource.ControlModeEnum dosinoControlMode)
        {
            // Returns early when the state matches the last one recorded. For example, a BUSY
            // state reported again does not reset the indicators.
            if (latestDosinoState[index] == deviceState)
                return;
            latestDosinoState[index] = deviceState;
            var fillVisibility = Visibility.Hidden;
            var doseVisibility = Visibility.Hidden;
            // Only Dose, Fill and Eject modes show an indicator. Any other mode, such as Aspirate,
            // hides both.
            if (dosinoControlMode == DosinoDataSource.ControlModeEnum.Dose)
            {
                if (deviceState == DeviceState.DOS_STAT_BUSY)
                {
                    doseVisibility = Visibility.Visible;
                }
            }
            else
            {
                switch (dosinoControlMode)
                {
                    case DosinoDataSource.ControlModeEnum.Fill:
                    case DosinoDataSource.ControlModeEnum.Eject:
                    {
                        if (deviceState == DeviceState.DOS_STAT_BUSY)
                        {
                            fillVisibility = Visibility.Visible;
                        }
                        break;
                    }
                }
            }
            EnableDosinoState(index, fillVisibility, doseVisibility);
        }

        /// <summary>
        /// Makes a remote box slot visible with its set-lines menu item, after removing the dosino
        /// items from that slot's menu. Slots 2 and 3 widen the control to 300.
        /// </summary>
        private void ShowRemoteBoxDevice(int index)
        {
            RemoveDosinoMenus(index);
            switch (index)
            {
                case 0:
                    {
                        gridModule_1.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_1.Visibility = Visibility.Visible;
                        MenuItemRemoteBoxSetLines_1.Visibility = Visibility.Visible;
                        RemoteBox_1.Visibility = Visibility.Visible;
                    }
                    break;
                case 1:
                    {
                        gridModule_2.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_2.Visibility = Visibility.Visible;
                        MenuItemRemoteBoxSetLines_2.Visibility = Visibility.Visible;
                        RemoteBox_2.Visibility = Visibility.Visible;
                    }
                    break;
                case 2:
                    {
                        gridModule_3.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_3.Visibility = Visibility.Visible;
                        MenuItemRemoteBoxSetLines_3.Visibility = Visibility.Visible;
                        RemoteBox_3.Visibility = Visibility.Visible;
                        Width = 300;
                        break;
                    }
                case 3:
                    {
                        gridModule_4.Visibility = Visibility.Visible;
                        MSBStatusUIContextMenu_4.Visibility = Visibility.Visible;
                        MenuItemRemoteBoxSetLines_4.Visibility = Visibility.Visible;
                        RemoteBox_4.Visibility = Visibility.Visible;
                        Width = 300;
                        break;
                    }
            }
        }

        /// <summary>
        /// Hosts the set-lines control in a ManualControlContainer window and opens it modally for
        /// the slot in ModuleIndex. The slot's data source is passed in and read back afterwards,
        /// so changes made in the dialog are kept for the next opening.
        /// </summary>
        private void ShowRemoteBoxManualControlUI()
        {
            var remoteBoxManualControlUI = new RemoteBoxSetLinesManualControlUI(DataContext);
            var perspektion = new ManualControlContainer(remoteBoxManualControlUI);
            // The control gets a reference to its host window through ParentWindow.
            remoteBoxManualControlUI.ParentWindow = perspektion;
            remoteBoxManualControlUI.ModuleIndex = ModuleIndex;
            remoteBoxManualControlUI.DataSource = remoteBoxDataSource[ModuleIndex];
            var point = remoteBoxManualControlUI.TranslatePoint(new Point(0, 0), this);
            perspektion.Width = 480;
            perspektion.Height = 300;
            perspektion.Left = point.X;
            perspektion.Top = point.Y;
            perspektion.ResizeMode = ResizeMode.NoResize;
            perspektion.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            perspektion.ShowDialog();
            remoteBoxDataSource[ModuleIndex] = remoteBoxManualControlUI.DataSource;
        }

        /// <summary>
        /// Searches the Grid children of gridManualControl, one level deep, for a TextBlock with
        /// the given name, such as "Dosino1CylinderVolume". The first match is written and the
        /// search stops. A missing name changes nothing. Unlike UpdateStatusValue, the value is
        /// written even when the instrument is not initialized.
        /// </summary>
        private void UpdateDosinoStatusValue(string name, string value)
        {
            foreach (var child in gridManualControl.Children)
            {
                var grid = child as Grid;
                if (grid != null)
                    foreach (var child2 in grid.Children)
                        if (child2 is TextBlock)
                        {
                            var textBlock = child2 as TextBlock;
                            if (textBlock.Name == name)
                            {
                                WriteToTextBox(textBlock, value);
                                return;
                            }
                        }
            }
        }

        /// <summary>
        /// Searches only the direct children of gridMain, which are the rows AddStatusParam built.
        /// The first block with the given name gets the value, or "N/A" while
        /// IsInstrumentInitialized is false.
        /// </summary>
        private void UpdateStatusValue(string name, string value)
        {
            foreach (var child in gridMain.Children)
                if (child is TextBlock)
                {
                    var textBlock = child as TextBlock;
                    if (textBlock.Name == name)
                    {
                        var text = "N/A";
                        if (IsInstrumentInitialized)
                        {
                            text = value;
                        }
                        WriteToTextBox(textBlock, text);
                        break;
                    }
                }
        }

        /// <summary>
        /// Subscribes to RuntimeHelper changes once the control is loaded and DataContext holds a
        /// StatusPlugIn. Without this, status refreshes only when WPF requeries commands for its
        /// own reasons.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                return;

            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                return;

            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// When called off the UI thread, it calls itself again synchronously through the text
        /// block's Dispatcher, and that second call takes the direct branch.
        /// </summary>
        private void WriteToTextBox(TextBlock textBlock, string text)
        {
            if (Dispatcher.CheckAccess())
            {
                textBlock.Text = text;
                return;
            }
            textBlock.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new TBXTextChanger(WriteToTextBox), textBlock, text); // Dispatcher help to update/change the UI
        }

        /// <summary>
        /// Acts only when the initialized flag changes. It stores the new value and passes it to
        /// every StatusTextBlock in gridMain, including label and unit cells.
        /// </summary>
        private void FillDefaultStatus(bool isInitialized)
        {
            if (IsInstrumentInitialized == isInitialized)
                return;
            IsInstrumentInitialized = isInitialized;
            foreach (var child in gridMain.Children)
            {
                var statusTextBlock = child as StatusTextBlock;
                if (statusTextBlock != null)
                {
                    statusTextBlock.IsInstrumentInitialized = isInitialized;
                }
            }
        }

        /// <summary>
        /// Sets the initialized flag only on the rate cell of the given slot. The name uses the
        /// zero-based index, so index 1 matches "Dosino1DosingRateValue", which is the name
        /// AddStatusParam gave it.
        /// </summary>
        private void FillDefaultRate(int index, bool initialized)
        {
            foreach (var child in gridMain.Children)
            {
                var statusTextBlock = child as StatusTextBlock;
                if (statusTextBlock != null)
                {
                    if (statusTextBlock.Name == string.Format("Dosino{0}DosingRateValue", index))
                        statusTextBlock.IsInstrumentInitialized = initialized;
                }
            }
        }

        /// <summary>
        /// Signature used by WriteToTextBox to send itself through Dispatcher.Invoke.
        /// </summary>
        private delegate void TBXTextChanger(TextBlock textBlock, string text);

        /// <summary>
        /// Heights above 175 set the width to 300. At 175 or below, the width is 300 when the third
        /// or fourth slot has the same Visibility as the control itself, and 150 otherwise. For
        /// example, a visible control with slots 3 and 4 hidden becomes 150 wide.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Height > 175)
            {
                Width = 300;
            }
            else
            {
                if (gridModule_3.Visibility == Visibility ||
                    gridModule_4.Visibility == Visibility)
                {
                    Width = 300;
                }
                else
                {
                    Width = 150;
                }
            }
        }

        #endregion
    }
}
