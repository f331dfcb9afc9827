using System.ComponentModel;

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient
{
    // Inside this namespace the simple name Gradient means the namespace itself.
    using Gradient = Velvivel.IC.Method.Instruments.Modules.Gradient;

    /// <summary>
    /// The gradient program of a high-pressure gradient: its lines and the time of the program in
    /// min. The time program lists it only by its number, the program itself is reported apart.
    /// </summary>
    public class GradientTimeTableData
    {
        public GradientTimeTableData()
        {
            TimeTable = new BindingList<GradientLine>();
        }

        public float Time { get; set; }

        public BindingList<GradientLine> TimeTable { get; set; }

        /// <summary>
        /// An empty program. The editor adds the lines itself and gives each the gradient and the
        /// time limit, so neither is kept here.
        /// </summary>
        public static GradientTimeTableData CreateNew(Gradient gradient, double maxTime)
        {
            return new GradientTimeTableData();
        }

        internal static string GetSummary(int gradientProgramSequenceNumber)
        {
            // Zero or a negative sequence number gives an empty summary.
            return gradientProgramSequenceNumber > 0 ? $"See 'Gradient program {gradientProgramSequenceNumber}'" : string.Empty;
        }
    }
}
