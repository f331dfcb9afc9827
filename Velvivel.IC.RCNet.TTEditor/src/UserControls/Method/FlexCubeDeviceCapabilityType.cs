using System;
using System.Xml.Serialization;
using System.Resources;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
public sealed class FlexCubeDeviceCapabilityType : LCDeviceCapabilityBaseType,
                                                   IFlexCubeDeviceCapability
{
    #region Member

    private readonly SupportedFlexCubeCapabilitiesType m_supportedFlexCubeCapabilities;

    #endregion

    #region Construction

    internal FlexCubeDeviceCapabilityType(FlexCubeDeviceCapabilities root)
        : base(root)
    {
        m_supportedFlexCubeCapabilities = new SupportedFlexCubeCapabilitiesType(root);
        RegisterNestedObject(m_supportedFlexCubeCapabilities);
    }

    #endregion //Construction

    #region Properties

    public SupportedFlexCubeCapabilitiesType SupportedFlexCubeCapabilities => m_supportedFlexCubeCapabilities;

    ISupportedFlexCubeCapabilities IFlexCubeDeviceCapability.SupportedFlexCubeCapabilities => SupportedFlexCubeCapabilities;

    /// <summary>
    /// Returns true if the device is used to control an external ContactsBoard.
    /// </summary>
    public override bool IsExternalContactsBoardSupported => false;

    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public new FlexCubeDeviceCapabilities Root => (FlexCubeDeviceCapabilities)base.Root;
    #endregion //Properties

    protected override DeviceCapabilityBaseType CreateDeviceCapability(CapabilitiesBaseType root)
    {
        return new FlexCubeDeviceCapabilityType((FlexCubeDeviceCapabilities)root);
    }

    protected override void OnCopyFrom(IBusinessObject src)
    {
        base.OnCopyFrom(src);
        FlexCubeDeviceCapabilityType srcObject = (FlexCubeDeviceCapabilityType)src;
        
        // pump
        SupportedFlexCubeCapabilities.CopyFrom(srcObject.SupportedFlexCubeCapabilities);
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
        base.OnCopyFromSerializer(serObj);
        // pump
        BusinessObject.FromSerObject(SupportedFlexCubeCapabilities, ((SerializerFlexCubeDeviceCapabilityType)serObj).SupportedFlexCubeCapabilities);
    }
}

//-----------------------------------------------------------------------------
// The serializer base class
//-----------------------------------------------------------------------------
[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class SerializerFlexCubeDeviceCapabilityType : SerializerLCDeviceCapabilityBaseType
{
	/// <remarks/>
	private SerializerSupportedFlexCubeCapabilitiesType supportedFlexCubeCapabilitiesField;

	/// <remarks/>
	public SerializerSupportedFlexCubeCapabilitiesType SupportedFlexCubeCapabilities
	{
		get
		{
			return this.supportedFlexCubeCapabilitiesField;
		}
		set
		{
			this.supportedFlexCubeCapabilitiesField = value;
		}
	}
}
}
