using System;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;

namespace Velvivel.IC.RCNet.Virgo.Gradient
{
    // Inside this namespace the simple name Gradient means the namespace itself.
    using Gradient = Velvivel.IC.Method.Instruments.Modules.Gradient;

    /// <summary>
    /// A gradient program (time and lines) together with the gradient it runs on and the
    /// comment entered in the gradient dialog. GradientPumpData adds the pump list.
    /// </summary>
    [Serializable]
    public class GradientData : GradientTimeTableData
    {
        public Gradient Gradient { get; set; }

        public string Comment { get; set; }
    }
}
