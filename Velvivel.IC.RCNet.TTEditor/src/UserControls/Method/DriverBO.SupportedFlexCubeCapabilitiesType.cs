/*
 * Capability part for a FlexCube device that owns one nested pump capability object. The
 * constructor creates that object once with the same root, and nothing here replaces it. Both copy
 * paths write into it, so references handed out through either PumpCapabilities property stay
 * current.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public sealed class SupportedFlexCubeCapabilitiesType
		: DeviceCapabilitiesPart, ISupportedFlexCubeCapabilities
	{
		private SupportedFlexCubePumpCapabilitiesType m_pumpCapabilitiesField;
		public SupportedFlexCubePumpCapabilitiesType PumpCapabilities
		{
			get { return m_pumpCapabilitiesField; }
			private set
			{
				if (m_pumpCapabilitiesField != value)
				{
					m_pumpCapabilitiesField = value;
					OnPropertyChanged("PumpCapabilities");
				}
			}
		}

		ISupportedFlexCubePumpCapabilitiesType ISupportedFlexCubeCapabilities.PumpCapabilities
		{
			get { return m_pumpCapabilitiesField; }
		}


		/// <summary>
		/// Provides type specific root
		/// </summary>
		[IncludeIntoReport(false)]
		[NoLimitCheck(true)]
		public new FlexCubeDeviceCapabilities Root
		{
			// The cast throws InvalidCastException if the base root is not a
			// FlexCubeDeviceCapabilities.
			get { return (FlexCubeDeviceCapabilities)base.Root; }
		}

		public SupportedFlexCubeCapabilitiesType(FlexCubeDeviceCapabilities root)
			: base(root)
		{
			m_pumpCapabilitiesField = new SupportedFlexCubePumpCapabilitiesType(root);
			RegisterNestedObject(m_pumpCapabilitiesField);
		}

		protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
		{
			base.OnCopyFrom(src);
			SupportedFlexCubeCapabilitiesType source = (SupportedFlexCubeCapabilitiesType)src;
			// Copies into the existing pump object instead of assigning the property, so no
			// PumpCapabilities change event fires.
			PumpCapabilities.CopyFrom(source.PumpCapabilities);
		}

		protected override void OnCopyFromSerializer(object serObj)
		{
			base.OnCopyFromSerializer(serObj);
			SerializerSupportedFlexCubeCapabilitiesType source = (SerializerSupportedFlexCubeCapabilitiesType)serObj;
			Velvivel.IC.RCNet.TTEditor.DriverBaseBO.BusinessObject.FromSerObject(PumpCapabilities, source.PumpCapabilities);
		}
	}
}
