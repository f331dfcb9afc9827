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
        eLogAndUserStoppedCurrentRun = -1979707385,

        // Further names the drivers (012) use.
        ControlBase_AccessDeviceFailed = 1,
        ControlBase_NoError = 2,
        eConnectionError = 3,
        EGeneralNullReferenceException = 4,
        ELFValidationFailed = 5,
        Error_Validata_Values = 6,
        ErrorManualCommandUI = 7,
        eUnspecError = 8,
        eUnspecWarning = 9,
        GUIValidationFailed = 10,
        icCellTemperatureFailed = eLogInformationMessage, // the Virgo driver logs a VA cell temperature set under this name
        icCellTemperatureInvalid = eLogWarningMessage, // ... and one that failed under this name
        Internal = 13,
        LOG_DEBUG_INFO = RCCONTROLDEVICELOGERRORCODE_INFO, // the EluentPM driver logs its information under this name, its ControlIF hands on the RCCONTROLDEVICE... codes
        LOG_DEBUG_VERBOSE = RCCONTROLDEVICELOGERRORCODE_STATUS, // ... and a level sensor's finish-determination response (EluentPMControlDevice.ExecuteFinishDeterminationAction)
        LOG_ERR_NONE = 16,
        LOG_ERROR = RCCONTROLDEVICELOGERRORCODE_ERROR, // ... its errors
        LOG_OK = 18,
        LOG_WARNING = RCCONTROLDEVICELOGERRORCODE_WARNING, // ... and its warnings
        ModouleDriverFailed = 20,
        NotImplemented = 21,
        NotInserted = 22,
        RCCONTROLDEVICELOGERRORCODE_ERROR = 23,
        RCCONTROLDEVICELOGERRORCODE_FATAL = 24,
        RCCONTROLDEVICELOGERRORCODE_INFO = 25,
        RCCONTROLDEVICELOGERRORCODE_NOERROR = 26,
        RCCONTROLDEVICELOGERRORCODE_REQUEST_ABORT = 27,
        RCCONTROLDEVICELOGERRORCODE_STATUS = 28,
        RCCONTROLDEVICELOGERRORCODE_UNKNOWN = 29,
        RCCONTROLDEVICELOGERRORCODE_WARNING = 30,
        rcLogsInfo = eLogInformationMessage, // the Virgo driver logs run start, abort and acquisition end under this name
        SUCCESS = 32,
        SYST_CRITICAL_INTERNAL_ERROR = 33,
        USERCONTROL_INPUT_OUT_OF_RANGE = 34,
        UserHaltEvent = eLogInformationMessage, // the Alias driver logs its information messages under this name
        ValueNotValidInformationMustCloseManualControlUI = 36
    }
}
