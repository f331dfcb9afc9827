using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of a LCValveDescriptionBaseType.
    /// </summary>
	public interface ILCValveDescriptionBaseType : IBusinessObject,
                                                   ILCValveDescriptionBase
     {
		/// <summary>
        /// Header name used in the method editor in case the as shipped valve type is unknown.
        /// </summary>
        string Header { get; }
        /// <summary>
        /// Valve base enum.
        /// </summary>
        LCValveBaseEnum BaseEnum { get; }
        /// <summary>
        /// Type of chemical port: Upchurch or Velvivel; Supported on valve 10 Port 4 Positions BioInert 600 bar
        /// </summary>
        string ChemicalsType { get; }

        /// <summary>
        /// Non-localized display value.
        /// </summary>
        string DisplayValue { get; }
        
        /// <summary>
        /// Non-localized non-quoted Valve type name.
        /// </summary>
        string NonLocalizedDisplayValue { get; }

        /// <summary>
        /// The tag type of the valve
        /// </summary>
        string TagType { get; }

        /// <summary>
        /// Position descriptions for each position of the valve.
        /// </summary>
        IReadOnlyBindingList<ILcValvePositionDescription> PositionDescriptions { get; }

        /// <summary>
        /// Non-localized part without the "Pod" string.
        /// </summary>
        string ShortNonLocalizedName { get; }
        /// <summary>
        /// Display value without the "Pod" string.
        /// </summary>
        string ShortDisplayValue { get; }
        
        /// <summary>
        /// The soft tag command of the valve.
        /// </summary>
        string SoftTagCommand { get; }
     }
}
