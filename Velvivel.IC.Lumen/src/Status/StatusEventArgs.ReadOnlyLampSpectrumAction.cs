using System;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;


namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// Event argument implementation for handling status change event.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// The lamp state.
        /// </summary>
        public LampState Lamp { get; private set; }
        /// <summary>
        /// The measurement mode.
        /// </summary>
        public MeasureMode Meas { get; private set; }
        /// <summary>
        /// Spectrum information.
        /// </summary>
        public ISpectrum Spectrum { get; private set; }

        /// <summary>
        /// Stop measurement flag.
        /// </summary>
        public bool StopMeas { get; private set; }

        /// <summary>
        /// transmitted Action causing this event.
        /// </summary>
        public Actor ActionDone { get; private set; }

        /// <summary>
        /// start input giving no measurement
        /// </summary>
        public bool StopOnStartInput { get; private set; }

        /// <summary>
        /// zero input causing calculation of buffer spectrum / zero values of spectrum
        /// </summary>
        public bool ZeroValueInput { get; private set; }

        /// <summary>
        /// Namespace class constructor for handling lamp state.
        /// </summary>
        /// <param name="mode">Lamp mode.</param>
        /// <param name="sp">Present spectrum.</param>
        /// <param name="stopMeas">Stop measurement?</param>
        public StatusEventArgs(LampState mode, ISpectrum sp, bool stopMeas, Actor action, bool stSt, bool stZ)
        {
            // Every value is fixed at construction; the private setters keep the arguments
            // unchanged across handlers.
            Lamp = mode;
            // The spectrum reference is shared, not copied.
            Spectrum = sp;
            StopMeas = stopMeas;
            // The action that caused this status, so handlers can tell a reply to a status request
            // from other replies.
            ActionDone = action;
            // Start-input and zero-input states are passed as plain flags and taken as given.
            StopOnStartInput = stSt;
            ZeroValueInput = stZ;
        }
    }
}
