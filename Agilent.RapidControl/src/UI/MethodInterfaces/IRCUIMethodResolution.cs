namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Method UI that resolves a method.
    /// </summary>
    [Guid("45C39A58-198C-443b-9FED-ADF6A38C4AC8"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIMethodResolution : IRCUIMethodBase, IRCUIMethodBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Resolves a method.
        /// </summary>
        /// <param name="xmlMethodSettings">method xml</param>
        void ResolveMethod(string xmlMethodSettings);
    }
}
