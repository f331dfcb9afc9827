/*
 * Wrapper around one status object that reads resource strings, resets defaults, and moves the
 * current status to and from XML.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
   public interface IGenericStatusBO
   {
      IStatus Status { get; }
      string GetResourceString(string resourceName);
      void SetDefaults();
      string SerializeCurrentStatus();
      void DeserializeCurrentStatus(string xml);
   }
}
