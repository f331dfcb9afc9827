using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.GenericInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    /// <summary>
    /// Typed setter of the key value kinds (ID and Value are in RCKeyValue.cs).
    /// </summary>
    internal partial class RCKeyValue <T>
    {
        #region IRCKeyValueValue<T> Members

        /// <summary>
        /// Same effect as assigning Value, kept for the value setter interface.
        /// </summary>
        public void SetValue(T value) {
            Value = value;
        }
        #endregion
    }
}
