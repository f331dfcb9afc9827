namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Control.VADetector.Exceptions;

    /// <summary>
    /// Abstract base only; no members of its own beyond the adapter exception.
    /// </summary>
    public abstract class GradientPumpException : AdapterException
    {

        protected GradientPumpException()
        {

        }
    }
}
