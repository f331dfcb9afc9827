namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Selection for Configurable Error.
    /// </summary>
    public enum ConfigurableErrorReaction
    { 
        /// <summary>
        /// Abort the sequence.
        /// </summary>
        Abort, 

        /// <summary>
        /// Skip.
        /// </summary>
        Skip, 

        /// <summary>
        /// Continue.
        /// </summary>
        Continue,

        /// <summary>
        /// Pause the sequence.
        /// </summary>
        Pause,

        /// <summary>
        /// Stop the sequence.
        /// </summary>
        Stop
    }
}
