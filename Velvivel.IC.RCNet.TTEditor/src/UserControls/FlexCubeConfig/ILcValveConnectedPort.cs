using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
	/// <summary>
    /// Methods and properties of a connected port of a LcValve.
    /// </summary>
    public interface ILcValveConnectedPort : ILcValveConnectedPortBase, DriverBaseBO.IBusinessObject
    {
		/// <summary>
		/// port 1 id
		/// </summary>
		int Connector1Id { get; }

        /// <summary>
        /// port 2 id
        /// </summary>
        int Connector2Id { get; }
	}
}
