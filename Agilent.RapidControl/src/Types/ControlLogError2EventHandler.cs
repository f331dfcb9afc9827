namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// All control interface events use the WithEventArg signatures
    /// </summary>
    /// <param name="sender">the control interface delivering the event</param>
    /// <param name="eventArgs">see ExtendedLogEventArg</param>
    [ComVisible(false)]
    public delegate void ControlLogError2EventHandler(object sender, ExtendedLogEventArg eventArgs);
}
