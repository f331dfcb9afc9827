/*
 * Container holding one configuration with its service provider and BO service. It serializes the
 * current or the default configuration to XML, reads XML back into the current one, and hands out
 * resource mappers.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigContainerBase : IContainerBase, IReportableContainer
    {
        IConfiguration Config { get; }
        IServiceProvider ServiceProvider { get; }
        IBOService BoService { get; }
        ResourceMapper GetNewResourceMapper();
        void DeserializeCurrentConfig(string xml);
        string SerializeCurrentConfig();
        string SerializeDefaultConfig();
    }
}
