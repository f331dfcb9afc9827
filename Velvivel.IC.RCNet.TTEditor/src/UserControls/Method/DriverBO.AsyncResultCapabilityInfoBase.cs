/*
 * Holds the five settings of one asynchronous result capability: result type, data channel,
 * virtual-channel flag, and the queue and publish flags. Values arrive by one of three paths: the
 * constructors, a copy from another business object, or a copy from the serializer object
 * AsyncResultInfoType. Setters are private and raise PropertyChanged only when the value differs,
 * so a copy notifies listeners only for fields that actually change. The constructors write the
 * backing fields directly and raise nothing.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class AsyncResultCapabilityInfoBase : DeviceCapabilitiesPart, IAsyncResultCapabilityInfo
    {
        private string m_resultType;
        public string ResultType
        {
            get { return m_resultType; }
            // Comparing first means assigning an equal value is silent. The same guard protects
            // the other four setters.
            private set
            {
                if (m_resultType != value)
                {
                    m_resultType = value;
                    OnPropertyChanged("ResultType");
                }
            }
        }

        private int m_dataChannel;
        public int DataChannel
        {
            get { return m_dataChannel; }
            private set
            {
                if (m_dataChannel != value)
                {
                    m_dataChannel = value;
                    OnPropertyChanged("DataChannel");
                }
            }
        }

        private bool m_isVirtualChannel;
        public bool IsVirtualChannel
        {
            get { return m_isVirtualChannel; }
            private set
            {
                if (m_isVirtualChannel != value)
                {
                    m_isVirtualChannel = value;
                    OnPropertyChanged("IsVirtualChannel");
                }
            }
        }

        private bool m_queueResult;
        public bool QueueResult
        {
            get { return m_queueResult; }
            private set
            {
                if (m_queueResult != value)
                {
                    m_queueResult = value;
                    OnPropertyChanged("QueueResult");
                }
            }
        }

        private bool m_publishResult;
        public bool PublishResult
        {
            get { return m_publishResult; }
            private set
            {
                if (m_publishResult != value)
                {
                    m_publishResult = value;
                    OnPropertyChanged("PublishResult");
                }
            }
        }

        /// <summary>
        /// Stores each argument as given, including a null resultType. It raises no change events
        /// because it bypasses the setters.
        /// </summary>
        protected AsyncResultCapabilityInfoBase(CapabilitiesBaseType root, string resultType, int dataChannel, bool isVirtualChannel, bool queueResult, bool publish) // parameterized constuctor
            : base(root)
        {
            m_resultType = resultType;
            m_dataChannel = dataChannel;
            m_isVirtualChannel = isVirtualChannel;
            m_queueResult = queueResult;
            m_publishResult = publish;
        }

        protected AsyncResultCapabilityInfoBase(CapabilitiesBaseType root)
            : base(root) // construct a default object but with root set
        {
            SetDefaults();
        }

        /// <summary>
        /// A default record is a non-virtual channel 0 with an empty result type, and its results
        /// are both queued and published. Either copy method later overwrites all five fields.
        /// </summary>
        private void SetDefaults()
        {
            m_resultType = string.Empty;
            m_dataChannel = 0;
            m_isVirtualChannel = false;
            m_queueResult = true;
            m_publishResult = true;
        }

        protected override void OnCopyFrom(Velvivel.IC.RCNet.TTEditor.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws InvalidCastException if src is not an AsyncResultCapabilityInfoBase.
            // These fields are assigned only after the base class has copied its own part.
            AsyncResultCapabilityInfoBase source = (AsyncResultCapabilityInfoBase)src;
            ResultType = source.ResultType;
            DataChannel = source.DataChannel;
            IsVirtualChannel = source.IsVirtualChannel;
            QueueResult = source.QueueResult;
            PublishResult = source.PublishResult;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // Reads the same five fields from the deserialized record. A serObj of any other type
            // makes this cast throw.
            AsyncResultInfoType source = (AsyncResultInfoType)serObj;
            ResultType = source.ResultType;
            DataChannel = source.DataChannel;
            IsVirtualChannel = source.IsVirtualChannel;
            QueueResult = source.QueueResult;
            PublishResult = source.PublishResult;
        }
    }
}
