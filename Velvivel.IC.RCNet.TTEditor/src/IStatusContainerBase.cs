/*
 * Holds the current status and a service provider, and writes the current and default status to
 * XML. It also reads the current status back from XML and makes a resource mapper for each
 * configuration.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IStatusContainerBase : IConfigDependentContainerBase
    {
        IStatus Status { get; }
        IServiceProvider ServiceProvider { get; }
        ResourceMapper GetNewResourceMapper(IConfiguration configuration);
        void DeserializeCurrentStatus(string xml);
        string SerializeCurrentStatus();
        string SerializeDefaultStatus();
    }
}
