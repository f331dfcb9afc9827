/*
 * Turns the device's raw byte stream into spectra and hands them to subscribers on a background
 * thread. The device read event appends bytes to a buffer and, at each CR LF pair, parses the
 * buffer into a spectrum that goes into a queue. A polling thread then dequeues each spectrum and
 * raises SpectrumReceived. Start subscribes to the device event and makes sure the thread runs;
 * Stop ends the loop, unsubscribes and empties both buffer and queue. The read event and the
 * polling thread share the queue, and both lock on it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    public class SpectrumReceivedEventArgs : EventArgs
    {
        public ISpectrum Spectrum { get; set; }
    }

    class SpectrumWorker
    {
        #region Constants
        /// <summary>
        /// Pause between queue polls in the distribution loop.
        /// </summary>
        private const int ProcessJobTimeout = 2; // milliseconds
        #endregion
        #region Members

        private readonly object generalLockObject = new object();
        /// <summary>
        /// Serialises read events so that bytes from callbacks on different threads are not
        /// interleaved in dataBuffer.
        /// </summary>
        private readonly object dataBufferLockObject = new object();

        private readonly LumenDevice lumenDevice;
        private Thread collectionThread;

        /// <summary>
        /// Holds only the bytes received since the last CR LF.
        /// </summary>
        private readonly List<int> dataBuffer = new List<int>();

        private readonly Queue<ISpectrum> spectrumQueue = new Queue<ISpectrum>();

        public event SpectrumReceivedEventHandler SpectrumReceived;

        /// <summary>
        /// Set by Stop and polled by DistributeSpectrum to end its loop; Start resets it.
        /// </summary>
        private bool ShouldStop { get; set; }
        #endregion
        #region Constructor

        private SpectrumWorker()
        {
        }

        public SpectrumWorker(LumenDevice lumenDevice) : this()
        {
            this.lumenDevice = lumenDevice;
        }

        #endregion
        #region Event-Handler
        /// <summary>
        /// Checks for a packet end after every appended byte, so one read event may complete
        /// several packets or only part of one. Each packet is parsed with its trailing CR LF, and
        /// a null parse result is dropped.
        /// </summary>
        private void LumenDevice_DataPipeReadCompleteEvent(object sender, DataReceivedEventArgs e)
        {
            lock (dataBufferLockObject)
            {
                for (int i = 0; i < e.Count; i++)
                {
                    dataBuffer.Add(e.Buffer[i]);
                    // End of Package?
                    if (dataBuffer.Count <= 1 || dataBuffer[dataBuffer.Count - 1] != 0x0A ||
                        dataBuffer[dataBuffer.Count - 2] != 0x0D) continue;

                    // => read complete
                    lock (spectrumQueue)
                    {
                        ISpectrum specturm = SpectrumContext.getSpectrum(dataBuffer);
                        if (specturm != null)
                            spectrumQueue.Enqueue(specturm);
                    }

                    // Clears after every CR LF, whether parsing succeeded or not, so a bad packet
                    // does not spill into the next one.
                    dataBuffer.Clear();
                }

            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Returns true once the thread has been started or found already running. Exceptions are
        /// logged and give false.
        /// </summary>
        internal bool Start()
        {
            Debug.GetInstance().Log(Debug.LogLevel.Info, "");
            bool result = false;
            try
            {
                lock (generalLockObject)
                {
                    // Removes any earlier registration first, so repeated Start calls register the
                    // handler only once.
                    lumenDevice.DataPipeReadCompleteEvent -= LumenDevice_DataPipeReadCompleteEvent;
                    lumenDevice.DataPipeReadCompleteEvent += LumenDevice_DataPipeReadCompleteEvent;

                    ShouldStop = false;
                    if (collectionThread == null)
                        collectionThread = new Thread(this.DistributeSpectrum) { Name = "CollectSpectrumDataBackgroundWorker" };

                    // A live thread between polls usually reports WaitSleepJoin, which matches no
                    // case and is left running.
                    switch (collectionThread.ThreadState)
                    {
                        case ThreadState.Running:
                            Debug.GetInstance().Log(Debug.LogLevel.Info, "CollectSpectrumDataBackgroundWorker is Running");
                            break;
                        case ThreadState.Aborted:
                        case ThreadState.Stopped:
                            Debug.GetInstance().Log(Debug.LogLevel.Info, "CollectSpectrumDataBackgroundWorker is Stopped and will now be started");
                            // A finished thread cannot be restarted, so a new one is created;
                            // unlike the first thread, it gets no Name.
                            collectionThread = new Thread(this.DistributeSpectrum) { Priority = ThreadPriority.Normal };
                            collectionThread.Start();
                            break;
                        case ThreadState.Unstarted:
                            Debug.GetInstance().Log(Debug.LogLevel.Info, "CollectSpectrumDataBackgroundWorker is Unstarted and will now be started");
                            collectionThread.Priority = ThreadPriority.Normal;
                            collectionThread.Start();
                            break;
                    }
                    // Spins until the thread reports alive so callers see a running worker when
                    // true is returned; the wait also ends if the thread finishes first.
                    while (!collectionThread.IsAlive
                        && (collectionThread.ThreadState & (ThreadState.Stopped | ThreadState.Aborted)) == 0) { }
                    result = true;
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exc);
            }

            return result;
        }

        /// <summary>
        /// Gives the loop up to 5 seconds to notice ShouldStop before the thread is aborted.
        /// </summary>
        internal void Stop()
        {
            Debug.GetInstance().Log(Debug.LogLevel.Info, "");
            try
            {
                // Set before joining so the loop exits at its next check.
                this.ShouldStop = true;
                if (collectionThread != null)
                {
                    if (collectionThread.IsAlive)
                    {
                        Debug.GetInstance().Log(Debug.LogLevel.Info, " -  collectionThread.Join(5000)");
                        collectionThread.Join(5000);
                        if (collectionThread.IsAlive)
                        {
                            Debug.GetInstance().Log(Debug.LogLevel.Info, " -  collectionThread.Abort()");
                            collectionThread.Abort();
                        }
                        else
                        {
                            Debug.GetInstance().Log(Debug.LogLevel.Info, " - collectionThread.Join()");
                            collectionThread.Join();
                        }
                    }

                    // Unsubscribing and clearing happen whether or not the thread was alive at
                    // Stop.
                    lumenDevice.DataPipeReadCompleteEvent -= LumenDevice_DataPipeReadCompleteEvent;
                    lock (spectrumQueue)
                        spectrumQueue.Clear();
                    dataBuffer.Clear();
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exc);
            }
        }

        /// <summary>
        /// Runs on the collection thread until ShouldStop is set.
        /// </summary>
        private void DistributeSpectrum()
        {
            try
            {
                while (!ShouldStop)
                {
                    // Count is checked before the lock is taken, so polling an empty queue costs
                    // no locking.
                    if (spectrumQueue.Count > 0)
                    {
                        Debug.GetInstance().Log(Debug.LogLevel.Trace, "Invoking SpectrumReceived-event");
                        lock (spectrumQueue)
                        {
                            ISpectrum spectrum = spectrumQueue.Dequeue();

                            if (spectrum != null)
                            {
                                try
                                {
                                    // Subscribers run while the queue lock is held, so a slow
                                    // handler also blocks the read-event thread from enqueuing.
                                    // Handler exceptions are logged and the loop continues.
                                    SpectrumReceived?.Invoke(this, new SpectrumReceivedEventArgs {Spectrum = spectrum });
                                }
                                catch (Exception exc)
                                {
                                    Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exc);
                                }
                            }
                            else 
                                Debug.GetInstance().LogError(Debug.LogLevel.Info, "Spectrum is null");
                        }
                    }
                    Thread.Sleep(ProcessJobTimeout);
                }
                Debug.GetInstance().Log(Debug.LogLevel.Info, "[Terminated = true]");
            }
            catch (Exception exc)
            {
                // Any exception outside the handler call ends the loop and the thread; a later
                // Start then creates a new thread.
                Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exc);
            }
        }

        #endregion

    }
}
