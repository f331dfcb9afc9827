/*
 * COM dispatch contract, with fixed dispatch IDs, for turning configuration strings into objects,
 * XML or an Instruments tree, and for building one instrument's configuration.
 */
using System.Runtime.InteropServices;
using Velvivel.IC.Configuration.Dictionary.Configuration;

namespace Velvivel.IC.Configuration.Interfaces
{
    public interface ISystem
    {
        [DispId(1)]
        object ToObject(string configuration);

        [DispId(2)]
        string ToXml(string configuration);
         
        [DispId(3)]
        Instruments GetConfiguration(Instruments parent,ConnectionType connectionType,int instrumentID,string sysConfiguration,string icConfiguration);
        
        [DispId(4)]
        Instruments ToConfiguration(string xml);
    }
}
