/*
 * Represents one UV spectrum trace by passing collection control and spectrum traffic to its own
 * UVDetectorFeed. Alongside the feed, it keeps run bookkeeping: points collected, end of data, run
 * time and request times. Reset and UpdatePointsCollected change that bookkeeping under one lock.
 * Callers add spectra through AddSpectrum, start or stop the feed, and read queued spectra back
 * through the Next methods.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System;
    using Velvivel.IC.Method;
    using Velvivel.IC.RCNet.Helper;

    public class SpectrumChannel : ISpectrumTraceDataFeed
    {
        private readonly TraceBase.TraceDataType traceDataType;

        private readonly int channelNumber;

        /// <summary>
        /// Each channel makes its own private feed, so spectra added through one channel are never
        /// returned by another.
        /// </summary>
        private readonly ISpectrumFeed feed;

        /// <summary>
        /// Guards the bookkeeping in Reset and UpdatePointsCollected only. It is not taken around
        /// feed calls or property setters.
        /// </summary>
        private readonly object lockObject = new object();

        public SpectrumChannel(int traceNumber)
        {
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

        public int DataRate { get; set; }

        /// <summary>
        /// Seconds between spectra, which UpdatePointsCollected uses to work out how many are
        /// needed. DataRate, DetectorIndex and MeasurementType are not read within this class.
        /// </summary>
        public double Frequency { get; set; }

        public int DetectorIndex { get; set; }

        public MeasurementType MeasurementType { get; set; }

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

        /// <summary>
        /// Returns false when the feed is already collecting.
        /// </summary>
        public bool StartCollecting()
        {
            return this.feed.StartCollecting();
        }

        public void StopCollecting()
        {
            this.feed.StopCollecting();
        }

        /// <summary>
        /// Returns null when no spectrum is queued.
        /// </summary>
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
        /// Clears the run bookkeeping (points, end of data, times) like Channel.Reset. Buffers are
        /// emptied only by StartCollecting, by StopCollecting or by reading them out.
        /// </summary>
        public void Reset()
        {
            // Held so that a concurrent UpdatePointsCollected sees either the old state or the
            // reset one.
            lock (this.lockObject)
            {
                this.RuntimeInSecs = 0;
                this.PointsCollected = 0;
                this.EndOfData = false;
                // The request time restarts at the current local time, and every count and time is
                // zeroed.
                this.TimeOfLastRequest = DateTime.Now;
                this.ElapsedTimeInSecs = 0;
                this.CurrentTime = 0;
            }
        }

        public double RuntimeInSecs { get; set; }

        public double CurrentTime { get; set; }

        public DateTime TimeOfLastRequest { get; set; }

        public int ElapsedTimeInSecs { get; set; }

        public int PointsCollected { get; private set; }

        public bool EndOfData { get; private set; }

        /// <summary>
        /// Counts the spectra handed out; the trace ends when the run time is covered, one
        /// spectrum every Frequency seconds (600 s at 0.5 s gives 1200 spectra).
        /// </summary>
        public void UpdatePointsCollected(int amount, int deviceNum, int traceNumber)
        {
            lock (this.lockObject)
            {
                this.PointsCollected += amount;
                // The cast truncates. For example, 10 s at 0.3 s gives 33.33, which becomes 33.
                // After Reset the run time is 0, so any call ends the data at once.
                var totalPointsNeeded = (int)(this.RuntimeInSecs * (1 / this.Frequency));
                Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}, ElapsedTimeInSecs={2}, PointsCollected={3}, TotalPointsNeeded={4}", deviceNum, traceNumber, this.ElapsedTimeInSecs, this.PointsCollected, totalPointsNeeded));
                if (this.PointsCollected >= totalPointsNeeded)
                {
                    // Only Reset clears this again.
                    this.EndOfData = true;
                }
            }
        }
    }
}
