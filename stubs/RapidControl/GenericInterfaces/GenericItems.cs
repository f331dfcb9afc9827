// Stand-in for the host's RapidControl API (Agilent.RapidControl.GenericInterfaces): generic items (menu entries,
// actions, status items, containers and UI items) a driver adds to the host's user interface.
namespace Agilent.RapidControl.GenericInterfaces
{
    public delegate void ObjectChangedEventHandler();

    public delegate void CloseEventHandler();

    public enum EUIMode
    {
        NotSpecified
    }

    public enum EItemCheckState
    {
        Unchecked
    }

    public interface IRCGenericItemBase
    {
        string ID { get; }
        string Name { get; }
        string Description { get; }
        bool Enabled { get; }
        bool IsCheckStyleItem { get; }

        event ObjectChangedEventHandler Changed;
    }

    public interface IRCGenericItemContainer : IRCGenericItemBase
    {
        IRCGenericItemBase[] ChildItems { get; }
    }

    public interface IRCGenericItemUI : IRCGenericItemBase
    {
        string Caption { get; }
        EUIMode Mode { get; }

        event CloseEventHandler Close;

        bool CanClose();

        IRCIFBase CreateControl();
    }

    public interface IRCGenericItemAction : IRCGenericItemBase
    {
        EItemCheckState CheckState { get; }

        void Execute();
    }

    public interface IRCGenericItemStatus : IRCGenericItemBase
    {
        void SetDeviceStatus(string xmlStatus);
    }
}
