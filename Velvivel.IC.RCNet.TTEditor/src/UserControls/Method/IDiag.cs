/*
 * Root of a Diag tree that depends on a configuration. It retypes Configuration and Default,
 * carries a settable MethodChangeExpected flag, and supports cloning, defaulting and XML
 * round-tripping.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IDiag : IDiagPart, IConfigDependentBusinessObjectRoot
   {
      new IConfiguration Configuration { get; }
      new IDiag Default { get; }
      bool MethodChangeExpected { get; set; }
      IDiag CreateTemporaryClone();
      void Deserialize(string xml);
      string Serialize();
      void SetDefaults();
   }
}
