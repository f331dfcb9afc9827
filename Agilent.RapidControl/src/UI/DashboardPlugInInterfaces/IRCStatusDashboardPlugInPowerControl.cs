namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Status dashboard plug-in that controls the device power.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInPowerControl : IRCStatusDashboardPlugIn
    {
        /// <summary>
        /// Turns the device on.
        /// </summary>
        void TurnOn();

        /// <summary>
        /// Puts the device into standby.
        /// </summary>
        void StandBy();

        /// <summary>
        /// Whether control is allowed.
        /// </summary>
        bool IsControlAllowed {get;}

        /// <summary>
        /// IsControlAllowed changed.
        /// </summary>
        event EventHandler<EventArgs> IsControlAllowedChangedEvent;
    }
}
