/*
 * Describes one UnitEnum value with its format and mask strings, plus a firmware format string
 * paired with a FirmwareFormatStringSpecified flag.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type UnitDescription.
    /// </summary>
    public partial interface IUnitDescription : IDeviceCapabilitiesPart
    {
        Velvivel.IC.RCNet.TTEditor.UnitEnum Unit { get; }

        string FormatString { get; }

        string MaskString { get; }

        string FirmwareFormatString { get; }

        bool FirmwareFormatStringSpecified { get; }
    }
}
