namespace Velvivel.IC.Method.Instruments.Modules
{
    using Velvivel.IC.Method.ReadOnlyCollection;

    /// <summary>
    /// THis enum is used to identify the Start Position of the injector.
    /// </summary>
    public enum InjectorStartPosition
    {
        /// <summary>
        /// Description string : Maintain  
        /// </summary>
        [EnumDescription("Maintain Current")]
        MaintainCurrent = 2,
        /// <summary>
        /// Description string : Fill  
        /// </summary>
        [EnumDescription("Fill")]
        Fill = 1,
        /// <summary>
        /// Description string : Inject  
        /// </summary>
        [EnumDescription("Inject")]
        Inject = 0,
    }
}
