/*
 * Off and on states of a stirrer; off is zero.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    public enum StirrerState
    {
        off,
        on
    }
}
