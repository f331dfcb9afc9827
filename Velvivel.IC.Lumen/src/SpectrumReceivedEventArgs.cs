using System;
using Velvivel.IC.Lumen.Data;


namespace Velvivel.IC.Lumen
{
    /// <summary>
    /// Event argument implementation for handling spectrum arrived event.
    /// </summary>
    public class SpectrumReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The spectrum received.
        /// </summary>
        public ISpectrum Spectrum { get; private set; }

        /// <summary>
        /// Event argument constructor for spectrum arrived event.
        /// </summary>
        /// <param name="s">The Spectrum sent with the event.</param>
        public SpectrumReceivedEventArgs(ISpectrum s)
        {
            // Keeps the reference as given, so a handler that changes the spectrum changes it for
            // all other handlers as well.
            Spectrum = s;
        }
    }
}
