/*
 * Hosts a given UserControl as the only child of its grid and forwards the command-binding calls
 * it receives to that control.
 */
namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for ManualControlUIBase.xaml
    /// </summary>
    public partial class ManualControlContainer : ICommandBinding
    {
        public ManualControlContainer(UserControl userControl)
        {
            this.UserControl = userControl;

            this.InitializeComponent();

            // Runs after InitializeComponent, which creates mainGrid; clearing the grid first
            // removes any children it already had.
            this.mainGrid.Children.Clear();
            this.mainGrid.Children.Add(userControl);
        }

        private UserControl UserControl { get; }

        /// <summary>
        /// Forwards to the hosted control; a control that does not implement ICommandBinding is
        /// skipped.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var commandBinding = this.UserControl as ICommandBinding;
            if (commandBinding != null)
            {
                // Passes the container itself as the sender, not the original sender of the event.
                commandBinding.CommandBindingCanExecute(this, e);
            }
        }

        /// <summary>
        /// Works like CommandBindingCanExecute: a hosted control that does not implement
        /// ICommandBinding gets nothing.
        /// </summary>
        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var commandBinding = this.UserControl as ICommandBinding;
            if (commandBinding != null)
            {
                commandBinding.CommandBindingExecuted(this, e);
            }
        }
    }
}
