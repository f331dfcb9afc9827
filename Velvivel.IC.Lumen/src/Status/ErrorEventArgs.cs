/*
 * Event data carrying a single Error to handlers of error events.
 */
using System;

namespace Velvivel.IC.Lumen.Status
{
    public class ErrorEventArgs : EventArgs
    {
        public Error Error { get; set; }
    }
}
