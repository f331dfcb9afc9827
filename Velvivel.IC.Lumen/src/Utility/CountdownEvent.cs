#if !NETFX_CORE
using System;
using System.Threading;

namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// Represents a synchronization primitive that signals when its count reaches zero.
    /// </summary>
    public sealed class CountdownEvent : IDisposable
    {
        private volatile int count;
        private volatile bool disposed;
        private readonly ManualResetEvent reachedZeroEvent = new ManualResetEvent(true);
        private readonly object syncRoot = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="CountdownEvent"/> class.
        /// </summary>
        /// <param name="initialCount">The number of signals required to set the event.</param>
        public CountdownEvent(int initialCount)
        {
            if (initialCount > 0)
            {
                reachedZeroEvent.Reset();
            }
            count = initialCount;
        }

        /// <summary>
        /// Registers a signal with the <see cref="CountdownEvent"/>, decrementing its count.
        /// </summary>
        /// <returns>true if the count is zero or the signal caused the count to reach zero and the event was set; otherwise, false.</returns>
        /// <exception cref="ObjectDisposedException">The current instance has already been disposed.</exception>
        public Boolean Signal()
        {
            CheckDisposed();
            if (count < 1)
            {
                // Something is not right...
                return true;
            }
            Debug.GetInstance().Log(Debug.LogLevel.Info, String.Format("{0} is Decreasing count from {1} to {2}", Misc.GetCallingMethod(), count, count - 1));
            lock (syncRoot)
            {
                if (Interlocked.Decrement(ref count) < 1)
                {
                    reachedZeroEvent.Set();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Increments the <see cref="CountdownEvent"/>'s current count by one.
        /// </summary>
        public void AddCount()
        {
            CheckDisposed();
            Debug.GetInstance().Log(Debug.LogLevel.Info, String.Format("{0} is Increasing count from {1} to {2}", Misc.GetCallingMethod(), count, count + 1));
            lock (syncRoot)
            {
                reachedZeroEvent.Reset(); //add the event to the wait-queue before we increment count
                Interlocked.Increment(ref count);
            }
        }

        /// <summary>
        /// Blocks the current thread until the current <see cref="CountdownEvent"/> is set.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The current instance has already been disposed.</exception>
        public void Wait()
        {
            CheckDisposed();
            reachedZeroEvent.WaitOne();
        }

        /// <summary>
        /// Blocks the current thread until the current <see cref="CountdownEvent"/> is set, using a 
        /// <see cref="System.TimeSpan"/> to measure the time interval.
        /// </summary>
        /// <param name="timeout">The interval to wait, or a TimeSpan that represents -1 milliseconds to wait indefinitely.</param>
        /// <returns>true if the current <see cref="CountdownEvent"/> was set; otherwise, false.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="timeout"/> is a negative number other than -1 milliseconds, which represents an infinite time-out -or- timeout is greater than Int32.MaxValue.</exception>
        /// <exception cref="ObjectDisposedException">The current instance has already been disposed.</exception>
        public Boolean Wait(TimeSpan timeout)
        {
            CheckDisposed();
            return reachedZeroEvent.WaitOne(timeout, false);
        }

        /// <summary>
        /// Blocks the current thread until the current <see cref="CountdownEvent"/> is set, using a 
        /// 32-bit signed integer to measure the time interval.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or -1 (Timeout.Infinite) to wait indefinitely.</param>
        /// <returns>true if the <see cref="CountdownEvent"/> is set; otherwise, false.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is a negative number other than -1, which represents an infinite time-out.
        /// </exception>
        /// <exception cref="ObjectDisposedException">The current instance has already been disposed.</exception>
        public Boolean Wait(Int32 millisecondsTimeout)
        {
            CheckDisposed();
            return reachedZeroEvent.WaitOne(millisecondsTimeout, false);
        }

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ((IDisposable)reachedZeroEvent).Dispose();
                }
                disposed = true;
            }
        }

        private void CheckDisposed()
        {
            if (disposed) throw new ObjectDisposedException(typeof(CountdownEvent).FullName);
        }
    }
}
#endif
