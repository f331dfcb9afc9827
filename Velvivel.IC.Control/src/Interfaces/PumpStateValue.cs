using System.Runtime.InteropServices;
using Velvivel.IC.Method;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// These values are used to set the <see cref="IPump.PumpState"/> property.
    /// </summary>
    [Guid("7D3C04D5-D523-4F8F-8B25-1EC4FAE9454D")]
    [ComVisible(true)]
    public enum PumpStateValue
    {
        /// <summary>
        /// Pump connected but not available and no error
        /// </summary>
        NOTAVAILABLE,

        /// <summary>
        /// The pump is inactive as long as no new pump step has been set using <see
        /// cref="Velvivel.IC.Method.Steps.StepPump"/>.
        /// </summary>
        STOP,

        /// <summary>
        /// Corresponds to the step type <see cref="StepType.ExecRun"/>. In combination with a
        /// dimension of 1000 G.3 (pressure), this step is used to generate an Eluent gradient and to
        /// start timed injections. With this step, it is only possible to specify the pressure as a
        /// value.
        /// </summary>
        GO,

        /// <summary>
        /// Corresponds to the step type <see cref="StepType.ExecRun"/>. This step is used to
        /// generate an eluent gradient as well as to select timed injections.
        /// </summary>
        RAMP,

        /// <summary>
        /// Corresponds to the step type <see cref="StepType.ExecRun"/>. This step is used to
        /// generate an linear eluent gradient as well as to select timed injections.
        /// </summary>
        FLOWKORR,

        /// <summary>
        /// Pump is in the time lag between the injection and the start of the pump movement (start
        /// of the IC run).
        /// </summary>
        SETDELAY
    }
}
