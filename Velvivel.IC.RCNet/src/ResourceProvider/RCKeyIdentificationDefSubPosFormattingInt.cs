/*
 * Integer identification with allowed values plus a step Increment from FormattingAttribute. It is
 * applied after the base chain has read the default, qualifiers and possible values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubPosFormattingInt : RCKeyIdentificationDefSubPosInt, IRCKeyIdentificationFormattingInt {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubPosFormattingInt(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      FormattingAttribute formatting;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, FormattingAttribute>(propertyInfo, out formatting)) {
        // Convert.ToInt32 rounds a fractional Increment half to even, so 2.5 gives 2; without the
        // attribute Increment stays 0.
        this.Increment = System.Convert.ToInt32(formatting.Increment);
      }
    }

    #region IRCKeyIdentificationFormattingInt Member

    public int Increment { get; private set; }

    #endregion
  }
}
