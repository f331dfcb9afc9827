/*
 * Holds a Lumen method: recording and post times, a version, the name of a timetable method, and
 * UV lamp, VIS lamp and absorbance detector sub-objects that are serialized as XML elements. The
 * static constructor starts a new shared PropertyInfos dictionary holding this type's properties,
 * which the name-keyed limit, default and description lookups use. A method can be built with
 * defaults, copied (lamps by an XML round trip, the detector by its own CopyFrom) and validated
 * field by field; validation marks the offending WinForms control through an ErrorProvider created
 * on first use. Trace queries decide from the timetable whether a signal is acquired and name
 * absorbance traces by channel.
 */
namespace Velvivel.IC.RCNet.Lumen.Method
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Method;
    using Velvivel.IC.RCNet.Attributes;
    using Velvivel.IC.RCNet.ResourceProvider;
    using Velvivel.IC.RCNet.TTEditor;
    using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
    using Helper;
    using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;
    using AttributeHelper = Velvivel.IC.RCNet.Attributes.AttributeHelper;

    [Description("Method Data")]
    [XmlRoot("MethodDataObject")]
    [XmlType("MethodDataObject")]
    public sealed class MethodDataObject : BaseDataObject, IResourcePropertyProvider
    {
        #region Data

        /// <summary>
        /// The sub-objects are public fields that exist from construction; GetDefaultMethod and
        /// CopyFrom swap in new lamp instances, while the detector instance is updated in place.
        /// </summary>
        [Description("UV Lamp")]
        [XmlElement(ElementName = "UVLamp")]
        public UVLampDataObject UVLamp = new UVLampDataObject();

        [Description("VIS Lamp")]
        [XmlElement(ElementName = "VISLamp")]
        public VISLampDataObject VISLamp = new VISLampDataObject();

        [Description("Absorbance Detector")]
        [XmlElement(ElementName = "AbsorbanceDetector")]
        public AbsorbanceDetectorDataObject AbsorbanceDetector = new AbsorbanceDetectorDataObject();

        /// <summary>
        /// Owns the ErrorProvider created lazily in SetError.
        /// </summary>
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

        /// <summary>
        /// Set true only by GetDefaultMethod and otherwise carried over by CopyFrom.
        /// </summary>
        public bool DefaultMethod;
        /// <summary>
        /// Stays null until the first out-of-range value, so until then ResetError does nothing and
        /// ValidateValue hands back null.
        /// </summary>
        private ErrorProvider errorProvider;

        /// <summary>
        /// These constants also feed the attribute arguments on RecordingTime and PostTime, which
        /// must be compile-time constants, so attribute lookups and code share one value.
        /// </summary>
        public const double RecordingTimeMax = 99999.0;
        private const double PostTimeMax = 99999.0;
        const double RecordingTimeMin = 0.0;
        const double RecordingTimeDefault = 60.0;
        const double PostTimeMin = 0.0;
        const double PostTimeDefault = 0.0;
        /// <summary>
        /// Backing field for UsePostTime; the getter overwrites it on every read.
        /// </summary>
        private bool usePostTime;
        private const int VersionNumberC = 1;

        /// <summary>
        /// Initializes the <see cref="MethodDataObject">MethodDataObject</see> class.
        /// </summary>
        static MethodDataObject()
        {
            // Always starts a new shared dictionary, rather than reusing an existing one as the
            // sub-object types do, and then fills it with this type's properties.
            BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var property in typeof(MethodDataObject).GetPublicInstProperties())
            {
                // ResourceId, TimeTableMethod and VersionNumber carry DriverResourceIgnore, so
                // name-keyed lookups such as GetLimit and GetDescription do not find them.
                var attrs = property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true);
                if (attrs.Length == 0)
                    BaseDataObject.PropertyInfos.Add(property.Name, property);
            }
        }

        /// <summary>
        /// Constructor with resource id
        /// </summary>
        /// <param name="resourceId"> The resourece Id.</param>
        public MethodDataObject(string resourceId)
            : this()
        {
            // Runs after the parameterless constructor has set the defaults; the setter is
            // internal, so only this assembly assigns the id.
            ResourceId = resourceId;
        }

        #endregion

        #region Constructors
        public MethodDataObject()
        {
            // Gives a new method a 60 minute recording time, no post time, version 1 and no
            // timetable; the sub-objects come from the field initializers.
            this.RecordingTime = MethodDataObject.RecordingTimeDefault;
            this.PostTime = MethodDataObject.PostTimeDefault;
            this.VersionNumber = MethodDataObject.VersionNumberC;
            this.TimeTableMethod = string.Empty;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so the times, version and timetable
        /// come only from the source. Field initializers still run first, so the detector exists
        /// for CopyFrom to fill.
        /// </summary>
        public MethodDataObject(MethodDataObject methodDataObject)
        {
            CopyFrom(methodDataObject);
        }

        #endregion
        #region FirmwareReplyType
        [Name("Attribute_Name_Method_FirmwareReplyType")]
        [Description("")]
        [DefaultValue("")]
        public string FirmwareReplyType
        {
            get;
            set;
        }
#endregion
        #region RecordingTime
        [Unit("Attribute_Unit_Minute")]
        [Name("Attribute_Name_Method_RecordingTime")]
        [Description("Recording Time")]
        [DefaultValue(RecordingTimeDefault)]
        [Limit(RecordingTimeMin, RecordingTimeMax)]
        [Formatting(1)]
        public double RecordingTime { get; set; }
        #endregion
        #region PostTime
        [Unit("Attribute_Unit_Minute")]
        [Name("Attribute_Name_Method_PostTime")]
        [Description("Post Time")]
        [DefaultValue(PostTimeDefault)]
        [Limit(PostTimeMin, PostTimeMax)]
        [Formatting(1)]
        public double PostTime
        {
            get;
            set;
        }

        #endregion
        #region ResourceId
        /// <summary>
        /// Excluded from XML, so a deserialized method has no resource id until one is assigned.
        /// </summary>
        [XmlIgnore]
        [Description("")]
        [DriverResourceIgnore]
        public string ResourceId
        {
            get;
            internal set;
        }
        #endregion

        #region TimeTableMethod
        /// <summary>
        /// Names the timetable that GetChromatogramTraceAcquire loads to decide which signals are
        /// recorded.
        /// </summary>
        [Name("Attribute_Name_Method_TimeTableMethod")]
        [DefaultValue("")]
        [Description("TimeTableMethod")]
        [DriverResourceIgnore]
        public string TimeTableMethod
        {
            get;
            set;
        }
        #endregion

        #region UsePostTime

        [Name("Attribute_Name_Method_UsePostTime")]
        [Description("")]
        [DefaultValue(false)]
        public bool UsePostTime
        {
            // The getter always reflects PostTime > 0 and replaces whatever the setter stored.
            // With PostTime 2.5 it reads true even after UsePostTime = false.
            get
            {
                this.usePostTime = (PostTime > 0);
                return this.usePostTime;
            }
            set
            {
                this.usePostTime = value;
            }
        }
        #endregion
        #region VersionNumber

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

        #region Static Methods

        /// <summary>
        /// Uses the attribute defaults for the times (60 and 0 minutes), fixes the resource id to
        /// "method" and replaces every sub-object with a new instance.
        /// </summary>
        public static MethodDataObject GetDefaultMethod()
        {

            var methodDataObject = new MethodDataObject
            {
                DefaultMethod = true,
                RecordingTime = GetDefault<double>(nameof(RecordingTime)),
                PostTime = GetDefault<double>(nameof(PostTime)),
                ResourceId = "method",
                VersionNumber = VersionNumberC,
                TimeTableMethod = string.Empty,
                UsePostTime = false,
                DeviceID = "0",
                FirmwareReplyType = string.Empty,
                UVLamp = new UVLampDataObject(),
                VISLamp = new VISLampDataObject(),
                AbsorbanceDetector = new AbsorbanceDetectorDataObject(),
            };
            // Gives the default detector exactly one active channel, with the same 1/254/5 values
            // a new ChannelDataObject starts with.
            methodDataObject.AbsorbanceDetector.Channels.Add(new ChannelDataObject
            {
                ChannelNumber = 1,
                Wavelength = 254,
                Bandwidth = 5,
                Active = true
            });

            return methodDataObject;
        }
        /// <summary>
        /// Returns false and leaves min and max untouched when the property is not registered or
        /// has no Limit attribute. For RecordingTime, declared with Limit(0.0, 99999.0), the ref
        /// arguments receive those bounds.
        /// </summary>
        public static bool GetLimit<T>(string propertyName, ref T min, ref T max)
        {
            var haveLimit = false;
            if (PropertyInfos.TryGetValue(propertyName, out PropertyInfo info))
            {
                haveLimit = AttributeHelper.GetCustomAttribute(info, out LimitAttribute attr);

                if (haveLimit)
                {
                    min = (T)attr.MinValue;
                    max = (T)attr.MaxValue;
                }
            }

            return haveLimit;
        }

        public void CopyFrom(MethodDataObject methodDataObject)
        {
            this.DefaultMethod = methodDataObject.DefaultMethod;

            // The lamp objects are copied through XML serialization, so each method has its own
            // lamps; the detector is copied through its own CopyFrom instead.
            this.UVLamp = CloneByXml(methodDataObject.UVLamp);
            this.VISLamp = CloneByXml(methodDataObject.VISLamp);

            // Plain values are assigned directly; ResourceId, FirmwareReplyType and DeviceID are
            // not part of the copy.
            this.VersionNumber = methodDataObject.VersionNumber;
            this.RecordingTime = methodDataObject.RecordingTime;
            this.PostTime = methodDataObject.PostTime;
            // Fills the existing detector instance, so this object's detector must not be null
            // when CopyFrom runs.
            this.AbsorbanceDetector.CopyFrom(methodDataObject.AbsorbanceDetector);
            this.TimeTableMethod = methodDataObject.TimeTableMethod;
        }

        /// <summary>
        /// Returns null for null input; otherwise it serializes to memory and reads the result back
        /// as a separate object. Only the state XmlSerializer writes for type T survives, so
        /// members marked XmlIgnore come back at their constructor values.
        /// </summary>
        private static T CloneByXml<T>(T source) where T : class
        {
            if (source == null)
                return null;

            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new System.IO.MemoryStream())
            {
                serializer.Serialize(stream, source);
                // Rewinds the stream after writing, because deserializing from the end position
                // would find no data.
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Traces 1 to 4 all report the same fixed rate of 1. Any other number is logged and thrown
        /// as an RCFatalException wrapping an ArgumentOutOfRangeException.
        /// </summary>
        public double GetAuxSampleFrequency(int traceNumber)
        {
            const double samplefrequency = 1;

            switch (traceNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return samplefrequency;

                default:
                    var exception = new RCFatalException(new ArgumentOutOfRangeException(nameof(traceNumber)));
                    Debug.LogError(1, string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
                    throw exception;
            }
        }

        /// <summary>
        /// Decodes the signal id into a measurement type and channel, then scans the method's
        /// timetable. An absorbance signal is acquired if any MeasureAbsorbance entry names its
        /// channel, and a spectrum signal if any MeasureSpectrum entry exists; with no timetable
        /// the answer is false. For example, an absorbance signal on channel 2 with entries for
        /// channels 1 and 2 returns true.
        /// </summary>
        public bool GetChromatogramTraceAcquire(string signalID, ConfigurationObject ttEditorConfigurationObject)
        {
            Debug.Log(1, "signalID=" + signalID);

            var acquire = false;
            Velvivel.IC.RCNet.ConfigurationObject.GetInfoFromSignalID(signalID, out MeasurementType measuementType, out int _, out int channel);

            MethodBaseTypeTimetable mTypeTimetable =
                new TimeTableUI().GetTimetable(TimeTableUI.DeviceType.Lumen, this.TimeTableMethod, ttEditorConfigurationObject);
            if (mTypeTimetable != null)
            {
                foreach (TimeTableEntryBaseType ttEntry in mTypeTimetable.TimetableEntry)
                {
                    // Entries are told apart by their Function text, the full type name; entries
                    // with any other name are skipped.
                    switch (ttEntry.Function)
                    {

                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureAbsorbance":
                            if ((measuementType == MeasurementType.Absorbance) &&
                                ((TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureAbsorbance)ttEntry).Channel == channel)
                            {
                                acquire = true;
                            }

                            break;

                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureSpectrum":
                            if (measuementType == MeasurementType.Spectrum)
                            {
                                acquire = true;
                            }

                            break;
                    }
                }
            }

            Debug.Log(1, $"return {acquire}");
            return acquire;
        }

        /// <summary>
        /// Returns true only when the value parses and lies within range, clearing the control's
        /// error in that case and setting it otherwise. String values are not checked and return
        /// false. The out provider is the shared ErrorProvider, which is still null if no error has
        /// ever been set.
        /// </summary>
        public bool ValidateValue(
            Control control,
            string propertyName,
            object value,
            TypeValue type,
            out ErrorProvider provider,
            string min = "",
            string max = "")
        {
            var result = false;
            var arg_Description = GetDescription(propertyName);

            switch (type)
            {
                case TypeValue.Integer:
                    int minValue = GetMinValue<int>(propertyName);
                    int maxValue = GetMaxValue<int>(propertyName);

                    // Null or non-numeric input fails the parse and is marked as an error with the
                    // looked-up range.
                    if (int.TryParse(value?.ToString(), out int valueInt))
                    {
                        if (valueInt < minValue || valueInt > maxValue)
                        {
                            this.SetError(control, arg_Description, minValue, maxValue);
                        }
                        else
                        {
                            this.ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        this.SetError(control, arg_Description, minValue, maxValue);
                    }

                    break;

                case TypeValue.Float:
                    // The optional min and max texts narrow the attribute range. A text that does
                    // not parse becomes -99999, which in practice leaves that side of the range
                    // unchanged.
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out double minFromMethod))
                        minFromMethod = -99999;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out double maxFromMethod))
                        maxFromMethod = -99999;

                    double minValueD = GetMinValue<double>(propertyName);
                    // The minimum can only be raised by the text, never lowered below the
                    // registered limit.
                    if (minValueD < minFromMethod)
                        minValueD = minFromMethod;
                    double maxValueD = GetMaxValue<double>(propertyName);
                    // For example, with RecordingTime's 0 to 99999 range and max "120", the upper
                    // bound becomes 120, so the value "150" is rejected with the range 0 to 120.
                    if (maxValueD > maxFromMethod && maxFromMethod > -99999)
                        maxValueD = maxFromMethod;

                    if (double.TryParse(Misc.ReplaceDecimalPoint(value?.ToString()), out double valueD))
                    {
                        if (valueD < minValueD || valueD > maxValueD)
                        {
                            this.SetError(control, arg_Description, minValueD, maxValueD);
                        }
                        else
                        {
                            this.ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        this.SetError(control, arg_Description, minValueD, maxValueD);
                    }

                    break;

                case TypeValue.String:
                    // No check is made here, so result stays false.
                    break;
            }

            provider = this.errorProvider;
            return result;
        }

        /// <summary>
        /// Falls back to the property name when the property is not registered, has no Description
        /// attribute or has an empty one. "PostTime" gives "Post Time", while "FirmwareReplyType",
        /// whose Description is empty, gives itself.
        /// </summary>
        private static string GetDescription(string propertyName)
        {
            var description = propertyName;

            if (PropertyInfos.TryGetValue(propertyName, out PropertyInfo info))
            {
                if (AttributeHelper.GetCustomAttribute(info, out DescriptionAttribute attr))
                {
                    description = attr.Description;

                    if (string.IsNullOrEmpty(description))
                        description = propertyName;
                }
            }

            return description;
        }

        private void ResetError(Control control)
        {
            this.errorProvider?.SetError(control, string.Empty);
        }

        /// <summary>
        /// Receives the description, not the raw property name. The provider is created in the
        /// component container on first use, and the message reads, for example, "The Post Time is
        /// out of range. Valid range is 0 to 99999."
        /// </summary>
        private void SetError(Control control, string propertyName, double dMinValue, double dMaxValue)
        {
            if (this.errorProvider == null)
            {
                this.errorProvider = new ErrorProvider(this.m_components);
                ((ISupportInitialize)(this.errorProvider)).BeginInit();
            }

            this.errorProvider.DataSource = this;
            this.errorProvider.SetError(
                control, string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue));
        }

        /// <summary>
        /// Picks the first channel whose ChannelNumber equals the trace number. Wavelength 254 on
        /// trace 1 gives "Absorbance Channel 1,Wavelength=254.00", and with no matching channel
        /// "&lt;unknown&gt;" is used. Exceptions are logged and rethrown.
        /// </summary>
        public string GetChromatogramTraceName(int traceNumber)
        {
            string name;

            try
            {
                var channelDataObject = AbsorbanceDetector.Channels.FirstOrDefault(chan => chan.ChannelNumber == traceNumber);
                name = string.Format(channelDataObject != null ?
                    $"Absorbance Channel {traceNumber},Wavelength={channelDataObject.Wavelength:F2}" :
                    $"Absorbance Channel {traceNumber},Wavelength=<unknown>");
            }
            catch (Exception e)
            {
                Debug.LogError(1, e.Message);
                throw;
            }

            Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, name));
            return name;
        }
        #endregion
    }
}
