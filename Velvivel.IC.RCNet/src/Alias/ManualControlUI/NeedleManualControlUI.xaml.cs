namespace Velvivel.IC.RCNet.Alias.ManualControlUI
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.UI.StatusInterfaces;
    using Velvivel.IC.RCNet.Generic.ManualControlUI;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Properties;
    using Velvivel.IC.RCNet.PlugIn;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AgilentTypes = Agilent.RapidControl.Types;

    /// <summary>
    /// Interaction logic for NeedleManualControlUI.xaml.
    /// </summary>
    public partial class NeedleManualControlUI : UserControl, IRCUIStatusBaseEvents, Agilent.RapidControl.IRCIFBase, ICommandBinding
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NeedleManualControlUI"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public NeedleManualControlUI(object dataContext)
        {
            //// Required to initialize variables
            this.DataContext = dataContext;
            // DataContext is set before InitializeComponent, the reverse of the move dialog; the
            // handlers only read it later in any case.
            this.InitializeComponent();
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
        /// The module Index.
        /// </summary>
        public int ModuleIndex { get; set; }

        /// <summary>
        /// Gets or sets the parent window.
        /// </summary>
        public Window ParentWindow { get; set; }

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

            var command = e.Command;
            if (command == CommandLibrary.CommandOk)
            {
                // OK follows only the control permission; this dialog has no inputs to validate.
                e.CanExecute = runtimeHelper.IsControlAllowed;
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

            var command = e.Command;
            if (command == CommandLibrary.CommandOk)
            {
                // The result is stored before the window closes so the caller can read OK
                // afterwards; it stays at its default if the window is closed any other way.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                // This dialog sends no device command itself; it only confirms the needle action
                // to the caller.
                this.ParentWindow.Close();
            }
        }

        /// <summary>
        /// The DialogResult for popUp window.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult { get; private set; }

        /// <summary>
        /// Event for RuntimeHelper Property Changed.
        /// </summary>
        /// <param name="sender">The event will be raised by sender.</param>
        /// <param name="e">Parameters of event data.</param>
        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This makes WPF query CanExecute again, so the OK button follows IsControlAllowed.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// User control loaded event.
        /// </summary>
        /// <param name="sender">The event will be raised by sender.</param>
        /// <param name="e">Parameters of event data.</param>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Add event handlers for the GUI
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

            // This subscription is added on every load and is never removed.
            runtimeHelper.PropertyChanged += this.RuntimeHelperPropertyChanged;
        }
    }
}
