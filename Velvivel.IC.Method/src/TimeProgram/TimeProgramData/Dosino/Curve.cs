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
        Step,

        // Convex and concave curves of a gradient line; the gradient control turns each into a
        // curve type and a curve factor for the pump.
        Convex9,
        Convex13,
        Convex17,
        Convex20,
        Concave1,
        Concave4,
        Concave13,
        Concave22
    }
}
