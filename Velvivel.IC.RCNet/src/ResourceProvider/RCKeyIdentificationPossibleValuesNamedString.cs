/*
 * Fixed pair of a stored string value and its display text, set only in the constructor;
 * RCKeyIdentificationDefSubPosString creates one for each allowed value, and DisplayValue may be
 * null.
 */
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationPossibleValuesNamedString : IRCKeyIdentificationPossibleValuesNamedString {

    public RCKeyIdentificationPossibleValuesNamedString(string value, string displayValue) {
      this.Value = value;
      this.DisplayValue = displayValue;
    }

    #region IRCKeyIdentificationPossibleValuesNamedString Member

    public string DisplayValue { get; private set; }

    public string Value { get; private set; }

    #endregion
  }
}
