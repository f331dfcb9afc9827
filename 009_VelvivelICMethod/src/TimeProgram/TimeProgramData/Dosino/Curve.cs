namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    using System;

    /// <summary>
    /// Dosino Curve Type.
    /// </summary> 
    public enum Curve
    {
        /// <summary>
        /// Linear Curve type.
        /// </summary> 
        Linear,
        
        /// <summary>
        /// Step Curve type.
        /// </summary>
        Step
    }
}
