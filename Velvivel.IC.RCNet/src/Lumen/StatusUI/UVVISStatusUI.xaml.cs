/*
 * Shows a live status panel for a detector module: up to eight channel rows with name and value, a
 * needle gauge for one selected channel, and UV/VIS lamp graphics with context menu items. Data
 * comes from the plug-in's RuntimeHelper in two ways: WPF command requery calls
 * CommandBindingCanExecute, and RuntimeHelper and channel PropertyChanged events call the other
 * refresh handlers. The first requery that finds a RuntimeHelper builds the channel rows and
 * subscribes to channel changes. Both refresh paths share definedChannels and
 * selectedChannelNumber. Lamp and baseline commands are sent as DirectCommand objects through
 * StatusPlugIn.TurnModuleOnOff.
 */
namespace Velvivel.IC.RCNet.Lumen.StatusUI
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Shapes;

	using Velvivel.IC.Control.Interfaces;
	using Velvivel.IC.Lumen;
	using Velvivel.IC.Lumen.Functions;
	using Velvivel.IC.Lumen.Status;
	using Velvivel.IC.RCNet.Generic.ManualControlUI;
	using Velvivel.IC.RCNet.Generic.StatusUI;
	using Velvivel.IC.RCNet.Helper;
	using Velvivel.IC.RCNet.Lumen.DataBinding;
	using Velvivel.IC.RCNet.Lumen.ManualControlUI;
	using Velvivel.IC.RCNet.PlugIn;
	

	using IRCDriverRequest = Agilent.RapidControl.DataInterfaces.IRCDriverRequest;

	using UIStatusInterfaces = Agilent.RapidControl.UI.StatusInterfaces;
	using Agilent.RapidControl.Types;

	public partial class UVVISStatusUI : UIStatusInterfaces.IRCUIStatusBaseEvents
	{
		/// <summary>
		/// Starts with an empty delegate so the event can be raised without a null check.
		/// </summary>
		public event DriverRequestEventHandler DriverRequest = delegate { };

		/// <summary>
		/// Starts with an empty lambda for the same reason as DriverRequest.
		/// </summary>
		public event LogEntryEventHandler LogEntry = (c, d) => { };

		/// <summary>
		/// Fill colour for the background rectangle behind each channel row.
		/// </summary>
		private readonly Color color = Color.FromRgb(209, 215, 225);

		/// <summary>
		/// Holds the channels whose ChannelIsDefined is true, keyed by ChannelNumber. Both refresh
		/// handlers keep it in step with the runtime channel list. The channel dialog takes its
		/// list of names from it.
		/// </summary>
		private readonly ConcurrentDictionary<int, LumenChannelDataObject> definedChannels = new ConcurrentDictionary<int, LumenChannelDataObject>();

		/// <summary>
		/// Data source handed to the most recent channel selection dialog. Each select command
		/// replaces it.
		/// </summary>
		private LumenChangeChannelDataSource changeChannelData;

		/// <summary>
		/// Next free row in gridMain. AddStatusParam uses it and then advances it;
		/// InitializeStatusGrid resets it to 0.
		/// </summary>
		private int gridRow;

		/// <summary>
		/// One-based number of the channel shown on the gauge. Readers subtract 1 to index the
		/// Channels list.
		/// </summary>
		private int selectedChannelNumber = 1; // Initialize for channel 1

		public UVVISStatusUI()
		{
			this.InitializeComponent();
			// Runs after InitializeComponent so the XAML row definitions already exist when they
			// are collapsed.
			this.InitializeStatusGui();

			// Passed to every command and dialog this control creates.
			this.ModuleIndex = 0;
		}

		private bool IsInstrumentInitialized { get; set; }

		private int ModuleIndex { get; set; }
		
		private bool StatusInitialized { get; set; }

		/// <summary>
		/// Appends one grid row for a channel: a background rectangle, a name text block, a value
		/// text block formatted to one decimal, and a fixed "mAU" label. For channelIndex 2 and the
		/// path built in CreateModuleStatus, the bindings become
		/// "RuntimeHelper.RunTimeLumenModuleStatus[0].Channels[2].ChannelName" and
		/// "...ChannelValue".
		/// </summary>
		private void AddStatusParam(int channelIndex, string runTimeStatus)
		{
			const string Channel = "Channel";
			var baseName = string.Format("RuntimeHelper.{0}[{1}].{2}", runTimeStatus, channelIndex, Channel);
			var nameBinding = baseName + "Name";
			var valueBinding = baseName + "Value";

			// The row starts at 18 units high. The refresh handlers later set it to 0 for channels
			// that are not defined.
			this.gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
			
			this.AddStatusRectangle(this.gridRow, 0, this.color);
			this.AddStatusTextBlock(Channel + channelIndex + "Name", string.Empty, nameBinding, string.Empty, this.gridRow, 1, 115, TextAlignment.Right);
			this.AddStatusTextBlock(Channel + channelIndex + "Value", string.Empty,valueBinding, "F1", this.gridRow, 3, 85, TextAlignment.Right);
			// Unbound label, so it always shows the fixed text "mAU".
			this.AddStatusTextBlock(String.Empty, "mAU", string.Empty, string.Empty, this.gridRow, 5, 60, TextAlignment.Left);


			this.gridRow++;
		}


		/// <summary>
		/// Adds a rectangle that spans 2 rows and 6 columns starting at the given cell, drawn
		/// behind the row's text blocks.
		/// </summary>
		private void AddStatusRectangle(int row, int column,Color brushColor)
		{
			var rectangle = new Rectangle
				           {
					           Fill = new SolidColorBrush(brushColor),
								   Width=gridMain.Width-2
							};

			
			Grid.SetRow(rectangle, row);
			Grid.SetRowSpan(rectangle, 2);
			Grid.SetColumn(rectangle, column);
			Grid.SetColumnSpan(rectangle, 6);

			this.gridMain.Children.Add(rectangle);
		}

		/// <summary>
		/// Adds a StatusTextBlock to gridMain. If bindingPath is null or empty, the block shows the
		/// static text. Otherwise it binds one-way to the path with the given string format, and
		/// text is ignored.
		/// </summary>
		private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
		{
			var textBlock = new StatusTextBlock{ Name = name, VerticalAlignment = VerticalAlignment.Center , TextAlignment = textAlignment , FontSize = 12, Width = width };
			if (string.IsNullOrEmpty(bindingPath))
			{
				textBlock.Text = text;
			}
			else
			{
				BindingBase binding = new Binding(bindingPath) { StringFormat = bindingFormat, Mode = BindingMode.OneWay };
				textBlock.SetBinding(TextBlock.TextProperty, binding);
			}

			Grid.SetRow(textBlock, row);
			Grid.SetRowSpan(textBlock, 1);
			Grid.SetColumn(textBlock, column);
			Grid.SetColumnSpan(textBlock, 1);

			this.gridMain.Children.Add(textBlock);
		}


		/// <summary>
		/// Rewrites the gauge unit label, for example wavelength 254 gives "mAU\r\n254 nm".
		/// Dispatcher.Invoke runs the change synchronously on the label's UI thread, so any thread
		/// can call this.
		/// </summary>
		private void ChangeDataUnit(int wavelength)
		{
			this.Detector.Text_Block_1.Dispatcher.Invoke(
				new Action(() => { this.Detector.Text_Block_1.Text = "mAU\r\n" + wavelength + " nm"; }));
		}

		/// <summary>
		/// Runs on each WPF command requery and also does lazy setup and a full refresh. It returns
		/// early until the DataContext is a StatusPlugIn whose RuntimeHelper is a RuntimeHelper.
		/// The first such call builds the rows, then the handler syncs the initialized flag, lamp
		/// visuals, row heights, definedChannels, the unit label and the gauge.
		/// </summary>
		private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			var runtimeHelper = statusPlugIn?.RuntimeHelper as RuntimeHelper;
			if (runtimeHelper == null)
			{
				return;
			}
			
			// StatusInitialized becomes true only inside FillDefaultValues, so the grid is built
			// on the first requery that has a usable DataContext.
			if (!StatusInitialized)
			{
				this.FillDefaultValues();
			}

			// Pushes the flag to the text blocks only when it changes. Because InitializeStatusGui
			// starts the flag at true, a runtime that is not yet initialized triggers this on the
			// first pass.
			if (this.IsInstrumentInitialized != runtimeHelper.IsInitialized)
			{
				this.FillDefaultStatus(runtimeHelper.IsInitialized);
			}

			bool isControlerIdle = runtimeHelper.RunTimeLumenModuleStatus[0].ManualControlState == ManualControlState.Idle;

			// Lamp and baseline commands are enabled only when control is allowed and manual
			// control of module 0 is Idle. Commands not listed here leave CanExecute untouched.
			if (e.Command == CommandLibrary.CommandLumenSwitchUVLampOff ||
			    e.Command == CommandLibrary.CommandLumenResetBaseLine ||
			    e.Command == CommandLibrary.CommandLumenSwitchUVLampOn ||
				e.Command == CommandLibrary.CommandLumenSwitchVISLampOff||
			    e.Command == CommandLibrary.CommandLumenSwitchVISLampOn)
			{
				e.CanExecute = runtimeHelper.IsControlAllowed & isControlerIdle;
			}
			else if (e.Command == CommandLibrary.CommandLumenSelectChannel)
			{
				e.CanExecute = true;
			}

			// If a lamp is unavailable its whole group is collapsed, and its state is not drawn.
			if (runtimeHelper.RunTimeLumenModuleStatus[0].UVLampIsAvailable)
			{
				this.UpdateUVLampStatus(runtimeHelper.RunTimeLumenModuleStatus[0].UVLampState);
				if (this.UVGrid.Visibility == Visibility.Collapsed)
					this.UVGrid.Visibility = Visibility.Visible;
			}
			else
			{
				this.UVGrid.Visibility = Visibility.Collapsed;
			}

			if (runtimeHelper.RunTimeLumenModuleStatus[0].VISLampIsAvailable)
			{
				this.UpdateVISLampStatus(runtimeHelper.RunTimeLumenModuleStatus[0].VISLampState);
				if (this.VISGrid.Visibility == Visibility.Collapsed)
					this.VISGrid.Visibility = Visibility.Visible;
			}
			else
			{
				this.VISGrid.Visibility = Visibility.Collapsed;
			}

			foreach (LumenChannelDataObject lumenChannel in runtimeHelper.RunTimeLumenModuleStatus[0].Channels)
			{
				// Channel numbers are used as 1-based row indexes, so they must fall within the
				// eight rows CreateModuleStatus adds. Undefined channels get height 0 and their
				// row disappears.
				this.gridMain.RowDefinitions[lumenChannel.ChannelNumber - 1].Height =
					lumenChannel.ChannelIsDefined ? new GridLength(18) : new GridLength(0);

				LumenChannelDataObject removedChannel;
				// Retries TryRemove until the key is gone or the channel becomes defined again, so
				// the dictionary ends up matching ChannelIsDefined.
				while (this.definedChannels.Keys.Contains(lumenChannel.ChannelNumber) &&
				       !lumenChannel.ChannelIsDefined &&
				       !this.definedChannels.TryRemove(
					       lumenChannel.ChannelNumber,
					       out removedChannel))
				{
				}

				// Mirror of the loop above: adds a defined channel until the key exists. An entry
				// that already exists is not replaced with the new object.
				while (!this.definedChannels.Keys.Contains(lumenChannel.ChannelNumber) &&
				       lumenChannel.ChannelIsDefined &&
				       !this.definedChannels.TryAdd(lumenChannel.ChannelNumber, lumenChannel))
				{
				}
			}

			// Assumes Channels is ordered so that channel number N sits at index N - 1.
			var selectedChannel = runtimeHelper.RunTimeLumenModuleStatus[0].Channels[this.selectedChannelNumber - 1];

			// The label is only rewritten if the text differs, which avoids a dispatcher call on
			// every requery. If the selected channel is not defined, the label is left as it was.
			if (this.definedChannels.ContainsKey(this.selectedChannelNumber))
			{
				int wavelength = this.definedChannels[this.selectedChannelNumber].ChannelWavelength;
				if (this.Detector.Text_Block_1.Text != "mAU\r\n" + wavelength + " nm")
				{
					this.ChangeDataUnit(wavelength);
				}
			}

			this.UpdateGaugeData(selectedChannel.ChannelValue);
		}

		/// <summary>
		/// Handles the commands enabled by CommandBindingCanExecute. Channel selection opens a
		/// modal dialog. The lamp and baseline commands send a device command through the plug-in.
		/// </summary>
		private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (!(this.DataContext is StatusPlugIn))
			{
				return;
			}

			if (e.Command == CommandLibrary.CommandLumenSelectChannel)
			{
				LumenChannelDataObject currentChannel;
				// Offers the names of all defined channels. The current selection is preselected,
				// or an empty string if the selected channel is no longer defined.
				this.changeChannelData = new LumenChangeChannelDataSource(
					this.definedChannels.Values.Select(c => c.ChannelName).ToList(),
					this.definedChannels.TryGetValue(this.selectedChannelNumber, out currentChannel) ? currentChannel.ChannelName : string.Empty);
				var changeChannelManualControlUI = new DetectorManualControlUI(this.DataContext, this.changeChannelData);
				var changeChannelManualControlContainer = new ManualControlContainer(changeChannelManualControlUI);
				changeChannelManualControlUI.ParentWindow = changeChannelManualControlContainer;

				changeChannelManualControlUI.ModuleIndex = this.ModuleIndex;

				var translatePoint = changeChannelManualControlUI.TranslatePoint(new Point(0, 0), this);
				changeChannelManualControlContainer.Width = 480;
				changeChannelManualControlContainer.Height = 300;
				changeChannelManualControlContainer.Left = translatePoint.X;
				changeChannelManualControlContainer.Top = translatePoint.Y;

				changeChannelManualControlContainer.ResizeMode = ResizeMode.NoResize;
				changeChannelManualControlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				// Blocks until the dialog closes. Its result is read afterwards from
				// changeChannelManualControlUI.
				changeChannelManualControlContainer.ShowDialog();

				if (changeChannelManualControlUI.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					// Finds the channel by name. SingleOrDefault throws if two defined channels
					// share the chosen name. If none matches, the default pair's Value is null and
					// the selection stays as it was.
					var changedChannel =
						this.definedChannels.SingleOrDefault(
							c => c.Value.ChannelName == changeChannelManualControlUI.DataSource.SelectedChannel).Value;

					if (changedChannel != null)
					{
						this.selectedChannelNumber = changedChannel.ChannelNumber;

						this.ChangeDataUnit(changedChannel.ChannelWavelength);
					}
				}
			}
			else if (e.Command == CommandLibrary.CommandLumenSwitchUVLampOn)
			{
				this.UVLampOnOff(OnOff.On);
			}
			else if (e.Command == CommandLibrary.CommandLumenSwitchUVLampOff)
			{
				this.UVLampOnOff(OnOff.Off);
			}
			else if (e.Command == CommandLibrary.CommandLumenSwitchVISLampOn)
			{
				this.VisLampOnOff(OnOff.On);
			}
			else if (e.Command == CommandLibrary.CommandLumenSwitchVISLampOff)
			{
				this.VisLampOnOff(OnOff.Off);
			}
			else if (e.Command == CommandLibrary.CommandLumenResetBaseLine)
			{
				this.ResetBaseLine();
			}
		}

		/// <summary>
		/// Builds rows for channel indexes 0 to 7, bound to the module 0 channel list.
		/// </summary>
		private void CreateModuleStatus()
		{
			const string RunTimeStatus = "RunTimeLumenModuleStatus[0].Channels";
			for (int i = 0; i < 8; i++)
			{
				this.AddStatusParam(i, RunTimeStatus);
			}
		}

		/// <summary>
		/// Records the flag and copies it to every StatusTextBlock in gridMain. Other children such
		/// as the rectangles are skipped.
		/// </summary>
		private void FillDefaultStatus(bool isInitialized)
		{
			this.IsInstrumentInitialized = isInitialized;
			foreach (var child in this.gridMain.Children)
			{
				var statusTextBlock = child as StatusTextBlock;
				if (statusTextBlock != null)
				{
					statusTextBlock.IsInstrumentInitialized = isInitialized;
				}
			}
		}

		/// <summary>
		/// Order matters: the grid is cleared first so the rows are rebuilt from row 0, then the
		/// rows are created, then the channel events are subscribed. Without a StatusPlugIn nothing
		/// happens and StatusInitialized stays false, so the next requery tries again.
		/// </summary>
		private void FillDefaultValues()
		{
			if (!(this.DataContext is StatusPlugIn))
			{
				return;
			}

			this.InitializeStatusGrid();
			this.CreateModuleStatus();
			this.CreateChannelBinding();

			this.StatusInitialized = true;
		}

		/// <summary>
		/// Subscribes to the first eight channels so that value changes on the selected channel
		/// move the gauge between full refreshes. This runs once, because FillDefaultValues is
		/// guarded by StatusInitialized.
		/// </summary>
		private void CreateChannelBinding()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			var runtimeHelper = statusPlugIn?.RuntimeHelper as RuntimeHelper;
			if (runtimeHelper == null)
			{
				return;
			}

			for (int i = 0; i < 8; i++)
			{
				runtimeHelper.RunTimeLumenModuleStatus[0].Channels[i].PropertyChanged += this.OnChannelValueChanged;
			}
		}

		/// <summary>
		/// Any property change on the selected channel redraws the gauge. Changes on other channels
		/// are ignored.
		/// </summary>
		private void OnChannelValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var channel = sender as LumenChannelDataObject;
			if (channel != null)
			{
				if (channel.ChannelNumber == this.selectedChannelNumber)
				{
					this.UpdateGaugeData(channel.ChannelValue);
				}
			}
		}

		/// <summary>
		/// Removes all rows and children, including any defined in XAML, and resets the row
		/// counter.
		/// </summary>
		private void InitializeStatusGrid()
		{
			this.gridRow = 0;
			this.gridMain.RowDefinitions.Clear();
			this.gridMain.Children.Clear();
		}

		/// <summary>
		/// Collapses the XAML row definitions until the channel rows are built. Setting the flag to
		/// true makes the first requery push the runtime's real state to the text blocks.
		/// </summary>
		private void InitializeStatusGui()
		{
			this.IsInstrumentInitialized = true;

			foreach (var rowDefinition in this.gridMain.RowDefinitions)
			{
				rowDefinition.Height = new GridLength(0);
			}
		}

		/// <summary>
		/// Picks a width of 300 when the new height exceeds 175, otherwise 150.
		/// </summary>
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.Width = e.NewSize.Height > 175 ? 300 : 150;
		}

		private void ResetBaseLine()
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			// Baseline reset has no parameters, so null is passed as the parameter list.
			var command = new DirectCommand(Guid.Empty, "ResetBaseline", 0, this.ModuleIndex,null);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Refreshes the panel when the RuntimeHelper reports a change. It re-invokes itself on the
		/// UI thread when called from another thread and returns, so the body below always runs on
		/// the UI thread. Unlike the requery handler, it never builds the grid or hides unavailable
		/// lamp groups.
		/// </summary>
		private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.Invoke(
					new System.ComponentModel.PropertyChangedEventHandler(this.RuntimeHelperPropertyChanged),
					sender,
					e);

				return;
			}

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

			if (runtimeHelper.RunTimeLumenModuleStatus[0].UVLampIsAvailable)
				this.UpdateUVLampStatus(runtimeHelper.RunTimeLumenModuleStatus[0].UVLampState);
			if (runtimeHelper.RunTimeLumenModuleStatus[0].VISLampIsAvailable)
				this.UpdateVISLampStatus(runtimeHelper.RunTimeLumenModuleStatus[0].VISLampState);

			var selectedChannel = runtimeHelper.RunTimeLumenModuleStatus[0].Channels[this.selectedChannelNumber - 1];

			if (this.definedChannels.ContainsKey(this.selectedChannelNumber))
			{
				int wavelength = this.definedChannels[this.selectedChannelNumber].ChannelWavelength;
				if (this.Detector.Text_Block_1.Text != "mAU\r\n" + wavelength + " nm")
				{
					this.ChangeDataUnit(wavelength);
				}
			}

			this.UpdateGaugeData(selectedChannel.ChannelValue);
			
			foreach (LumenChannelDataObject lumenChannel in runtimeHelper.RunTimeLumenModuleStatus[0].Channels)
			{
				this.gridMain.RowDefinitions[lumenChannel.ChannelNumber - 1].Height =
					lumenChannel.ChannelIsDefined ? new GridLength(18) : new GridLength(0);

				LumenChannelDataObject removedChannel;
				while (this.definedChannels.Keys.Contains(lumenChannel.ChannelNumber) &&
				       !lumenChannel.ChannelIsDefined &&
				       !this.definedChannels.TryRemove(
					       lumenChannel.ChannelNumber,
					       out removedChannel))
				{
				}

				while (!this.definedChannels.Keys.Contains(lumenChannel.ChannelNumber) &&
				       lumenChannel.ChannelIsDefined &&
				       !this.definedChannels.TryAdd(lumenChannel.ChannelNumber, lumenChannel))
				{
				}
			}

			// Asks WPF to requery all commands, which runs CommandBindingCanExecute so that
			// command states and lamp group visibility follow the new data.
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Maps a reading to a needle angle. The value is clamped to 0..2000, the angle is 3 + meas
		/// / 11 degrees, and the result is capped at 179. For example, 1100 gives 103 degrees, and
		/// anything from about 1936 upward gives 179.
		/// </summary>
		private void UpdateGaugeData(double meas)
		{
			int min = 0;
			int max = 2000;
			int start = 3;
			int end = 179;
			if (meas >= max)
			{
				meas = max;
			}
			if (meas < min)
			{
				meas = min;
			}
			double value = (start + ((double)meas / 11));
			if (value > end)
			{
				value = end;
			}
			var rotation = new RotateTransform(value) { CenterX = 7.0, CenterY = 9.6f };
			// A frozen transform can be used from any thread, so it can be built here and assigned
			// inside the dispatcher call.
			rotation.Freeze();
			this.Detector.Dispatcher.Invoke(
				new Action(() => { this.Detector.Pointer_1.RenderTransform = rotation; }));
		}

		/// <summary>
		/// Off hides all eight light rays and enables only the On menu item. On and TurnOn show the
		/// rays and disable On. Any other LampState leaves the visuals unchanged.
		/// </summary>
		private void UpdateUVLampStatus(LampState uvLampState)
		{
			switch (uvLampState)
			{
				case LampState.Off:
				{ 
					this.UvLamp.UV_Lightray1.Visibility = Visibility.Hidden; 
					this.UvLamp.UV_Lightray2.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray3.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray4.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray5.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray6.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray7.Visibility = Visibility.Hidden;
					this.UvLamp.UV_Lightray8.Visibility = Visibility.Hidden;

					this.MenuItemUvOn.IsEnabled = true;
					this.MenuItemUvOff.IsEnabled = false;

					break;
				}

				// TurnOn (warmup) is drawn like On. UV Off stays disabled during warmup.
				case LampState.TurnOn:
				case LampState.On:
				{
					this.UvLamp.UV_Lightray1.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray2.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray3.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray4.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray5.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray6.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray7.Visibility = Visibility.Visible;
					this.UvLamp.UV_Lightray8.Visibility = Visibility.Visible;

					this.MenuItemUvOn.IsEnabled = false;
					// Off is enabled only when the state is On, not while the lamp is in TurnOn.
					this.MenuItemUvOff.IsEnabled = uvLampState != LampState.TurnOn;
					break;
				}
			}
		}

		/// <summary>
		/// Same mapping as the UV method, except that the Off menu item is enabled in both On and
		/// TurnOn.
		/// </summary>
		private void UpdateVISLampStatus(LampState visLampState)
		{
			switch (visLampState)
			{
				case LampState.Off:
				{
					this.VisLamp.Viz_Lightray1.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray2.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray3.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray4.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray5.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray6.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray7.Visibility = Visibility.Hidden;
					this.VisLamp.Viz_Lightray8.Visibility = Visibility.Hidden;

					this.MenuItemVisOn.IsEnabled = true;
					this.MenuItemVisOff.IsEnabled = false;

					break;
				}

				case LampState.TurnOn:
				case LampState.On:
				{
					this.VisLamp.Viz_Lightray1.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray2.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray3.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray4.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray5.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray6.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray7.Visibility = Visibility.Visible;
					this.VisLamp.Viz_Lightray8.Visibility = Visibility.Visible;

					this.MenuItemVisOn.IsEnabled = false;
					this.MenuItemVisOff.IsEnabled = true;	
					break;
				}
			}
		}
		
		/// <summary>
		/// Subscribes to RuntimeHelper changes once the control is loaded. If the DataContext is
		/// not yet a StatusPlugIn with a RuntimeHelper, no subscription is made.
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

			runtimeHelper.PropertyChanged += this.RuntimeHelperPropertyChanged;
		}

		/// <summary>
		/// Sends a switch command for the UV lamp with one enum parameter, id 701, carrying On or
		/// Off.
		/// </summary>
		private void UVLampOnOff(OnOff onOff)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			WriteParameter uvState = onOff == OnOff.On ? WriteParameter.On : WriteParameter.Off;
			var paramList = new List<CommandParam>() { new CommandParam(701, uvState, CommandParam.ParamValueType.Enum) };
			var command = new DirectCommand(Guid.Empty, "SwitchUVLamp", 0, this.ModuleIndex,paramList);
			statusPlugIn.TurnModuleOnOff(command);
		}

		/// <summary>
		/// Same as UVLampOnOff, but the command is "SwitchVISLamp" and the parameter id is 702.
		/// </summary>
		private void VisLampOnOff(OnOff onOff)
		{
			var statusPlugIn = this.DataContext as StatusPlugIn;
			if (statusPlugIn == null)
			{
				return;
			}

			WriteParameter visState = onOff == OnOff.On ? WriteParameter.On : WriteParameter.Off;
			var paramList = new List<CommandParam>() { new CommandParam(702, visState, CommandParam.ParamValueType.Enum) };
			var command = new DirectCommand(Guid.Empty, "SwitchVISLamp", 0, this.ModuleIndex, paramList);
			statusPlugIn.TurnModuleOnOff(command);
		}
	}
}
