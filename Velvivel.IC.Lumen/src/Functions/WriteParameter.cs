using System.ComponentModel;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// Possible parameters for the stop lamp function.
    /// </summary>
    public enum WriteParameter
    {
        /// <summary>
        /// Description holds the text form written for each state.
        /// </summary>
        [Description("on")]
        On,
        [Description("off")]
        Off,
    }
}
