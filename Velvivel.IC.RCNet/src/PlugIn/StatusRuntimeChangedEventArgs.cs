/*
 * Event data that carries one IRuntimeHelper, which the constructor sets and no outside code can
 * replace.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    public class StatusRuntimeChangedEventArgs : System.EventArgs
    {
        public StatusRuntimeChangedEventArgs(IRuntimeHelper runtimeHelper)
        {
            RuntimeHelper = runtimeHelper;
        }
        public IRuntimeHelper RuntimeHelper { get; private set; }
    }
}
