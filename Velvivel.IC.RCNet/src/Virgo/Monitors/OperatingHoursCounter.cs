using System;
using System.Diagnostics;

namespace Velvivel.IC.RCNet.Virgo.Monitors
{
    /// <summary>
    /// Counts the running time of one column (pump) since the last write to the instrument. It
    /// counts only between Resume (pump on) and Pause (pump off); Reset drops what was counted
    /// once the total has been written.
    /// </summary>
    public class OperatingHoursCounter
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        public int ID { get; set; }

        public TimeSpan AccumulatedTimeSpan => stopwatch.Elapsed;

        public void Resume()
        {
            stopwatch.Start();
        }

        public void Pause()
        {
            stopwatch.Stop();
        }

        /// <summary>
        /// Clears the counted time; a running counter goes on counting from zero.
        /// </summary>
        public void Reset()
        {
            if (stopwatch.IsRunning)
            {
                stopwatch.Restart();
            }
            else
            {
                stopwatch.Reset();
            }
        }
    }
}
