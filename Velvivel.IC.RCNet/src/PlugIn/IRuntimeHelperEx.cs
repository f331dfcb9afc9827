namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives
    
    using Agilent.RapidControl.UI.PlugInProviderInterfaces;

    #endregion Using Directives

    /// <summary>
    /// update driver 1.0.0.44. In case driver does not know runtimestate. Do a cast. 
    /// </summary>
    public interface IRuntimeHelperEx : IRuntimeHelper
    {
        /// <summary>
        /// Not every IRuntimeHelper implements this interface. Test the type with "as" or "is"
        /// before casting, rather than casting directly.
        /// </summary>
        RuntimeStateEnum RuntimeStateEnum { get; }
        /// <summary>
        /// Read together with RuntimeStateEnum, since both come from the RapidControl plug-in
        /// provider types.
        /// </summary>
        TimeToCompleteModeEnum TimeToCompleteModeEnum { get; }
    }
}
