/*
 * Part of a method tree with a default, a full default and limits. Root leads to IMethod, and
 * Default and both limits are retyped to IMethodPart, while FullDefault keeps its base type.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IMethodPart : IConfigDependentBusinessObject, IBusinessObjectWithDefault, IBusinessObjectWithFullDefault, IBusinessObjectWithLimits
    {
        IMethod Root { get; }
        new IMethodPart Default { get; }
        new IMethodPart LowerLimit { get; }
        new IMethodPart UpperLimit { get; }
    }
}
