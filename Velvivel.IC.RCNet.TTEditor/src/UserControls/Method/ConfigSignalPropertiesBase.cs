using System;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Diese Basisklasse enthält die gemeinsamen Funktionen, welche das GUI zu den verschiedenen Signal-Typen aufweist.
    /// </summary>
    public abstract class ConfigSignalPropertiesBase : ConfigPart, IConfigSignalProperties
    {
        private int m_rawdataChannel;
        private int m_traceType;
        private bool m_traceTypeFieldSpecified;
        private string m_detectorName;
        private string m_traceName;
        private UnitEnum m_yAxisUnit;
        private double m_yAxisMultiplier;
        private bool m_collectTrace;
        private bool m_collectTraceFieldSpecified;
        private double m_sampleInterval;
        private bool m_sampleIntervalFieldSpecified;
        private int m_signalIndex;
        private bool m_signalIndexFieldSpecified;
        private bool m_diagnosticSignal;


        /// <summary>
        /// RawData channel assigned to the signal
        /// </summary>
        public int RawdataChannel
        {
            get
            {
                return m_rawdataChannel;
            }
            set
            {
                // Every setter in this class raises PropertyChanged only when the value actually
                // changes, so copying identical values produces no notifications.
                if (m_rawdataChannel != value)
                {
                    m_rawdataChannel = value;
                    OnPropertyChanged("RawdataChannel");
                }
            }
        }

        /// <summary>
        /// Supported options for software acquired data. 
        /// </summary>
        public int TraceType
        {
            get
            {
                return m_traceType;
            }
            set
            {
                if (m_traceType != value)
                {
                    m_traceType = value;
                    OnPropertyChanged("TraceType");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for TraceType.
        /// </summary>
        public bool TraceTypeSpecified
        {
            get
            {
                return m_traceTypeFieldSpecified;
            }
            set
            {
                if (m_traceTypeFieldSpecified != value)
                {
                    m_traceTypeFieldSpecified = value;
                    OnPropertyChanged("TraceTypeSpecified");
                }
            }
        }

        /// <summary>
        /// Name of the detector software component providing the property data
        /// </summary>
        public string DetectorName
        {
            get
            {
                return m_detectorName;
            }
            set
            {
                if (m_detectorName != value)
                {
                    m_detectorName = value;
                    OnPropertyChanged("DetectorName");
                }
            }
        }

        /// <summary>
        /// Specifies the trace name to be used for the method data.
        /// </summary>
        public string TraceName
        {
            get
            {
                return m_traceName;
            }
            set
            {
                if (m_traceName != value)
                {
                    m_traceName = value;
                    OnPropertyChanged("TraceName");
                }
            }
        }

        /// <summary>
        /// Specifies the Y axis unit type.
        /// </summary>
        public UnitEnum YAxisUnit
        {
            get
            {
                return m_yAxisUnit;
            }
            set
            {
                if (m_yAxisUnit != value)
                {
                    m_yAxisUnit = value;
                    OnPropertyChanged("YAxisUnit");
                }
            }
        }

        /// <summary>
        /// Multiplier used to multiply the data used for trace data
        /// </summary>
        public double YAxisMultiplier
        {
            get
            {
                return m_yAxisMultiplier;
            }
            set
            {
                if (m_yAxisMultiplier != value)
                {
                    m_yAxisMultiplier = value;
                    OnPropertyChanged("YAxisMultiplier");
                }
            }
        }

        /// <summary>
        /// Specifies whether this signal should be collected during acquisition.
        /// This depends on the acquisition mode and on the presence of the extended RawData format. [default: false]
        /// If data is not collected, the trace will not appear in the Chromatographic Data file.
        /// </summary>
        public bool CollectTrace
        {
            get
            {
                return m_collectTrace;
            }
            set
            {
                if (m_collectTrace != value)
                {
                    m_collectTrace = value;
                    OnPropertyChanged("CollectTrace");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for CollectTrace.
        /// </summary>
        public bool CollectTraceSpecified
        {
            get
            {
                return m_collectTraceFieldSpecified;
            }
            set
            {
                if (m_collectTraceFieldSpecified != value)
                {
                    m_collectTraceFieldSpecified = value;
                    OnPropertyChanged("CollectTraceSpecified");
                }
            }
        }

        /// <summary>
        /// Specifies the sampling rate in milliseconds for the acquisition. 
        /// If the sampling is internally linked to another signal, this entry shows which signal controls the sampling (-&gt;reference to IConfigSignalProperties.TraceName).
        /// </summary>
        public double SampleInterval
        {
            get
            {
                return m_sampleInterval;
            }
            set
            {
                if (m_sampleInterval != value)
                {
                    m_sampleInterval = value;
                    OnPropertyChanged("SampleInterval");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for SampleInterval.
        /// </summary>
        public bool SampleIntervalSpecified
        {
            get
            {
                return m_sampleIntervalFieldSpecified;
            }
            set
            {
                if (m_sampleIntervalFieldSpecified != value)
                {
                    m_sampleIntervalFieldSpecified = value;
                    OnPropertyChanged("SampleIntervalSpecified");
                }
            }
        }

        /// <summary>
        /// Specifies an index to be used for the creation of an user defined signal.
        /// </summary>
        public int SignalIndex
        {
            get
            {
                return m_signalIndex;
            }
            set
            {
                if (m_signalIndex != value)
                {
                    m_signalIndex = value;
                    OnPropertyChanged("SignalIndex");
                }
            }
        }

        /// <summary>
        /// Specifies whether a value has been specified for SignalIndex.
        /// </summary>
        public bool SignalIndexSpecified
        {
            get
            {
                return m_signalIndexFieldSpecified;
            }
            set
            {
                if (m_signalIndexFieldSpecified != value)
                {
                    m_signalIndexFieldSpecified = value;
                    OnPropertyChanged("SignalIndexSpecified");
                }
            }
        }

        /// <summary>
        /// Specifies if this signal property is a diagnostic signal
        /// </summary>
        public bool DiagnosticSignal
        {
            get
            {
                return m_diagnosticSignal;
            }
            set
            {
                if (value != m_diagnosticSignal)
                {
                    m_diagnosticSignal = value;
                    OnPropertyChanged("DiagnosticSignal");
                }
            }
        }

        /// <summary>
        /// Ctor, protected so that this base class is not instantiable directly.
        /// </summary>
        /// <param name="root">Needed by the propertygrid for the list property units</param>
        protected ConfigSignalPropertiesBase(ConfigBaseType root)
            : base(false, root, null)
        {
        }




        /// <summary>
        /// Copy method for initialization from capabilities.  Device capabilities are readonly
        /// object and can't be inherited from.  As a result, we need a copy method from the
        /// IConfigSignalProperty interface which essentially performs the 
        /// equivalent of an assignment operator... 
        /// </summary>
        /// <param name="source"></param>
        public void CopyFromDeviceCapabilities(ISignalProperties source)
        {
            // Public entry point that routes through the virtual hook, so derived types such as
            // spectrum properties also copy their extra fields.
            OnCopyFromDeviceCapabilities(source);
        }


        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CreateSerializerObject"/>
        /// </summary>
        protected override object CreateSerializerObject()
        {
            // All three serializer hooks throw, so these objects cannot take part in
            // serializer-based save or load; they are filled by copying instead.
            throw new Exception("The method or operation is not implemented.");
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CopyFromSerializer"/>
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }



        /// <summary>
        /// see <see cref="DriverBaseBO.IBusinessObject.CopyToSerializer"/>
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyToSerializer(object serObj)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// Implements the copy operation
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(DriverBaseBO.IBusinessObject src)
        {
            // The cast throws InvalidCastException if the source is not a
            // ConfigSignalPropertiesBase.
            base.OnCopyFrom(src);

            ConfigSignalPropertiesBase csp = (ConfigSignalPropertiesBase)src;
            // Each Specified flag is set before its value, so a listener reacting to the value
            // change already sees the new flag.
            this.CollectTraceSpecified = csp.CollectTraceSpecified;
            this.CollectTrace = csp.CollectTrace;
            this.DetectorName = csp.DetectorName;
            this.RawdataChannel = csp.RawdataChannel;
            this.SampleIntervalSpecified = csp.SampleIntervalSpecified;
            this.SampleInterval = csp.SampleInterval;
            this.TraceName = csp.TraceName;
            this.TraceTypeSpecified = csp.TraceTypeSpecified;
            this.TraceType = csp.TraceType;
            this.YAxisMultiplier = csp.YAxisMultiplier;
            this.YAxisUnit = csp.YAxisUnit;
            // Here the value is copied before its Specified flag, unlike the other pairs above.
            this.SignalIndex = csp.SignalIndex;
            this.SignalIndexSpecified = csp.SignalIndexSpecified;
            // An object-to-object copy keeps the diagnostic flag, whereas the capabilities copy
            // below always clears it.
            this.DiagnosticSignal = csp.DiagnosticSignal;
        }

        /// <summary>
        /// Allows derived classes to override the standard capabilities copy method
        /// </summary>
        /// <param name="source">
        /// A standard ISignalProperties interface pointer that represents the source
        /// capabilities used for the "copy from" operation.
        /// </param>
        protected virtual void OnCopyFromDeviceCapabilities(ISignalProperties source)
        {
            // The source is dereferenced without a check, so a null source throws
            // NullReferenceException.
            this.CollectTraceSpecified = source.CollectTraceSpecified;
            this.CollectTrace = source.CollectTrace;
            this.DetectorName = source.DetectorName;
            this.RawdataChannel = source.RawdataChannel;
            this.SampleIntervalSpecified = source.SampleIntervalSpecified;
            this.SampleInterval = source.SampleInterval;
            this.TraceName = source.TraceName;
            this.TraceTypeSpecified = source.TraceTypeSpecified;
            this.TraceType = source.TraceType;
            this.YAxisMultiplier = source.YAxisMultiplier;
            this.YAxisUnit = source.YAxisUnit;
            this.SignalIndex = source.SignalIndex;
            this.SignalIndexSpecified = source.SignalIndexSpecified;
            // Signals created from device capabilities always start as non-diagnostic; the flag
            // can only be set afterwards through the property or an object copy.
            this.DiagnosticSignal = false;
        }
    }
}
