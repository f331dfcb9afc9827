namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Log error codes.
    /// </summary>
    public enum ELogErrorCodes
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        eUnknown = 0,

        /// <summary>
        /// Log and abort the sequence.
        /// </summary>
        eLogAndAbortSequence = -1979707391,

        /// <summary>
        /// Log and abort the current run only.
        /// </summary>
        eLogAndAbortCurrentRunOnly = -1979707390,

        /// <summary>
        /// Log and abort the sequence after the run completes.
        /// </summary>
        eLogAndAbortSequenceAfterRunCompletes = -1979707389,

        /// <summary>
        /// Log a warning message.
        /// </summary>
        eLogWarningMessage = -1979707388,

        /// <summary>
        /// Log an information message.
        /// </summary>
        eLogInformationMessage = -1979707387,

        /// <summary>
        /// Log a data audit trail entry.
        /// </summary>
        eLogDataAuditTrailEntry = -1979707386,

        /// <summary>
        /// Log that the user stopped the current run.
        /// </summary>
        eLogAndUserStoppedCurrentRun = -1979707385
    }
}
