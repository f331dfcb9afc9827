#region Using Directives

namespace Velvivel.IC.Method.StatusPanel
{
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.Method.ReadOnlyCollection;

#endregion Using Directives

    #region Custom Events, Delegates, Enums
    /// <summary>
    /// Special tray positions for the sampler. They are numbered 107 to 109, apart from any number
    /// used for an ordinary rack position. Keep new entries outside that ordinary range.
    /// </summary>
    public enum TraySpecialPosition
    {
        /// <summary>
        /// Represents the Home position.
        /// </summary> 
        [EnumDescription("Home")]
        Home = 107,
        /// <summary>
        /// Needle Exchange position.
        /// </summary> 
        [EnumDescription("Needle Exchange")]
        ExchangeNeedle = 108,
        /// <summary>
        /// The Front position.
        /// </summary> 
        [EnumDescription("Front")]
        ExchangeTrayFront = 109,
    }
#endregion Custom Events, Delegates, Enums
}
