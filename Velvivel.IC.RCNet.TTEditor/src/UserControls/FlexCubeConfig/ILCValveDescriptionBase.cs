namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
	/// <summary>
    /// Compact interface with methods and properties of a LCValveDescriptionBase
    /// </summary>
    public interface ILCValveDescriptionBase
    {
        /// <summary>
        /// The image of valve
        /// </summary>
        object ValveImage { get; }

        /// <summary>
        /// The maximum pressure in bar of this valve type. Supported units: bar = 1, MPa = 10^-1, hPa = 10^2, mbar = 10^-3, Pa = 10^5, kPa = 10^-2, torr = 7500.61683 10^-3, at = 1 (doesn't have a corresponding bar prefix), psi = 14500 10^-3 (doesn't have a corresponding bar prefix)
        /// </summary>
        double MaxPressure { get; }

        /// <summary>
        /// The number of ports inside 
        /// </summary>
        int Ports { get; }

        /// <summary>
        /// The number of positions of this valve type
        /// </summary>
        int Positions { get; }

        /// <summary>
        /// Get valve image for given position.
        /// </summary>
        /// <param name="position">Valve position</param>
        /// <param name="image">Image in case of return true.</param>
        /// <returns>True if an image was found.</returns>
        bool GetValveImageOfPosition(int position, out object image);

    }
}
