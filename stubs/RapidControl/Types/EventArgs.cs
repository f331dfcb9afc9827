// Stand-in for the host's RapidControl API (Agilent.RapidControl.Types): event data of driver events
// (extended log entries, sample container device changes).
using System;

namespace Agilent.RapidControl.Types
{
    public class ExtendedLogEventArg : EventArgs
    {
    }

    public class SampleContainerDeviceChangedEventArgs : EventArgs
    {
    }

    public interface IRCSampleContainerAddress
    {
    }

    public interface IRCSampleContainerDeviceAddress
    {
    }

    public interface IRCSampleContainerDeviceFormattingInfo
    {
    }
}
