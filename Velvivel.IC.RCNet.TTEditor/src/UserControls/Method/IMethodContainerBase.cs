/*
 * Container holding one method and a service provider. It moves the current method to and from
 * XML, serializes the default method, offers a schema-validating read, and builds a resource
 * mapper for a given configuration.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IMethodContainerBase : IResolvableConfigDependentContainerBase, IReportableConfigDependentContainerBase
    {
        IMethod Method { get; }
        IServiceProvider ServiceProvider { get; }

        void DeserializeCurrentMethod(string xml);
        string SerializeCurrentMethod();
        string SerializeDefaultMethod();
        void TryDeserializeCurrentAndSchemaValidate(string xml, out bool isValid);
        ResourceMapper GetNewResourceMapper(IConfiguration configuration);
    }
}
