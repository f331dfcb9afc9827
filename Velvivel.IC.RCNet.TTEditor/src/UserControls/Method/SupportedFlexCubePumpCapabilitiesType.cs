using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
public sealed class SupportedFlexCubePumpCapabilitiesType : DeviceCapabilitiesPart,
                                                            ISupportedFlexCubePumpCapabilitiesType
{
    #region member

    private int m_highPressureLimitField;
    private int m_lowPressureLimitField;
    private double m_flowIncrementsField;
    private double m_maxFlowField;
    private double m_minFlowField;

    #endregion

    public int HighPressureLimit
    {
        get { return m_highPressureLimitField; }
        private set
        {
            if (m_highPressureLimitField != value)
            {
                m_highPressureLimitField = value;
                OnPropertyChanged("HighPressureLimit");
            }
        }
    }

    public int LowPressureLimit
    {
        get { return m_lowPressureLimitField; }
        private set
        {
            if (m_lowPressureLimitField != value)
            {
                m_lowPressureLimitField = value;
                OnPropertyChanged("LowPressureLimit");
            }
        }
    }

    public double FlowIncrements
    {
        get { return m_flowIncrementsField; }
        private set
        {
            if (m_flowIncrementsField != value)
            {
                m_flowIncrementsField = value;
                OnPropertyChanged("FlowIncrements");
            }
        }
    }

    public double MaxFlow
    {
        get { return m_maxFlowField; }
        private set
        {
            if (m_maxFlowField != value)
            {
                m_maxFlowField = value;
                OnPropertyChanged("MaxFlow");
            }
        }
    }

    public double MinFlow
    {
        get { return m_minFlowField; }
        private set
        {
            if (m_minFlowField != value)
            {
                m_minFlowField = value;
                OnPropertyChanged("MinFlow");
            }
        }
    }

    //-----------------------------------------------------------------------------
    #region Construction

    public SupportedFlexCubePumpCapabilitiesType(CapabilitiesBaseType root)
        : base(root)
    {
    }

    #endregion //Construction

    //-----------------------------------------------------------------------------
    #region Hookup

    protected override void OnCopyFrom(IBusinessObject src)
    {
        base.OnCopyFrom(src);

        SupportedFlexCubePumpCapabilitiesType srcObject = (SupportedFlexCubePumpCapabilitiesType)src;
        HighPressureLimit = srcObject.HighPressureLimit;
        LowPressureLimit = srcObject.LowPressureLimit;
        FlowIncrements = srcObject.FlowIncrements;
        MaxFlow = srcObject.MaxFlow;
        MinFlow = srcObject.MinFlow;
    }

    protected override void OnCopyFromSerializer(object serObj)
    {
        base.OnCopyFromSerializer(serObj);

        SerializerSupportedFlexCubePumpCapabilitiesType src = (SerializerSupportedFlexCubePumpCapabilitiesType)serObj;
        HighPressureLimit = src.HighPressureLimit;
        LowPressureLimit = src.LowPressureLimit;
        FlowIncrements = src.FlowIncrements;
        MaxFlow = src.MaxFlow;
        MinFlow = src.MinFlow;
    }

    #endregion //Hookup
}

//-----------------------------------------------------------------------------
// The serializer base class
//-----------------------------------------------------------------------------
[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class SerializerSupportedFlexCubePumpCapabilitiesType
{
	/// <remarks/>
	private int highPressureLimitField;

	/// <remarks/>
	private int lowPressureLimitField;

	/// <remarks/>
	private double flowIncrementsField;

	/// <remarks/>
	private double maxFlowField;

	/// <remarks/>
	private double minFlowField;

	/// <remarks/>
	public int HighPressureLimit
	{
		get
		{
			return this.highPressureLimitField;
		}
		set
		{
			this.highPressureLimitField = value;
		}
	}

	/// <remarks/>
	public int LowPressureLimit
	{
		get
		{
			return this.lowPressureLimitField;
		}
		set
		{
			this.lowPressureLimitField = value;
		}
	}

	/// <remarks/>
	public double FlowIncrements
	{
		get
		{
			return this.flowIncrementsField;
		}
		set
		{
			this.flowIncrementsField = value;
		}
	}

	/// <remarks/>
	public double MaxFlow
	{
		get
		{
			return this.maxFlowField;
		}
		set
		{
			this.maxFlowField = value;
		}
	}

	/// <remarks/>
	public double MinFlow
	{
		get
		{
			return this.minFlowField;
		}
		set
		{
			this.minFlowField = value;
		}
	}
}

//-----------------------------------------------------------------------------
// The serializer base class
//-----------------------------------------------------------------------------
[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class SerializerSupportedFlexCubeCapabilitiesType
{
	/// <remarks/>
	private SerializerSupportedFlexCubePumpCapabilitiesType pumpCapabilitiesField;

	/// <remarks/>
	public SerializerSupportedFlexCubePumpCapabilitiesType PumpCapabilities
	{
		get
		{
			return this.pumpCapabilitiesField;
		}
		set
		{
			this.pumpCapabilitiesField = value;
		}
	}
}
}
