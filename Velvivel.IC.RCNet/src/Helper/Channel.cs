/*
 * Wraps one trace feed taken from FeedProvider and decides when that trace has no more data. Data
 * calls pass through to the inner feed under a shared lock. EndOfData is set in three cases: a
 * chromatogram point's time passes RuntimeInSecs; collected points reach TotalPointsNeeded (except
 * for absorbance); or the one-shot timer armed by StartCollecting fires while no points have been
 * collected. Reset clears the counters, disarms the timer and resets the feed. RuntimeInSecs and
 * Frequency must be set after Reset and before StartCollecting, because Reset zeroes the runtime.
 */
using System;
using System.Threading;
using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Helper
{
    public class Channel : ITraceDataFeed
    {
        /// <summary>
        /// One-shot timer; it is armed only by StartCollecting.
        /// </summary>
        private readonly Timer runTimeExpiredTimer;
        private double currentTime;
        private readonly ITraceDataFeed traceDataChannel;
        private double runtimeInSecs;
        /// <summary>
        /// Volatile because the timer thread writes it without taking lockObject.
        /// </summary>
        private volatile bool endOfData;
        private DateTime timeOfLastRequest;
        private readonly Object lockObject = new Object();

        public Channel(TraceBase.TraceDataType type, int traceNumber)
        {
            this.TraceType = type;
            this.traceDataChannel = FeedProvider.Instance.InitTraceChannel(type, traceNumber);
            this.LastTraceValues = new Helper.LastTraceValues();

            // This Timer overload passes the timer itself as state, which RunTimeExpired casts
            // back. The timer starts disarmed.
            this.runTimeExpiredTimer = new Timer(this.RunTimeExpired);
            // Reset must follow the timer's creation, because it calls Change on the timer.
            this.Reset();
        }

        public int TraceNumber
        {
            get
            {
                return this.traceDataChannel.TraceNumber;
            }
        }

        public int NumberOfChromTraceDataPoints
        {
            get
            {
                return this.traceDataChannel.NumberOfChromTraceDataPoints;
            }
        }

        public int NumberOfMonitorTraceDataPoints
        {
            get
            {
                return this.traceDataChannel.NumberOfMonitorTraceDataPoints;
            }
        }

        public void SetInjected()
        {
            this.traceDataChannel.SetInjected();
        }

        public bool StartCollecting()
        {
            Debug.Log(1, string.Empty);
            bool startCollecting = false;
            // The timer is armed only if the inner feed actually started.
            if (this.traceDataChannel.StartCollecting() == true)
            {
                // The cast applies before the multiplication, so 90.7 s truncates to 90000 ms. A
                // runtime of 0 gives a due time of 0, and the callback runs at once.
                this.runTimeExpiredTimer.Change((int)RuntimeInSecs * 1000, Timeout.Infinite);
                startCollecting = true;
            }

            return startCollecting;
        }

        public void StopCollecting()
        {
            this.traceDataChannel.StopCollecting();
            this.runTimeExpiredTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public double CurrentTime
        {
            get
            {
                lock (lockObject)
                {
                    return currentTime;
                }
            }
            set
            {
                lock (lockObject)
                {
                    currentTime = value;
                }
            }
        }

        public TraceBase.TraceDataType TraceType { get; private set; }

        public LastTraceValues LastTraceValues { get; private set; }

        public double RuntimeInSecs
        {
            get
            {
                return this.runtimeInSecs;
            }
            set
            {
                Debug.Log(1, string.Format("runtimeInSecs={0}", value));
                this.runtimeInSecs = value;
            }
        }

        public int DataRate { get; set; }

        public int PointsCollected { get; set; }

        public bool EndOfData
        {
            get
            {
                return this.endOfData;
            }

            private set
            {
                this.endOfData = value;
            }
        }

        public DateTime TimeOfLastRequest
        {
            get
            {
                return this.timeOfLastRequest;
            }
            set
            {
                this.timeOfLastRequest = value;
                this.CheckEndOfData();
            }
        }

        private void CheckEndOfData()
        {
        }

        public int ElapsedTimeInSecs { get; set; }

        public double Frequency { get; set; }

        public DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber)
        {
            lock (lockObject)
            {
                DataPoint nextDataPoint = this.traceDataChannel.NextChromTraceDataPoint(deviceNum, traceNumber);
                // Point time is divided by 1000 before being compared with seconds. With
                // RuntimeInSecs 60, a point at 61000 gives 61 > 60 and ends the data. The point is
                // still returned, and a runtime of 0 disables this check.
                if (RuntimeInSecs > 0 && nextDataPoint.Time / 1000 > RuntimeInSecs)
                {
                    this.EndOfData = true;
                    Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}, RuntimeInSecs={2}, (nextDataPoint.Time / 1000)={3}, EndOfData={4}", deviceNum, traceNumber, RuntimeInSecs, nextDataPoint.Time / 1000, EndOfData));
                }
                else
                {
                    Debug.Log(3, string.Format("deviceNum={0}, traceNumber={1}, RuntimeInSecs={2}, (nextDataPoint.Time / 1000)={3}", deviceNum, traceNumber, RuntimeInSecs, nextDataPoint.Time / 1000));
                }
                return nextDataPoint;
            }
        }

        public DataPoint NextMonitorTraceDataPoint()
        {
            lock (lockObject)
            {
                return this.traceDataChannel.NextMonitorTraceDataPoint();
            }
        }

        public void AddDataPoint(Velvivel.IC.Method.ChannelData.IDataPoint dataPoint)
        {
            lock (lockObject)
            {
                this.traceDataChannel.AddDataPoint(dataPoint);
            }
        }

        /// <summary>
        /// Marks the end only when nothing arrived during the runtime. Otherwise, ending is left to
        /// the time and count checks.
        /// </summary>
        private void RunTimeExpired(object state)
        {
            ((Timer)state).Change(Timeout.Infinite, Timeout.Infinite);
            if (this.PointsCollected == 0)
            {
                this.EndOfData = true;
            }

            Debug.Log(1, string.Format("EndOfData={0}", EndOfData));
        }

        public void Reset()
        {
            lock (lockObject)
            {
                // Runs under lockObject. The CurrentTime setter takes the same lock again, which
                // Monitor allows on the same thread.
                this.RuntimeInSecs = 0;
                this.PointsCollected = 0;
                this.EndOfData = false;
                this.TimeOfLastRequest = DateTime.Now;
                this.ElapsedTimeInSecs = 0;
                this.CurrentTime = 0;

                this.runTimeExpiredTimer.Change(Timeout.Infinite, Timeout.Infinite);

                // reset signal generator
                this.traceDataChannel.Reset();
            }
        }

        public int TotalPointsNeeded()
        {
            // The expected point count is runtime divided by Frequency. Example: 600 s with
            // Frequency 0.5 gives 600 × 2 = 1200 points.
            var totalPoints = (int)(RuntimeInSecs * (1 / Frequency));
            return totalPoints;
        }

        public void UpdatePointsCollected(int amount, int deviceNum, int traceNumber)
        {
            lock (lockObject)
            {
                PointsCollected += amount;
                Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}, ElapsedTimeInSecs={2}, PointsCollected={3}, TotalPointsNeeded={4}", deviceNum, traceNumber, ElapsedTimeInSecs, PointsCollected, TotalPointsNeeded()));
                // Absorbance channels never end by point count, only by time or by the timer.
                if (PointsCollected >= TotalPointsNeeded()
                    && MeasurementType != Velvivel.IC.Method.MeasurementType.Absorbance)
                {
                    EndOfData = true;
                }
            }
        }
        /// <summary>
        /// Identification values set by the caller; Channel does not read them itself.
        /// </summary>
        public int DetectorIndex {get; set;}
        public int ChannelNumber { get; set; }
        public MeasurementType MeasurementType { get; set; }
    }
}
