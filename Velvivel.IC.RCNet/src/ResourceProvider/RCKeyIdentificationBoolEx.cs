/*
 * Boolean key identification built from a property; the generic base reads its default value and
 * its Optional and Unique flags from attributes, and nothing else is added.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationBoolEx : RCKeyIdentificationDefSub<bool>, IRCKeyIdentificationBool {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationBoolEx(PropertyInfo propertyInfo)
      : base(propertyInfo) {
    }
  }
}
