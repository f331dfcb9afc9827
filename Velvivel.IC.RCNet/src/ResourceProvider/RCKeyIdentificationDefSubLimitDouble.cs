/*
 * Double key identification with a default, qualifiers and a range. MinValue and MaxValue come
 * from the property's LimitAttribute once the base constructor has finished; the factory picks
 * this class when no FormattingAttribute is present.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDefSubLimitDouble : RCKeyIdentificationDefSub<double>, IRCKeyIdentificationLimitDouble {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDefSubLimitDouble(PropertyInfo propertyInfo)
      : base(propertyInfo) {

      // Without LimitAttribute both limits stay 0.0.
      LimitAttribute limit;
      if (AttributeHelper.GetCustomAttribute<PropertyInfo, LimitAttribute>(propertyInfo, out limit)) {
        this.MaxValue = (double)limit.MaxValue;
        this.MinValue = (double)limit.MinValue;
      }
    }

    #region IRCKeyIdentificationLimitDouble + Int Member

    public double MaxValue { get; private set; }

    public double MinValue { get; private set; }

    #endregion
  }
}
