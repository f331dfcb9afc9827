using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Globalization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Compact interface with methods and properties of a LcValvePositionDescription.
    /// </summary>
	public interface ILcValvePositionDescriptionBase
    {
        /// <summary>
        /// All connected port pairs of this valve position.
        /// </summary>
        IReadOnlyBindingList<ILcValveConnectedPort> ConnectedPorts { get; }

        /// <summary>
        /// Get image of the valve position.
        /// </summary>
        /// <returns>The image of the valve position.</returns>
        object GetImage();

        /// <summary>
        /// Get position description DefaultDisplayValue.
        /// </summary>
        /// <param name="cultureInfo">culture operating on.</param>
        /// <returns>Get position description DefaultDisplayValue.</returns>
        string GetPositionDescriptionDefaultDisplayValue(CultureInfo cultureInfo);

        /// <summary>
        /// Get position Position, name and description string.
        /// </summary>
        /// <param name="cultureInfo">culture operating on.</param>
        /// <returns>Position, name and description string.</returns>
        string GetPositionNameAndDescriptionDefaultDisplayValue(CultureInfo cultureInfo);

        /// <summary>
        /// Get position Position and short name and description string.
        /// </summary>
        /// <param name="cultureInfo">culture operating on.</param>
        /// <returns>Position and short name and description string.</returns>
        string GetShortPositionNameAndDescriptionDefaultDisplayValue(CultureInfo cultureInfo);

        /// <summary>
        /// Get position and name string.
        /// </summary>
        /// <param name="cultureInfo">culture operating on.</param>
        /// <param name="pos">position</param>
        /// <returns>Position and short name and description string.</returns>
        string GetPositionAndName(CultureInfo cultureInfo, int pos);

        /// <summary>
        /// Get position and short name string.
        /// </summary>
        /// <param name="cultureInfo">culture operating on.</param>
        /// <param name="pos">position</param>
        /// <returns>Position and short name string.</returns>
        string GetShortPositionAndName(CultureInfo cultureInfo, int pos);
    }
}
