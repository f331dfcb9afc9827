/*
 * Integer key identification whose Increment is read from the property's FormattingAttribute after
 * the base has read the default and qualifiers; DecimalPlaces is not used for ints.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubFormattingInt : RCKeyIdentificationDefSub<int>, IRCKeyIdentificationFormattingInt {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubFormattingInt(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      FormattingAttribute formatting;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, FormattingAttribute>(propertyInfo, out formatting)) {
        // Convert.ToInt32 rounds a fractional Increment half to even: 2.5 becomes 2 and 3.5
        // becomes 4. Increment stays 0 when the attribute is missing.
        this.Increment = System.Convert.ToInt32(formatting.Increment);
      }
    }

    #region IRCKeyIdentificationFormattingInt Member

    public int Increment { get; private set; }

    #endregion
  }
}
