using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Enables the user to send Time Program 'Set' commands to the device.
    /// </summary>
    /// <param name="name">The name of the TimeProgramEntry as specified in the device specific timeprogram xml.</param>
    /// <param name="state">The TimeProgramEntry 'Set' with the inputted 'name' will have its state set to this state.</param>
    public delegate void SetTimeProgramEventHandler(string name, TimeProgramEntry.EventState state);

    /// <summary>
    /// Enables device plugins to cause the device to shut off its components.
    /// </summary>
    public delegate void TurnOffComponentsEventHandler(DirectCommand directCommand);

    /// <summary>
    /// Enables device plugins to send a direct control command, and get the response back from this command.
    /// </summary>
    /// <param name="response"></param>
    public delegate void RequestResponseReceivedEventHandler(DirectResponse response);

    /// <summary>
    /// Generic notification which can represent a detector notification, an MSM notification, etc.
    /// </summary>
    /// <param name="notifyID"></param>
    /// <param name="xmlNotify"></param>
    /// <param name="deviceNum"></param>
    public delegate void CustomDeviceNotificationEventHandler(EDeviceNotification notifyID, string xmlNotify, int deviceNum);

    /// <summary>
    /// Requests driver permission (for detector lamp, heater, etc.)
    /// </summary>
    /// <param name="identifiers"></param>
    /// <param name="driverRequestList"></param>
    /// <param name="deviceNum"></param>
    public delegate void CustomDriverRequestEventHandler(string[] identifiers, ref IRCDriverRequest[] driverRequestList, int deviceNum);

    /// <summary>
    /// Enables a device plugin to log an error to the system log.
    /// </summary>
    public delegate void CustomLogErrorEventHandler(ELogErrorCodes errorCode, string errorMessage, string ENerrorMessage, int deviceNum, bool timeout);

    /// <summary>
    /// Enables a device plugin to change RCNet's connection state for a particular device, used by a RC
    /// control to tell a user if they are connected to a device or not.
    /// </summary>
    public delegate void CustomConnectionStateEventHandler(EDeviceConnectionStates state, int deviceNum);

    /// <summary>
    /// Enables a device plugin to change RCNet's error state for a particular device, used by a RC
    /// control to tell a user if a device has an error or not.
    /// </summary>
    public delegate void CustomErrorStateEventHandler(EDeviceErrorStates state, int deviceNum);

    /// <summary>
    /// Similar to the CustomErrorStateEventHandler, except the string passed with this handler causes RCNet to display an error dialog with
    /// the message.
    /// </summary>
    public delegate void CustomErrorMessageStateEventHandler(EDeviceErrorStates state, int deviceNum, string errorMessage);

    /// <summary>
    /// Enables a device plugin to change RCNet's ready state for a particular device, used by a RC control
    /// to tell a user if a device is ready to start a run.
    /// </summary>
    public delegate void CustomReadyStateEventHandler(EDeviceReadyStates state, int deviceNum);

    /// <summary>
    /// Enables a device plugin to change RCNet's run state for a particular device, used by a RC control
    /// to tell a user if a device is busy with a run or not.
    /// </summary>
    public delegate void CustomRunStateEventHandler(EDeviceRunStates state, int deviceNum);

    /// <summary>
    /// Enables a device plugin to lock the sequence ahead of a certain sample position.
    /// </summary>
    public delegate void CustomSequenceLockEventHandler(int lockedLineNumber, int deviceNum);
}
