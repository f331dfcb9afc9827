namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using Velvivel.IC.RCNet.Helper;

    /// <summary>
    /// Passes every call to its own UVDetectorFeed, so each spectrum channel buffers separately.
    /// </summary>
    internal class SpectrumChannel : ISpectrumTraceDataFeed
    {
        private readonly TraceBase.TraceDataType traceDataType;

        private readonly int channelNumber;

        private readonly ISpectrumFeed feed;

        public SpectrumChannel(int traceNumber)
        {
            // The type is always UVSpectrumTrace, whatever traceNumber is given. The number is
            // only stored and reported.
            this.traceDataType = TraceBase.TraceDataType.UVSpectrumTrace;
            this.channelNumber = traceNumber;
            this.feed = new UVDetectorFeed();
        }

        public TraceBase.TraceDataType TraceType
        {
            get { return this.traceDataType; }
        }

        public int TraceNumber
        {
            get { return this.channelNumber; }
        }

        public int NumberOfAcquisitionSpectra
        {
            get { return this.feed.NumberOfAcquisitionSpectra; }
        }

        public int NumberOfMonitorSpectra
        {
            get { return this.feed.NumberOfMonitorSpectra; }
        }

        public void SetInjected()
        {
            this.feed.SetInjected();
        }

        public bool StartCollecting()
        {
            return this.feed.StartCollecting();
        }

        public void StopCollecting()
        {
            this.feed.StopCollecting();
        }

        public SpectrumArray NextAcquisitionSpectrum()
        {
            Helper.Debug.Log(Helper.Debug.Highest);
            return this.feed.NextAcquisitionSpectrum();
        }

        public SpectrumArray NextMonitorSpectrum()
        {
            Helper.Debug.Log(Helper.Debug.High);
            return this.feed.NextMonitorSpectrum();
        }

        public void AddSpectrum(SpectrumArray spectrum)
        {
            Helper.Debug.Log(Helper.Debug.Highest);
            this.feed.AddSpectrum(spectrum);
        }

        /// <summary>
        /// Does nothing. Buffers are emptied only by StartCollecting, by StopCollecting or by
        /// reading them out.
        /// </summary>
        public void Reset()
        {
        }
    }
}
