/*
 * Double key identification with both formatting and limits. The constructor chain reads the
 * default and qualifiers, then Increment and DecimalPlaces, then MinValue and MaxValue from
 * LimitAttribute. RCKeyIdentificationFactory builds it for double properties that carry both
 * LimitAttribute and FormattingAttribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubFormattingLimitDouble : RCKeyIdentificationDefSubFormattingDouble, IRCKeyIdentificationLimitDouble {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubFormattingLimitDouble(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      LimitAttribute limit;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, LimitAttribute>(propertyInfo, out limit)) {
        this.MaxValue = Convert.ToDouble(limit.MaxValue);
        this.MinValue = Convert.ToDouble(limit.MinValue);
      }
    }

    #region IRCKeyIdentificationLimitDouble + Int Member

    public double MaxValue { get; private set; }

    public double MinValue { get; private set; }

    #endregion
  }
}
