/*
 * Disposable model that receives its business object through SetData and can be told that the
 * configuration changed.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IModelBase : IDisposable
    {
        void SetData(IBusinessObject data);
        void NotifyConfigChanged();
    }
}
