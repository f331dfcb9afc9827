/*
 * Runs a WPF status panel for one instrument module: a grid of bound status rows, plus icons and
 * context-menu items for the rack trays, injector, cooling, compressor and wash, and handlers that
 * drive the module. Once loaded, the control subscribes to the runtime helper's PropertyChanged
 * event. Each change calls CommandManager.InvalidateRequerySuggested, so WPF re-queries every
 * command, and CommandBindingCanExecute serves as the refresh pass: it builds the grid on first
 * use, redraws icons and menus from status entry 0 and enables commands. CommandBindingExecuted
 * either sends a named DirectCommand through the StatusPlugIn taken from DataContext or opens a
 * modal manual-control dialog. The two handlers share the cached tray types, the cooling set point
 * and the open move dialog.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Alias.DataBinding;
using Velvivel.IC.RCNet.Alias.ManualControlUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;


namespace Velvivel.IC.RCNet.Alias.StatusUI
{
	public partial class AliasStatusUI : System.Windows.Controls.UserControl, IRCUIStatusBaseEvents
	{
		/// <summary>
		/// Background fill for the rectangle behind every status row drawn by AddStatusParam.
		/// </summary>
		private readonly Color color = Color.FromRgb(209, 215, 225);
		/// <summary>
		/// Cooling set point copied from status entry 0 on each refresh. It seeds the
		/// set-temperature dialog and takes the dialog's value after it closes, until the next
		/// refresh overwrites it.
		/// </summary>
		private int currentTemperatureSetPoint = 0;
		/// <summary>
		/// Index of the next free row in gridMain. InitializeStatusGrid resets it to 0, and
		/// AddStatusParam advances it by one per row.
		/// </summary>
		private int gridRow;
		/// <summary>
		/// Rack type name last drawn for the left holder, null until status first reports one. It
		/// drives change detection in the refresh pass and is parsed into RackType for the move and
		/// assign dialogs; rightTrayType plays the same part for the right holder.
		/// </summary>
		private string leftTrayType;
		private string rightTrayType;
		/// <summary>
		/// Created on the first move command and reused afterwards, so anything the move dialog
		/// stores in it is passed in again on the next opening. Only the rack types are refreshed
		/// each time.
		/// </summary>
		private AliasMoveData moveData;
		/// <summary>
		/// Set only while the move dialog is open, so the refresh pass can mark it busy whenever
		/// the module leaves the idle state; null otherwise.
		/// </summary>
		private MoveManualControlUI moveManualControlUI;
		private SyringeManualControlUI syringeManualControlUI;
		/// <summary>
		/// Becomes true the first time either rack type is drawn, and this class never sets it back
		/// to false. The move command stays disabled until then.
		/// </summary>
		private bool trayInitialized;


		#region Events
		/// <summary>
		/// Creation of Driver Requests
		/// </summary>
		public event DriverRequestEventHandler DriverRequest =
			delegate (string[] infos, ref IRCDriverRequest[] requests)
			{
			};

		/// <summary>
		/// error log - mainly for rapidcontrol framework
		/// </summary>
		public event LogEntryEventHandler LogEntry = delegate (string source, string sink) { };
		#endregion Events

		/// <summary>
		/// project added user control in module status on tab ste page 1
		/// </summary>
		#region Construction

		public AliasStatusUI()
		{
			// InitializeComponent must run first, because InitializeStatusGui touches named XAML
			// elements that it creates.
			InitializeComponent();
			InitializeStatusGui();

			// Commands and dialogs take this index, while the refresh pass always reads status
			// entry 0.
			ModuleIndex = 0;
		}
		#endregion Construction

		#region IRCUIStatusBaseEvents

		#region Properties
		/// <summary>
		/// Last initialized flag pushed to the status text blocks. InitializeStatusGui starts it at
		/// true, so FillDefaultStatus pushes only when the helper reports a different value.
		/// </summary>
		private bool IsInstrumentInitialized { get; set; }

		private int ModuleIndex { get; set; }

		/// <summary>
		/// Set once FillDefaultValues has built the status rows, so the grid is built on the first
		/// successful refresh only.
		/// </summary>
		private bool StatusInitialized { get; set; }
		#endregion Properties

		#region Methods

		/// <summary>
		/// Add parameter to grid
		/// </summary>
		private void AddStatusParam(InstrumentsInstrumentModulesModule module, string objectName, string format, string unit, bool replace = false, bool binding = true, string moduleName = "", string name = "")
		{
			// The default label is name, one-based index and object; for example, Rack with Index
			// 0 and Position gives "Rack 1 Position". With replace, the caller's name is used as
			// it stands.
			string parameterName = $"{module.Name} {module.Index + 1} {objectName}";

			if (replace)
			{
				parameterName = name;
			}

			// The binding path is relative to the DataContext; for example, module Rack, index 0
			// and object Position bind RuntimeHelper.RunTimeAliasModuleStatus[0].RackPosition.
			// With replace, the prefix comes from moduleName instead of module.Name.
			string bindingPath = $"RuntimeHelper.RunTimeAliasModuleStatus[{module.Index}].{module.Name}{objectName}";

			if (replace)
			{
				bindingPath = $"RuntimeHelper.RunTimeAliasModuleStatus[{module.Index}].{moduleName}{objectName}";
			}

			// Without binding the path is emptied, which makes AddStatusTextBlock show fixed text
			// instead of bound text.
			if (!binding)
			{
				bindingPath = String.Empty;
			}

			// Each parameter takes one new row with a fixed height of 18 pixels, so the row
			// definitions and gridRow must stay in step.
			gridMain.RowDefinitions.Add(new RowDefinition() { MinHeight = 0, Height = new GridLength(18) });

			// The rectangle is added first so that the three text blocks added after it draw on
			// top of it in the same row.
			this.AddStatusRectangle(gridRow, 0, color);
			// The label goes in column 1 (170 wide), the right-aligned value in column 3 (85 wide)
			// and the unit in column 5 (60 wide). Only the value block is named, for example
			// "Rack0PositionValue".
			this.AddStatusTextBlock("", parameterName, "", "", gridRow, 1, 170, TextAlignment.Left);
			this.AddStatusTextBlock((moduleName + module.Index + objectName + "Value"), "", bindingPath, format, gridRow, 3, 85, TextAlignment.Right);
			this.AddStatusTextBlock("", unit, "", "", gridRow, 5, 60, TextAlignment.Left);
			gridRow++;
		}


		///<summary>
		///Add parameter rectangle to grid
		/// </summary>
		private void AddStatusRectangle(int row, int column, Color brushColor)
		{
			// A Width left unset on gridMain reads as NaN in WPF, and NaN minus 2 stays NaN, which
			// lets the rectangle size itself. Otherwise the rectangle is 2 pixels narrower than
			// the grid.
			var rectangle = new Rectangle
			{
				Fill = new SolidColorBrush(brushColor),
				Width = gridMain.Width - 2
			};

			// Spanning all seven columns makes the rectangle the background of the whole row.
			Grid.SetRow(rectangle, row);
			Grid.SetRowSpan(rectangle, 1);
			Grid.SetColumn(rectangle, column);
			Grid.SetColumnSpan(rectangle, 7);
			gridMain.Children.Add(rectangle);
		}

		private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
		{
			var statusParameter = new StatusTextBlock()
			{
				Name = name,
				VerticalAlignment = VerticalAlignment.Center,
				TextAlignment = textAlignment,
				FontSize = 12,
				Width = width,
			};

			// A null or empty path means a fixed label. Otherwise Text follows the source one way
			// and never writes back, with StringFormat applied; for example, F1 shows 4.37 as 4.4.
			if (String.IsNullOrEmpty(bindingPath))
			{
				statusParameter.Text = text;
			}
			else
			{
				var binding = new Binding(bindingPath)
				{
					StringFormat = bindingFormat,
					Mode = BindingMode.OneWay
				};
				statusParameter.SetBinding(TextBlock.TextProperty, binding);
			}

			Grid.SetRow(statusParameter, row);
			Grid.SetRowSpan(statusParameter, 1);
			Grid.SetColumn(statusParameter, column);
			Grid.SetColumnSpan(statusParameter, 1);
			gridMain.Children.Add(statusParameter);
		}

		/// <summary>
		/// Commands
		/// </summary>
		private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Runs whenever WPF re-queries commands, which RuntimeHelperPropertyChanged forces on
			// every runtime property change. Nothing is refreshed, and every command keeps
			// CanExecute false, until DataContext is a StatusPlugIn whose RuntimeHelper is a
			// RuntimeHelper.
			var statusPlugIn = DataContext as StatusPlugIn;
			var helper = statusPlugIn?.RuntimeHelper as RuntimeHelper;
			if (helper == null)
			{
				return;
			}

			// FillDefaultValues returns early until DataContext is a StatusPlugIn, so the build
			// waits for the first refresh that has one. StatusInitialized then stops later
			// refreshes from clearing and rebuilding the grid.
			if (!StatusInitialized)
			{
				FillDefaultValues();
			}
			FillDefaultStatus(helper.IsInitialized);

			// Any state other than Idle counts as busy. This marks an open move dialog busy and
			// disables every command listed below.
			bool isIdle = helper.RunTimeAliasModuleStatus[0].ManualControlState == ManualControlState.Idle;
			if (moveManualControlUI != null)
			{
				moveManualControlUI.IsBusy = !isIdle;
			}

			bool coolingIsOn = helper.AliasCoolingOnOffState == CoolingOnOffState.on;

			// Only the three groups below set CanExecute; a command not listed keeps WPF's default
			// of false.
			if (e.Command == CommandLibrary.CommandAliasMove)
			{
				// Move also waits for trayInitialized, so the dialog receives at least one rack
				// type read from status.
				e.CanExecute = this.trayInitialized & helper.IsControlAllowed & isIdle;
			}
			else if (e.Command == CommandLibrary.CommandAliasCoolingOn || e.Command == CommandLibrary.CommandAliasCoolingOff)
			{
				// Only the switch that changes the current state is offered: with cooling on, On
				// is disabled and Off is enabled, and the other way round.
				e.CanExecute = (e.Command == CommandLibrary.CommandAliasCoolingOn ? !coolingIsOn : coolingIsOn) & helper.IsControlAllowed & isIdle;
			}
			else if (e.Command == CommandLibrary.CommandAliasReset || e.Command == CommandLibrary.CommandAliasInjectorFill ||
				e.Command == CommandLibrary.CommandAliasInjectorInject || e.Command == CommandLibrary.CommandAliasCompressorOn ||
				e.Command == CommandLibrary.CommandAliasCompressorOff || e.Command == CommandLibrary.CommandAliasWashStart ||
				e.Command == CommandLibrary.CommandAliasHome || e.Command == CommandLibrary.CommandAliasCoolingSetTemp ||
				e.Command == CommandLibrary.CommandAliasWashStop || e.Command == CommandLibrary.CommandAliasAspirate ||
				e.Command == CommandLibrary.CommandAliasDispense || e.Command == CommandLibrary.CommandAliasFill ||
				e.Command == CommandLibrary.CommandAliasEject || e.Command == CommandLibrary.CommandAliasRackExchange
				|| e.Command == CommandLibrary.CommandAliasAssignWellPlates || e.Command == CommandLibrary.CommandAliasNeedleExchange)
			{
				e.CanExecute = helper.IsControlAllowed & isIdle;
			}


			currentTemperatureSetPoint = helper.RunTimeAliasModuleStatus[0].CoolingSetPoint;
			// The temperature is truncated to int before subtracting. For example 4.7 °C against set
			// point 4 gives 0 and a black icon, while 5.2 °C gives 1 and a blue icon.
			int coolingTemperature = ((int)helper.AliasCoolingTemperature) - helper.RunTimeAliasModuleStatus[0].CoolingSetPoint;
			ShowCoolingState(coolingIsOn, coolingTemperature, helper.RunTimeAliasModuleStatus[0].CoolingAvailable);

			ShowWashState(helper.RunTimeAliasModuleStatus[0].WashInProgress);

			if (!string.IsNullOrEmpty(helper.RunTimeAliasModuleStatus[0].InjectorPosition))
			{
				InjectorStartPosition outPos;

				//Check enum read out!
				if (Enum.TryParse(helper.RunTimeAliasModuleStatus[0].InjectorPosition, out outPos))
				{
					// TryParse has already succeeded, so this second parse yields the same value.
					var currentPosition = (InjectorStartPosition)Enum.Parse(typeof(InjectorStartPosition), helper.RunTimeAliasModuleStatus[0].InjectorPosition);
					// MaintainCurrent (between positions) is not drawn, so the last end position stays on screen during
					// switching.
					if (currentPosition != InjectorStartPosition.MaintainCurrent)
					{
						ShowInjectorPosition(currentPosition);
					}
				}
				else
				{
					Debug.LogError(1, "runtimeHelper.RunTimeAliasModuleStatus[0].InjectorPosition = " + helper.RunTimeAliasModuleStatus[0].InjectorPosition);
				}
			}

			UpdateCompressor(helper.RunTimeAliasModuleStatus[0].CompressorIsOn);

			// An empty rack type from status leaves the cached type and the drawing as they are.
			if (!string.IsNullOrEmpty(helper.RunTimeAliasModuleStatus[0].RackLeftType))
			{
				// Redraws only when nothing is cached yet or the reported type differs. For
				// example, Vials12 followed by Vials12 draws once, and a later Vials48 redraws.
				if (String.IsNullOrEmpty(this.leftTrayType) || !String.IsNullOrEmpty(this.leftTrayType) & this.leftTrayType != helper.RunTimeAliasModuleStatus[0].RackLeftType)
				{
					SetTrayType("L", (helper.RunTimeAliasModuleStatus[0].RackLeftType));
					this.leftTrayType = helper.RunTimeAliasModuleStatus[0].RackLeftType;
					this.trayInitialized = true;
				}
			}
			if (!string.IsNullOrEmpty(helper.RunTimeAliasModuleStatus[0].RackRightType))
			{
				if (String.IsNullOrEmpty(this.rightTrayType) || !String.IsNullOrEmpty(this.rightTrayType) & this.rightTrayType != helper.RunTimeAliasModuleStatus[0].RackRightType)
				{
					SetTrayType("R", (helper.RunTimeAliasModuleStatus[0].RackRightType));
					this.rightTrayType = helper.RunTimeAliasModuleStatus[0].RackRightType;
					this.trayInitialized = true;
				}
			}
		}

		private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Each branch either sends one DirectCommand or opens one modal dialog; nothing
			// happens without a StatusPlugIn DataContext.
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			if (e.Command == CommandLibrary.CommandAliasMove)
			{
				if (moveData == null)
				{
					moveData = new AliasMoveData();
				}

				// Enum.Parse throws if a cached name is not a RackType name. An empty side keeps
				// the value moveData already holds.
				if (!(string.IsNullOrEmpty(this.leftTrayType)))
				{
					moveData.LeftRackType = (RackType)Enum.Parse(typeof(RackType), this.leftTrayType);
				}
				if (!(string.IsNullOrEmpty(this.rightTrayType)))
				{
					moveData.RightRackType = (RackType)Enum.Parse(typeof(RackType), this.rightTrayType);
				}

				// The field keeps the dialog reachable from the refresh pass while ShowDialog
				// blocks, and it is cleared after the dialog closes.
				moveManualControlUI = new MoveManualControlUI(this.DataContext, moveData);

				var moveManualControlContainer = new ManualControlContainer(moveManualControlUI);
				moveManualControlUI.ParentWindow = moveManualControlContainer;
				moveManualControlUI.ModuleIndex = ModuleIndex;

				var locationFromScreen = moveManualControlUI.TranslatePoint(new Point(0, 0), this);
				// Every dialog opened here has the same fixed size of 480 by 300, cannot be
				// resized and opens centred on the screen.
				moveManualControlContainer.Width = 480;
				moveManualControlContainer.Height = 300;
				moveManualControlContainer.Left = locationFromScreen.X;
				moveManualControlContainer.Top = locationFromScreen.Y;
				moveManualControlContainer.ResizeMode = ResizeMode.NoResize;
				moveManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				moveManualControlContainer.ShowDialog();
				moveManualControlUI = null;
			}
			else if (e.Command == CommandLibrary.CommandAliasReset)
			{
				// Reset passes module index 0 as a literal, while the other commands pass
				// ModuleIndex.
				var command = new DirectCommand(Guid.Empty, "Reset", 0, 0, null);
				statusPlugIn.TurnModuleOnOff(command);
			}
			else if (e.Command == CommandLibrary.CommandAliasWashStart)
			{
				this.Wash(OnOff.On);
			}
			else if (e.Command == CommandLibrary.CommandAliasWashStop)
			{
				this.Wash(OnOff.Off);
			}
			else if (e.Command == CommandLibrary.CommandAliasCompressorOn)
			{
				this.Compressor(OnOff.On);
			}
			else if (e.Command == CommandLibrary.CommandAliasCompressorOff)
			{
				this.Compressor(OnOff.Off);
			}
			else if (e.Command == CommandLibrary.CommandAliasInjectorFill)
			{
				this.Injector(InjectorStartPosition.Fill);
			}
			else if (e.Command == CommandLibrary.CommandAliasInjectorInject)
			{
				this.Injector(InjectorStartPosition.Inject);
			}
			else if (e.Command == CommandLibrary.CommandAliasHome)
			{
				this.MoveRackToHome();
			}
			else if (e.Command == CommandLibrary.CommandAliasNeedleExchange)
			{
				// The rack moves aside before the dialog opens. After it closes, OK moves the
				// needle to the exchange position, and any other result sends the rack home again.
				this.MoveRackToNeedleExchange();
				var needleManualControlUI = new NeedleManualControlUI(this.DataContext);

				var needleManualControlContainer = new ManualControlContainer(needleManualControlUI);
				needleManualControlUI.ParentWindow = needleManualControlContainer;
				needleManualControlUI.ModuleIndex = ModuleIndex;

				var locationFromScreen = needleManualControlUI.TranslatePoint(new Point(0, 0), this);
				needleManualControlContainer.Width = 480;
				needleManualControlContainer.Height = 300;
				needleManualControlContainer.Left = locationFromScreen.X;
				needleManualControlContainer.Top = locationFromScreen.Y;
				needleManualControlContainer.ResizeMode = ResizeMode.NoResize;
				needleManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				needleManualControlContainer.ShowDialog();

				if (needleManualControlUI.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					this.MoveNeedleToNeedleExchange();
				}
				else
				{
					this.MoveRackToHome();
				}


			}
			else if (e.Command == CommandLibrary.CommandAliasRackExchange)
			{
				this.MoveRackToExchange();
			}
			else if (e.Command == CommandLibrary.CommandAliasCoolingOn)
			{
				this.CoolingOnOff(OnOff.On);
			}
			else if (e.Command == CommandLibrary.CommandAliasCoolingOff)
			{
				this.CoolingOnOff(OnOff.Off);
			}
			else if (e.Command == CommandLibrary.CommandAliasAssignWellPlates)
			{
				// Both rack types must be known before the assignment dialog can start; otherwise
				// the command does nothing.
				if (string.IsNullOrEmpty(leftTrayType) || string.IsNullOrEmpty(rightTrayType))
				{
					return;
				}
				var trayDataSource = new AliasTrayDataSource()
				{
					//initialize tray data here
					LeftRack = new TraySelection((RackType)Enum.Parse(typeof(RackType), leftTrayType)),
					RightRack = new TraySelection((RackType)Enum.Parse(typeof(RackType), rightTrayType))
				};

				var trayAssignManualControlUI = new TrayAssignManualControlUI(this.DataContext, trayDataSource);

				var trayAssignManualControlContainer = new ManualControlContainer(trayAssignManualControlUI);
				trayAssignManualControlUI.ParentWindow = trayAssignManualControlContainer;
				trayAssignManualControlUI.ModuleIndex = ModuleIndex;

				var locationFromScreen = trayAssignManualControlUI.TranslatePoint(new Point(0, 0), this);
				trayAssignManualControlContainer.Width = 480;
				trayAssignManualControlContainer.Height = 300;
				trayAssignManualControlContainer.Left = locationFromScreen.X;
				trayAssignManualControlContainer.Top = locationFromScreen.Y;
				trayAssignManualControlContainer.ResizeMode = ResizeMode.NoResize;
				trayAssignManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				trayAssignManualControlContainer.ShowDialog();
			}
			else if (e.Command == CommandLibrary.CommandAliasCoolingSetTemp)
			{
				var coolingManualControlUI = new CoolingManualControlUI(this.DataContext);

				var coolingManualControlContainer = new ManualControlContainer(coolingManualControlUI);
				coolingManualControlUI.ParentWindow = coolingManualControlContainer;
				coolingManualControlUI.ModuleIndex = ModuleIndex;
				// The dialog opens with the set point last read from status, and its value is read
				// back after ShowDialog returns.
				coolingManualControlUI.Temperature = currentTemperatureSetPoint;

				var locationFromScreen = coolingManualControlUI.TranslatePoint(new Point(0, 0), this);
				coolingManualControlContainer.Width = 480;
				coolingManualControlContainer.Height = 300;
				coolingManualControlContainer.Left = locationFromScreen.X;
				coolingManualControlContainer.Top = locationFromScreen.Y;
				coolingManualControlContainer.ResizeMode = ResizeMode.NoResize;
				coolingManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				coolingManualControlContainer.ShowDialog();
				currentTemperatureSetPoint = coolingManualControlUI.Temperature;
			}
			else if (e.Command == CommandLibrary.CommandAliasFill || e.Command == CommandLibrary.CommandAliasEject ||
				e.Command == CommandLibrary.CommandAliasAspirate || e.Command == CommandLibrary.CommandAliasDispense)
			{
				// Fill, Eject and Aspirate map to their own modes; the remaining command of this
				// group, Dispense, falls through to Dispense.
				var syringeTrayDataSource = new AliasSyringeDataSource()
				{
					//initialize tray data here
					Mode = e.Command == CommandLibrary.CommandAliasFill ? SyringeMode.Fill :
					e.Command == CommandLibrary.CommandAliasEject ? SyringeMode.Eject :
					e.Command == CommandLibrary.CommandAliasAspirate ? SyringeMode.Aspirate : SyringeMode.Dispense
				};


				syringeManualControlUI = new SyringeManualControlUI(this.DataContext, syringeTrayDataSource);

				var syringeManualControlContainer = new ManualControlContainer(syringeManualControlUI);

				syringeManualControlUI.ParentWindow = syringeManualControlContainer;
				syringeManualControlUI.ModuleIndex = ModuleIndex;

				var locationFromScreen = syringeManualControlUI.TranslatePoint(new Point(0, 0), this);

				syringeManualControlContainer.Width = 480;
				syringeManualControlContainer.Height = 300;
				syringeManualControlContainer.Left = locationFromScreen.X;
				syringeManualControlContainer.Top = locationFromScreen.Y;
				syringeManualControlContainer.ResizeMode = ResizeMode.NoResize;
				syringeManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				syringeManualControlContainer.ShowDialog();
				syringeManualControlUI = null;
			}
		}

		/// <summary>
		/// Compressor onoff settings
		/// </summary>
		private void Compressor(OnOff onOff)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			// Like the other command helpers, this builds a DirectCommand with an empty Guid, a
			// command name and ModuleIndex, and hands it to StatusPlugIn.TurnModuleOnOff. Without
			// a plug-in the call does nothing.
			var command = new DirectCommand(Guid.Empty, onOff == OnOff.On ? "SetCompressorOn" : "SetCompressorOff", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Cooling onoff settings
		/// </summary>
		private void CoolingOnOff(OnOff onOff)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			var command = new DirectCommand(Guid.Empty, onOff == OnOff.On ? "SetCoolingOn" : "SetCoolingOff", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Default status update
		/// </summary>
		private void FillDefaultStatus(bool isInitialized)
		{
			// Only a change is pushed, so repeated refreshes with the same flag skip the walk over
			// the grid children.
			if (IsInstrumentInitialized == isInitialized)
			{
				return;
			}

			IsInstrumentInitialized = isInitialized;
			// Only StatusTextBlock children take the flag; the as cast skips the row rectangles.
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
		/// Fill default values for status window
		/// </summary>
		private void FillDefaultValues()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			// Clears and rebuilds the whole grid, so the rows below are never added twice to an
			// existing grid.
			InitializeStatusGrid();

			// The context menus hidden by InitializeStatusGui are shown now that a plug-in is
			// attached.
			AliasStatusUICoolingContextMenu.Visibility = Visibility.Visible;
			AliasStatusUIInjectorContextMenu.Visibility = Visibility.Visible;
			AliasStatusUIMainContextMenu.Visibility = Visibility.Visible;
			AliasStatusUITraysContextMenu.Visibility = Visibility.Visible;

			// The descriptors supply only a name and index 0 for labels and binding paths. With
			// replace set, a row shows the given name; for example, "Rack position" is bound to
			// RunTimeAliasModuleStatus[0].RackPosition.
			var module = new InstrumentsInstrumentModulesModule { Name = "Rack", Index = 0 };
			AddStatusParam(module, "Position", "", "", true, true, "Rack", "Rack position");
			AddStatusParam(module, "LeftType", "", "", true, true, "Rack", "Left Rack");
			AddStatusParam(module, "RightType", "", "", true, true, "Rack", "Right Rack");

			var needleModule = new InstrumentsInstrumentModulesModule { Name = "Needle", Index = 0 };
			AddStatusParam(needleModule, "Position", "", "", true, true, "Needle", "Needle position");

			var injectorModule = new InstrumentsInstrumentModulesModule { Name = "Injector", Index = 0 };
			AddStatusParam(injectorModule, "Position", "", "", true, true, "Injector", "Injector position");

			var coolingModule = new InstrumentsInstrumentModulesModule { Name = "Cooling", Index = 0 };
			AddStatusParam(coolingModule, "State", "", "", true, true, "Cooling", "Cooling state");
			// F1 shows the bound temperature with one decimal; the other rows pass an empty
			// format.
			AddStatusParam(coolingModule, "Temperature", "F1", "", true, true, "Cooling", "Cooling temperature");

			var syringeModule = new InstrumentsInstrumentModulesModule { Name = "Syringe", Index = 0 };
			AddStatusParam(syringeModule, "Position", "", "", true, true, "Syringe", "Syringe port");

			StatusInitialized = true;
		}

		private void HideAllTrays(string trayHolder)
		{
			// Only "L" and "R" are handled; any other holder hides nothing.
			switch (trayHolder)
			{
				case "L":
				{
					LeftAlias12Board.Visibility = Visibility.Hidden;
					LeftAlias384Board.Visibility = Visibility.Hidden;
					LeftAlias48Board.Visibility = Visibility.Hidden;
					LeftAlias96Board.Visibility = Visibility.Hidden;
					LeftAliasEmptyBoard.Visibility = Visibility.Hidden;
					return;
				}
				case "R":
				{
					RightAlias12Board.Visibility = Visibility.Hidden;
					RightAlias384Board.Visibility = Visibility.Hidden;
					RightAlias48Board.Visibility = Visibility.Hidden;
					RightAlias96Board.Visibility = Visibility.Hidden;
					RightAliasEmptyBoard.Visibility = Visibility.Hidden;
					return;
				}
			}
		}

		private void InitializeStatusGrid()
		{
			// Starting again at row 0 keeps gridRow in step with the row definitions cleared
			// below.
			gridRow = 0;

			gridMain.ColumnDefinitions.Clear();
			gridMain.RowDefinitions.Clear();
			gridMain.Children.Clear();

			// Seven columns: a 2-pixel edge, auto label (at least 95), a 12-pixel gap, auto value
			// (at least 7), a zero-width column, auto unit (at least 8) and a 2-pixel edge.
			// AddStatusParam uses columns 1, 3 and 5.
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 95 });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(12) });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 7 });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0) });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto, MinWidth = 8 });
			gridMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2) });
		}

		private void InitializeStatusGui()
		{
			this.IsInstrumentInitialized = true;
			// Rows defined in XAML are collapsed to zero height until FillDefaultValues replaces
			// them.
			foreach (var rowDefinition in gridMain.RowDefinitions)
			{
				rowDefinition.Height = new GridLength(0);
			}

			// Menus and the cooling and injector icons stay hidden until a refresh with status
			// shows them.
			AliasStatusUICoolingContextMenu.Visibility = Visibility.Hidden;
			AliasStatusUIInjectorContextMenu.Visibility = Visibility.Hidden;
			AliasStatusUIMainContextMenu.Visibility = Visibility.Hidden;
			AliasStatusUITraysContextMenu.Visibility = Visibility.Hidden;
			CoolingIsOn.Visibility = Visibility.Hidden;
			CoolingIsOff.Visibility = Visibility.Hidden;
			textBlock_Temperature.Visibility = Visibility.Hidden;
			textBlock_Temperature_Unit.Visibility = Visibility.Hidden;
			Injector_1_pos1.Visibility = Visibility.Hidden;
			Injector_1_pos2.Visibility = Visibility.Hidden;

		}

		/// <summary>
		/// Injector values
		/// </summary>
		private void Injector(InjectorStartPosition position)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			// Fill sends fill, and every other position sends inject.
			var command = new DirectCommand(Guid.Empty, position == InjectorStartPosition.Fill ? "SetInjectorFill" : "SetInjectorInject", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Alias move position settings
		/// </summary>
		private void MoveNeedleToNeedleExchange()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			var command = new DirectCommand(Guid.Empty, "NeedleToNeedleExchange", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Alias move position settings
		/// </summary>
		private void MoveRackToExchange()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			var command = new DirectCommand(Guid.Empty, "RackExchange", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Alias move position settings
		/// </summary>
		private void MoveRackToHome()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			var command = new DirectCommand(Guid.Empty, "Home", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Alias move position settings
		/// </summary>
		private void MoveRackToNeedleExchange()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			var command = new DirectCommand(Guid.Empty, "RackToNeedleExchange", 0, this.ModuleIndex, null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Size changed update for status window
		/// </summary>
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Width follows height: above 175 pixels the control is 300 wide, otherwise 150. For
			// example, height 200 gives 300 and height 175 gives 150.
			this.Width = e.NewSize.Height > 175 ? 300 : 150;
		}

		private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Forces WPF to re-query every command, which reruns CommandBindingCanExecute and so
			// refreshes the whole panel.
			CommandManager.InvalidateRequerySuggested();
		}

		private void SetTrayType(string trayHolder, string trayType)
		{
			// All boards of the holder are hidden first, so at most one stays visible afterwards.
			HideAllTrays(trayHolder);

			// Enum.Parse throws if trayType is not a RackType name.
			var currentTrayType = (RackType)Enum.Parse(typeof(RackType), trayType);

			switch (trayHolder)
			{
				case "L":
				{
					switch (currentTrayType)
					{
						case RackType.None:
						{
							LeftAliasEmptyBoard.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Vials12:
						{
							LeftAlias12Board.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Vials48:
						{
							LeftAlias48Board.Visibility = Visibility.Visible;
							return;
						}
						// High 96-well plates share the 96-well drawing.
						case RackType.Well96High:
						case RackType.Well96Low:
						{
							LeftAlias96Board.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Well384Low:
						{
							LeftAlias384Board.Visibility = Visibility.Visible;
							return;
						}
						// A RackType not listed above leaves every board of this holder hidden.
						default:
							break;
					}
					return;
				}
				case "R":
				{
					switch (currentTrayType)
					{
						case RackType.None:
						{
							RightAliasEmptyBoard.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Vials12:
						{
							RightAlias12Board.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Vials48:
						{
							RightAlias48Board.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Well96High:
						case RackType.Well96Low:
						{
							RightAlias96Board.Visibility = Visibility.Visible;
							return;
						}
						case RackType.Well384Low:
						{
							RightAlias384Board.Visibility = Visibility.Visible;
							return;
						}
						default:
							break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Cooling state values update
		/// </summary>
		/// <param name="coolingIsOn"></param>
		/// <param name="coolingTolerance"></param>
		private void ShowCoolingState(bool coolingIsOn, int coolingTolerance, bool coolingAvailable)
		{
			// Without cooling, the whole cooling area is hidden and the on/off flag is not looked
			// at.
			if (coolingAvailable)
			{
				GridCooling.Visibility = Visibility.Visible;
				textBlock_Temperature.Visibility = Visibility.Visible;
				textBlock_Temperature_Unit.Visibility = Visibility.Visible;

				if (coolingIsOn)
				{
					CoolingIsOn.Visibility = Visibility.Visible;
					CoolingIsOff.Visibility = Visibility.Visible;

					MenuItemCoolingOff.Visibility = Visibility.Visible;
					BrushConverter bc = new BrushConverter();
					// coolingTolerance is the truncated temperature minus the set point from the
					// refresh pass. A value of 0 paints the icon black, and any other value, above
					// or below, paints it blue.
					Brush toleranceColor = coolingTolerance == 0 ? Brushes.Black : (Brush)bc.ConvertFromString("#4780ea");
					// The Path is looked up inside the control template of CoolingIsOn. When the
					// lookup yields null, the colour is left as it was until a later refresh.
					var path = (Path)CoolingIsOn.Template.FindName("CoolingElement", CoolingIsOn);
					if (path != null)
					{
						path.Fill = toleranceColor;
					}
				}
				else
				{
					CoolingIsOn.Visibility = Visibility.Hidden;
					CoolingIsOff.Visibility = Visibility.Visible;
				}
			}
			else
			{
				GridCooling.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Injector position settings
		/// </summary>
		private void ShowInjectorPosition(InjectorStartPosition pos)
		{
			switch (pos)
			{
				// Inject shows the vertical-bar icon and offers only Fill. Fill shows the
				// horizontal bar and offers only Inject.
				case InjectorStartPosition.Inject:
				{
					Injector_1_pos1.Visibility = Visibility.Visible;
					Injector_1_pos2.Visibility = Visibility.Hidden;

					MenuItemInjectorInject.Visibility = Visibility.Collapsed;
					MenuItemInjectorFill.Visibility = Visibility.Visible;
					break;
				}
				case InjectorStartPosition.Fill:
				{
					Injector_1_pos2.Visibility = Visibility.Visible;
					Injector_1_pos1.Visibility = Visibility.Hidden;

					MenuItemInjectorFill.Visibility = Visibility.Collapsed;
					MenuItemInjectorInject.Visibility = Visibility.Visible;
					break;
				}
				// Any other position leaves the icons and menu items as they are.
				default:
					break;
			}
		}

		/// <summary>
		/// Wash enabled status update
		/// </summary>
		private void ShowWashState(bool washInProgress)
		{
			if (washInProgress)
			{
				MenuItemWashStart.Visibility = Visibility.Collapsed;
				MenuItemWashStop.Visibility = Visibility.Visible;
			}
			else
			{
				MenuItemWashStop.Visibility = Visibility.Collapsed;
				MenuItemWashStart.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Compressor visibility update
		/// </summary>
		private void UpdateCompressor(CompressorOnOffState compressorIsOn)
		{
			// States other than off and on leave both compressor menu items as they are.
			if (compressorIsOn == CompressorOnOffState.off)
			{
				MenuItemCompressorOn.Visibility = Visibility.Visible;
				MenuItemCompressorOff.Visibility = Visibility.Collapsed;
			}
			else if (compressorIsOn == CompressorOnOffState.on)
			{
				MenuItemCompressorOn.Visibility = Visibility.Collapsed;
				MenuItemCompressorOff.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// User control loaded on-event for enabling/disabling context menu in alias status ui page 1
		/// </summary>
		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}
			var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
			if (runtimeHelper == null)
			{
				return;
			}

			// From here on, every runtime property change re-queries the commands and so refreshes
			// the panel.
			runtimeHelper.PropertyChanged += new PropertyChangedEventHandler(this.RuntimeHelperPropertyChanged);
		}

		/// <summary>
		/// Wash onoff settings
		/// </summary>
		private void Wash(OnOff onOff)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			// The menu switches before the command is sent; the next refresh sets it again from
			// WashInProgress in status.
			if (onOff == OnOff.On)
			{
				MenuItemWashStart.Visibility = Visibility.Collapsed;
				MenuItemWashStop.Visibility = Visibility.Visible;
			}
			else
			{
				MenuItemWashStop.Visibility = Visibility.Collapsed;
				MenuItemWashStart.Visibility = Visibility.Visible;
			}

			// The wash property is sent as one enum parameter holding the requested OnOff value.
			var paramList = new System.Collections.Generic.List<CommandParam> { new CommandParam((int)AliasDevicePropertySet.Wash, onOff, CommandParam.ParamValueType.Enum) };

			var command = new DirectCommand(Guid.Empty, "Wash", 0, this.ModuleIndex, paramList);
			statusPlugIn.TurnModuleOnOff(command);
		}
		#endregion Methods
		#endregion IRCUIStatusBaseEvents
	}
}
