namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Control.VADetector.Exceptions;

    /// <summary>
    /// Adapter exception without message or data of its own.
    /// </summary>
    public class IllegalParameterException : AdapterException
    {
        public IllegalParameterException()
        {
        }
    }
}
