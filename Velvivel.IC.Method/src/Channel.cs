using Velvivel.IC.Method.TimeProgram;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// Links a method time-program entry and measurement type to a COM instrument channel; nothing
    /// here checks that these agree.
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// Gets or sets the channel's start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public float StartTime { get; set; }

        /// <summary>
        /// Gets or sets the measurement type.
        /// </summary>
        /// <value>
        /// The measurement type.
        /// </value>
        public MeasurementType MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets the timeprogram entry.
        /// </summary>
        /// <value>
        /// The timeprogram entry.
        /// </value>
        public TimeProgramEntry TimeprogramEntry { get; set; }

        /// <summary>
        /// Gets or sets the instrument channel.
        /// </summary>
        /// <value>
        /// The instrument channel.
        /// </value>
        public INSTRUMENTIFCLib._InstrChannel InstrChannel { get; set; }
    }
}
