/*
 * Boolean key value; all of its behaviour comes from RCKeyValue<bool>.
 */
using Agilent.RapidControl.KeyValueInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider {
  internal class RCKeyValueBool : RCKeyValue<bool>, IRCKeyValueBool {
  }
}
