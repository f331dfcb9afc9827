/*
 * Root business object that can be disposed and exposes a container.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IBusinessObjectRoot :
        DriverBaseBO.IBusinessObject,
        IDisposable
    {
        IContainerBase Container { get; }
    }
}
