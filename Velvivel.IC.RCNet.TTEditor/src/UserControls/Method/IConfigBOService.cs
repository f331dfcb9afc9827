/*
 * BO service that creates generic configuration BOs from a service provider, either plainly or for
 * a given type ID, and exposes a ResourceManager.
 */
using System;
using System.Resources;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigBOService : IBOService
    {
        ResourceManager ResourceManager { get; }
        IGenericConfigBO Create(IServiceProvider serviceProvider);
        IGenericConfigBO Create(IServiceProvider serviceProvider, string typeID);
    }
}
