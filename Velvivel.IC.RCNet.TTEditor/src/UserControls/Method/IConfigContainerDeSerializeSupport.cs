/*
 * Internal hook that writes a configuration to XML and reads XML into an existing target
 * configuration.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    internal interface IConfigContainerDeSerializeSupport
    {
        void Deserialize(string xml, IConfiguration target);
        string Serialize(IConfiguration objectToSerialize);
    }
}
