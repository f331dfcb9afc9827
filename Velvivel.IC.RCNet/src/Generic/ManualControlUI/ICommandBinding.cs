/*
 * Gives a WPF command binding its two handlers: one that decides whether a command can run, and
 * one that runs it.
 */
using System.Windows.Input;

namespace Velvivel.IC.RCNet.Generic.ManualControlUI
{
    public interface ICommandBinding
    {
        void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e);
        void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e);
    }
}
