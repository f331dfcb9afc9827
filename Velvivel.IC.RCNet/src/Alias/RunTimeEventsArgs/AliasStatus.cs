using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Alias.RunTimeEventsArgs
{
    /// <summary>
    /// The current status of the Alias/
    /// </summary>
    public enum AliasStatus
    {
        /// <summary>
        /// Unknown is 0, so an AliasStatus that was never set reads as Unknown rather than Idle.
        /// </summary>
        Unknown,                  // We don't know as we have just connected
        Initializing,             // The Alias is in its initialization phase (if necessary for the Alias)
        Standby,                  // When an AS is not present
        StartingUp,               // When AS is starting up <-- stovepipe detection
        Idle,                     // In ready state, waits for commands
        ShuttingDown,             // shutting down Alias as a pump is removed
        Busy,                     // The Alias is working on a task
        Preparing,
        ReadyToInject,
        Injecting,
        Injected,
        ReadyToRun,
        Running,
        RunCompleted,
        PostRun,
        Aborting,
        Diagnostics,              // Service / diag mode - not allowed for lab
        /// <summary>
        /// Failed is a fault on the device itself and Error an RCNet or network fault, so keep the
        /// two apart when mapping them to error states.
        /// </summary>
        Failed,                   // The device is not able to execute a task / a safety aspect is violated / hardware fails
        Error,                    // RCNet Error (+Network)
        Washing,                  // the device is washing its needle
        MovingSyringeOrValve      // the device moves a needle or Valve
    }
}
