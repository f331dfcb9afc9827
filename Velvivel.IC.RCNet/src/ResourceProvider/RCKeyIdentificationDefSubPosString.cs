/*
 * String identification whose allowed values each pair a stored value with a display text. The
 * base chain first copies the raw attribute entries into possibleValues. This constructor then
 * splits each entry and looks up its display text in the assembly's Resource table. PossibleValues
 * returns the resulting pairs in attribute order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubPosString: RCKeyIdentificationDefSubPos<string>, IRCKeyIdentificationPossibleValuesString {

    private List<IRCKeyIdentificationPossibleValuesNamedString> possibleStringValues;

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubPosString(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      this.possibleStringValues = new List<IRCKeyIdentificationPossibleValuesNamedString>();

      PossibleValuesAttribute possibleValuesAttribute;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, PossibleValuesAttribute>(propertyInfo, out possibleValuesAttribute)) {
        // Runs only with the attribute present, over the entries the base constructor has already
        // copied.
        for (int i = 0; i < this.possibleValues.Count; i++) {
          // The first part becomes the stored value and the optional second part the resource key:
          // with delimiter '|', "on|KeyOn" gives value "on" and key "KeyOn", while "on" alone uses
          // "on" as its own key.
          string[] values = this.possibleValues[i].Split(possibleValuesAttribute.Delimiter);
          var value = values.Length > 0 ? values[0] : string.Empty;
          var valueId = values.Length > 1 ? values[1] : value;

          // ResourceManager.GetString returns null for a missing key, so DisplayValue may be null;
          // the raw value is used only when the key is empty.
          string displayValue = !string.IsNullOrEmpty(valueId) ? Properties.Resource.ResourceManager.GetString(valueId) : value;
          IRCKeyIdentificationPossibleValuesNamedString possibleStringValue = new RCKeyIdentificationPossibleValuesNamedString(value, displayValue);

          this.possibleStringValues.Add(possibleStringValue);
        }
      }
    }

    #region IRCKeyIdentificationPossibleValuesString Member

    public IRCKeyIdentificationPossibleValuesNamedString[] PossibleValues {
      get {
        return this.possibleStringValues.ToArray();
      }
    }

    #endregion
  }
}
