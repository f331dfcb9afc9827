// Stand-in for the host's RapidControl API (Agilent.RapidControl.Types): the exceptions a driver throws to the host.
using System;

namespace Agilent.RapidControl.Types
{
    /// <summary>A failure the driver cannot recover from; the host stops what it was doing.</summary>
    public class RCFatalException : Exception
    {
        public RCFatalException(Exception innerException)
            : base(innerException?.Message, innerException)
        {
        }

        public RCFatalException(string message)
            : base(message)
        {
        }

        public RCFatalException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>A control failure together with the action the host is asked to take.</summary>
    public class RCControlException : Exception
    {
        public enum RCActions
        {
            errorNotification
        }

        public RCControlException(RCActions action, string message, Exception innerException)
            : base(message, innerException)
        {
            Action = action;
        }

        public RCActions Action { get; }
    }
}
