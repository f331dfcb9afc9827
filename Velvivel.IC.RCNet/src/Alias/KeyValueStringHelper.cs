namespace Velvivel.IC.RCNet.Alias
{
    using Agilent.RapidControl.KeyValueInterfaces;

    /// <summary>
    /// Represents a key/value pair of which the value type is string.
    /// </summary>
    internal class KeyValueStringHelper : IRCKeyValueString
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="key">Key value</param>
        /// <param name="value">Value of the key</param>
        public KeyValueStringHelper(string key, string value)
        {
            this.ID = key;
            this.Value = value;
        }

        /// <summary>
        /// Key value.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Value of the key.
        /// </summary>
        public string Value { get; set; }
    }
}   
