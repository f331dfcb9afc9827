/*
 * Keeps running peaks of a pump's pressure and flow, tagged with an ID: the setters accept only
 * values above the stored maximum and log each rise, and Reset returns both peaks to zero.
 */
using Velvivel.IC.RCNet.Helper;
using System.Linq;

namespace Velvivel.IC.RCNet.Virgo
{
    class PumpMonitor
    {
        private readonly object dataLock = new object();
        private double maxPressure;
        private double maxFlow;

        public double MaxPressure
        {
            get
            {
                return maxPressure;
            }

            set
            {
                // Equal or lower values are ignored, e.g. a peak of 120 stays 120 when 100 is set.
                if (value > maxPressure)
                {
                    Debug.Log(LogLevel.Debug, string.Format("Maximum Pressure update from {0} to {1}", maxPressure, value));
                    maxPressure = value;
                }
            }
        }
        public double MaxFlow
        {
            get
            {
                return maxFlow;
            }
            set
            {
                if (value > maxFlow)
                {
                    Debug.Log(LogLevel.Debug, string.Format("Maximum Flow update from {0} to {1}", maxFlow, value));
                    maxFlow = value;
                }
            }
        }

        public int ID
        {
            get;
            set;
        }

        public PumpMonitor() : this(0.0, 0.0) { }
        public PumpMonitor(double initialMaxPressure, double initialMaxFlow)
        {
            lock (dataLock)
            {
                MaxFlow = initialMaxFlow;
                MaxPressure = initialMaxPressure;
            }
        }

        /// <summary>
        /// Writes the fields directly because the setters can only raise them; no log entry is
        /// made.
        /// </summary>
        public void Reset()
        {
            maxFlow = 0.0;
            maxPressure = 0.0;
        }
    }
}
