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
        /// <summary>
        /// UserControl is set before InitializeComponent because the XAML command bindings can call
        /// the handlers, which forward to it.
        /// </summary>
        public ManualControlContainer(UserControl userControl)
        {
            this.UserControl = userControl;

            this.InitializeComponent();

            this.mainGrid.Children.Clear();
            this.mainGrid.Children.Add(userControl);
        }

        private UserControl UserControl { get; }

        /// <summary>
        /// Forwards to the hosted control; the cast throws if that control does not implement
        /// ICommandBinding, so the null check only covers a null control.
        /// </summary>
        public void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var commandBinding = (ICommandBinding)this.UserControl;
            if (commandBinding != null)
            {
                commandBinding.CommandBindingCanExecute(this, e);
            }
        }

        public void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var commandBinding = (ICommandBinding)this.UserControl;
            if (commandBinding != null)
            {
                commandBinding.CommandBindingExecuted(this, e);
            }
        }
    }
}
