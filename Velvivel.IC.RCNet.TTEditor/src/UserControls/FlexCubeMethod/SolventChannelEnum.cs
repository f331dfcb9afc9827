namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	/// <summary>
    /// Solvent channels
    /// </summary>
	public enum SolventChannelEnum : int
     {
        /// <summary>
        /// channel A
        /// </summary>
        Channel_A,

        /// <summary>
        /// channel B
        /// </summary>
        Channel_B,

        /// <summary>
        /// channel C
        /// </summary>
        Channel_C,

        /// <summary>
        /// channel D
        /// </summary>
        Channel_D,

     };
}
