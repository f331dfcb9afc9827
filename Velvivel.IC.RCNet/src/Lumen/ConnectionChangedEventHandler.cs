/*
 * Signature for handlers of a connection change, carrying ConnectionEventArgs.
 */
namespace Velvivel.IC.RCNet.Lumen
{
    #region Using Directives


    #endregion Using Directives

    public delegate void ConnectionChangedEventHandler(object sender, ConnectionEventArgs e);
}
