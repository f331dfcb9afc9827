/*
 * Defines four spectrum read requests as static instances, each naming an &Info.Spectrum node and
 * using ActionType.Start rather than the Query action used by most ReadFunctions entries; the
 * private constructors keep this set closed to outside code.
 */
namespace Velvivel.IC.Lumen.Functions
{
    internal class ReadSpectrumFunctions : LumenMessage
    {
        private ReadSpectrumFunctions()
        {
        }

        /// <summary>
        /// Passes the node and action straight to the LumenMessage base.
        /// </summary>
        private ReadSpectrumFunctions(string node, ActionType action) : base(node, action)
        {
        }

        public static readonly ReadSpectrumFunctions SpectrumZero 
            = new ReadSpectrumFunctions("&Info.Spectrum.Zero", ActionType.Start);

        public static readonly ReadSpectrumFunctions SpectrumAbsorbance 
            = new ReadSpectrumFunctions("&Info.Spectrum.Absorbance", ActionType.Start);

        public static readonly ReadSpectrumFunctions SpectrumIntensity 
            = new ReadSpectrumFunctions("&Info.Spectrum.Intensity", ActionType.Start);

        public static readonly ReadSpectrumFunctions SpectrumDark 
            = new ReadSpectrumFunctions("&Info.Spectrum.Dark", ActionType.Start);
    }
}
