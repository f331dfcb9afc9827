/*
 * A single shared instance builds a channel object for each trace: chromatogram and auxiliary
 * traces get their own channel classes, and a UV spectrum trace gets a SpectrumChannel. It also
 * holds shared constants. FileChannelFeed uses the prefix and extension to build trace data file
 * names.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System;
    using Agilent.RapidControl.Types;
    using Helper;

    public class FeedProvider : IFeedProvider
    {
        public const string TraceFilePrefix = "_";

        public const string TraceFileExtension = "txt";

        public const double ChromMinDatavalue = 1000.0;

        public const double ChromMaxDatavalue = 1400.0;

        public const double AuxMinDatavalue = 30.0;

        public const double AuxMaxDatavalue = 32.0;

        public const int FeedBufferSize = 500;

        /// <summary>
        /// Set on the first read of Instance and reused after that.
        /// </summary>
        private static FeedProvider provider;

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private FeedProvider()
        {
        }

        public static IFeedProvider Instance => provider ?? (provider = new FeedProvider());

        public ITraceDataFeed InitTraceChannel(TraceBase.TraceDataType traceDataType, int traceNumber)
        {
            ITraceDataFeed channel;
            switch (traceDataType)
            {
                case TraceBase.TraceDataType.ChromTrace:
                    channel = new ChromTraceChannel(traceNumber);
                    break;
                case TraceBase.TraceDataType.AuxTrace:
                    channel = new AuxTraceChannel(traceNumber);
                    break;
                default:
                    // Any other trace type is a fatal error that wraps
                    // ArgumentOutOfRangeException. This includes the UV spectrum type, whose
                    // channels come from InitSpectrumTraceChannel instead.
                    throw new RCFatalException(new ArgumentOutOfRangeException(nameof(traceDataType)));
            }

            return channel;
        }

        /// <summary>
        /// Each call returns a new channel with its own feed. The trace number only labels it.
        /// </summary>
        public ISpectrumTraceDataFeed InitSpectrumTraceChannel(int traceNumber)
        {
            return new SpectrumChannel(traceNumber);
        }
    }
}
