/*
 * Holds the read-only description of one expected trace of a device capability: its entry type and
 * property, home method property, ramp type, display name, y-axis unit and multiplier.
 * InitFromSerializer and InitFromBO hand off to the base FromSerializer and CopyFrom. The class
 * overrides OnCopyFromSerializer and OnCopyFrom to fill its properties, either from a generated
 * serializer object or from another instance. Every property has a private setter that raises a
 * change notification only when the value really differs, so reloading unchanged data stays silent
 * for bound views. The display name is resolved through the resource manager reached via the
 * root's service.
 */
using System.Xml.Serialization;
using System.Resources;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Business object for expected traces properties
    /// </summary>
    public sealed class ExpectedTracesProperties : DeviceCapabilitiesPart, IExpectedTracesProperties
    {
        #region Privates

        /// <summary>
        /// These backing fields are written only through the private setters, which in this class
        /// are called only from OnCopyFromSerializer and OnCopyFrom.
        /// </summary>
        private string m_tTEntryType;
        private string m_tTEntryProperty;
        private string m_methodPropertyHome;
        private ExpectedTracesRampTypeEnum m_traceRampType;
        private string m_traceName;
        private UnitEnum m_yAxisUnit;
        private double m_yAxisMultiplier;

        #endregion Privates

        #region Properties

        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public string TTEntryType
        {
            get
            {
                return m_tTEntryType; 
            }
            private set
            {
                // Comparing before assigning ties the notification to an actual change: loading
                // "X" over "X" raises nothing, while loading "Y" over "X" raises one TTEntryType
                // event.
                if (m_tTEntryType != value)
                {
                    m_tTEntryType = value;
                    OnPropertyChanged("TTEntryType");
                }
            }
        }
        
        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public string TTEntryProperty
        {
            get
            {
                return m_tTEntryProperty;
            }
            private set
            {
                if (m_tTEntryProperty != value)
                {
                    m_tTEntryProperty = value;
                    OnPropertyChanged("TTEntryProperty");
                }
            }
        }

        /// <summary>
        /// Publishes trace independent values
        /// For devices with channels i.e VIS only set this 
        /// to the first channel
        /// </summary>
        public string MethodProperty_Home
        {
            get
            {
                return m_methodPropertyHome;
            }
            private set
            {
                if (m_methodPropertyHome != value)
                {
                    m_methodPropertyHome = value;
                    OnPropertyChanged("MethodProperty_Home");
                }
            }
        }
        
        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public ExpectedTracesRampTypeEnum TraceRampType
        {
            get
            {
                return m_traceRampType;
            }
            private set
            {
                if (m_traceRampType != value)
                {
                    m_traceRampType = value;
                    OnPropertyChanged("TraceRampType");
                }
            }
        }

        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public string TraceName
        {
            get
            {
                return m_traceName;
            }
            private set
            {
                if (m_traceName != value)
                {
                    m_traceName = value;
                    OnPropertyChanged("TraceName");
                }
            }
        }

        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public UnitEnum YAxisUnit
        {
            get
            {
                return m_yAxisUnit;
            }
            private set
            {
                if (m_yAxisUnit != value)
                {
                    m_yAxisUnit = value;
                    OnPropertyChanged("YAxisUnit");
                }
            }
        }
        
        /// <summary>
        /// Publishes trace independent values
        /// </summary>
        public double YAxisMultiplier
        {
            get
            {
                return m_yAxisMultiplier;
            }
            private set
            {
                if (m_yAxisMultiplier != value)
                {
                    m_yAxisMultiplier = value;
                    OnPropertyChanged("YAxisMultiplier");
                }
            }
        }

        #endregion Properties

        #region Private properties

        private ResourceManager ResourceManager
        {
            get
            {
                // The root's service is first tried as IDeviceCapabilitiesResourceService;
                // otherwise it is cast directly to IConfigBOService, so a service implementing
                // neither interface makes this getter throw InvalidCastException.
                if ((Root.Service as IDeviceCapabilitiesResourceService) != null)
                {
                    return (Root.Service as IDeviceCapabilitiesResourceService).ResourceManager;
                }
                else
                {
                    return ((IConfigBOService)Root.Service).ResourceManager;
                }
            }
        }

        #endregion Private properties

        #region Private methods

        /// <summary>
        /// Maps the serializer's ramp enum onto the business enum: RampUp maps to RampUp, while
        /// StepUp and any value not listed fall through to StepUp.
        /// </summary>
        private static ExpectedTracesRampTypeEnum RampTypeFromSerializer(ExpectedTracesPropertiesTraceRampType serEnum)
        {
            switch (serEnum)
            {
                case ExpectedTracesPropertiesTraceRampType.RampUp:
                    return ExpectedTracesRampTypeEnum.RampUp;
                default:
                case ExpectedTracesPropertiesTraceRampType.StepUp:
                    return ExpectedTracesRampTypeEnum.StepUp;
            }
        }

        #endregion Private methods

        #region Constructors

        /// <summary>
        /// The root is handed to the base; the ResourceManager getter later reads Root.Service, so
        /// loading from a serializer depends on this root having a service.
        /// </summary>
        internal ExpectedTracesProperties(CapabilitiesBaseType root)
            : base(root)
        {
        }

        #endregion Constructors

        #region Internal Methods

        /// <summary>
        /// Loads state from a generated serializer object by delegating to the base FromSerializer.
        /// </summary>
        internal void InitFromSerializer(object serObj)
        {
            FromSerializer(serObj);
        }

        /// <summary>
        /// Copies state from another instance by delegating to the base CopyFrom.
        /// </summary>
        internal void InitFromBO(ExpectedTracesProperties src)
        {
            CopyFrom(src);
        }

        #endregion internal Methods

        #region Overrides

        #region Serialization

        /// <summary>
        /// Creation from serializer
        /// </summary>
        /// <param name="serObj"></param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            // The base part is restored first, then this type's own properties.
            base.OnCopyFromSerializer(serObj);

            // The direct cast means a serializer object of any other type throws
            // InvalidCastException here.
            SerializerExpectedTracesProperties src = (SerializerExpectedTracesProperties)serObj;

            MethodProperty_Home = src.MethodProperty_Home;
            // The serialized value is used as a resource key, and the stored TraceName is the
            // looked-up text; ResourceManager.GetString returns null when the key has no entry.
            TraceName = ResourceManager.GetString(src.TraceName);
            // The raw value is cast to the serializer enum before mapping, so a numeric value
            // outside the listed members ends up as StepUp.
            TraceRampType = RampTypeFromSerializer((ExpectedTracesPropertiesTraceRampType)src.TraceRampType);
            TTEntryProperty = src.TTEntryProperty;
            TTEntryType = src.TTEntryType;
            YAxisMultiplier = src.YAxisMultiplier;
            YAxisUnit = MapUnit(src.YAxisUnit);
        }

        #endregion Serialization

        /// <summary>
        /// Check whether changesets differ and fire property changed.
        /// </summary>
        /// <param name="src"></param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // Unlike the serializer path, TraceName is copied as already-resolved text with no
            // second resource lookup. Each assignment goes through the change-checking setters, so
            // only differing properties raise events.
            ExpectedTracesProperties tSrc = (ExpectedTracesProperties)src;

            MethodProperty_Home = tSrc.MethodProperty_Home;
            TraceName = tSrc.TraceName;
            TraceRampType = tSrc.TraceRampType;
            TTEntryProperty = tSrc.TTEntryProperty;
            TTEntryType = tSrc.TTEntryType;
            YAxisMultiplier = tSrc.YAxisMultiplier;
            YAxisUnit = tSrc.YAxisUnit;
        }

        #endregion Overrides
    }
}
