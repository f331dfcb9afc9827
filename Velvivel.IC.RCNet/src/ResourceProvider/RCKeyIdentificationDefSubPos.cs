/*
 * Abstract base for properties limited to a list of allowed values. After the default and
 * qualifier reads, the constructor copies every entry of PossibleValuesAttribute into the
 * protected possibleValues list. Subclasses expose that list as typed arrays.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal abstract class RCKeyIdentificationDefSubPos<T> : RCKeyIdentificationDefSub<T>, IRCKeyIdentificationPossibleValues {

    protected List<T> possibleValues;

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubPos(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      // Created before the attribute read, so subclasses find an empty list rather than null when
      // there is no attribute.
      this.possibleValues = new List<T>();

      PossibleValuesAttribute possibleValuesAttribute;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, PossibleValuesAttribute>(propertyInfo, out possibleValuesAttribute)) {
        // foreach casts each entry to T, so an entry of any other type makes construction throw.
        foreach (T value in possibleValuesAttribute.PossibleValues) {
          this.possibleValues.Add(value);
        }
      }
    }
  }
}
