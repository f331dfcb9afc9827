/*
 * Holds trace values keyed by a double, behind a lock on the inner dictionary, so that adding,
 * clearing, counting and snapshotting from different threads do not interleave.
 */
using System.Collections.Generic;
using Velvivel.IC.RCNet.SignalDataProvider;

namespace Velvivel.IC.RCNet.Helper
{
    public class LastTraceValues
    {
        #region Instance Data
        private IDictionary<double, ITraceValue> lastTraceValues;
        #endregion

        #region Construction
        public LastTraceValues()
        {
             lastTraceValues = new Dictionary<double, ITraceValue>();
        }
        #endregion Construction

        #region Properties
        public int Count
        {
            get
            {
                lock (lastTraceValues)
                {
                    return lastTraceValues.Count;
                }
            }
        }
        #endregion Properties

        #region Member Functions
        public void Clear()
        {
            lock (lastTraceValues)
            {
                lastTraceValues.Clear();
            }
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already present, so each key can
        /// be added only once until Clear is called.
        /// </summary>
        public  void Add(double key, ITraceValue value)
        {
            lock (lastTraceValues)
            {
                lastTraceValues.Add(key, value);
            }
        }
        /// <summary>
        /// Returns a new dictionary copied while the lock is held, so callers can iterate it while
        /// other threads keep adding; the copy holds the same value objects.
        /// </summary>
        public IDictionary<double, ITraceValue> GetLastTraceValues()
        {
            lock (lastTraceValues)
            {
                return new Dictionary<double, ITraceValue>(lastTraceValues);
            }
        }
        #endregion Member Functions
    }
}
