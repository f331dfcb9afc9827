using System.Runtime.InteropServices;
using Velvivel.IC.Method.ChannelData;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// Events of CMainControl as COM clients receive them (its source interface); one method per
    /// event, with the event's arguments.
    /// </summary>
    [Guid("6C2C64C1-2B7E-4F0B-9C52-3F1E0D6A8B47"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IIonChromEvents
    {
        [DispId(1)]
        void ChannelDataChanged(object sender, ChannelDataChangedEventArgs e);

        [DispId(2)]
        void ConnectionChanged(int error);

        [DispId(3)]
        void StateChanged(int device, DeviceState state);

        [DispId(4)]
        void StatusChanged(int device, int index, DeviceProperty itemID, object value, ItemValueType type);
    }
}
