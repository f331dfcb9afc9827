/*
 * Double-valued key entry; storing and setting come from the generic RCKeyValue base.
 */
using Agilent.RapidControl.KeyValueInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    internal class RCKeyValueDouble : RCKeyValue<double>, IRCKeyValueDouble
    {
    }
}
