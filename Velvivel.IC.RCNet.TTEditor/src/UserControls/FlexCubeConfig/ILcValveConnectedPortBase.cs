namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Compact interface for a connected port of a LcValve.
    /// </summary>
	public interface ILcValveConnectedPortBase
    {
        /// <summary>
        /// port 1 id
        /// </summary>
        string Connector1Id_DisplayValue { get; }

        /// <summary>
        /// port 2 id
        /// </summary>
        string Connector2Id_DisplayValue { get; }
	}
}
