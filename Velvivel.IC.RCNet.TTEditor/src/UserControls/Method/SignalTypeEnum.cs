namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Kind of a trace; stored as the int TraceType of the signal properties.
    /// </summary>
    public enum SignalTypeEnum
    {
        Signal = 0
    }
}
