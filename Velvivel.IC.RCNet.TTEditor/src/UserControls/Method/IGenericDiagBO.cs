/*
 * Wrapper around one Diag object that resets it to defaults and moves it to and from XML.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IGenericDiagBO
   {
      IDiag Diag { get; }
      void SetDefaults();
      string SerializeCurrentDiag();
      void DeserializeCurrentDiag(string xml);
   }
}
