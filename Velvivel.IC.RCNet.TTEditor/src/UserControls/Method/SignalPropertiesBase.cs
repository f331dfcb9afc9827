/*
 * Holds one signal's settings (raw-data channel, trace type and name, detector, y-axis unit and
 * multiplier, trace collection, sample interval, signal index) as properties that only this class
 * can set. Values arrive in two ways: from a SerializerSignalProperties object, where the XML
 * "Specified" flags decide which values are taken and the trace name is looked up as a resource
 * key, or from another SignalPropertiesBase, where every value is copied as it is. Each private
 * setter raises OnPropertyChanged only when the value actually differs, so reloading equal data
 * stays silent.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System.Resources;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class SignalPropertiesBase : DeviceCapabilitiesPart, ISignalProperties
    {
        public int RawdataChannel
        {
            get { return m_rawdataChannel; }
            private set { if (m_rawdataChannel != value) { m_rawdataChannel = value; OnPropertyChanged("RawdataChannel"); }  }
        }
        private int m_rawdataChannel;

        public int TraceType
        {
            get { return m_traceType; }
            private set { if (m_traceType != value) { m_traceType = value; OnPropertyChanged("TraceType");  } }
        }
        private int m_traceType;

        public bool TraceTypeSpecified
        {
            get { return m_traceTypeSpecified; }
            private set { if (m_traceTypeSpecified != value) { m_traceTypeSpecified = value; OnPropertyChanged("TraceTypeSpecified"); }  }
        }
        private bool m_traceTypeSpecified;

        public string DetectorName
        {
            get { return m_detectorName; }
            // String != compares content, so assigning an equal string held in a different
            // instance raises no event.
            private set { if (m_detectorName != value) { m_detectorName = value; OnPropertyChanged("DetectorName"); } }
        }
        private string m_detectorName;

        public string TraceName
        {
            get { return m_traceName; }
            private set { if (m_traceName != value) { m_traceName = value; OnPropertyChanged("TraceName"); }  }
        }
        private string m_traceName;

        public UnitEnum YAxisUnit
        {
            get { return m_yAxisUnit; }
            private set { if (m_yAxisUnit != value) { m_yAxisUnit = value; OnPropertyChanged("YAxisUnit"); }  }
        }
        private UnitEnum m_yAxisUnit;

        public double YAxisMultiplier
        {
            get { return m_yAxisMultiplier; }
            // Because NaN != NaN is true, assigning NaN over an existing NaN raises
            // YAxisMultiplier again; the same holds for SampleInterval.
            private set { if (m_yAxisMultiplier != value) { m_yAxisMultiplier = value; OnPropertyChanged("YAxisMultiplier"); } }
        }
        private double m_yAxisMultiplier;

        public bool CollectTrace
        {
            get { return m_collectTrace; }
            private set { if (m_collectTrace != value) { m_collectTrace = value; OnPropertyChanged("CollectTrace"); } }
        }
        private bool m_collectTrace;

        public bool CollectTraceSpecified
        {
            get { return m_collectTraceSpecified; }
            private set { if (m_collectTraceSpecified != value) { m_collectTraceSpecified = value; OnPropertyChanged("CollectTraceSpecified"); } }
        }
        private bool m_collectTraceSpecified;

        public double SampleInterval
        {
            get { return m_sampleInterval; }
            private set { if (m_sampleInterval != value) { m_sampleInterval = value; OnPropertyChanged("SampleInterval"); } }
        }
        private double m_sampleInterval;

        public bool SampleIntervalSpecified
        {
            get { return m_sampleIntervalSpecified; }
            private set { if (m_sampleIntervalSpecified != value) { m_sampleIntervalSpecified = value; OnPropertyChanged("SampleIntervalSpecified"); } }
        }
        private bool m_sampleIntervalSpecified;

        public int SignalIndex
        {
            get { return m_signalIndex; }
            private set { if (m_signalIndex != value) { m_signalIndex = value; OnPropertyChanged("SignalIndex"); }  }
        }
        private int m_signalIndex;

        public bool SignalIndexSpecified
        {
            get { return m_signalIndexSpecified; }
            private set { if (m_signalIndexSpecified != value) { m_signalIndexSpecified = value; OnPropertyChanged("SignalIndexSpecified"); } }
        }
        private bool m_signalIndexSpecified;

        /// <summary>
        /// Prefers an IDeviceCapabilitiesResourceService on the root's service and otherwise casts
        /// that service to IConfigBOService. If the service implements neither interface, the
        /// explicit cast throws InvalidCastException.
        /// </summary>
        private ResourceManager ResourceManager
        {
            get
            {
                var deviceCapabilitiesResourceService = Root.Service as IDeviceCapabilitiesResourceService;
                if (deviceCapabilitiesResourceService != null)
                    return deviceCapabilitiesResourceService.ResourceManager;
                return ((IConfigBOService)Root.Service).ResourceManager;
            }
        }

        protected SignalPropertiesBase(CapabilitiesBaseType root)
            : base(root) { }

        protected override void OnCopyFromSerializer(object serObj)
        {
            // The base class copies its own state first; this class's fields follow.
            base.OnCopyFromSerializer(serObj);

            // Throws InvalidCastException unless serObj is a SerializerSignalProperties or a
            // subclass such as SerializerSpectrumProperties.
            var src = (SerializerSignalProperties)serObj;
            // Each flag is stored before its value, and the value is read only when the flag is
            // true. With CollectTraceSpecified false, CollectTrace keeps whatever it held before
            // rather than being reset.
            CollectTraceSpecified = src.CollectTraceSpecified;
            if (CollectTraceSpecified)
                CollectTrace = src.CollectTrace;
            DetectorName = src.DetectorName;
            RawdataChannel = src.RawdataChannel;
            SampleIntervalSpecified = src.SampleIntervalSpecified;
            if (SampleIntervalSpecified)
                SampleInterval = src.SampleInterval;
            // The serialized TraceName is a resource key, and the stored name is the text looked
            // up for it. A missing key yields null, and a null key makes ResourceManager.GetString
            // throw ArgumentNullException.
            TraceName = ResourceManager.GetString(src.TraceName);
            TraceTypeSpecified = src.TraceTypeSpecified;
            if (TraceTypeSpecified)
                TraceType = src.TraceType;
            YAxisMultiplier = src.YAxisMultiplier;
            // Unlike the multiplier, the unit is not stored as read but goes through MapUnit
            // first.
            YAxisUnit = MapUnit(src.YAxisUnit);
            // SignalIndex is taken whatever its flag says, and the flag is copied after it.
            SignalIndex = src.SignalIndex;
            SignalIndexSpecified = src.SignalIndexSpecified;
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // Throws InvalidCastException if src is not a SignalPropertiesBase.
            var source = (SignalPropertiesBase)src;
            // Values are copied even where their Specified flag is false, so the target ends up
            // matching the source field for field.
            CollectTraceSpecified = source.CollectTraceSpecified;
            CollectTrace = source.CollectTrace;
            DetectorName = source.DetectorName;
            RawdataChannel = source.RawdataChannel;
            SampleIntervalSpecified = source.SampleIntervalSpecified;
            SampleInterval = source.SampleInterval;
            // The source's TraceName is already the looked-up text, so it is copied without a
            // second resource lookup.
            TraceName = source.TraceName;
            TraceTypeSpecified = source.TraceTypeSpecified;
            TraceType = source.TraceType;
            YAxisMultiplier = source.YAxisMultiplier;
            YAxisUnit = source.YAxisUnit;
            SignalIndex = source.SignalIndex;
            SignalIndexSpecified = source.SignalIndexSpecified;
        }
    }
}
