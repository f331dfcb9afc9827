/*
 * User control for changing the channel. It fills a combo box from the supplied data source and
 * writes the user's pick back into that same object. When the OK command runs it closes its parent
 * window with an OK result. On load it listens to the runtime helper's property changes so command
 * states are requeried, while Apply is always reported as unavailable.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Lumen.DataBinding;
using Velvivel.IC.RCNet.PlugIn;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Velvivel.IC.RCNet.Lumen.ManualControlUI
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class DetectorManualControlUI : UserControl, IRCUIStatusBaseEvents, ICommandBinding
    {
        /// <summary>
        /// No-op default so raising the event without subscribers never throws; the ref parameter
        /// is still set to null.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest =
            delegate(string[] sendingRequest, ref Agilent.RapidControl.DataInterfaces.IRCDriverRequest[] returningRequest) { returningRequest = null; };

        /// <summary>
        /// The empty default delegate lets LogEntry be raised with no subscribers.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        private readonly LumenChangeChannelDataSource changeData;
        /// <summary>
        /// The passed data object is kept, not copied, so selections made here show up in the
        /// caller's object after the window closes.
        /// </summary>
        public DetectorManualControlUI(object dataContext, LumenChangeChannelDataSource data)
        {
            InitializeComponent();
            this.DataContext = dataContext;
            changeData = data;
            comboBx_Channels.ItemsSource = data.DefinedChannels;
            comboBx_Channels.Text = data.SelectedChannel;

        }

        /// <summary>
        /// Keeps its default value until the OK command executes, which is the only place it is
        /// set.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public Window ParentWindow { get; set; }

        public LumenChangeChannelDataSource DataSource
        {
            get { return changeData; }
        }

        public int ModuleIndex { get; set; }

        /// <summary>
        /// Subscribes only when DataContext is a StatusPlugIn whose RuntimeHelper is a
        /// RuntimeHelper; otherwise nothing is hooked.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            var statusPlugIn = this.DataContext as StatusPlugIn;
            if (statusPlugIn == null) return;
            var runtimeHelper = statusPlugIn.RuntimeHelper as RuntimeHelper;
            if (runtimeHelper != null) runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
        }

        private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Refresh the buttons (especially apply)
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Commands other than OK and Apply leave CanExecute at its default of false.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == CommandLibrary.CommandOk) e.CanExecute = true;
            else if (e.Command == CommandLibrary.CommandApply) e.CanExecute = false;
        }

        /// <summary>
        /// ParentWindow must be assigned before OK executes, because it is closed right after the
        /// result is set.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is StatusPlugIn)) return;

            if (e.Command == CommandLibrary.CommandOk)
            {
                DialogResult = DialogResult.OK;
                ParentWindow.Close();
            }
        }

        /// <summary>
        /// Reads the first added item, so this expects every selection change to add an item; a
        /// change with an empty AddedItems would throw on the index.
        /// </summary>
        private void ChannelsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            changeData.SelectedChannel = e.AddedItems[0].ToString();
        }
    }
}
