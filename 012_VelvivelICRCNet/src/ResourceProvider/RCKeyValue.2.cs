using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.GenericInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    /// <summary>
    /// Generic storage for the key value kinds; the interfaces are declared on the derived classes.
    /// </summary>
    internal class RCKeyValue <TValueType>
    {
        #region IRCKeyValueValue<TValueType> Members

        /// <summary>
        /// Same effect as assigning Value, kept for the value setter interface.
        /// </summary>
        public void SetValue(TValueType value) {
            Value = value;
        }

        public TValueType Value {
            get;
            set;
        }
        #endregion

        #region IRCKeyValue Members

        public string ID {
            get;
            set;
        }

        #endregion
    }
}
