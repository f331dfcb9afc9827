namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	/// <summary>
    /// Represents all enums for SwitchPosition
    /// </summary>
	public enum SwitchPositionEnum: int
    {
        /// <summary>
        /// switch: use current position
        /// </summary>
        UseCurrentPos,

        /// <summary>
        /// switch: Increases the position of the valve by 1 (if the Home Position is 8, pos 1 is used)
        /// </summary>
        IncreasePos,

        /// <summary>
        /// switch: Reduces the position of the valve by 1 (if the Home Position is 1, pos 8 is used)
        /// </summary>
        DecreasePos,

        /// <summary>
        /// switch: use position given in a list.
        /// </summary>
        PositionValueSpecified,
    }
}
