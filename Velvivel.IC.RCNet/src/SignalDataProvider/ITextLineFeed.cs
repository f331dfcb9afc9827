/*
 * Hands out text lines through NextLine, with a Reset call.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives


    #endregion Using Directives

    internal interface ITextLineFeed
    {
        string NextLine();
        void Reset();
    }
}
