/*
 * Part of a Diag tree: Default is retyped to IDiagPart, and Root leads to IDiag.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IDiagPart : IConfigDependentBusinessObject, IBusinessObjectWithDefault
   {
      new IDiagPart Default { get; }
      IDiag Root { get; }
   }
}
