/*
 * Integer key identification with a default, qualifiers and a range. MinValue and MaxValue come
 * from the property's LimitAttribute after the base constructor; the factory picks it when no
 * FormattingAttribute is present.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubLimitInt : RCKeyIdentificationDefSub<int>, IRCKeyIdentificationLimitInt {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubLimitInt(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      // Without LimitAttribute both limits stay 0.
      LimitAttribute limit;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, LimitAttribute>(propertyInfo, out limit)) {
        this.MaxValue = (int)limit.MaxValue;
        this.MinValue = (int)limit.MinValue;
      }
    }

    #region IRCKeyIdentificationLimitDouble + Int Member

    public int MaxValue { get; private set; }

    public int MinValue { get; private set; }

    #endregion
  }
}
