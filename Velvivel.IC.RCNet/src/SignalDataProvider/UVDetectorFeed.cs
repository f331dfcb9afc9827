/*
 * Turns incoming spectra into two queues. The acquisition queue fills only between StartCollecting
 * and StopCollecting, with timestamps relative to the first spectrum after StartCollecting. The
 * monitor queue takes at most one spectrum per monitor interval, with timestamps relative to the
 * spectrum taken after the last SetInjected call. Callers signal through wait handles that
 * AddSpectrum polls with zero timeouts. Each queued entry is a separate object from Misc.Clone
 * whose Timestamp is rewritten. The Next methods remove from the front and return null when the
 * queue is empty.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Helper;

    public class UVDetectorFeed : ISpectrumFeed
    {
        /// <summary>
        /// Raw timestamp of the monitor spectrum flagged as the injection spectrum. Later monitor
        /// timestamps are measured from it.
        /// </summary>
        private volatile int monitorTraceOffset;

        /// <summary>
        /// Raw timestamp of the first spectrum after StartCollecting.
        /// </summary>
        private volatile int chromTraceOffset;

        private const int FixedMonitorFrequency = 1;

        /// <summary>
        /// Auto reset, so one monitor spectrum takes the injection signal and clears it.
        /// </summary>
        private readonly AutoResetEvent setInjectedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Manual reset. It stays set, so every spectrum is queued until StopCollecting.
        /// </summary>
        private readonly ManualResetEvent isCollectingDataEvent = new ManualResetEvent(false);

        /// <summary>
        /// Auto reset, so only the first spectrum after StartCollecting gets timestamp zero.
        /// </summary>
        private readonly AutoResetEvent markFirstSpectrumOfCollection = new AutoResetEvent(false);

        /// <summary>
        /// Raw timestamp of the last spectrum put in the monitor queue.
        /// </summary>
        private volatile int lastTimeStamp;

        public UVDetectorFeed()
        {
            this.AcquireSpectra = new List<SpectrumArray>();

            this.MonitorSpectra = new List<SpectrumArray>();

            this.MonitorFrequency = FixedMonitorFrequency;
        }

        private List<SpectrumArray> AcquireSpectra { get; }

        private List<SpectrumArray> MonitorSpectra { get; }

        public SpectrumArray NextAcquisitionSpectrum()
        {
            SpectrumArray spectrum = null;
            if (this.AcquireSpectra.Count > 0)
            {
                spectrum = this.AcquireSpectra[0];
            }

            if (spectrum != null)
            {
                // Removes the head entry taken above, so the queue works first in, first out.
                this.AcquireSpectra.Remove(spectrum);
            }

            return spectrum;
        }

        public SpectrumArray NextMonitorSpectrum()
        {
            SpectrumArray spectrum = null;
            if (this.MonitorSpectra.Count > 0)
            {
                spectrum = this.MonitorSpectra[0];
            }

            if (spectrum != null)
            {
                this.MonitorSpectra.Remove(spectrum);
            }

            return spectrum;
        }

        public void AddSpectrum(SpectrumArray spectrum)
        {
            Debug.Log(Debug.Highest);

            try
            {
                var timestamp = spectrum.Timestamp;

                var relativeSpectrum = Misc.Clone<SpectrumArray>(spectrum);

                // The offset is applied even when not collecting, but those spectra are not
                // queued.
                if (this.markFirstSpectrumOfCollection.WaitOne(0))
                {
                    this.chromTraceOffset = timestamp;
                    relativeSpectrum.Timestamp = 0;
                }
                else
                {
                    relativeSpectrum.Timestamp = timestamp - this.chromTraceOffset;
                }

                if (this.isCollectingDataEvent.WaitOne(0))
                {
                    this.AcquireSpectra.Add(relativeSpectrum);
                }

                // With MonitorFrequency 1 the required gap is 1000. For example, after a monitor
                // spectrum at 2000, one at 2500 is skipped and one at 3000 is kept. A timestamp
                // lower than the last one always passes, after it is logged.
                if (timestamp < this.lastTimeStamp || timestamp - this.lastTimeStamp >= (1 / this.MonitorFrequency) * 1000)
                {
                    if (timestamp < this.lastTimeStamp)
                    {
                        Debug.LogError(Debug.High, $"Current Timestamp ({timestamp}) smaller than Previous Timestamp ({this.lastTimeStamp})");
                    }

                    var monitorSpectrum = Misc.Clone<SpectrumArray>(spectrum);

                    // The injection signal is taken only when a spectrum passes the interval check
                    // above.
                    if (this.setInjectedEvent.WaitOne(0))
                    {
                        // Drops older monitor spectra, so the queue begins with the injection
                        // spectrum at timestamp zero.
                        this.MonitorSpectra.Clear();
                        monitorSpectrum.StartInjection = true;
                        this.monitorTraceOffset = timestamp;
                        monitorSpectrum.Timestamp = 0;
                    }
                    else
                    {
                        monitorSpectrum.StartInjection = false;
                        monitorSpectrum.Timestamp = timestamp - this.monitorTraceOffset;
                    }

                    this.MonitorSpectra.Add(monitorSpectrum);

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

        public int NumberOfAcquisitionSpectra => this.AcquireSpectra.Count;

        public int NumberOfMonitorSpectra => this.MonitorSpectra.Count;

        public void SetInjected()
        {
            Debug.Log(Debug.High);
            this.setInjectedEvent.Set();
        }

        /// <summary>
        /// Does nothing and returns false if already collecting. Otherwise it empties the
        /// acquisition queue and arms the time-zero marker before returning true.
        /// </summary>
        public bool StartCollecting()
        {
            Debug.Log(Debug.High);
            bool result = false;
            try
            {
                if (!this.isCollectingDataEvent.WaitOne(0))
                {
                    this.AcquireSpectra.Clear();

                    this.isCollectingDataEvent.Set();
                    this.markFirstSpectrumOfCollection.Set();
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
        /// The monitor queue and both offsets are kept. Only acquisition stops and is cleared.
        /// </summary>
        public void StopCollecting()
        {
            Debug.Log(Debug.High);
            try
            {
                this.isCollectingDataEvent.Reset();
                this.AcquireSpectra.Clear();
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.High, ex.Message);
                throw;
            }
        }
    }
}
