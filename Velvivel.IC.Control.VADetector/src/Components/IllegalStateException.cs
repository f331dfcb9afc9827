/*
 * Accepts a message string but does not pass it to the base.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class IllegalStateException : CommunicationException
    {
        public IllegalStateException(string exception) : base()
        {
        }
    }
}
