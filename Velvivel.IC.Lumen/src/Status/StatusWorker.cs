/*
 * Runs a background thread that repeatedly writes a status request to the device and raises events
 * with the replies. The device's read-complete event feeds bytes into a buffer; each frame ending
 * in carriage return, carriage return, line feed is parsed into a Status and a set of Errors,
 * which go into two queues shared with the poll thread under one lock. The poll loop takes at most
 * one of each per cycle, raises StatusReceived and ErrorReceived on its own thread, then sleeps
 * for the shared interval. Start subscribes and launches the thread; Stop ends it, unsubscribes
 * and empties the buffers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Velvivel.IC.Lumen.Functions;

namespace Velvivel.IC.Lumen.Status
{
    class StatusWorker
    {
        Thread statusThread;

        readonly LumenDevice lumenDevice;

        public event StatusChangedEventHandler StatusReceived;
        public event ErrorReceivedEventHandler ErrorReceived;

        /// <summary>
        /// Serializes Start's subscription and thread setup; Stop does not take it.
        /// </summary>
        readonly object generalLockObject = new object();
        /// <summary>
        /// Guards dataBuffer and both queues between the device read handler and the poll thread.
        /// </summary>
        readonly object dataBufferLockObject = new object();

        /// <summary>
        /// Set by Stop and cleared by Start; the poll loop checks it once per cycle, so it exits
        /// after the current write and sleep.
        /// </summary>
        private bool ShouldStop { get; set; }

        readonly List<byte> dataBuffer = new List<byte>();
        readonly Queue<Status> statusQueue = new Queue<Status>();
        readonly Queue<Error> errorQueue = new Queue<Error>();

        StatusWorker()
        {

        }

        public StatusWorker(LumenDevice lumenDevice) : this()
        {
            this.lumenDevice = lumenDevice;
        }

        void LumenDevice_ResponsePipeReadCompleteEvent(object sender, DataReceivedEventArgs e)
        {
            // Reads that start with "$R" and are longer than five bytes start a frame; other
            // reads are buffered only while a frame split across reads is still incomplete.
            if (dataBuffer.Count > 0 || (e.Count > 5 && e.Buffer[0] == '$' && e.Buffer[1] == 'R'))
            {
                lock (dataBufferLockObject)
                {
                    for (var i = 0; i < e.Count; i++)
                    {
                        dataBuffer.Add(e.Buffer[i]);

                        // A frame ends once the last three bytes are CR, CR, LF; bytes after that
                        // in the same read start the next frame in the cleared buffer.
                        if (dataBuffer.Count > 2
                        && dataBuffer[dataBuffer.Count - 1] == '\n'
                        && dataBuffer[dataBuffer.Count - 2] == '\r'
                        && dataBuffer[dataBuffer.Count - 3] == '\r')
                        {
                            // Frames of five bytes or fewer are dropped without parsing but still
                            // clear the buffer.
                            if (dataBuffer.Count > 5)
                            {
                                statusQueue.Enqueue(new Status(Encoding.ASCII.GetString(dataBuffer.ToArray())));

                                // The same frame text is parsed a second time for errors, so one
                                // frame can add one Status and any number of Errors.
                                var errors = Error.CreateErrors(Encoding.ASCII.GetString(dataBuffer.ToArray()));

                                foreach (var error in errors)
                                {
                                    errorQueue.Enqueue(error);
                                }
                            }

                            dataBuffer.Clear();
                        }
                    }
                }
            }
        }

        internal bool Start()
        {
            var result = false;
            try
            {
                lock (generalLockObject)
                {
                    // The handler is removed before being added so that it is subscribed only once,
                    // while Stop only removes it when the thread was alive.
                    lumenDevice.ResponsePipeReadCompleteEvent -= LumenDevice_ResponsePipeReadCompleteEvent;
                    lumenDevice.ResponsePipeReadCompleteEvent += LumenDevice_ResponsePipeReadCompleteEvent;

                    ShouldStop = false;

                    if (statusThread == null)
                    {
                        statusThread = new Thread(PollStatus) { Name = "PollStatusBackgroundWorker" };
                    }

                    // An alive thread that is sleeping reports WaitSleepJoin, which matches no
                    // case, so it is left running as it is.
                    switch (statusThread.ThreadState)
                    {
                        case ThreadState.Running:
                            Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info,
                                "PollStatusBackgroundWorker is Running");
                            break;
                        case ThreadState.Aborted:
                        case ThreadState.Stopped:
                            Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info,
                                "PollStatusBackgroundWorker is Stopped and will now be started");
                            // A finished Thread cannot be restarted, so a new one is created.
                            statusThread = new Thread(PollStatus) { Priority = ThreadPriority.Normal };
                            statusThread.Start();
                            break;
                        case ThreadState.Unstarted:
                            Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info,
                                "PollStatusBackgroundWorker is Unstarted and will now be started");
                            statusThread.Priority = ThreadPriority.Normal;
                            statusThread.Start();
                            break;
                    }

                    // Busy-waits while holding the lock until the thread is running; the wait also
                    // ends if the thread finishes first.
                    while (!statusThread.IsAlive
                        && (statusThread.ThreadState & (ThreadState.Stopped | ThreadState.Aborted)) == 0)
                    {
                    }

                    // True means the thread was started or already present; false follows only a
                    // logged exception.
                    result = true;
                }
            }
            catch(Exception exception)
            {
                Utility.Debug.GetInstance().LogErrorFormat(Utility.Debug.LogLevel.Info, "{0}", exception);
            }

            return result;
        }

        internal void Stop()
        {
            try
            {
                // The flag is set before joining so the loop can leave at its next check instead
                // of being aborted.
                ShouldStop = true;

                if (statusThread != null)
                {
                    if (statusThread.IsAlive)
                    {
                        Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info, " -  statusThread.Join(5000)");
                        statusThread.Join(5000);

                        if (statusThread.IsAlive)
                        {
                            Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info, " -  statusThread.Abort()");
                            statusThread.Abort();
                        }
                        else
                        {
                            Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info, " - statusThread.Join()");
                            statusThread.Join();
                        }
                        // Unsubscribing and clearing happen only when the thread was alive, so a
                        // later Start begins with no leftover partial frame or queued results.
                        lumenDevice.ResponsePipeReadCompleteEvent -= LumenDevice_ResponsePipeReadCompleteEvent;
                        statusQueue.Clear();
                        errorQueue.Clear();
                        dataBuffer.Clear();
                    }
                }
            }
            catch(Exception exception)
            {
                Utility.Debug.GetInstance().LogErrorFormat(Utility.Debug.LogLevel.Info, "{0}", exception);
            }
        }

        internal static class StatusPollInterval
        {
            /// <summary>
            /// Milliseconds; used both as the second argument of the status write and as the sleep
            /// between polls.
            /// </summary>
            const int DefaultValue = 300;

            /// <summary>
            /// Static, so the value is shared by every StatusWorker and persists across Stop and
            /// Start until Reset.
            /// </summary>
            static int value = DefaultValue;

            internal static int Get()
            {
                return value;
            }

            internal static void Set(int interval)
            {
                // No range check; Thread.Sleep rejects negatives other than -1, which would end
                // the poll loop through its catch.
                value = interval;
            }

            internal static void Reset()
            {
                value = DefaultValue;
            }
        }

        void PollStatus()
        {
            try
            {
                while (ShouldStop == false)
                {
                    lumenDevice.WriteDataSync(ReadFunctions.Status.ToString(), StatusPollInterval.Get());

                    // The queues are read here under the lock that the read handler holds
                    // while filling them.
                    bool hasStatus, hasError;
                    Status status;
                    Error error;
                    // Dequeuing under the lock the read handler holds keeps the queues consistent,
                    // and events are raised after the lock is released; taking one item of each
                    // per cycle means a burst of frames drains one per interval.
                    lock (dataBufferLockObject)
                    {
                        hasStatus = statusQueue.Count > 0;
                        status = hasStatus ? statusQueue.Dequeue() : default(Status);
                        hasError = errorQueue.Count > 0;
                        error = hasError ? errorQueue.Dequeue() : default(Error);
                    }

                    if (hasStatus)
                    {
                        // Handlers run on the poll thread, not on the thread that called Start.
                        StatusReceived?.Invoke(this, new StatusEventArgs { Status = status });
                    }

                    if (hasError)
                    {
                        ErrorReceived?.Invoke(this, new ErrorEventArgs { Error = error });
                    }
                    
                    Thread.Sleep(StatusPollInterval.Get());
                }
                Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info, "[Terminated = true]");
            }
            catch(Exception exception)
            {
                // Any exception ends the loop; the thread then finishes, and a later Start sees it
                // Stopped and creates a new one.
                Utility.Debug.GetInstance().LogErrorFormat(Utility.Debug.LogLevel.Info, "{0}", exception);
            }
        }
    }
}
