/*
 * String identification for a property without PossibleValuesAttribute; the generic base supplies
 * the default value and qualifier flags.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationStringEx : RCKeyIdentificationDefSub<string>, IRCKeyIdentificationString {

    [SuppressMessage(
      "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
      Justification = "Supress this warning!")]
    public RCKeyIdentificationStringEx(PropertyInfo propertyInfo)
      : base(propertyInfo) {
    }
  }
}
