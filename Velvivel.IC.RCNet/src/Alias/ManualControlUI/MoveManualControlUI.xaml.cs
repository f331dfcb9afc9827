namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.UI.StatusInterfaces;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.RCNet.Alias.DataBinding;
    using Velvivel.IC.RCNet.Generic.ManualControlUI;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.PlugIn.DataBinding;
    using Velvivel.IC.RCNet.Properties;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using AgilentTypes = Agilent.RapidControl.Types;

    /// <summary>
    /// Interaction logic for MoveManualControlUI.xaml
    /// </summary>
    public partial class MoveManualControlUI : UserControl, IRCUIStatusBaseEvents, Agilent.RapidControl.IRCIFBase, ICommandBinding
    {
        /// <summary>
        /// The device ID.
        /// </summary>
        private const int DeviceID = 1;

        /// <summary>
        /// The maximum vials row
        /// </summary>
        private readonly int maxVialsRow;
        /// <summary>
        /// Holds the values last sent to the device; the Execute handler writes the chosen
        /// position, column, depth, row and needle position back into it, so reopening with the
        /// same object restores them.
        /// </summary>
        private readonly AliasMoveData moveData;

        // Declare a local variable to save the status of the position type
        private bool rackPositionIsSelected = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveManualControlUI"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        /// <param name="data">The alias move data.</param>
        public MoveManualControlUI(object dataContext, AliasMoveData data)
        {
            // Required to initialize variables
            InitializeComponent();
            // DataContext is set after InitializeComponent, so the XAML has no data context while
            // it is built; the command and load handlers read it later as a StatusPlugIn.
            DataContext = dataContext;

            this.moveData = data;
            // This must run before the combo boxes get their items: it creates the row, column and
            // depth bindings that the MaxVial lookup below reads back.
            this.UpdateDefaultValues();
            int rackLeftMaxVials = GetMaxVials(moveData.LeftRackType.ToString());
            int rackRightMaxVials = GetMaxVials(moveData.RightRackType.ToString());
            // The left rack takes precedence: its vial count is used when non-zero, otherwise the
            // right rack's, otherwise zero. For example, left 0 and right 8 gives 8.
            maxVialsRow = rackLeftMaxVials != 0 ? rackLeftMaxVials : rackRightMaxVials != 0 ? rackRightMaxVials : 0;


            // Zero means no known limit for either rack, so MaxVial on the binding source keeps
            // whatever value it already has.
            if (maxVialsRow != 0)
            {
                BindingExpression dummy = textBox_Move_Row.GetBindingExpression(TextBox.TextProperty);
                if (dummy != null)
                { 
                    // The row binding's Source is moveData, which is typed AliasMoveData, so this
                    // cast only succeeds if that object is also an AliasMoveDataSource.
                    var source = dummy.DataItem as AliasMoveDataSource;
                    if (source != null)
                    {
                        source.MaxVial = maxVialsRow;
                    }
                }
            }

            comboBx_Move_Position_Type.ItemsSource = GetMovePositionTypes();
            // Selecting the rack entry raises PositionTypeSelectionChanged, which sets
            // rackPositionIsSelected and the enabled state of the rack fields.
            comboBx_Move_Position_Type.SelectedItem = Resource.Enum_TTAliasMoveEnum_RackPosition;
            comboBx_Move_SRack.ItemsSource = GetMoveRackPositions();
            // Index 0 is the first available rack; with neither rack available the list is empty
            // and no rack is selected.
            comboBx_Move_SRack.SelectedIndex = 0;
            comboBx_Move_Position_Needle.ItemsSource = GetNeedlePositions();
            comboBx_Move_Position_Needle.SelectedIndex = 0;
            // The depth box starts disabled because the needle combo defaults to index 0, the home
            // position, where depth cannot be edited.
            textBox_Move_Depth.IsEnabled = false;
        }

        /// <summary>
        /// Occurs when a driver request is raised.
        /// </summary>
        public event AgilentTypes.DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Occurs when a log entry is raised.
        /// </summary>
        public event AgilentTypes.LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        /// Is busy?
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// The Module Index.
        /// </summary>
        public int ModuleIndex { get; set; }

        /// <summary>
        /// The Parent Window.
        /// </summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the gui is initialized.
        /// </summary>
        private bool GuiInitialized { get; set; }

        /// <summary>
        /// Logical if CommandBinding can execute.
        /// </summary>
        /// <param name="sender">The event will be raised by sender</param>
        /// <param name="e">Parameters of event data</param>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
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

            // This runs once, on the first CanExecute query, because the runtime helper can only
            // be reached through the DataContext after construction.
            if (!this.GuiInitialized)
            {
                this.GuiInitialized = true;
                EnabledControls(runtimeHelper.IsControlAllowed);
            }

            if (e.Command == CommandLibrary.CommandApply || e.Command == CommandLibrary.CommandOk)
            {
                // Apply and OK stay disabled while control is not allowed, while an input is
                // invalid, or while IsBusy is set.
                e.CanExecute = runtimeHelper.IsControlAllowed && this.ValidateValues() && !this.IsBusy;
            }
        }

        /// <summary>
        /// Logical if CommandBinding is executed.
        /// </summary>
        /// <param name="sender">The event will be raised by sender</param>
        /// <param name="e">Parameters of event data</param>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            // Validation is repeated here because the command can run before CanExecute is queried
            // again; it also guarantees the depth parses below.
            if (!this.ValidateValues())
            {
                return;
            }

            // float.Parse and int.Parse use the current culture, the same as the TryParse calls in
            // ValidateValues.
            float newDepth = float.Parse(textBox_Move_Depth.Text);

            int moduleID = this.ModuleIndex;
            int position_type = comboBx_Move_Position_Type.SelectedIndex;
            int position_needle = comboBx_Move_Position_Needle.SelectedIndex;
            string rack_type = comboBx_Move_SRack.Text;
            string row = textBox_Move_Row.Text;
            // When a wash or waste position is chosen, ValidateValues does not check the column,
            // and the column box may be empty; the column is then sent as 0, which the device
            // driver does not use for those positions.
            int column;
            int.TryParse(textBox_Move_Column.Text, out column);

            moveData.PositionType = position_type;
            moveData.Column = column;
            moveData.Depth = newDepth;
            moveData.Row = row;
            moveData.NeedlePosition = position_needle;

            // The IDs are the device's parameter slots; the position type and needle position
            // are combo indexes, so the item order in their lists is what the device receives.
            List<CommandParam> commandParams = new List<CommandParam>
            {
                new CommandParam((int)AliasDevicePropertySet.MoveRackPositionType, position_type, CommandParam.ParamValueType.Integer),
                new CommandParam((int)AliasDevicePropertySet.MovePlatePosition, rack_type, CommandParam.ParamValueType.String),
                new CommandParam((int)AliasDevicePropertySet.MoveRackRow, row, CommandParam.ParamValueType.String),
                new CommandParam((int)AliasDevicePropertySet.MoveRackColumn, column, CommandParam.ParamValueType.Integer),
                new CommandParam((int)AliasDevicePropertySet.MoveNeedlePosition, position_needle, CommandParam.ParamValueType.Integer),
                new CommandParam((int)AliasDevicePropertySet.MoveNeedleDepth, newDepth, CommandParam.ParamValueType.Integer)
            };

            var moveCommand = new DirectCommand(Guid.Empty, "Move", DeviceID, moduleID, commandParams);
            // The move is sent through TurnModuleOnOff as a DirectCommand named "Move" addressed
            // to DeviceID and the module index.
            statusPlugIn.TurnModuleOnOff(moveCommand);

            // Apply keeps the dialog open for further moves; OK closes it after sending.
            if (e.Command == CommandLibrary.CommandOk)
            {
                ParentWindow.Close();
            }
        }

        /// <summary>
        /// Gets the observable collection of the needle position types.
        /// </summary>
        /// <returns>Observable collection of string.</returns>
        private static ObservableCollection<string> GetNeedlePositions()
        {
            // The item order is important as the index of these values will be sent to the device
            var positions = new ObservableCollection<string>
            {
                Resource.Enum_TTAliasMoveEnum_Needle_Home_Position, 
                Resource.Enum_TTAliasMoveEnum_Needle_Work_Position
            };

            // Home is index 0 and Work is index 1; the position type handler selects Work by index
            // 1.
            return positions;
        }

        /// <summary>
        /// Enables or disables the position type selection.
        /// </summary>
        /// <param name="enabled"> Y/n. if TRUE the control is enabled.</param>
        private void EnabledControls(bool enabled)
        {
            // Only the position type combo follows the control permission; the other fields are
            // enabled by the selection handlers.
            comboBx_Move_Position_Type.IsEnabled = enabled;
        }

        /// <summary>
        /// Gets the maximum vials supported in one row of the rack.
        /// </summary>
        /// <param name="trayType">Type of the tray.</param>
        /// <returns>
        /// The maximum vials according the tray type.
        /// </returns>
        private int GetMaxVials(string trayType)
        {
            // An unrecognised name, or a rack type not handled by the switch, returns 0, which the
            // constructor treats as having no vial limit.
            int maxVial = 0;
            RackType rackType;
            if (Enum.TryParse(trayType, out rackType))
            {
                switch (rackType)
                {
                    case RackType.None: maxVial = 0; break;
                    case RackType.Vials12: maxVial = 4; break;
                    case RackType.Vials48: maxVial = 8; break;
                    case RackType.Well96Low: case RackType.Well96High: maxVial = 12; break;
                    case RackType.Well384Low: maxVial = 24; break;
                }
            }

            return maxVial;
        }

        /// <summary>
        /// Gets the move position types.
        /// </summary>
        /// <returns>List of move position types.</returns>
        private ObservableCollection<string> GetMovePositionTypes()
        {
            // The list order is the position type value sent to the device, and
            // PositionTypeSelectionChanged compares the rack entry by its text.
            var positionTypes = new ObservableCollection<string>
            {
                Resource.Enum_TTAliasMoveEnum_RackPosition, // Value 0
                Resource.Enum_TTAliasMoveEnum_WashPosition, // Value 1
                Resource.Enum_TTAliasMoveEnum_WastePosition // Value 2
            };

            return positionTypes;
        }

        /// <summary>
        /// Gets the move rack positions.
        /// </summary>
        /// <returns>List of the move rack positions.</returns>
        private ObservableCollection<string> GetMoveRackPositions()
        {
            // The list holds only the racks reported as available, so a rack's index here is not a
            // fixed value; the rack is sent to the device by its text.
            var rackPositions = new ObservableCollection<string>();
            if (moveData.LeftRackAvailable)
            {
                rackPositions.Add(PlatePosition.Left.ToString()); // Left: Value 10
            }

            if (moveData.RightRackAvailable)
            {
                rackPositions.Add(PlatePosition.Right.ToString()); // Right: Value 1
            }

            return rackPositions;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmd_Need_Position.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void NeedlePositionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selcted needle position is Work, the depth field can be edited
            textBox_Move_Depth.IsEnabled = e.AddedItems[0].ToString() == Resource.Enum_TTAliasMoveEnum_Needle_Work_Position;
            // Choosing Work resets the depth to 6, the top of the 2 to 6 range bound in
            // UpdateDefaultValues, before the user edits it.
            if (e.AddedItems[0].ToString() == Resource.Enum_TTAliasMoveEnum_Needle_Work_Position)
            {
                // Reset the depth position to 6 by work position
                moveData.Depth = 6f;
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmb_AliasMove_Pos_Type.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void PositionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count != 0)                                 // Select from item
            {
                // This flag decides whether ValidateValues checks the row, the column and the
                // depth binding error.
                this.rackPositionIsSelected = e.AddedItems[0].ToString() == Resource.Enum_TTAliasMoveEnum_RackPosition;

                if (!this.rackPositionIsSelected )                        // Position other than PlatePosition is selected
                {
                    // Wash and waste positions always use the Work needle position. Setting the
                    // index raises NeedlePositionSelectionChanged, which enables the depth box;
                    // the line that disables it below runs afterwards.
                    comboBx_Move_Position_Needle.SelectedIndex = 1;         // Work position
                    moveData.Depth = 6f;                                    // Reset the depth position to 6 by work position
                }

                comboBx_Move_SRack.IsEnabled = this.rackPositionIsSelected;
                textBox_Move_Row.IsEnabled = this.rackPositionIsSelected;
                textBox_Move_Column.IsEnabled = this.rackPositionIsSelected;
                comboBx_Move_Position_Needle.IsEnabled = this.rackPositionIsSelected;
                // The rack, row, column, needle and depth fields can only be edited for a rack
                // position.
                textBox_Move_Depth.IsEnabled = this.rackPositionIsSelected;
            }
        }

        /// <summary>
        /// Event SelectionChanged for selection of popup details list
        /// Handles the SelectionChanged event of the cmd_Rack_Type.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void RackTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count != 0)                                 // Select from item
            {
                BindingExpression dummy = textBox_Move_Row.GetBindingExpression(TextBox.TextProperty);
                if (dummy != null)
                {
                    var source = dummy.DataItem as AliasMoveDataSource;
                    if (source != null)
                    {
                        if (e.AddedItems[0].ToString() == Resource.Enum_TTAliasMoveEnum_RackLeft)              // Left is selected
                        {
                            // maxVialsRow is the left rack's limit whenever a left rack is
                            // present.
                            source.MaxVial = maxVialsRow;
                        }
                        else if (e.AddedItems[0].ToString() == Resource.Enum_TTAliasMoveEnum_RackRight)         // Right is selected
                        {
                            source.MaxVial = GetMaxVials(moveData.RightRackType.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raise a log entry message with a warning or error.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMessageInLocalLanguage">The Error message in local language.</param>
        /// <param name="errorMessageInEnglish">The Error message in English.</param>
        private void RaiseLogError(
            AgilentTypes.ELogErrorCodes errorCode,
            string errorMessageInLocalLanguage,
            string errorMessageInEnglish)
        {
            Trace.WriteLine(
                string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));

            // LogEntry starts with an empty delegate, so it can be raised with no subscribers.
            this.LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        /// <summary>
        /// Event for RuntimeHelper Property Changed.
        /// </summary>
        /// <param name="sender">The event will be raised by sender.</param>
        /// <param name="e">Parameters of event data.</param>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This makes WPF query CanExecute again, so Apply and OK follow changes to
            // IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Updates the default values according to the move data.
        /// </summary>
        private void UpdateDefaultValues()
        {
            // This runs before the position type list is filled, so this index is not applied; the
            // constructor selects the rack entry once the list is set.
            comboBx_Move_Position_Type.SelectedIndex = this.moveData.PositionType;

            // The row is entered as text, for example a letter, and checked against the text
            // bounds MinRow and MaxRow.
            CreateLiteralTextBinding(textBox_Move_Row, "Row", moveData.MinRow, moveData.MaxRow);

            CreateNumberTextBinding(textBox_Move_Column, "Column", moveData.MinColumn, moveData.MaxColumn, 1, "F0");
            // Depth is limited to 2 to 6 in steps of 0.5 and shown with one decimal, for example
            // 4.5.
            CreateNewBinding(textBox_Move_Depth, moveData, "Depth", 2, 6, 0.5, "F1");
        }

        /// <summary>
        /// Create binding for literal textbox
        /// </summary>
        /// <param name="textBox">The relevant text box</param>
        /// <param name="propertyName">name of the property in AliasMoveData</param>
        /// <param name="min">The low bound</param>
        /// <param name="max">The high bound</param>
        private void CreateLiteralTextBinding(TextBox textBox, string propertyName, string min, string max)
        {
            var textBinding = new Binding
            {
                Path = new PropertyPath(typeof(AliasMoveData).GetProperty(propertyName)),
                Source = this.moveData,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            // DataSource is passed so the rule can read values from moveData, such as MaxVial,
            // when it validates.
            var dataField = new ModuleLiteralRangeRule
            {
                Min = min,
                Max = max,
                DataSource = moveData
            };

            textBinding.ValidationRules.Add(dataField);

            // Bind the textbox to the property in the validation module     
            textBox.SetBinding(TextBox.TextProperty, textBinding);
        }

        /// <summary>
        /// Creates a new binding.
        /// </summary>
        /// <param name="textBox">Text box to bind</param>
        /// <param name="aliasMoveDataSource">The alias move data</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="step">The step value</param>
        /// <param name="format">The output format of the value</param>
        /// <param name="valueType">Value type</param>
        /// <param name="excludedValue">Excluded values</param>
        private void CreateNewBinding(
            TextBox textBox, 
            AliasMoveData aliasMoveDataSource, 
            string propertyName, 
            double min, 
            double max, 
            double step, 
            string format,
            ModuleRangeRule.RangeValueType valueType = ModuleRangeRule.RangeValueType.UnKnown,
            double excludedValue = 999999)
        {
            var textBinding = new Binding
            {
                StringFormat = format,
                Path = new PropertyPath(typeof(AliasMoveData).GetProperty(propertyName)),
                Source = aliasMoveDataSource,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            var dataField = new ModuleRangeWithStepRule
            {
                Min = min,
                Max = max,
                Step = step,
                Format = format,
                DataSource = aliasMoveDataSource,
                ValueType = valueType,
                ExcludedValue = excludedValue
            };

            textBinding.ValidationRules.Add(dataField);

            // Bind the textbox to the property in the validation module     
            textBox.SetBinding(TextBox.TextProperty, textBinding);
        }

        /// <summary>
        /// Creates a new binding.
        /// </summary>
        /// <param name="textBox">Text box to bind</param>
        /// <param name="propertyName">The property name</param>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="step">The step value</param>
        /// <param name="format">The output format of the value</param>
        /// <param name="valueType">Value type</param>
        /// <param name="excludedValue">Excluded values</param>
        private void CreateNumberTextBinding(
            TextBox textBox,
            string propertyName,
            double min,
            double max,
            double step,
            string format,
            ModuleRangeRule.RangeValueType valueType = ModuleRangeRule.RangeValueType.UnKnown,
            double excludedValue = 999999)
        {
            var textBinding = new Binding
            {
                StringFormat = format,
                Path = new PropertyPath(typeof(AliasMoveData).GetProperty(propertyName)),
                Source = moveData,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            var dataField = new ModuleRangeWithStepRule
            {
                Min = min,
                Max = max,
                Step = step,
                Format = format,
                DataSource = null,
                ValueType = valueType,
                ExcludedValue = excludedValue
            };

            textBinding.ValidationRules.Add(dataField);

            // Bind the textbox to the property in the validation module     
            textBox.SetBinding(TextBox.TextProperty, textBinding);
        }

        /// <summary>
        /// User Control Loaded event.
        /// </summary>
        /// <param name="sender">The event will be raised by sender.</param>
        /// <param name="e">Parameters of event data.</param>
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

            // The handler is added each time the control loads and is never removed.
            runtimeHelper.PropertyChanged += this.RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Validates the values.
        /// </summary>
        /// <returns>The status of the validation.</returns>
        private bool ValidateValues()
        {
            float fDepth;
            // This runs on every CanExecute query, so any text that does not parse as a number
            // disables Apply and OK.
            if (!float.TryParse(textBox_Move_Depth.Text, out fDepth))
            {
                return false;
            }

            // If move to PlatePosition, column and row values needed to be the valid input
            if (this.rackPositionIsSelected)                                                        
            { 
                // The parsed column value is not used; only whether it parses matters here.
                int number;         // Dummy to check intager value

                if (!int.TryParse(textBox_Move_Column.Text, out number) || 
                    String.IsNullOrEmpty(textBox_Move_Row.Text))
                {
                    return false;
                }

                // The depth range error is only checked when a rack position is selected; for wash
                // or waste the depth only needs to parse.
                BindingExpression dummy = textBox_Move_Depth.GetBindingExpression(TextBox.TextProperty);
                if (dummy != null && dummy.HasError)
                {
                    if (dummy.ValidationError != null)
                    {
                        this.RaiseLogError(
                            AgilentTypes.ELogErrorCodes.ErrorManualCommandUI, 
                            Resource.Info_Validate_Values,
                            @"Depth value out of range: " + dummy.ValidationError.ErrorContent);
                    }

                    return false;
                }

                dummy = textBox_Move_Row.GetBindingExpression(TextBox.TextProperty);
                if (dummy != null && dummy.HasError)
                {
                    if (dummy.ValidationError != null)
                    {
                        this.RaiseLogError(
                            AgilentTypes.ELogErrorCodes.ErrorManualCommandUI,
                            Resource.Info_Validate_Values,
                            @"Row value out of range: " + dummy.ValidationError.ErrorContent);
                    }

                    return false;
                }
            }

            return true;
        }
    }
}
