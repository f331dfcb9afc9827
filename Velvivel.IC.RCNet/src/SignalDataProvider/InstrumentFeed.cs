/*
 * Takes raw data points and fills two queues. The chromatogram queue gets points only between
 * StartCollecting and StopCollecting, with times made relative to the first point after
 * StartCollecting. The monitor queue gets at most one point per monitor interval, with times made
 * relative to the point taken after the last SetInjected call. The caller signals through wait
 * handles that AddDataPoint polls with zero timeouts. Consumers drain each queue from the front
 * with the Next methods, which return null when the queue is empty. Both lists are locked for
 * every add, clear and removal.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Helper;
    using Velvivel.IC.Method;
    using Velvivel.IC.Method.ChannelData;

    public class InstrumentFeed : IDataPointFeed
    {
        /// <summary>
        /// Raw timestamp of the monitor point flagged as the injection point. Later monitor times
        /// are measured from it.
        /// </summary>
        private long monitorTraceOffset;

        /// <summary>
        /// Raw timestamp of the first point after StartCollecting. Chromatogram times are measured
        /// from it.
        /// </summary>
        private long chromTraceOffset;

        private const int FixedMonitorFrequency = 1;

        /// <summary>
        /// Auto reset, so only the first monitor point after SetInjected consumes it.
        /// </summary>
        private readonly AutoResetEvent setInjectedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Manual reset, so it stays set and every point is queued until StopCollecting.
        /// </summary>
        private readonly ManualResetEvent isCollectingDataEvent = new ManualResetEvent(false);

        /// <summary>
        /// Auto reset, so only one point, the first one after StartCollecting, becomes time zero.
        /// </summary>
        private readonly AutoResetEvent markFirstDatapointOfCollection = new AutoResetEvent(false);

        /// <summary>
        /// Raw timestamp of the last point added to the monitor queue. It is never set from
        /// chromatogram points.
        /// </summary>
        private long lastTimeStamp;

        public InstrumentFeed()
        {
            this.ChromTraceDataPoints = new List<DataPoint>();

            this.MonitorTraceDataPoints = new List<DataPoint>();

            this.MonitorFrequency = FixedMonitorFrequency;
        }

        private List<DataPoint> ChromTraceDataPoints { get; }

        private List<DataPoint> MonitorTraceDataPoints { get; }

        /// <summary>
        /// Removes and returns the oldest queued point, or null if the queue is empty.
        /// </summary>
        public DataPoint NextChromTraceDataPoint(int deviceNum, int traceNumber)
        {
            DataPoint dataPoint = null;
            lock (this.ChromTraceDataPoints)
            {
                if (this.ChromTraceDataPoints.Count > 0)
                {
                    dataPoint = this.ChromTraceDataPoints[0];
                }

                if (dataPoint != null)
                {
                    this.ChromTraceDataPoints.RemoveAt(0);
                }
            }

            return dataPoint;
        }

        public DataPoint NextMonitorTraceDataPoint()
        {
            DataPoint dataPoint = null;
            lock (this.MonitorTraceDataPoints)
            {
                if (this.MonitorTraceDataPoints.Count > 0)
                {
                    dataPoint = this.MonitorTraceDataPoints[0];
                }

                if (dataPoint != null)
                {
                    this.MonitorTraceDataPoints.RemoveAt(0);
                }
            }

            return dataPoint;
        }

        public void AddDataPoint(IDataPoint dataPoint)
        {
            Debug.Log(Debug.Highest);

            try
            {
                var timestamp = dataPoint.Time;

                var relativeDataPoint = new DataPoint(dataPoint);

                // The offset is applied even while not collecting, but those points are dropped
                // below.
                if (this.markFirstDatapointOfCollection.WaitOne(0))
                {
                    this.chromTraceOffset = timestamp;
                    relativeDataPoint.Time = 0;
                }
                else
                {
                    relativeDataPoint.Time = timestamp - this.chromTraceOffset;
                }

                if (this.isCollectingDataEvent.WaitOne(0))
                {
                    lock (this.ChromTraceDataPoints)
                    {
                        this.ChromTraceDataPoints.Add(relativeDataPoint);
                    }
                }

                // With MonitorFrequency 1 the gap is 1000. For example, if the last monitor point
                // was at 5000, a point at 5600 is skipped and one at 6000 is kept. A backward jump
                // in time always passes the check. A MonitorFrequency of 0 makes this division
                // throw, and the catch logs and rethrows it.
                if (timestamp < this.lastTimeStamp || timestamp - this.lastTimeStamp >= (1 / this.MonitorFrequency) * 1000)
                {
                    if (timestamp < this.lastTimeStamp)
                    {
                        Debug.LogError(Debug.High, $"Current Timestamp ({timestamp}) smaller than Previous Timestamp ({this.lastTimeStamp})");
                    }

                    var monitorDatapoint = new DataPoint(dataPoint);

                    // The injection signal is taken only by a point that passes the interval
                    // check, so it may wait for a later point.
                    if (this.setInjectedEvent.WaitOne(0))
                    {
                        lock (this.MonitorTraceDataPoints)
                        {
                            // Earlier monitor points are dropped, so the queue starts with the
                            // injection point at time zero.
                            this.MonitorTraceDataPoints.Clear();
                        }
                        monitorDatapoint.StartInjection = true;
                        this.monitorTraceOffset = timestamp;
                        monitorDatapoint.Time = 0;
                    }
                    else
                    {
                        monitorDatapoint.StartInjection = false;
                        monitorDatapoint.Time = timestamp - this.monitorTraceOffset;
                    }

                    lock (this.MonitorTraceDataPoints)
                    {
                        this.MonitorTraceDataPoints.Add(monitorDatapoint);
                    }

                    this.lastTimeStamp = timestamp;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.High, ex.Message);
                throw;
            }
        }

        public int MonitorFrequency { get; set; }

        public int NumberOfChromTraceDataPoints => this.ChromTraceDataPoints.Count;

        public int NumberOfMonitorTraceDataPoints => this.MonitorTraceDataPoints.Count;

        public void SetInjected()
        {
            Debug.Log(Debug.High);
            this.setInjectedEvent.Set();
        }

        /// <summary>
        /// Returns false and leaves the queue as it is if collecting is already on. Otherwise it
        /// empties the chromatogram queue and arms the time-zero marker.
        /// </summary>
        public bool StartCollecting()
        {
            Debug.Log(Debug.High);
            bool result = false;
            try
            {
                if (!this.isCollectingDataEvent.WaitOne(0))
                {
                    lock (this.ChromTraceDataPoints)
                    {
                        this.ChromTraceDataPoints.Clear();
                    }

                    this.isCollectingDataEvent.Set();
                    this.markFirstDatapointOfCollection.Set();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.High, ex.Message);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Only the chromatogram queue is cleared. The monitor queue and its offsets stay as they
        /// are.
        /// </summary>
        public void StopCollecting()
        {
            Debug.Log(Debug.High);
            try
            {
                this.isCollectingDataEvent.Reset();
                lock (this.ChromTraceDataPoints)
                {
                    this.ChromTraceDataPoints.Clear();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.High, ex.Message);
                throw;
            }
        }
    }
}
