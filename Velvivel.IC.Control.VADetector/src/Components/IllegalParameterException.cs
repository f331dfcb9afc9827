/*
 * AdapterException subtype with a parameterless constructor and no members of its own.
 */
namespace Velvivel.IC.Control.VADetector.Components
{

    public class IllegalParameterException : AdapterException
    {
        public IllegalParameterException()
        {
        }
    }
}
