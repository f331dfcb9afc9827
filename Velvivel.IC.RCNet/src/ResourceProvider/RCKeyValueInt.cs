/*
 * Integer-valued key entry, built entirely on the generic RCKeyValue base.
 */
using Agilent.RapidControl.KeyValueInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    internal class RCKeyValueInt : RCKeyValue<int>, IRCKeyValueInt
    {
    }
}
