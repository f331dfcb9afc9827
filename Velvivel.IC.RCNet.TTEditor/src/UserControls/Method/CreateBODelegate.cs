using System;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Delegate that's used to inject the create object delegate
    /// to the complex businessobjects like the method root.
    /// </summary>
    public delegate T CreateBODelegateEx<out T,
        in TSource>(TSource sourceObject, int destIndex)
        where T : BusinessObject
        where TSource: class;

    /// <summary>
    /// Creates a business object from a source type at the target index destIndex.
    /// </summary>
    public delegate T CreateBODelegate<out T>(Type sourceType,
        int destIndex) where T : BusinessObject;
}
