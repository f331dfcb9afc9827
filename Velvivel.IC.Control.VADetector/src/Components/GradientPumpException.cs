/*
 * Abstract AdapterException subtype with only a protected parameterless constructor.
 */
namespace Velvivel.IC.Control.VADetector.Components
{

    public abstract class GradientPumpException : AdapterException
    {

        protected GradientPumpException()
        {

        }
    }
}
