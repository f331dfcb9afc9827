namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Capability description of one asynchronous result trace reported by a device.
    /// </summary>
    public interface IAsyncResultCapabilityInfoBase : IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Type of the result (trace).
        /// </summary>
        string ResultType { get; }

        /// <summary>
        /// Channel from which this trace came from the device (e.g. analog or USB channels).
        /// </summary>
        int DataChannel { get; }

        /// <summary>
        /// True if the trace is sent through a virtual channel.
        /// </summary>
        bool IsVirtualChannel { get; }

        /// <summary>
        /// True if the result should be queued.
        /// </summary>
        bool QueueResult { get; }

        /// <summary>
        /// True is the result should be published.
        /// </summary>
        bool PublishResult { get; }
    }
}
