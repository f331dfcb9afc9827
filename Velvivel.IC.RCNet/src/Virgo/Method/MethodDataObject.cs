/*
 * Holds a complete method: recording and post time, the name of a timetable, and per-module
 * settings kept as single objects or lists, all laid out for XmlSerializer. The constructors set
 * only the scalar defaults, while GetDefaultMethod also builds every module, with four entries per
 * list. CopyFrom shares the source's modules by reference. Property metadata in PropertyInfos
 * drives limit lookup, description text and GUI range checks, which report errors through a lazily
 * created ErrorProvider. GetChromatogramTraceAcquire scans the timetable to decide whether a given
 * signal is measured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.Control;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// This class represents Method Data Object 
    /// </summary>
    [Description("Method Data")]
    [XmlRoot("MethodDataObject")]
    [XmlType("MethodDataObject")]
    public sealed class MethodDataObject : BaseDataObject, IResourcePropertyProvider
    {
        #region Public Constants and Prefer Field
        /// <summary>
        /// indicate if this is default method
        /// </summary>
        public bool DefaultMethod = false;
        /// <summary>
        /// Public, unlike the other limits, and also the upper bound in RecordingTime's Limit
        /// attribute.
        /// </summary>
        public const double RecordingTimeMax = 99999.0; //[min]
        #endregion 

        #region Private Constants

        /// <summary>
        /// All times are in minutes. These constants seed both the constructor and the DefaultValue
        /// and Limit attributes, so one change moves the initial value and the validation range
        /// together.
        /// </summary>
        private const double PostTimeDefault = 0.0; //[min]
        private const double PostTimeMax = 99999.0; //[min]
        private const double PostTimeMin = 0.0; //[min]
        private const double RecordingTimeDefault = 60.0; //[min]
        private const double RecordingTimeMin = 0.0; //[min]
        /// <summary>
        /// Written by the parameterless constructor and by GetDefaultMethod. CopyFrom takes the
        /// source's number instead.
        /// </summary>
        private const int VersionNumberC = 1;
        #endregion Private Constants

        #region Private Variables

        /// <summary>
        /// error provider used in GUI
        /// </summary>
        private ErrorProvider errorProvider;

        /// <summary>
        /// use post time
        /// </summary>
        private bool usePostTime;
        #endregion Private Variables

        #region Public Fields
        
        /// <summary>
        /// XmlIgnore makes XmlSerializer skip this list, so the XmlArray settings have no effect
        /// and the list exists only in memory. The parameterless constructor fills it with four
        /// empty entries.
        /// </summary>
        [XmlIgnoreAttribute]
        [XmlArray("BaseDataObjectList"), XmlArrayItem("BaseDataObjectList", typeof(BaseDataObject))]
        public List<BaseDataObject> BaseDataObjectList;

        /// <summary>
        /// In each module list the items use the same element name as the array itself.
        /// GetDefaultMethod fills each list with four entries.
        /// </summary>
        [XmlArray("Co2Suppressors"), XmlArrayItem("Co2Suppressors", typeof(MCSDataObject))]
        public List<MCSDataObject> Co2Suppressors;
        
        /// <summary>
        /// Single modules such as this one stay null after the constructors. They are set by
        /// GetDefaultMethod, CopyFrom or deserialization.
        /// </summary>
        [XmlElement(ElementName = "Thermostat")]
        public ColumnHeaterDataObject Thermostat;

        /// <summary>
        /// The detector of the method
        /// </summary>
        [XmlElement(ElementName = "AmperometricDetector")]
        public AmperometricDetectorDataObject AmperometricDetector;

        [XmlArray("ConductivityDetectors"), XmlArrayItem("ConductivityDetectors", typeof(ConductivityDetectorDataObject))]
        public List<ConductivityDetectorDataObject> ConductivityDetectors;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlArray("Degassers"), XmlArrayItem("Degassers", typeof(DegasserDataObject))]
        public List<DegasserDataObject> Degassers;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlArray("Injectors"), XmlArrayItem("Injectors", typeof(InjectorDataObject))]
        public List<InjectorDataObject> Injectors;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlArray("MSBDevices"), XmlArrayItem("MSBDevices", typeof(MSBDataObject))]
        public List<MSBDataObject> MSBDevices;

        /// <summary>
        /// the module of the method: peristaltic pump
        /// </summary>
        [XmlArray("PeristalticPumps"), XmlArrayItem("PeristalticPumps", typeof(PerPumpDataObject))]
        public List<PerPumpDataObject> PeristalticPumps;

        [XmlArray("Pumps"), XmlArrayItem("Pumps", typeof(PumpDataObject))]
        public List<PumpDataObject> Pumps;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlArray("Suppressors"), XmlArrayItem("Suppressors", typeof(MSMDataObject))]
        public List<MSMDataObject> Suppressors;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlElement(ElementName = "GradientPump")]
        public GradientPumpDataObject GradientPump;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlElement(ElementName = "Regeneration")]
        public RegenerationDataObject Regeneration;

        /// <summary>
        /// the module of the method
        /// </summary>
        [XmlElement(ElementName = "DoseIn")]
        public DoseInDataObject DoseIn; 
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Unlike the module types, this assigns a new dictionary outright instead of reusing an
        /// existing one. Afterwards PropertyInfos holds only entries added from here on. GetLimit
        /// and GetDescription look names up in it.
        /// </summary>
        static MethodDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var pi in typeof(MethodDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        /// <summary>
        /// Method Data Object 
        /// </summary>
        /// <param name="resourceId"></param>
        public MethodDataObject(string resourceId)
            : this()
        {
            // ResourceId has an internal setter, so code outside the assembly can set it only
            // here. The chained constructor applies the scalar defaults first.
            this.ResourceId = resourceId;
        }

        /// <summary>
        /// Owns the ErrorProvider that SetError creates on first use.
        /// </summary>
        readonly System.ComponentModel.IContainer m_components = new Container();
        /// <summary>
        /// Method Data Object 
        /// </summary>
        public MethodDataObject() 
        {
            // Sets 60 minutes recording, 0 post time, version 1 and an empty timetable name. The
            // module fields stay null.
            this.RecordingTime = RecordingTimeDefault;
            this.PostTime = PostTimeDefault;
            this.VersionNumber = VersionNumberC;
            this.TimeTableMethod = string.Empty;
            // Four placeholder entries.
            this.BaseDataObjectList = new List<BaseDataObject>() { new BaseDataObject(), new BaseDataObject(), new BaseDataObject(), new BaseDataObject() };
        }

        /// <summary>
        /// Method Data Object 
        /// </summary>
        /// <param name="methodDataObject"></param>
        public MethodDataObject(MethodDataObject methodDataObject)
        {
            // Does not chain to the parameterless constructor. With a null source CopyFrom does
            // nothing, so every member keeps its type default: RecordingTime 0, TimeTableMethod
            // null, lists null.
            this.CopyFrom(methodDataObject);
        }

        #endregion Constructors and Destructors 

        #region Public Properties

        /// <summary>
        /// Not copied by CopyFrom.
        /// </summary>
        [Name("Attribute_Name_Method_FirmwareReplyType")]
        [Description("")]
        [DefaultValue("")]       
        public string FirmwareReplyType {get; set;}

        /// <summary>
        /// Declared range is 0 to 99999 minutes. Any value above 0 makes UsePostTime read true.
        /// </summary>
        [Unit("Attribute_Unit_Minute")]
        [Name("Attribute_Name_Method_PostTime")]
        [Description("Post Time")]
        [DefaultValue(PostTimeDefault)]
        [Limit(PostTimeMin, PostTimeMax)]
        [Formatting(1)]
        public double PostTime { get; set; }

        [Unit("Attribute_Unit_Minute")]
        [Name("Attribute_Name_Method_RecordingTime")]
        [Description("Recording Time")]
        [DefaultValue(RecordingTimeDefault)]
        [Limit(RecordingTimeMin, RecordingTimeMax)]
        [Formatting(1)]
        public double RecordingTime { get; set; }

        /// <summary>
        /// Excluded from XML and left unchanged by CopyFrom, so it must be set by a constructor or
        /// by code in this assembly.
        /// </summary>
        [XmlIgnore]
        [Description("")]
        [DriverResourceIgnore]
        public string ResourceId { get; internal set; }

        [Name("Attribute_Name_Method_TimeTableMethod")]
        [DefaultValue("")]
        [Description("TimeTableMethod")]
        [DriverResourceIgnore]
        public string TimeTableMethod { get; set; }

        [Name("Attribute_Name_Method_UsePostTime")]
        [Description("")]
        [DefaultValue(false)]       
        public bool UsePostTime 
        {
            get
            {
                // The getter overwrites the stored flag from PostTime on every read, so a value
                // written through the setter does not last. After UsePostTime = true with PostTime
                // 0, the next read returns false; with PostTime 2.5 it returns true whatever was
                // set.
                this.usePostTime = this.PostTime > 0;
                return this.usePostTime;
            }
            set
            {
                this.usePostTime = value;
            }
        }

        [Name("Attribute_Name_Method_VersionNumber")]
        [Description("")]
        [DefaultValue(VersionNumberC)]
        [DriverResourceIgnore]        
        public int VersionNumber { get; set; }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The initializer runs after the parameterless constructor and replaces its defaults.
        /// RecordingTime and PostTime come from the DefaultValue attributes by property name, and
        /// every module list gets four fresh entries. UsePostTime = false has no lasting effect,
        /// since the getter derives it from PostTime.
        /// </summary>
        public static MethodDataObject GetDefaultMethod()
        {
            return new MethodDataObject() 
            {
                DefaultMethod = true,
                RecordingTime = BaseDataObject.GetDefault<double>("RecordingTime"),
                PostTime = BaseDataObject.GetDefault<double>("PostTime"),
                ResourceId = "method",
                VersionNumber = MethodDataObject.VersionNumberC,
                TimeTableMethod = string.Empty,
                UsePostTime = false, 
                DeviceID = "0",
                FirmwareReplyType = string.Empty,

                Co2Suppressors = new List<MCSDataObject>() { new MCSDataObject(), new MCSDataObject(), 
                    new MCSDataObject(), new MCSDataObject() },
                Thermostat = new ColumnHeaterDataObject(),
                AmperometricDetector = new AmperometricDetectorDataObject(),
                ConductivityDetectors = new List<ConductivityDetectorDataObject>() { new ConductivityDetectorDataObject(), 
                    new ConductivityDetectorDataObject(), new ConductivityDetectorDataObject(), new ConductivityDetectorDataObject() },
                Degassers = new List<DegasserDataObject>() { new DegasserDataObject(), new DegasserDataObject(), 
                    new DegasserDataObject(), new DegasserDataObject() },
                Injectors = new List<InjectorDataObject>() { new InjectorDataObject(), new InjectorDataObject(), 
                    new InjectorDataObject(), new InjectorDataObject() },
                MSBDevices = new List<MSBDataObject>() { new MSBDataObject(), new MSBDataObject(), 
                    new MSBDataObject(), new MSBDataObject() },
                PeristalticPumps = new List<PerPumpDataObject>() { new PerPumpDataObject(), new PerPumpDataObject(), 
                    new PerPumpDataObject(), new PerPumpDataObject() },
                Pumps = new List<PumpDataObject>() { new PumpDataObject(), new PumpDataObject(), 
                    new PumpDataObject(), new PumpDataObject() },
                DoseIn = new DoseInDataObject(),
                GradientPump = new GradientPumpDataObject() { Active = true },
                Regeneration = new RegenerationDataObject(),
                Suppressors = new List<MSMDataObject>() { new MSMDataObject(), new MSMDataObject(), 
                    new MSMDataObject(), new MSMDataObject() }
            }; 
        }

        /// <summary>
        /// Finds the property by name in PropertyInfos. If it carries a Limit attribute, its bounds
        /// are written into min and max; otherwise both refs are left unchanged and false is
        /// returned. T should match the attribute's value type, for example double for
        /// RecordingTime, giving 0 and 99999.
        /// </summary>
        public static bool GetLimit<T>(string propertyName, ref T min,ref T max)
        {
            var hasLimit = false;
            PropertyInfo pi;
            if (PropertyInfos.TryGetValue(propertyName, out pi))
            {
                LimitAttribute la;
                hasLimit = pi.GetCustomAttribute(out la);
                if (hasLimit)
                {
                    min = (T) la.MinValue;
                    max = (T) la.MaxValue;
                }
            }
            return hasLimit;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// copy from another method data object
        /// </summary>
        /// <param name="methodDataObject"></param>
        public void CopyFrom(MethodDataObject methodDataObject)
        {
            // A null source is ignored silently.
            if (methodDataObject != null)
            {
                // These are reference assignments, so the lists and module objects become shared
                // with the source: changing an entry in one object's Pumps changes it in the
                // other. ResourceId, FirmwareReplyType and DeviceID are not copied.
                try
                {
                    this.DefaultMethod = methodDataObject.DefaultMethod;
                    this.BaseDataObjectList = methodDataObject.BaseDataObjectList;
                    this.Thermostat = methodDataObject.Thermostat;
                    this.ConductivityDetectors = methodDataObject.ConductivityDetectors;
                    this.Degassers = methodDataObject.Degassers;
                    this.Injectors = methodDataObject.Injectors;
                    this.Co2Suppressors = methodDataObject.Co2Suppressors;
                    this.MSBDevices = methodDataObject.MSBDevices;
                    this.Suppressors = methodDataObject.Suppressors;
                    this.PeristalticPumps = methodDataObject.PeristalticPumps;
                    this.Pumps = methodDataObject.Pumps;
                    this.DoseIn = methodDataObject.DoseIn;
                    this.GradientPump = methodDataObject.GradientPump;
                    this.Regeneration = methodDataObject.Regeneration;
                    this.AmperometricDetector = methodDataObject.AmperometricDetector;
                    this.VersionNumber = methodDataObject.VersionNumber;
                    this.RecordingTime = methodDataObject.RecordingTime;
                    this.PostTime = methodDataObject.PostTime;
                    this.TimeTableMethod = methodDataObject.TimeTableMethod;
                }
                catch (Exception e)
                {
                    // The bare throw rethrows after logging and keeps the original stack trace.
                    Debug.LogError((int)LogGroup.DEBUGASSIST, string.Format("{0}", e));
                    throw;
                }
            }
        }


        /// <summary>
        /// use for provide MPCBCommand to real inject trigger
        /// </summary>
        /// <param name="traceNumber"></param>
        /// <returns></returns>
        public double GetAuxSampleFrequency(int traceNumber)
        {
            // Trace numbers are 1-based. Only 1 through 4 are accepted, and each returns the fixed
            // value 1.
            switch (traceNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return 1;
                default:
                    // Any other number, for example 0 or 5, is wrapped in RCFatalException and
                    // logged before being thrown.
                    var ex = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
                    Debug.LogError((int)LogGroup.DEBUGASSIST, string.Format("traceNumber={0}, exception.Message={1}", traceNumber, ex.Message));
                    throw ex;
            }         
        }

        /// <summary>
        /// The signal ID is split into measurement type and 0-based port, and the timetable named
        /// by TimeTableMethod is built for the Virgo device. Each entry is then matched by its
        /// Function name and 1-based Index, so Index 2 matches port 1. Returns false when the
        /// timetable is null or no entry matches.
        /// </summary>
        public bool GetChromatogramTraceAcquire(
            string signalID,
            RCNet.TTEditor.ConfigurationObject ttEditorConfigurationObject)
        {
            Debug.Log((int)LogGroup.DEBUGASSIST, "signalID=" + signalID);
            // get all detector trace
            var traceAcquire = false;
            MeasurementType measurementType;
            int portID;
            int traceID;
            ConfigurationObject.GetInfoFromSignalID(
                signalID,
                out measurementType,
                out traceID,
                out portID);
            var timetable = new TimeTableUI().GetTimetable(TimeTableUI.DeviceType.Virgo, this.TimeTableMethod, ttEditorConfigurationObject);
            if (timetable != null)
            {
                foreach (var item in timetable.TimetableEntry)
                {
                    switch (item.Function)
                    {
                        // The as-cast relies on Function naming the entry's class. If it does not,
                        // the cast yields null and reading Index throws NullReferenceException.
                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity":
                            if (measurementType == MeasurementType.Conductivity
                                && (item as MeasureConductivity).Index - 1 == portID)
                            {
                                // Sets the flag and keeps scanning instead of returning; the
                                // result is the same either way.
                                traceAcquire = true;
                            }
                            break;

                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCharge":
                            if ((measurementType == MeasurementType.Charge)
                                && (item as MeasureCharge).Index - 1 == portID)
                            {
                               traceAcquire = true;
                            }
                            break;

                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector.MeasureCurrent":
                            if ((measurementType == MeasurementType.Current)
                                 && (item as MeasureCurrent).Index - 1 == portID)
                            {
                                traceAcquire = true;
                            }
                            break;

                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.MeasurePressure":
                            if ((measurementType == MeasurementType.Pressure)
                                && (item as MeasurePressure).Index - 1 == portID)
                            {
                                // Pressure returns at once, so the result log below is skipped for
                                // this case.
                                return true;
                            }
                            break;
                        
                        default:
                            break;
                    }
                }   
            }
            Debug.Log((int)LogGroup.DEBUGASSIST, string.Format("return {0}", traceAcquire));

            return traceAcquire;
        }

        #endregion Public Methods

        #region ErrorValidation for GUI

        //use for gui to show the limit value when validate value
        public bool ValidateValue(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider, string min = "", string max = "")
        {
            // Returns true only when the value parses and lies within the bounds, clearing the
            // control's error. Otherwise it sets a range message on the control. String values are
            // not checked: they return false and leave the error as it was.
            var isValid = false;
            // This text, either the Description attribute or the property name, appears in the
            // error message.
            var sDescription = GetDescription(propertyName);
            switch (type)
            {
                // The min and max strings are not used for integers. The bounds come only from
                // GetMinValue and GetMaxValue.
                case TypeValue.Integer:
                    var iMin = BaseDataObject.GetMinValue<int>(propertyName);
                    var iMax = this.GetMaxValue<int>(propertyName);
                    int iValue;
                    // Null, non-numeric or fractional text such as "1.5" fails to parse and is
                    // reported like an out-of-range value.
                    if (int.TryParse(value?.ToString(), out iValue))
                    {
                        if (iValue < iMin || iValue > iMax)
                            SetError(control, sDescription, iMin, iMax);
                        else
                        {
                            ResetError(control);
                            isValid = true;
                        }
                    }
                    else SetError(control, sDescription, iMin, iMax);
                    break;
                case TypeValue.Float:
                    double dMin;
                    // Empty or unparsable bound text becomes -99999.0. As a minimum it raises only
                    // bounds below -99999; as a maximum it is ignored by the check below.
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out dMin))
                        dMin = -99999.0;
                    double dMax;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out dMax))
                        dMax = -99999.0;
                    var dminValue = BaseDataObject.GetMinValue<double>(propertyName);
                    // The caller's min can only narrow the range. A property minimum of 0 with min
                    // "5" gives 5; with min "-3" it stays 0.
                    if (dminValue < dMin) dminValue = dMin;
                    var dmaxValue = this.GetMaxValue<double>(propertyName);
                    // The caller's max also only narrows. A property maximum of 99999 with max
                    // "30" gives 30, so a value of 45 produces "Valid range is 0 to 30."
                    if (dmaxValue > dMax && dMax > -99999.0) dmaxValue = dMax;
                    double dValue;
                    // The value text goes through the same decimal-point replacement as the bounds
                    // before parsing.
                    if (double.TryParse(Misc.ReplaceDecimalPoint(value?.ToString()), out dValue))
                    {
                        if (dValue < dminValue || dValue > dmaxValue)
                            SetError(control, sDescription, dminValue, dmaxValue);
                        else
                        {
                            ResetError(control);
                            isValid = true;
                        }
                    }
                    else SetError(control, sDescription, dminValue, dmaxValue);
                    break;
                case TypeValue.String:
                    break;
            }
            // provider is null until SetError has run once on this object.
            provider = errorProvider;
            return isValid;
        }

        private static string GetDescription(string propertyName)
        {
            // Falls back to the property name in three cases: the name is not registered, there is
            // no Description attribute, or the description is empty. UsePostTime, whose
            // Description is "", therefore yields "UsePostTime".
            var description = propertyName;
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
                return description;
            DescriptionAttribute attNumber;
            if (!propertyInfo.GetCustomAttribute(out attNumber))
                return description;
            description = attNumber.Description;
            if(string.IsNullOrEmpty(description))
                description = propertyName;
            return description;
        }

        private void ResetError(System.Windows.Forms.Control control)
        {
            // Does nothing before the first SetError, because that is where the provider is
            // created.
            this.errorProvider?.SetError(control, "");
        }

        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue)
        {
            // The provider is created once per object and owned by m_components. BeginInit is
            // called only at creation.
            if (this.errorProvider == null)
            {
                this.errorProvider = new ErrorProvider(m_components);
                ((ISupportInitialize)errorProvider).BeginInit();
            }

            // DataSource is reassigned to this object on every call.
            this.errorProvider.DataSource = this;
            // propertyName here receives the description text passed in by ValidateValue.
            this.errorProvider.SetError(control, string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue));
        }

        #endregion ErrorValidation

    }
}
