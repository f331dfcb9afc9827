/*
 * The message argument is discarded; the base constructor receives none.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class IllegalArgumentException : CommunicationException
    {
        public IllegalArgumentException(string exception) : base()
        {
        }
    }
}
