namespace Velvivel.IC.Control.VADetector.Components
{

    /// <summary>
    /// Indicates that this thread has been interrupted while waiting or delaying.
    /// </summary>
    public class InterruptedException : CommunicationException
    {
        /// <summary>
        /// The message argument is not passed on to the base class.
        /// </summary>
        public InterruptedException(string exception) : base()
        {
        }
    }
}
