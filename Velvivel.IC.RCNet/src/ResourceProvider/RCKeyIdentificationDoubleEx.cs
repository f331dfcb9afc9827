/*
 * Double identification for a property with no limit, possible-values or formatting attribute; the
 * generic base supplies the default value and qualifier flags.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDoubleEx : RCKeyIdentificationDefSub<double>, IRCKeyIdentificationDouble {
    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationDoubleEx(PropertyInfo propertyInfo)
      : base(propertyInfo) {
    }
  }
}
