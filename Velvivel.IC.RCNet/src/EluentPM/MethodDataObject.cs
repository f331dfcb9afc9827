/*
 * Describes one method: recording and post times, a timetable method name, a version, and lists of
 * sensor, MSB device and base data objects. Limits and defaults are declared as attributes that
 * the inherited lookups read through PropertyInfos, a map this type's static constructor rebuilds
 * from its own properties. GetDefaultMethod produces a fully populated instance, and CopyFrom
 * copies values and list references. ValidateValue checks GUI input against attribute limits
 * narrowed by optional caller bounds and reports through its own lazily created ErrorProvider.
 * GetChromatogramTraceAcquire loads the named timetable and reports whether any conductivity
 * measurement entry targets the detector encoded in a signal ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using NameAttribute = Velvivel.IC.RCNet.Attributes.NameAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using ExcludeAttribute = Velvivel.IC.RCNet.Attributes.ExcludeAttribute;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.EluentPM
{
    [System.Xml.Serialization.XmlRootAttribute("MethodDataObject")]
    [System.Xml.Serialization.XmlTypeAttribute("MethodDataObject")]
    [Description("Method Data")]
    public sealed class MethodDataObject : BaseDataObject, IResourcePropertyProvider
    {
        #region Constants and Defaults

        /// <summary>
        /// These constants feed the DefaultValue and Limit attributes below, so GetDefault,
        /// GetLimit and the validators read them back: RecordingTime defaults to 60 within 0 to
        /// 99999, and PostTime to 0 within the same range.
        /// </summary>
        public const double RecordingTimeMax = 99999.0;
        private const double PostTimeDefault = 0.0;
        private const double PostTimeMax = 99999.0;
        private const double PostTimeMin = 0.0;
        private const double RecordingTimeDefault = 60.0;
        private const double RecordingTimeMin = 0.0;
        private const int VersionNumberC = 1;

        #endregion

        #region variables

        /// <summary>
        /// Serialized as an XML array; the parameterless constructor leaves it null, and
        /// GetDefaultMethod fills it with four entries.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Sensors")]
        [System.Xml.Serialization.XmlArrayItem("Sensors", typeof(SensorDataObject))]
        public System.Collections.Generic.List<SensorDataObject> Sensors;

        /// <summary>
        /// Serialized like Sensors; also null after the parameterless constructor until
        /// GetDefaultMethod or CopyFrom assigns four or more entries.
        /// </summary>
        [System.Xml.Serialization.XmlArray("MSBDevices")]
        [System.Xml.Serialization.XmlArrayItem("MSBDevices", typeof(MSBDataObject))]
        public System.Collections.Generic.List<MSBDataObject> MSBDevices;

        /// <summary>
        /// Set to true only by GetDefaultMethod here, and carried over by CopyFrom.
        /// </summary>
        public bool DefaultMethod = false;

        /// <summary>
        /// XmlIgnore keeps this list out of XML output and input, so the array attributes have no
        /// effect; the parameterless constructor starts it with four BaseDataObject instances.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlArray("BaseDataObjectList")]
        [System.Xml.Serialization.XmlArrayItem("BaseDataObjectList", typeof(BaseDataObject))]
        public System.Collections.Generic.List<BaseDataObject> BaseDataObjectList;

        /// <summary>
        /// Property private variables
        /// </summary>
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

        /// <summary>
        /// Separate from the base class's private provider, so errors from ValidateValue and
        /// ValidateValueFromGUI appear on different ErrorProvider instances.
        /// </summary>
        private ErrorProvider errorProvider;

        /// <summary>
        /// Written by both accessors of UsePostTime, but the getter overwrites it from PostTime
        /// before returning it.
        /// </summary>
        private bool usePostTime;

        #endregion

        static MethodDataObject()
        {
            // Reading PropertyInfos first runs the base static constructor, and assigning a new
            // map here then drops every entry stored earlier; lookups afterwards see only what
            // GetPublicInstProperties returns for MethodDataObject, plus anything added later.
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var pi in typeof(MethodDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }


        #region Constructors

        public MethodDataObject(string resourceId) : this()
        {
            // Chains to the parameterless constructor first, so the resource ID is set on top of
            // the usual defaults.
            this.ResourceId = resourceId;
        }

        /// <summary>
        /// Initializes a new instance of the MethodDataObject class.
        /// </summary>
        public MethodDataObject()
        {
            // These start values match the attribute defaults: 60 minutes of recording, no post
            // time, version 1.
            RecordingTime = RecordingTimeDefault;
            PostTime = 0.0;

            VersionNumber = 1;
            TimeTableMethod = String.Empty;
            BaseDataObjectList = new List<BaseDataObject> {
                new BaseDataObject(),
                new BaseDataObject(),
                new BaseDataObject(),
                new BaseDataObject()};
        }

        /// <summary>
        /// Initializes a new instance of the MethodDataObject class.
        /// </summary>
        /// <param name="methodDataObject"></param>
        public MethodDataObject(MethodDataObject methodDataObject)
        {
            // Unlike the resource ID constructor this one does not chain to this(), so every list
            // comes from the source by reference, the base flags stay false and ResourceId stays
            // null.
            CopyFrom(methodDataObject);
        }

        #endregion

        #region Public

        [Name("Attribute_Name_Method_FirmwareReplyType")]
        [Description("")]
        [DefaultValue("")]
        public string FirmwareReplyType
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the after run period for a run in minutes
        /// </summary>
        [Name("Attribute_Name_Method_PostTime")]
        [Unit("Attribute_Unit_Minute")]
        [Description("Post Time")]
        [DefaultValue(PostTimeDefault)]
        [Limit(PostTimeMin, PostTimeMax)]
        [Formatting(1)]
        public double PostTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets recording Time
        /// </summary>
        [Name("Attribute_Name_Method_RecordingTime")]
        [Unit("Attribute_Unit_Minute")]
        [Description("Recording Time")]
        [DefaultValue(RecordingTimeDefault)]
        [Limit(RecordingTimeMin, RecordingTimeMax)]
        [Formatting(1)]
        public double RecordingTime
        {
            get;
            set;
        }

        [Description("")]
        [DriverResourceIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public string ResourceId
        {
            get; internal set;
        }

        [Name("Attribute_Name_Method_TimeTableMethod")]
        [DefaultValue("")]
        [Description("TimeTableMethod")]
        [DriverResourceIgnore]
        public string TimeTableMethod
        {
            get;
            set;
        }

        [Name("Attribute_Name_Method_UsePostTime")]
        [Description("")]
        [DefaultValue(false)]
        public bool UsePostTime
        {
            get
            {
                // The flag is derived from PostTime on every read, so PostTime 0.5 reads true and
                // PostTime 0 reads false even after UsePostTime was set to true.
                usePostTime = PostTime > 0 ? true : false;
                return usePostTime;
            }
            set
            {
                usePostTime = value;
            }
        }

        [Name("Attribute_Name_Method_VersionNumber")]
        [Description("")]
        [DefaultValue(VersionNumberC)]
        [DriverResourceIgnore]
        public int VersionNumber
        {
            get;
            set;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Gets default method
        /// </summary>
        /// <returns></returns>
        public static MethodDataObject GetDefaultMethod()
        {
            // Applied after the parameterless constructor: RecordingTime and PostTime come back
            // from the attributes as 60 and 0, Sensors and MSBDevices each get four fresh entries,
            // and BaseDataObjectList keeps the four the constructor created.
            MethodDataObject dataObject = new MethodDataObject
            {
                DefaultMethod = true,
                RecordingTime = GetDefault<double>("RecordingTime"),
                PostTime = GetDefault<double>("PostTime"),
                ResourceId = "method",
                VersionNumber = 1,
                TimeTableMethod = string.Empty,
                UsePostTime = false,
                DeviceID = "0",
                FirmwareReplyType = string.Empty,
                MSBDevices = new List<MSBDataObject> { new MSBDataObject(), new MSBDataObject(), new MSBDataObject(), new MSBDataObject() },
                Sensors = new List<SensorDataObject> {new SensorDataObject(), new SensorDataObject(), new SensorDataObject(), new SensorDataObject()},
            };

            return dataObject;
        }

        /// <summary>
        /// Gets the Limit of property with propertyName.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">name of a property</param>
        /// <returns></returns>
        public static bool GetLimit<T>(string propertyName, ref T min, ref T max)
        {
            // Writes both bounds only when a Limit attribute is found; otherwise the ref arguments
            // are left untouched and false is returned, while GetLimit<double>("PostTime", ref a,
            // ref b) sets 0 and 99999.
            bool result = false;
            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                LimitAttribute attribute;
                result = target.GetCustomAttribute<PropertyInfo, LimitAttribute>(out attribute);
                if (result)
                {
                    min = (T)attribute.MinValue;
                    max = (T)attribute.MaxValue;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies MethodDataObject's values 
        /// </summary>
        /// <param name="methodDataObject"></param>
        public void CopyFrom(MethodDataObject methodDataObject)
        {
            // Lists are assigned by reference, so both objects share the same Sensors, MSBDevices
            // and BaseDataObjectList; ResourceId, FirmwareReplyType and the base flags are not
            // copied.
            this.DefaultMethod = methodDataObject.DefaultMethod;
            this.BaseDataObjectList = methodDataObject.BaseDataObjectList;
            this.Sensors = methodDataObject.Sensors;
            this.MSBDevices = methodDataObject.MSBDevices;
            this.VersionNumber = methodDataObject.VersionNumber;
            this.RecordingTime = methodDataObject.RecordingTime;
            this.PostTime = methodDataObject.PostTime;
            this.TimeTableMethod = methodDataObject.TimeTableMethod;
        }

        public double GetAuxSampleFrequency(int traceNumber)
        {
            // Traces 1 to 4 all sample at 1.0; any other number is logged and raises an
            // RCFatalException wrapping an ArgumentOutOfRangeException.
            switch (traceNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return 1.0;
                default:
                    {
                        RCFatalException exception = new RCFatalException(new System.ArgumentOutOfRangeException("traceNumber"));
                        Debug.LogError(1, string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
                        throw exception;
                    }
            }
        }

        public bool GetChromatogramTraceAcquire(string signalID, TTEditor.ConfigurationObject ttEditorConfigurationObject)
        {
            Debug.Log(1, "signalID=" + signalID);
            bool retVal = false;

            Velvivel.IC.Method.MeasurementType measurementType;
            int detectorIndex;
            int measurementIndex;

            // Splits the signal ID into its parts; only measurementType and detectorIndex are used
            // below.
            ConfigurationObject.GetInfoFromSignalID(signalID, out measurementType, out measurementIndex, out detectorIndex);

            TimeTableUI timeTableUI = new TimeTableUI();
            // Builds the Virgo timetable named by TimeTableMethod; a null result leaves the answer
            // false.
            MethodBaseTypeTimetable timetable = timeTableUI.GetTimetable(TimeTableUI.DeviceType.Virgo, TimeTableMethod, ttEditorConfigurationObject);

            
            if (null != timetable)
            {
                // The loop does not stop at a match, so the result is true if any entry matches.
                foreach(TimeTableEntryBaseType currentTimeTableEntry in timetable.TimetableEntry)
                {
                    
                    switch(currentTimeTableEntry.Function)
                    {
                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity":
                            // The cast relies on Function naming the entry's runtime type; an
                            // entry of another type would throw InvalidCastException here.
                            Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity measureConductivity = (Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity)currentTimeTableEntry;
                            if (Velvivel.IC.Method.MeasurementType.Conductivity == measurementType)
                            {
                                // Index is compared after subtracting one, so an entry with Index
                                // 2 matches detectorIndex 1.
                                if ((measureConductivity.Index - 1) == detectorIndex)
                                {
                                    retVal = true;
                                }
                            }
                            break;
                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.MeasurePressure":
                            // Pressure entries are recognised but never set the result.
                            break;
                    }                    
                }
            }

            Debug.Log(1,string.Format("return {0}", retVal));
            return retVal;
        }

        /// <summary>
        /// Validates value
        /// </summary>
        /// <param name="control"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public bool ValidateValue(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider,
                                  string min = ""/*Use propper min value*/, string max = ""/*use propper max value*/)
        {
            bool result = false;
            // Holds the text used in messages, e.g. "Post Time", or the property name when the
            // description is empty.
            string __property_name = GetDescription(propertyName);
            switch (type)
            {
                case TypeValue.Integer:
                    {
                        // Only the attribute limits apply on the integer path; there is no exclude
                        // check, and min and max are ignored.
                        int minValue = GetMinValue<int>(propertyName);
                        int maxValue = this.GetMaxValue<int>(propertyName);
                        int temp;
                        if (int.TryParse(value?.ToString(), out temp))
                        {
                            if ((temp < minValue) || (temp > maxValue))
                            {
                                this.SetError(control, __property_name, minValue, maxValue);
                            }
                            else
                            {
                                this.ResetError(control);
                                result = true;
                            }
                        }
                        else
                        {
                            this.SetError(control, __property_name, minValue, maxValue);
                        }
                    }
                    break;
                case TypeValue.Float:
                    {
                        // Unlike ValidateValueFromGUI there are no delta adjustments or rounding;
                        // unparsable or empty bounds become -99999.0.
                        double __min = 0.0;
                        if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out __min))
                        {
                            __min = -99999.0;
                        }
                        double __max = 0.0;
                        if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out __max))
                        {
                            __max = -99999.0;  //-99999.0 is reserved
                        }

                        double minValue = GetMinValue<double>(propertyName);
                        if (minValue < __min)
                        {
                            minValue = __min;
                        }

                        // The caller may narrow but never widen the attribute range: validating
                        // PostTime with max "30" and value "45" fails with "The Post Time is out
                        // of range. Valid range is 0 to 30."
                        double maxValue = this.GetMaxValue<double>(propertyName);
                        if ((maxValue > __max) && __max > -99999.0)
                        {
                            maxValue = __max;
                        }

                        double temp;
                        if (double.TryParse(Misc.ReplaceDecimalPoint(value?.ToString()), out temp))
                        {
                            if ((temp < minValue) || (temp > maxValue))
                            {
                                this.SetError(control, __property_name, minValue, maxValue);
                            }
                            else
                            {
                                this.ResetError(control);
                                result = true;
                            }
                        }
                        else
                        {
                            this.SetError(control, __property_name, minValue, maxValue);
                        }
                    }
                    break;
                case TypeValue.String:
                    break;
                default:
                    break;
            }

            // May be null when no error has ever been set on this object.
            provider = this.errorProvider;

            return result;
        }

        #endregion

        #region Private Method

        private static string GetDescription(string propertyName)
        {
            // An unknown name, a missing attribute or empty text yields the property name, e.g.
            // UsePostTime, whose Description is empty.
            string description = propertyName;

            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                DescriptionAttribute attribute;
                if (target.GetCustomAttribute<PropertyInfo, DescriptionAttribute>(out attribute))
                {
                    description = attribute.Description;
                    if (string.IsNullOrEmpty(description))
                    {
                        description = propertyName;
                    }
                }
            }
            return description;
        }

        private void ResetError(System.Windows.Forms.Control control)
        {
            // Before the first error the provider does not exist, so there is nothing to clear.
            if (errorProvider != null)
            {
                errorProvider.SetError(control, "");
            }
        }

        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue)
        {
            // Created once with m_components as its container; later calls reuse it and only
            // replace the message.
            if (errorProvider == null)
            {
                errorProvider = new ErrorProvider(m_components);
                ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            }
            errorProvider.DataSource = this;

            errorProvider.SetError(control, $"The {propertyName} is out of range. Valid range is {dMinValue} to {dMaxValue}.");
        }
        #endregion
    }
}
