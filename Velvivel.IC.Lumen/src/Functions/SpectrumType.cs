using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// The three types of a Spectrum.
    /// </summary>
    public enum SpectrumType
    {
        /// <summary>
        /// The numeric values are fixed, so they stay stable in serialized XML.
        /// </summary>
        Baseline = 0,
        Absorbance = 1,
        Intensity = 2
    }
}
