using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategory("code")]
    public class SerializerCapabilitiesBaseType
    {
        private System.Collections.Generic.List<SerializerDeviceCapabilityBaseType> deviceCapabilityField;

        private SerializerDeviceUnitsType deviceUnitsField;

        private string xsdNameField;

        private string schemaVersionField;

        private int schemaSIField;

        private bool schemaSIFieldSpecified;

        [XmlElement("DeviceCapability")]
        public System.Collections.Generic.List<SerializerDeviceCapabilityBaseType> DeviceCapability
        {
            get
            {
                return this.deviceCapabilityField;
            }
            set
            {
                this.deviceCapabilityField = value;
            }
        }

        public SerializerDeviceUnitsType DeviceUnits
        {
            get
            {
                return this.deviceUnitsField;
            }
            set
            {
                this.deviceUnitsField = value;
            }
        }

        [XmlAttribute()]
        public string xsdName
        {
            get
            {
                return this.xsdNameField;
            }
            set
            {
                this.xsdNameField = value;
            }
        }

        [XmlAttribute()]
        public string schemaVersion
        {
            get
            {
                return this.schemaVersionField;
            }
            set
            {
                this.schemaVersionField = value;
            }
        }

        [XmlAttribute()]
        public int schemaSI
        {
            get
            {
                return this.schemaSIField;
            }
            set
            {
                this.schemaSIField = value;
            }
        }

        [XmlIgnore()]
        public bool schemaSISpecified
        {
            get
            {
                return this.schemaSIFieldSpecified;
            }
            set
            {
                this.schemaSIFieldSpecified = value;
            }
        }
    }

    public abstract class CapabilitiesBaseType : DeviceCapabilitiesPart,  ICapabilities, IBusinessObjectRoot
    {
        #region property m_deviceCapability

        readonly BindingListWithReadOnlyInterface<DeviceCapabilityBaseType, IDeviceCapability> m_deviceCapability = new BindingListWithReadOnlyInterface<DeviceCapabilityBaseType, IDeviceCapability>();

        public BindingList<DeviceCapabilityBaseType> DeviceCapability { get { return m_deviceCapability.InnerList; } }

        IReadOnlyBindingList<IDeviceCapability> ICapabilities.DeviceCapabilities { get { return m_deviceCapability; } }

        #endregion
        #region property DeviceUnits
        private readonly DeviceUnitsType m_deviceUnits;

        public DeviceUnitsType DeviceUnits { get { return m_deviceUnits; } }

        IDeviceUnits ICapabilities.DeviceUnits { get { return m_deviceUnits; } }

        #endregion

        #region Property IService Service
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IBOService Service
        {
            get { return m_service; }
        }
        readonly IBOService m_service;


        #endregion

        #region property IContainerBase Container
        readonly IContainerBase m_container;
        public IContainerBase Container { get { return m_container; } }
        #endregion

        protected CapabilitiesBaseType(IBOService service, IContainerBase container) : base(null)
        {
            m_deviceUnits = new DeviceUnitsType(this);

            m_service = service;
            m_container = container;


            RegisterNestedObjectList(m_deviceCapability);
            RegisterNestedObject(m_deviceUnits);
        }

        public UnitParameter GetUnitParams(object obj, string propertyName, string moduleType)
        {
            return DeviceUnits.GetUnitParams(obj, propertyName, moduleType, UnitEnum.Undefined);
        }

        public DeviceCapabilityBaseType Find(string moduleType)
        {
            foreach (var cap in DeviceCapability)
            {
                if (cap.ModuleType == moduleType)
                {
                    return cap;
                }
            }

            return null;
        }

        IDeviceCapability ICapabilities.Find(string moduleType)
        {
            return Find(moduleType);
        }

		private DeviceCapabilityBaseType CreateCapability(Type type, int index)
		{
			return OnCreateDeviceCapability();
		}

			protected override void OnCopyFromSerializer(object serObj)
			{
				base.OnCopyFromSerializer(serObj);
				SerializerCapabilitiesBaseType fromPart = (SerializerCapabilitiesBaseType)serObj;
				ListHelper.CopyFromSerializer(m_deviceCapability.InnerList, fromPart.DeviceCapability, CreateCapability);
				if (fromPart.DeviceUnits != null)
				{
					DeviceUnits.FromSerializer(fromPart.DeviceUnits);
				}
			}

			protected override void OnCopyFrom(IBusinessObject src)
			{
				base.OnCopyFrom(src);

				CapabilitiesBaseType srcObj = (CapabilitiesBaseType)src;

				ListHelper.CopyFrom(m_deviceCapability.InnerList, srcObj.DeviceCapability, CreateCapability);
				DeviceUnits.CopyFrom(srcObj.DeviceUnits);
			}

        protected abstract DeviceCapabilityBaseType OnCreateDeviceCapability();

    }
}
