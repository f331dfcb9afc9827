/*
 * String key identification; both constructors only pass the ID or member to the
 * RCKeyIdentification base.
 */
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationString : RCKeyIdentification, IRCKeyIdentificationString {
    public RCKeyIdentificationString(string id)
      : base(id) {

    }
    public RCKeyIdentificationString(MemberInfo memberInfo)
      : base(memberInfo) {
    }
  } 
}
