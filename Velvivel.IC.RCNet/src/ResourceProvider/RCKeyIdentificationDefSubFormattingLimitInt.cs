/*
 * Integer key identification with both formatting and limits. The base chain reads the default,
 * qualifiers and Increment, and this constructor then adds MinValue and MaxValue from
 * LimitAttribute. RCKeyIdentificationFactory builds it only for int properties that carry both
 * LimitAttribute and FormattingAttribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubFormattingLimitInt : RCKeyIdentificationDefSubFormattingInt, IRCKeyIdentificationLimitInt {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubFormattingLimitInt(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      LimitAttribute limit;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, LimitAttribute>(propertyInfo, out limit)) {
        // Convert.ToInt32 converts each limit to an int; both limits stay 0 if the attribute is
        // absent.
        this.MaxValue = Convert.ToInt32(limit.MaxValue);
        this.MinValue = Convert.ToInt32(limit.MinValue);
      }
    }

    #region IRCKeyIdentificationLimitDouble + Int Member

    public int MaxValue { get; private set; }

    public int MinValue { get; private set; }

    #endregion
  }
}
