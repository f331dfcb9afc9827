/*
 * Joins the binding-list contracts with IList<T>; the new Count settles the otherwise ambiguous
 * inherited Count.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReadOnlyBindingList<T> : IEnhancedBindingList, IBindingList, IList<T>
    {
        new int Count { get; }
    }
}
