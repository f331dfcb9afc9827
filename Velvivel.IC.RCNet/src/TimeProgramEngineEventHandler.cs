using System;


namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Delegate for propagating TimeProgramEngine events.
    /// </summary>
    internal delegate void TimeProgramEngineEventHandler(object sender, TimeProgramEngineEventHandlerArgs args);
}
