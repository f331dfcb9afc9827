namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// IRCInteractiveError selection.
    /// </summary>
    public enum InteractiveErrorReaction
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
        /// Retry the operation.
        /// </summary>
        Retry,

        /// <summary>
        /// Stop the sequence.
        /// </summary>
        Stop
    }
}
