/*
 * Integer key identification; both constructors only pass the ID or member to the
 * RCKeyIdentification base.
 */
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationInt : RCKeyIdentification, IRCKeyIdentificationInt {
    public RCKeyIdentificationInt(string id)
      : base(id) {

    }
    public RCKeyIdentificationInt(MemberInfo memberInfo)
      : base(memberInfo) {
    }
  } 
}
