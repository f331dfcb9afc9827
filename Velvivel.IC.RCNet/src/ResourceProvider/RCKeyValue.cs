/*
 * Typed key value holding an ID and a Value of T, with untyped GetValue and SetValue for callers
 * that only hold object.
 */
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal partial class RCKeyValue<T> : IRCKeyValueEx, IRCKeyValueValue {

    #region IRCKeyValue Member

    public string ID { get; set; }

    public T Value { get; set; }

    #endregion

    #region IRCKeyValueValue Member

    public object GetValue() {
      return this.Value;
    }

    public void SetValue(object value) {
      // Throws unless value unboxes as T exactly; an int passed to RCKeyValue<double> fails.
      this.Value = (T)value;
    }

    #endregion
  }

}
