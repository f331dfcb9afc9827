/*
 * Public event data that pairs a text description with instrument and device identifiers and a
 * status.
 */
using System;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;

namespace Velvivel.IC.RCNet.Virgo.RunTimeEventArgs
{
    public class StateNotificationEventArgs : EventArgs
    {
        public string      Description  { get; set; }
        public int         InstrumentID { get; set; }
        public int         DeviceID     { get; set; }
        /// <summary>
        /// The status type comes from the imported Flamingo run-time event namespace.
        /// </summary>
        public _InstrStatus Status       { get; set; }

    }
}
