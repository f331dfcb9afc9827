/*
 * Connection info extended with a settable flag for using an auxiliary connection.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IAuxiliaryConnectionInfo : IConfigConnectionInfo
    {
        bool UseAuxiliaryConnection { get; set; }
    }
}
