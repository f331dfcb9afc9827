/*
 * A string key-value entry that also serves as a key identification string. ID and Value can be
 * reassigned after construction, but Name stays as constructed.
 */
using Agilent.RapidControl.KeyValueInterfaces;
using IRCIdString = Agilent.RapidControl.KeyValueIdentificationInterfaces.IRCKeyIdentificationString;


namespace Velvivel.IC.RCNet.Helper
{
    public class KeyValueString : IRCKeyValueString, IRCIdString
    {

        public KeyValueString(string id, string name, string value)
        {
            ID = id;
            Value = value;
            Name = name;
        }

        public string ID { get; set; }

        public string Name { get; }

        public string Value { get; set; }

    }
}
