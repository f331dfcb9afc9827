/*
 * Lets a caller pass a DirectCommand to the device picked by its number.
 */
namespace Velvivel.IC.RCNet.PlugInProvider
{
    #region Using Directives

    using Helper;

    #endregion Using Directives

    /// <summary>
    /// Internal interface
    /// </summary>
    public interface IInternalPlugInProvider
    {
        void DoDirectControl(int deviceNumber, DirectCommand directControlCmd);
    }
}
