/*
 * BO service that builds a generic Diag BO from a generic configuration BO.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IDiagBOService : IBOService
   {
      IGenericDiagBO Create(IGenericConfigBO configBO);
   }
}
