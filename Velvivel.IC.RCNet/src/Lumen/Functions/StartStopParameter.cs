namespace Velvivel.IC.RCNet.Lumen.Functions
{
   #region using Directives


   #endregion using Directives

   /// <summary>
   /// States associated with writing to the Lumen device
   /// </summary>
   public enum StartStopParameter
   {

      /// <summary>
      /// Started state
      /// </summary>
      Start = 0,

      /// <summary>
      /// Stopped state
      /// </summary>
      Stop = 1
   }
}
