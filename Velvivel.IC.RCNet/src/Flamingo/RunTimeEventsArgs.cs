using System;
using System.Linq;

namespace Velvivel.IC.RCNet.Flamingo
{
    public static partial class RunTimeEventsArgs
    {
        /// <summary>
        /// Specifies rack errors returned by OEMInterface.Query(...)
        /// </summary>
        enum OEMInterfaceOkState
        {
            /// <summary>
            /// Value returned before any query has run, so it can be told apart from a real reply
            /// code of zero.
            /// </summary>
            NoErrorYet =  -1,
            NoError = 0,
            CommunicationFailure = 2,
            InvalidParameterValue = 3,
            NotYetInitialized = 9,
            ErrorTolerance = 15
        };

        /// <summary>
        /// This class implements the ConnectionChanged() event handler.
        /// Clients of the SampleController class can request status from
        /// the RCNetManager by listening to these events.
        /// Instances of this type are created by the SampleController class.
        /// </summary>
        public class ConnectionChangedEventArgs : System.EventArgs
        {
            /// <summary>
            /// Only meaningful when ConnectionState is not Connected; NoError with Disconnected
            /// means a normal disconnect or an exception during init.
            /// </summary>
            public ConnectionError Error { get; set; }
            public ConnectionState ConnectionState { get; set; }
        }

        /// <summary>
        /// This class implements the StatusChanged() event handler.
        /// Clients of the SampleController class can request status from
        /// the RCNetManager by listening to these events.
        /// Instances of this type are created by the SampleController class.
        /// </summary>
        public partial class SpStatusChangedEventArgs : System.EventArgs
        {
        }

        /// <summary>
        /// This class implements the InstrumentStateChanged() event handler.
        /// Clients of the SampleController class can request status from
        /// the RCNetManager by listening to these events.
        /// Instances of this type are created by the SampleController class.
        /// </summary>
        public partial class StateNotificationEventArgs : System.EventArgs
        {
        }
    }
}
