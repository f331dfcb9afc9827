/*
 * Events a device plugin raises to report notifications, errors, connection, ready and run states,
 * sequence locks and driver requests. All but RequestTurnOffComponents and SetTimeProgramEvent
 * carry a device number, so one handler can serve several devices.
 */
namespace Velvivel.IC.RCNet
{
    internal interface ICustomEvents
    {
        event CustomDeviceNotificationEventHandler CustomDeviceNotification;
        /// <summary>
        /// The request list is passed by ref, so a handler can replace the array that the raiser
        /// then reads back.
        /// </summary>
        event CustomDriverRequestEventHandler CustomDriverRequest;
        event CustomLogErrorEventHandler CustomLogError;
        event CustomConnectionStateEventHandler CustomSetDeviceConnectionState;
        event CustomErrorStateEventHandler CustomSetDeviceErrorState;
        event CustomErrorMessageStateEventHandler CustomErrorMessageState;
        event CustomReadyStateEventHandler CustomSetDeviceReadyState;
        event CustomRunStateEventHandler CustomSetDeviceRunState;
        event CustomSequenceLockEventHandler CustomSequenceLock;
        event TurnOffComponentsEventHandler RequestTurnOffComponents;
        event SetTimeProgramEventHandler SetTimeProgramEvent;
    }
}
