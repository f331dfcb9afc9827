using System;
using Velvivel.IC.Lumen.Functions;


namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// Event argument implementation for handling event about an invalid data.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The sent command.
        /// </summary>
        public Actor ActionDone { get; private set; }

        /// <summary>
        /// Namespace class constructor for handling no response on a sent command event.
        /// </summary>
        /// <param name="ac">The sent action.</param>
        public ErrorEventArgs(Actor ac)
        {
            // Records the action whose command failed, read-only for handlers.
            ActionDone = ac;
        }
    }
}
