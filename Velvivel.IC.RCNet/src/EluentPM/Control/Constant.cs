namespace Velvivel.IC.RCNet.Constants
{
    /// <summary>
    /// The texts EluentPMDosinoControl logs when a method starts and ends.
    /// </summary>
    internal static class Constant
    {
        internal const string Start = "start";
        internal const string End = "end";
    }
}
