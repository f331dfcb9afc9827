namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Methods to gain information about a name and description.
    /// </summary>
    public interface IPositionDecription
    {
        /// <summary>
        /// Position
        /// </summary>
        int Position { get; }

        /// <summary>
        /// Position+Name
        /// </summary>
        string PositionName { get; }

        /// <summary>
        /// The description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Position+Name+Description
        /// </summary>
        string PositionNameAndDescription { get; }
    }
}
