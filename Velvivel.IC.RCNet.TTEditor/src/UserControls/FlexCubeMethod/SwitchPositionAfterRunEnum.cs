namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	/// <summary>
    /// Represents all enums for SwitchPosition
    /// </summary>
	public enum SwitchPositionAfterRunEnum: int
	{
        /// <summary>
        /// Do not switch after run.
        /// </summary>
        DoNotSwitch,

        /// <summary>
        /// Restore the initial value of the method (the position set in the Solvent Selection Valve Home Position control
        /// replaces any value entered in the Position list).
        /// </summary>
        RestoreHomePos,

        /// <summary>
        /// Increases the value used in the previous run for the next run, and for the last run the position selected in the
        /// Solvent Selection Valve Home Position control.
        /// </summary>
        IncreasePos,

        /// <summary>
        /// Decreases the value used in the previous run for the next run, and for the last run the position selected in the
        /// Solvent Selection Valve Home Position control.
        /// </summary>
        DecreasePos,

        /// <summary>
        /// Changes the value set in the Position list to a single position after each run regardless of value in Solvent
        /// Selection Valve Home Position control.
        /// </summary>
        PositionValueSpecified,
    }
}
