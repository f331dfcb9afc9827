/*
 * Event data carrying a single parsed Status to status handlers.
 */
using System;

namespace Velvivel.IC.Lumen.Status
{
    public class StatusEventArgs : EventArgs
    {
        public Status Status { get; set; }
    }
}
