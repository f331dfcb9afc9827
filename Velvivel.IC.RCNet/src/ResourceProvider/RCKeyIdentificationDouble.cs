/*
 * Double key identification; both constructors only pass the ID or member to the
 * RCKeyIdentification base.
 */
using System.Reflection;

using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyIdentificationDouble : RCKeyIdentification, IRCKeyIdentificationDouble {
    public RCKeyIdentificationDouble(string id)
      : base(id) {

    }
    public RCKeyIdentificationDouble(MemberInfo memberInfo)
      : base(memberInfo) {
    }
  } 
}
