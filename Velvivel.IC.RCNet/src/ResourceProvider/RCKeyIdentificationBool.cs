/*
 * Boolean key identification; both constructors only pass the ID or member to the
 * RCKeyIdentification base and add no state.
 */
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationBool : RCKeyIdentification, IRCKeyIdentificationBool {

    public RCKeyIdentificationBool(string id)
      : base(id) {
    }
    public RCKeyIdentificationBool(MemberInfo memberInfo)
      : base(memberInfo) {
    }
  }
}
