/*
 * Part of a configuration tree: Root leads to the owning IConfiguration, and Default is retyped to
 * IConfigPart.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigPart : IBusinessObjectWithUnits, IBusinessObjectWithDefault
    {
        IConfiguration Root { get; }
        /// <summary>
        /// Hides the inherited Default of type IBusinessObject, so a class implementing this
        /// interface must provide both properties, at least one of them explicitly.
        /// </summary>
        IConfigPart Default { get; }
    }
}
