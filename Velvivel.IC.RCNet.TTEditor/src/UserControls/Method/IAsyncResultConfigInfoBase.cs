namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Configured description of one asynchronous result; Guid identifies it uniquely.
    /// </summary>
    public interface IAsyncResultConfigInfoBase
    {
        /// <summary>
        /// Defines a unique guid for identification
        /// </summary>
        string Guid { get; }

        /// <summary>
        /// Defines the result type (eg Spectrum, Absorbance, etc.)
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Defines the index of the measured signal in the given spectrum/channel - zero based
        /// </summary>
        int QueueIndexZeroBased { get; }

        /// <summary>
        /// Defines if the result is on a virtual channel (e.g. spectrum)
        /// </summary>
        bool IsVirtualChannel { get; }

        /// <summary>
        /// Defines the device USB channel of the result
        /// </summary>
        int RawDataChannel { get; }

        /// <summary>
        /// Defines if the result should go through the processing chain
        /// </summary>
        bool QueueResult { get; }

        /// <summary>
        /// Defines if the result should be published as an asynchronous result (Chromatographic result processing)
        /// </summary>
        bool PublishResult { get; }
    }
}
