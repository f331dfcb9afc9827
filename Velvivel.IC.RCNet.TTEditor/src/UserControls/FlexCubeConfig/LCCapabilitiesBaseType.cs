using System.Collections.Generic;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Serialization class of the LCCapabilitiesBaseType root element: the capabilities plus the
    /// EMF events of the module.
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlRoot("LCCapabilitiesBaseType", Namespace = "", IsNullable = true)]
    public class SerializerLCCapabilitiesBaseType : SerializerCapabilitiesBaseType
    {
        private List<int> eMFEventsField;

        [XmlElement("EMFEvents")]
        public List<int> EMFEvents
        {
            get
            {
                return this.eMFEventsField;
            }
            set
            {
                this.eMFEventsField = value;
            }
        }
    }

    /// <summary>
    /// Capabilities of a LC module.
    /// </summary>
    public abstract class LCCapabilitiesBaseType : CapabilitiesBaseType, ILCCapabilities
    {
        private readonly BindingListWithReadOnlyInterface<int, int> m_emfEvents = new BindingListWithReadOnlyInterface<int, int>();

        protected LCCapabilitiesBaseType(IBOService service, IContainerBase container)
            : base(service, container)
        {
            RegisterNestedScalarList(m_emfEvents);
        }

        /// <summary>
        /// EMF events the module can store, usable as events in a timetable row.
        /// </summary>
        public BindingListWithReadOnlyInterface<int, int> EMFEvents
        {
            get { return m_emfEvents; }
        }

        IReadOnlyBindingList<int> ILCCapabilities.EMFEvents
        {
            get { return m_emfEvents; }
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerLCCapabilitiesBaseType src = (SerializerLCCapabilitiesBaseType)serObj;
            m_emfEvents.Clear();
            if (src.EMFEvents != null)
            {
                foreach (int emfEvent in src.EMFEvents)
                {
                    m_emfEvents.Add(emfEvent);
                }
            }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            LCCapabilitiesBaseType from = (LCCapabilitiesBaseType)src;
            m_emfEvents.Clear();
            foreach (int emfEvent in from.m_emfEvents)
            {
                m_emfEvents.Add(emfEvent);
            }
        }
    }
}
