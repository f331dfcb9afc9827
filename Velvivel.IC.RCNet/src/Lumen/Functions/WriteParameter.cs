namespace Velvivel.IC.RCNet.Lumen.Functions
{
   #region using Directives

   using System.ComponentModel;

   #endregion using Directives

   /// <summary>
   /// States associated with writing to the Lumen device
   /// </summary>
   public enum WriteParameter
   {

      /// <summary>
      /// ON state
      /// </summary>
      [Description("on")]
      On = 0,

      /// <summary>
      /// OFF state
      /// </summary>
      [Description("off")]
      Off = 1
   }
}
