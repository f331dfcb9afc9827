/*
 * Entry whose ObjectID can be reassigned, alongside a read-only TypeID and ContentHash.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IEntryWithRestorableObjectID
   {
      string ObjectID { get; set; }
      string TypeID { get; }
      string ContentHash { get; }
   }
}
