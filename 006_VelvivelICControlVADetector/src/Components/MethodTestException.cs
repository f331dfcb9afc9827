using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// No constructors are declared, so only the default one exists.
    /// </summary>
    [Serializable()]
    public class MethodTestException : Exception
    {
    }
}
