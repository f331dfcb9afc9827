/*
 * Lets a user assign a rack type to the left and right tray positions and send both as one
 * AssignWellPlates direct command. Two combo boxes share the six rack choices, show their
 * descriptions, and start at the types held in TrayData. Each selection change writes the chosen
 * type back into TrayData and runs ValidateSelections. Its result in validSelection gates Apply,
 * OK and the send. A runtime helper property change forces a command requery, which refreshes both
 * CanExecute and whether the combo boxes are enabled.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Alias.DataBinding;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    /// <summary>
    /// Interaction logic for TrayAssignManualControlUI.xaml
    /// </summary>
    public partial class TrayAssignManualControlUI : UserControl,
        Agilent.RapidControl.UI.StatusInterfaces.IRCUIStatusBaseEvents, ICommandBinding
    {
        #region Fields

        /// <summary>
        /// Placed in the direct command as its device id.
        /// </summary>
        private const int DeviceID = 1;

        /// <summary>
        /// Starts true so Apply and OK can be enabled before any selection change; only
        /// ValidateSelections changes it.
        /// </summary>
        private bool validSelection = true;

        #endregion Fields

        #region Events

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest =
             new DriverRequestEventHandler((string[] listeningDevices, ref IRCDriverRequest[] request) =>
             { });

        public event LogEntryEventHandler LogEntry = new LogEntryEventHandler((c, d) => { });

        #endregion Events

        #region Constructors

        /// <summary>
        /// dataSource and both of its racks must be non-null, since UpdateDefaultValues reads their
        /// types at once.
        /// </summary>
        public TrayAssignManualControlUI(object dataContext, AliasTrayDataSource dataSource)
        {
            this.InitializeComponent();
            this.DataContext = dataContext;

            this.TrayData = dataSource;

            this.UpdateDefaultValues();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns a new list on every read, always in this order. UpdateDefaultValues relies on
        /// that order, so an index found in one copy matches the same entry in the copy used as
        /// ItemsSource.
        /// </summary>
        public List<TraySelection> AllRackTypes
        {
            get
            {
                return new List<TraySelection>()
                {
                    new TraySelection(RackType.None),
                    new TraySelection(RackType.Vials12),
                    new TraySelection(RackType.Vials48),
                    new TraySelection(RackType.Well96Low),
                    new TraySelection(RackType.Well96High),
                    new TraySelection(RackType.Well384Low),
                };
            }
        }

        public bool IsBusy { get; set; }

        public int ModuleIndex { get; set; }

        public Window ParentWindow { get; set; }

        public AliasTrayDataSource TrayData { get; set; }

        #endregion Properties

        #region Methods

        #region GUI Events

        /// <summary>
        /// If the data context, runtime helper or TrayData is missing, the method returns early and
        /// leaves CanExecute false. Otherwise Apply and OK need control to be allowed, a valid pair
        /// of racks, and IsBusy false.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var parentWindow = DataContext as StatusPlugIn;
            if (parentWindow == null) return;
            var runtimeHelper = parentWindow.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;

            if (TrayData == null) return;
            EnabledControls(runtimeHelper.IsControlAllowed);

            if (Equals(e.Command, CommandLibrary.CommandApply) || Equals(e.Command, CommandLibrary.CommandOk))
            {
                e.CanExecute = runtimeHelper.IsControlAllowed && validSelection && !IsBusy;
            }
        }

        /// <summary>
        /// Example: left Vials48 and right None pass validation, so the command carries Vials48 for
        /// the left and None for the right. OK also closes ParentWindow, which must be set by then.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var statusPlugIn = DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;

            // An invalid pair sends nothing, and OK does not close the window.
            if (!validSelection) return;
            var parameters = new List<CommandParam>()
            {
                new CommandParam((int)AliasDevicePropertySet.RackLeftType, this.TrayData.LeftRack.AliasRackType, CommandParam.ParamValueType.Enum),
                new CommandParam((int)AliasDevicePropertySet.RackRightType, this.TrayData.RightRack.AliasRackType,CommandParam.ParamValueType.Enum)
            };
            string directCommandId = "AssignWellPlates";
            int moduleIndex = this.ModuleIndex;
            var command = new DirectCommand(new Guid(), directCommandId, DeviceID, moduleIndex, parameters);
            statusPlugIn.TurnModuleOnOff(command);
            if (Equals(e.Command, CommandLibrary.CommandOk))
            {
                ParentWindow.Close();
            }
        }

        /// <summary>
        /// Name is the enum member name, so parsing it gives back the same RackType. The
        /// TraySelection already in TrayData is updated in place, not replaced.
        /// </summary>
        private void ComboBoxLeftRackSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change with no added item, such as clearing the selection, leaves TrayData
            // untouched.
            if (e.AddedItems.Count == 0) return;
            var newSelection = (e.AddedItems[0] as TraySelection);
            if (newSelection == null) return;
            TrayData.LeftRack.AliasRackType = (RackType)System.Enum.Parse(typeof(RackType), newSelection.Name);
            ValidateSelections();
        }

        private void ComboBoxRightRackSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;
            var newSelection = (e.AddedItems[0] as TraySelection);
            if (newSelection == null) return;
            TrayData.RightRack.AliasRackType = (RackType)System.Enum.Parse(typeof(RackType), newSelection.Name);
            ValidateSelections();
        }

        /// <summary>
        /// Only the two combo boxes follow IsControlAllowed; the error marks are not affected.
        /// </summary>
        private void EnabledControls(bool enabled)
        {
            if (this.TrayData == null) return;
            this.ComboBox_LeftRack.IsEnabled = enabled;
            this.ComboBox_RightRack.IsEnabled = enabled;
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Example: with LeftRack at None, FindIndex returns 0 and the first entry is selected. A
        /// type missing from the list gives -1, which leaves the box with no selection.
        /// </summary>
        private void UpdateDefaultValues()
        {
            this.ComboBox_LeftRack.ItemsSource = this.AllRackTypes;
            this.ComboBox_LeftRack.DisplayMemberPath = "Description";
            int typeIndex = this.AllRackTypes.FindIndex((t) => { return t.AliasRackType == TrayData.LeftRack.AliasRackType; });
            this.ComboBox_LeftRack.SelectedIndex = typeIndex;

            this.ComboBox_RightRack.ItemsSource = this.AllRackTypes;
            this.ComboBox_RightRack.DisplayMemberPath = "Description";
            typeIndex = this.AllRackTypes.FindIndex((t) => { return t.AliasRackType == TrayData.RightRack.AliasRackType; });
            this.ComboBox_RightRack.SelectedIndex = typeIndex;
        }

        /// <summary>
        /// Without this subscription, changes on the runtime helper would not refresh button and
        /// combo box states until WPF requeries for some other reason.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = DataContext as StatusPlugIn;
            if (parentWindow == null) return;
            var runtimeHelper = parentWindow.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper == null) return;
            runtimeHelper.PropertyChanged += new PropertyChangedEventHandler(RuntimeHelperPropertyChanged);
        }

        /// <summary>
        /// Accepts a selection when both sides hold the same known type, or when exactly one side
        /// is None. It rejects two different known types (both marked) and both sides
        /// None (right marked). The second inner check for None on the left can never be
        /// true, so the left mark is never set on its own.
        /// </summary>
        private void ValidateSelections()
        {
            // Both marks start false, so each call clears marks left by the previous selection
            // before it sets new ones.
            bool rightError = false;
            bool leftError = false;
            if (TrayData.LeftRack.AliasRackType == TrayData.RightRack.AliasRackType && TrayData.LeftRack.AliasRackType != RackType.None && TrayData.RightRack.AliasRackType != RackType.None)
            {
                this.validSelection = true;
            }
            else if (TrayData.LeftRack.AliasRackType == RackType.None)
            {
                if (TrayData.RightRack.AliasRackType == RackType.None)
                {
                    this.validSelection = false;
                    rightError = true;
                }
                else
                {
                    this.validSelection = true;
                }
            }
            else if (TrayData.RightRack.AliasRackType == RackType.None)
            {
                if (TrayData.LeftRack.AliasRackType == RackType.None)
                {
                    this.validSelection = false;
                    leftError = true;
                }
                else
                {
                    this.validSelection = true;
                }
            }
            else
            {
                this.validSelection = false;
                rightError = leftError = true;
            }
            // Hidden keeps the marks' layout space, so showing them does not shift the other
            // controls.
            this.RightRackError.Visibility = rightError ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            this.LeftRackError.Visibility = leftError ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        #endregion GUI Events
        #endregion Methods
    }
}
