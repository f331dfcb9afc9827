/*
 * Two trace channels each wrap a private InstrumentFeed and forward collection control, point
 * input and queue reads to it unchanged, reporting only their own trace type and number. A caller
 * starts a run with StartCollecting, pushes points through AddDataPoint, marks injection with
 * SetInjected and drains points with the Next methods. The feed decides which queue each point
 * enters and how its time is rebased. DoubleTraceValue holds one double, parsed from text or given
 * directly, tagged with device and trace numbers that callers set afterwards.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System;
    using Helper;
    using Velvivel.IC.Method.ChannelData;

    /// <summary>
    /// Each instance owns its own InstrumentFeed, so channels never share buffers.
    /// </summary>
    internal class AuxTraceChannel : ITraceDataFeed
    {
        private readonly TraceBase.TraceDataType traceDataType;

        private readonly int channelNumber;

        private readonly IDataPointFeed feed;

        public AuxTraceChannel(int traceNumber)
        {
            // The trace type is fixed at AuxTrace. traceNumber is only stored and reported.
            this.traceDataType = TraceBase.TraceDataType.AuxTrace;
            this.channelNumber = traceNumber;
            this.feed = new InstrumentFeed();
        }

        public TraceBase.TraceDataType TraceType
        {
            get { return this.traceDataType; }
        }

        public int TraceNumber
        {
            get { return this.channelNumber; }
        }

        public int NumberOfChromTraceDataPoints
        {
            get { return this.feed.NumberOfChromTraceDataPoints; }
        }

        public int NumberOfMonitorTraceDataPoints
        {
            get { return this.feed.NumberOfMonitorTraceDataPoints; }
        }

        public void SetInjected()
        {
            // The feed's next monitor point clears the unread monitor points, gets time 0 and has
            // StartInjection set to true.
            this.feed.SetInjected();
        }

        public bool StartCollecting()
        {
            // Returns false while a run is already active. Otherwise the chromatogram queue is
            // emptied and the next added point becomes time 0.
            return this.feed.StartCollecting();
        }

        public void StopCollecting()
        {
            // Only chromatogram collection stops. Monitor points still queue at the feed's
            // one-per-interval rate.
            this.feed.StopCollecting();
        }

        public DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber)
        {
            // Both numbers are passed through, but InstrumentFeed does not use them. The result is
            // the oldest queued point, or null when the queue is empty.
            return this.feed.NextChromTraceDataPoint(deviceNum, traceNumber);
        }

        public DataPoint NextMonitorTraceDataPoint()
        {
            return this.feed.NextMonitorTraceDataPoint();
        }

        public void AddDataPoint(IDataPoint dataPoint)
        {
            Debug.Log(Debug.Highest);
            // With MonitorFrequency 1 and a fresh feed, points at times 0, 400 and 1200 all enter
            // the chromatogram queue while collecting, but only the one at 1200 reaches the
            // monitor queue, since 1200 - 0 >= 1000.
            this.feed.AddDataPoint(dataPoint);
        }

        /// <summary>
        /// Does nothing. The feed's queues are cleared only by StartCollecting and StopCollecting,
        /// or by reading them out.
        /// </summary>
        public void Reset()
        {
        }
    }

    /// <summary>
    /// Identical to AuxTraceChannel except for the ChromTrace type it reports.
    /// </summary>
    internal class ChromTraceChannel : ITraceDataFeed
    {
        private readonly TraceBase.TraceDataType traceDataType;

        private readonly int channelNumber;

        private readonly IDataPointFeed feed;

        public ChromTraceChannel(int traceNumber)
        {
            this.traceDataType = TraceBase.TraceDataType.ChromTrace;
            this.channelNumber = traceNumber;
            this.feed = new InstrumentFeed();
        }

        public TraceBase.TraceDataType TraceType
        {
            get { return this.traceDataType; }
        }

        public int TraceNumber
        {
            get { return this.channelNumber; }
        }

        public int NumberOfChromTraceDataPoints
        {
            get { return this.feed.NumberOfChromTraceDataPoints; }
        }

        public int NumberOfMonitorTraceDataPoints
        {
            get { return this.feed.NumberOfMonitorTraceDataPoints; }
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

        public DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber)
        {
            Debug.Log(Debug.Highest);
            // Chromatogram reads log at Highest and monitor reads at High, unlike AuxTraceChannel,
            // which logs neither.
            return this.feed.NextChromTraceDataPoint(deviceNum, traceNumber);
        }

        public DataPoint NextMonitorTraceDataPoint()
        {
            Debug.Log(Debug.High);
            return this.feed.NextMonitorTraceDataPoint();
        }

        public void AddDataPoint(IDataPoint dataPoint)
        {
            Debug.Log(Debug.Highest);
            this.feed.AddDataPoint(dataPoint);
        }

        public void Reset()
        {
        }
    }

    internal class DoubleTraceValue : IDoubleTraceValue
    {
        public DoubleTraceValue(string value)
        {
            // InvariantCulture makes "1.5" parse as 1.5 under any system locale. A null string
            // gives 0, and non-numeric text throws FormatException.
            this.Value = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public DoubleTraceValue(double value)
        {
            this.Value = value;
        }

        public double Value { get; private set; }

        /// <summary>
        /// DeviceNumber and TraceNumber stay 0 until a caller sets them, because neither
        /// constructor fills them.
        /// </summary>
        public int DeviceNumber { get; set; }

        public int TraceNumber { get; set; }
    }
}
