/*
 * Drives a WPF dialog that sends one Move command to a device module. The constructor fills the
 * three combo boxes with localized strings. When the status plug-in reports a maximum vial, the
 * constructor hands that limit to the object behind the vial text box's binding. Assigning
 * MoveData copies its values into the controls, and the position-type and lift selections then
 * enable or disable the vial, external-position and depth inputs. Apply/OK are allowed only with
 * control permission, valid bindings and IsBusy false; executing them parses the inputs, writes
 * them back into MoveData and passes a DirectCommand to the plug-in. A PropertyChanged
 * subscription made on load makes WPF requery the commands when permission changes.
 */
using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Flamingo.DataBinding;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.Flamingo.ManualControlUI
{
    /// <summary>
    /// Interaction logic for MoveManualControlUI.xaml
    /// </summary>
    public partial class MoveManualControlUI : UserControl, IRCUIStatusBaseEvents, IRCIFBase, ICommandBinding
    {
		#region Constants
		/// <summary>
		/// Device id placed in every Move DirectCommand; the pump dialog sends 0 instead.
		/// </summary>
		const int DeviceID = 1;
		#endregion Constants

		#region Fields

		/// <summary>
		/// Backing store for MoveData. UpdateDefaultValues reads it, and each executed command
		/// overwrites it field by field, so the caller's object ends up holding the last values
		/// sent.
		/// </summary>
		private MoveData _moveData;

		private Color _color = Color.FromRgb(209, 215, 225);

		#endregion Fields

		#region enum
		/// <summary>
		/// Cast from comboBx_Move_Position_Type.SelectedIndex; the values must follow the order in
		/// which GetMovePositionTypes adds its items.
		/// </summary>
		private enum RackPositionType
		{
			RackPosition = 0,
			ExternalPosition = 1
		}

		/// <summary>
		/// Cast from comboBx_Move_Lift_Position.SelectedIndex, in the order of
		/// GetMoveLiftPositions; only UserDefined enables the depth box.
		/// </summary>
		private enum LiftPosition
		{
			Home = 0,
			Work = 1,
			UserDefined = 2
		}

		private enum ExternalPositionType
		{
			Rinse = 0,
			Disposal = 1,
			Special = 2,
			Standard = 3
		}
		#endregion enum
		#region Construction

		public MoveManualControlUI(object dataContext)
        {
            InitializeComponent();
			DataContext = dataContext;

			// When the data context is not a StatusPlugIn, the vial limit is skipped, but the
			// combo boxes are still filled below.
			StatusPlugIn statusPlugIn = dataContext as StatusPlugIn;
			if (statusPlugIn != null)
			{
				// This is a direct cast, so a header object of another type throws
				// InvalidCastException, unlike the as-casts around it.
				DeviceHeaderInformation deviceHeaderInformation = (DeviceHeaderInformation)statusPlugIn.DeviceHeaderInformation;
				if (deviceHeaderInformation != null)
				{
					
					// A null result leaves the binding source's existing MaxVial in place.
					int? vialArmCount = deviceHeaderInformation.ConfigurationObject.GetMaxVial();

					if (vialArmCount.HasValue)
					{
						// The limit is set on the MoveDataSource that the vial Text binding points
						// at, not on the text box itself.
						var bindingExpression = textBox_Move_Vial.GetBindingExpression(TextBox.TextProperty);
						if (bindingExpression != null)
						{
							var dataSource = bindingExpression.DataItem as MoveDataSource;
							if (dataSource != null)
								dataSource.MaxVial = vialArmCount.Value;
						}

					}
				}
			}
			// Items are plain strings, so SelectedItem is matched against the same resource string
			// that the list contains.
			comboBx_Move_Position_Type.ItemsSource = GetMovePositionTypes();
			comboBx_Move_Position_Type.SelectedItem = Resource.Enum_TTMoveEnum_RackPosition;
			comboBx_Move_External_Position.ItemsSource = GetMoveExternalPositionTypes();
			comboBx_Move_External_Position.SelectedItem = Resource.Enum_TTMoveEnum_External_Position_Rinse;
			comboBx_Move_Lift_Position.ItemsSource = GetMoveLiftPositions();
			comboBx_Move_Lift_Position.SelectedItem = Resource.Enum_TTMoveEnum_LiftHome;
		}

		#endregion Construction

		#region Public/Protected Events

		/// <summary>
        /// Event to ask for an driver request.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate(string[] args, ref IRCDriverRequest[] ret) { };

        /// <summary>
        /// Event occur when an log entry shows up.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate(String logEntryTexteInLocalLanguage, String logEntryTextInEnglish) { };

        #endregion Public/Protected Events

        #region Public/Protected Properties

		/// <summary>
		/// Set from outside and read only in CommandBindingCanExecute, where true blocks Apply and
		/// OK.
		/// </summary>
		public bool IsBusy { get; set; }

        /// <summary>
        /// Gets or sets the module index
        /// </summary>
        public int ModuleIndex { get; set; }

		/// <summary>
		/// The setter pushes the values into the controls at once. It must not be given null,
		/// because UpdateDefaultValues dereferences the object and so does the executed handler.
		/// </summary>
		public MoveData MoveData
		{
			get { return _moveData; }
			set
			{
				_moveData = value;
				UpdateDefaultValues();
			}
		}

        /// <summary>
        /// Gets or sets the parent window
        /// </summary>
        public Window ParentWindow { get; set; }

        #endregion Public/Protected Properties

        #region Private Properties

        /// <summary>
        /// Makes EnabledControls run once, on the first CanExecute query that finds both a plug-in
        /// and a runtime helper.
        /// </summary>
        private bool GuiInitialized { get; set; }

        #endregion Private Properties

        #region Public/Protected Methods

        /// <summary>
        /// Returning early leaves e.CanExecute at its default of false. Commands other than Apply
        /// and OK are left unchanged.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
                    return;

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
                    return;

            if (!GuiInitialized)
            {
                GuiInitialized = true;
                // Later changes to IsControlAllowed do not re-run this step; only CanExecute
                // follows them.
                EnabledControls(runtimeHelper.IsControlAllowed);
            }

            if ((e.Command == CommandLibrary.CommandApply) || (e.Command == CommandLibrary.CommandOk))
			{
				// ValidateValues logs each binding error it finds, so an invalid value is logged
				// again on every requery.
				e.CanExecute = runtimeHelper.IsControlAllowed && ValidateValues() && (!IsBusy);
			}
        }

        /// <summary>
        /// Every failed check returns silently: nothing is sent and the window stays open.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
				return;

            if (!ValidateValues())
				return;

			int depth, vial;
            // A text that does not parse as a plain integer ends the handler.
            if (!int.TryParse(textBox_Move_Depth.Text, out depth))
				return;

			if (!int.TryParse(textBox_Move_Vial.Text, out vial))
				return;

			int moduleIndex = ModuleIndex;
			// SelectedIndex goes to the device unchanged, so the combo order must match the device
			// values. With nothing selected, the index is -1.
			int positionType = comboBx_Move_Position_Type.SelectedIndex;
			int liftPosition = comboBx_Move_Lift_Position.SelectedIndex;
			// The device counts external positions from 1. Example: Rinse at index 0 is sent as 1,
			// and Standard at index 3 is sent as 4.
			int externalPosition = comboBx_Move_External_Position.SelectedIndex + 1; //Range is 1..4

			// Written back before sending, so MoveData holds these values even if the command
			// itself fails.
			_moveData.PositionType = positionType;
			_moveData.ExternalPosition = externalPosition;
			_moveData.LiftPosition = liftPosition;
			_moveData.Vial = vial;
			_moveData.Depth = depth;

			// Each parameter is keyed by its FlamingoDevicePropertySet id, and all five are sent
			// as integers.
			var commandParamList = new System.Collections.Generic.List<CommandParam>
										{
											new CommandParam((int)FlamingoDevicePropertySet.MovePositionType, positionType, CommandParam.ParamValueType.Integer),
											new CommandParam((int)FlamingoDevicePropertySet.MoveExternalPosition, externalPosition, CommandParam.ParamValueType.Integer),
											new CommandParam((int)FlamingoDevicePropertySet.MoveLiftPosition, liftPosition, CommandParam.ParamValueType.Integer),
											new CommandParam((int)FlamingoDevicePropertySet.MoveDepth, depth, CommandParam.ParamValueType.Integer),
											new CommandParam((int)FlamingoDevicePropertySet.MoveVial, vial, CommandParam.ParamValueType.Integer),
										};

			// The Move command goes through TurnModuleOnOff, the same plug-in call the pump dialog
			// uses.
			var directCommand = new DirectCommand(new Guid(), "Move", DeviceID, moduleIndex, commandParamList);
			statusPlugIn.TurnModuleOnOff(directCommand);

            // Only OK closes the window; Apply keeps it open for another move. ParentWindow must
            // be set before OK is used.
            if (e.Command == CommandLibrary.CommandOk)
            {
                ParentWindow.Close();
            }
        }

        #endregion Public/Protected Methods

        #region Non-Public Methods

		/// <summary>
		/// The order of these items defines the SelectedIndex values that are sent as the lift
		/// position: Home 0, Work 1, UserDefined 2.
		/// </summary>
		private static ObservableCollection<string> GetMoveLiftPositions()
		{
			var items = new ObservableCollection<string>();
			items.Add(Resource.Enum_TTMoveEnum_LiftHome);
			items.Add(Resource.Enum_TTMoveEnum_LiftWork);
			items.Add(Resource.Enum_TTMoveEnum_LiftUserDefined);
			return items;
		}

		/// <summary>
		/// Index 0 is a rack position and 1 an external position, matching RackPositionType.
		/// </summary>
		private static ObservableCollection<string> GetMovePositionTypes()
		{
			var items = new ObservableCollection<string>();
			items.Add(Resource.Enum_TTMoveEnum_RackPosition);
			items.Add(Resource.Enum_TTMoveEnum_ExternalPosition);
			return items;
		}

		/// <summary>
		/// Index 0 to 3, which CommandBindingExecuted shifts to 1 to 4.
		/// </summary>
		private static ObservableCollection<string> GetMoveExternalPositionTypes()
		{
			var items = new ObservableCollection<string>();
			items.Add(Resource.Enum_TTMoveEnum_External_Position_Rinse);
			items.Add(Resource.Enum_TTMoveEnum_External_Position_Disposal);
			items.Add(Resource.Enum_TTMoveEnum_External_Position_Special);
			items.Add(Resource.Enum_TTMoveEnum_External_Position_Standard);
			return items;
		}

		/// <summary>
		/// Home and Work use fixed depths, so only UserDefined lets the user type one. An index
		/// that matches no case, such as -1, leaves the box as it is.
		/// </summary>
		private void ComboBx_Move_Lift_Position_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			switch((LiftPosition)comboBx_Move_Lift_Position.SelectedIndex)
			{
				case LiftPosition.Home:
					textBox_Move_Depth.IsEnabled = false;
					break;
				case LiftPosition.Work:
					textBox_Move_Depth.IsEnabled = false;
					break;
				case LiftPosition.UserDefined:
					textBox_Move_Depth.IsEnabled = true;
					break;
			}
		}

		/// <summary>
		/// A rack move uses a vial and no external position; an external move is the opposite, and
		/// its depth is always disabled.
		/// </summary>
		private void ComboBx_Move_Position_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			switch ((RackPositionType)comboBx_Move_Position_Type.SelectedIndex)
			{
				case RackPositionType.RackPosition:
					comboBx_Move_External_Position.IsEnabled = false;
					textBox_Move_Vial.IsEnabled = true;
					comboBx_Move_Lift_Position.IsEnabled = true;
					// Re-runs the lift rule so that the depth box follows the current lift choice
					// after switching back from an external position.
					ComboBx_Move_Lift_Position_SelectionChanged(comboBx_Move_Lift_Position, e);
					break;
				case RackPositionType.ExternalPosition:
					comboBx_Move_External_Position.IsEnabled = true;
					textBox_Move_Vial.IsEnabled = false;
					comboBx_Move_Lift_Position.IsEnabled = true;
					textBox_Move_Depth.IsEnabled = false;
					break;
			}
		}

		private void ComboBx_MoveMove_External_Position_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{

		}

        /// <summary>
        /// Covers only the two combo boxes; the vial, depth and external-position inputs are
        /// governed by the selection handlers.
        /// </summary>
        private void EnabledControls(bool enabled)
        {
            comboBx_Move_Position_Type.IsEnabled = enabled;
            comboBx_Move_Lift_Position.IsEnabled = enabled;
        }

        /// <summary>
        /// The error code goes only to the trace output; LogEntry listeners receive just the two
        /// message texts.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, String errorMessageInLocalLanguage, String errorMessageInEnglish)
        {
            Trace.WriteLine(string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish));
            LogEntry(errorMessageInLocalLanguage, errorMessageInEnglish);
        }

        //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
        private void RuntimeHelperPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forces WPF to re-evaluate CanExecute, so the Apply and OK buttons follow the new
            // IsControlAllowed value.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The combo SelectedIndex assignments rely on the stored values matching the list orders.
        /// "N0" formats with the current culture's group separator, for example 1200 as "1,200" in
        /// en-US.
        /// </summary>
        private void UpdateDefaultValues()
        {
			comboBx_Move_Position_Type.SelectedIndex = _moveData.PositionType;
			comboBx_Move_Lift_Position.SelectedIndex = _moveData.LiftPosition;
			// Reverses the +1 shift used when sending: a stored 1 selects index 0 (Rinse).
			comboBx_Move_External_Position.SelectedIndex = _moveData.ExternalPosition - 1; //EnumMapping 

			textBox_Move_Vial.Text = _moveData.Vial.ToString("N0");
			textBox_Move_Depth.Text = _moveData.Depth.ToString("N0");
		}

        //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            StatusPlugIn statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null)
            {
                return;
            }

            RuntimeHelper runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null)
            {
                return;
            }
            //Needed for binding CanExecute after RuntimeHelper has been changed eg. login/logoff
            runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        /// <summary>
        /// Checks depth first and then vial. The first binding with an error is logged and gives
        /// false, and a missing binding counts as valid.
        /// </summary>
        private bool ValidateValues()
        {
			var binding = textBox_Move_Depth.GetBindingExpression(TextBox.TextProperty);

			if ((binding != null) && binding.HasError)
			{
				if (binding.ValidationError != null)
				{
					RaiseLogError(ELogErrorCodes.ModouleDriverFailed, Resource.Info_Validate_Values, "Depth value out of range: " + binding.ValidationError.ErrorContent);
				}
				return false;
			}

			binding = textBox_Move_Vial.GetBindingExpression(TextBox.TextProperty);

			if ((binding != null) && binding.HasError)
			{
				if (binding.ValidationError != null)
				{
					RaiseLogError(ELogErrorCodes.ModouleDriverFailed, Resource.Info_Validate_Values, "Vial value out of range: " + binding.ValidationError.ErrorContent);
				}
				return false;
			}

			return true;
        }

        #endregion Non-Public Methods
    }
}
