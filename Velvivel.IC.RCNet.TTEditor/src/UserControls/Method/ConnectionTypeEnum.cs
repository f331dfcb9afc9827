/*
 * Chooses whether a connection is addressed by host name or by IP address.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public enum ConnectionTypeEnum
    {

        ConnectionType_Hostname,

        ConnectionType_IPAddress,
    }
}
