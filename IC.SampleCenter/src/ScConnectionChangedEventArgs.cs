using System;

namespace IC.SampleCenter
{
    /// <summary>
    /// This is used when a Shared Device DLL wants to call the USI/ICPA to report that the user
    /// has disconnected from ICPA/USI as an unexpected event.  I.E. User closes the tray app.
    /// </summary>
    public class ScConnectionChangedEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Set by the code raising the notice; it need not match the sender argument of the event
        /// itself.
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// Why the connection changed, for listeners to decide how to react.
        /// </summary>
        public Reason Reason { get; set; }
        #endregion
    }
}
