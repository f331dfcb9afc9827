// Stand-in for the host's RapidControl API (Agilent.RapidControl.KeyValueInterfaces): identified values passed
// between the host and the drivers (sample extensions, resource properties, analytical results).
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValue
    {
        string ID { get; set; }
    }

    public interface IRCKeyValueString : IRCKeyValue
    {
        string Value { get; }
    }

    public interface IRCKeyValueInt : IRCKeyValue
    {
        int Value { get; }
    }

    public interface IRCKeyValueDouble : IRCKeyValue
    {
        double Value { get; }
    }

    public interface IRCKeyValueBool : IRCKeyValue
    {
        bool Value { get; }
    }

    public interface IRCKeyValueCollection : IRCKeyValue
    {
        IRCKeyValue[] Entries { get; }

        void Add(IRCKeyValue entry);

        IRCKeyValue AddNewEntry(string ID);

        void Clear();

        void InsertAt(int entryIndex, IRCKeyValue entry);

        IRCKeyValue InsertNewEntry(int entryIndex, string ID);

        void RemoveAt(int entryIndex);

        void RemoveID(string ID);
    }
}
