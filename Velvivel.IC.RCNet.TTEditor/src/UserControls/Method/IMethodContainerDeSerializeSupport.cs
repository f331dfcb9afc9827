/*
 * Internal hook that writes a method to XML and reads XML into an existing target method,
 * optionally with schema validation reported through isValid.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    internal interface IMethodContainerDeSerializeSupport
    {
        void Deserialize(string xml, IMethod target);
        string Serialize(IMethod objectToSerialize);
        void TryDeserializeAndSchemaValidate(string xml, IMethod target, out bool isValid);
    }
}
