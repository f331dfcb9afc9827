/*
 * Holds one method's settings (compressor, cooling and injector sub-objects, a time program list,
 * time-table text, firmware reply type and version) in a shape XmlSerializer can read and write.
 * Callers create it empty, as the flagged default from GetDefaultMethod, or as a copy that shares
 * the source's sub-objects. ValidateValueFromGUI parses GUI text for a named property and checks
 * it against LimitAttribute limits. It finds those limits through a reflection map that the static
 * constructor builds once. It then sets or clears a message on a lazily created ErrorProvider and
 * returns that provider to the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
/// <summary>
/// Manage BaseDataObject, InjectDataObject, CompressorDataObject, CoolingDataObject
/// </summary>
namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// The whole method as saved to XML. BaseDataObject and ResourceId are marked XmlIgnore, so
    /// they are not written.
    /// </summary>
    [System.ComponentModel.Description("")]
    [XmlRoot("MethodDataObject")]
    [XmlType("MethodDataObject")]
    public sealed class MethodDataObject : CustomAttributeProviderBase, IResourcePropertyProvider
    {
        /// <summary>
        /// Because this is never read from XML, a loaded method gets a fresh BaseDataObject from
        /// this initializer.
        /// </summary>
        [XmlIgnore]
        public BaseDataObject BaseDataObject = new BaseDataObject();

        [XmlElement(ElementName = "Compressor")]
        public CompressorDataObject Compressor = new CompressorDataObject();

        [XmlElement(ElementName = "Cooling")]
        public CoolingDataObject Cooling = new CoolingDataObject();

        /// <summary>
        /// This has no XmlElement attribute, so it is serialized under its field name.
        /// GetDefaultMethod sets it to true, and CopyFrom carries it over.
        /// </summary>
        public bool DefaultMethod = false;

        [XmlElement(ElementName = "Injector")]
        public InjectorDataObject Injector = new InjectorDataObject();

        /// <summary>
        /// This one constant is both the constructor's starting version and the DefaultValue of
        /// VersionNumber.
        /// </summary>
        private const int VersionNumberC = 1;
        /// <summary>
        /// This map is separate from BaseDataObject.PropertyInfos and holds only this class's
        /// properties. Child property names therefore get default limits here.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> PropertyInfos;
        /// <summary>
        /// This container owns the ErrorProvider that SetError creates.
        /// </summary>
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();
        /// <summary>
        /// This stays null until the first SetError call. Until then ResetError does nothing, and
        /// ValidateValueFromGUI hands back null.
        /// </summary>
        private ErrorProvider errorProvider;
        private string resourceId;
        /// <summary>
        /// This selects the parsing branch in ValidateValueFromGUI. String has no case there, so it
        /// returns false and leaves the provider untouched.
        /// </summary>
        public enum TypeValue
        {
            Integer,
            Float,
            String
        }
        /// <summary>
        /// This runs once per AppDomain and keys properties by name. A repeated name would make
        /// Dictionary.Add throw, and the type would then fail to initialize.
        /// </summary>
        static MethodDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var item in typeof (MethodDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(item.Name, item);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the version, TimeProgram and
        /// TimeTableMethod are set before ResourceId.
        /// </summary>
        public MethodDataObject(string resourceId) : this()
        {
            // ResourceId has an internal setter, so this constructor is how code outside the
            // assembly gives it a value.
            ResourceId = resourceId;
        }

        #region Properties

        [Name("Attribute_Name_Method_FirmwareReplyType")]
        [System.ComponentModel.Description("")]
        [DefaultValue("")]
        public string FirmwareReplyType { get; set; }

        [XmlIgnore]
        [System.ComponentModel.Description("")]
        [DriverResourceIgnore]
        public string ResourceId { get; internal set; }

        [System.ComponentModel.Description("")]
        [Name("Attribute_Name_Method_TimeProgram")]
        public System.ComponentModel.BindingList<TimeProgramEntry> TimeProgram { get; set; }

        [Name("Attribute_Name_Method_TimeTableMethod")]
        [DefaultValue("")]
        [System.ComponentModel.Description("TimeTableMethod")]
        [DriverResourceIgnore]
        public string TimeTableMethod { get; set; }

        [Name("Attribute_Name_Method_UsePostTime")]
        [System.ComponentModel.Description("")]
        [DefaultValue(false)]
        public bool UsePostTime { get; set; }

        [Name("Attribute_Name_Method_VersionNumber")]
        [System.ComponentModel.Description("")]
        [DefaultValue(VersionNumberC)]
        [DriverResourceIgnore]
        public int VersionNumber { get; set; }

        #endregion

        /// <summary>
        /// XmlSerializer needs this constructor. Any element missing from the XML keeps the value
        /// set here, such as version 1 and an empty TimeProgram.
        /// </summary>
        public MethodDataObject()
        {
            VersionNumber = VersionNumberC;
            TimeProgram = new System.ComponentModel.BindingList<TimeProgramEntry>();
            TimeTableMethod = string.Empty;
        }

        /// <summary>
        /// This constructor does not chain to this(), so every field it doesn't copy keeps its
        /// field initializer or stays null.
        /// </summary>
        public MethodDataObject(MethodDataObject methodDataObject)
        {
            CopyFrom(methodDataObject);
        }

        public static MethodDataObject GetDefaultMethod()
        {
            // The object initializer runs after the parameterless constructor. It keeps that
            // constructor's empty TimeProgram but replaces each sub-object with a new instance.
            return new MethodDataObject
            {
                DefaultMethod = true,
                ResourceId = "method",
                VersionNumber = VersionNumberC,
                TimeTableMethod = string.Empty,
                BaseDataObject = new BaseDataObject(),
                FirmwareReplyType = string.Empty,
                Injector = new InjectorDataObject(),
                Compressor = new CompressorDataObject(),
                Cooling = new CoolingDataObject(),
                UsePostTime = false
            };
        }

        /// <summary>
        /// The child objects are shared by reference, not cloned, so edits to one method's Cooling
        /// show up in the other. TimeProgram gets a new list but holds the same entries.
        /// ResourceId is not copied.
        /// </summary>
        public void CopyFrom(MethodDataObject methodDataObject)
        {      
            DefaultMethod = methodDataObject.DefaultMethod;
            BaseDataObject = methodDataObject.BaseDataObject;
            VersionNumber = methodDataObject.VersionNumber;
            Cooling = methodDataObject.Cooling;
            Injector = methodDataObject.Injector;
            Compressor = methodDataObject.Compressor;

            TimeProgram = new System.ComponentModel.BindingList<TimeProgramEntry>();
            // Throws if the source TimeProgram is null.
            foreach (var TimeEntry in methodDataObject.TimeProgram)
            {
                TimeProgram.Add(TimeEntry);
            }
            TimeTableMethod = methodDataObject.TimeTableMethod;
            FirmwareReplyType = methodDataObject.FirmwareReplyType;
            UsePostTime = methodDataObject.UsePostTime;
        }

        /// <summary>
        /// The same checks as the BaseDataObject version, but without exclude values or deltas. The
        /// limits are looked up only in this class's map.
        /// </summary>
        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider,string min = "", string max = "")
        {
            // This stays false unless the value parses and lies within the limits.
            bool ret = false;
            
            switch (type)
            {
                case TypeValue.Integer:
                    // A property without an entry in this map, or without a LimitAttribute, gets
                    // limits of 0 and 0. For example, "CoolingTemperature" with value 5 fails
                    // here, because only 0 passes.
                    var minValue = GetMinValue<int>(propertyName);
                    var maxValue = GetMaxValue<int>(propertyName);
                    
                    int intValue;
                    // A null value turns into a null string, TryParse fails, and the range message
                    // is shown.
                    if (int.TryParse(value != null ? value.ToString() : null, out intValue))
                    {
                        if (intValue < minValue || intValue > maxValue)
                        {
                            // The int limits widen to double to fit SetError's parameters.
                            SetError(control, propertyName, minValue, maxValue);
                        }
                        else
                        {
                            ResetError(control);

                            ret = true;
                        }
                    }
                    else
                    {
                        SetError(control, propertyName, minValue, maxValue);
                    }
                    break;

                case TypeValue.Float:
                    // The caller's min and max strings can only narrow the attribute range. For
                    // example, attribute limits 0..100 with min "10" and max "50" give 10..50.
                    double dMin;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out dMin))
                    {
                        // -99999 means no caller minimum.
                        dMin = -99999d;
                    }

                    double dMax;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out dMax))
                    {
                        // With no caller maximum, the check at 711 leaves the attribute maximum
                        // alone.
                        dMax = -99999d;
                    }

                    // A caller minimum replaces the attribute minimum only when it is higher. The
                    // -99999 fallback wins only over an attribute minimum below that.
                    var dMinValue = GetMinValue<double>(propertyName);
                    if (dMinValue < dMin)
                    {
                        dMinValue = dMin;
                    }

                    var dMaxValue = GetMaxValue<double>(propertyName);
                    // The maximum is narrowed, never widened. With max "" the value -99999 fails
                    // the second test, so an attribute maximum of 100 is kept. A caller maximum of
                    // -99999 or lower is also ignored.
                    if (dMaxValue > dMax && dMax > -99999d)
                    {
                        dMaxValue = dMax;
                    }

                    double dValue;
                    if (double.TryParse(Misc.ReplaceDecimalPoint(value != null ? value.ToString() : null), out dValue))
                    {
                        if (dValue < dMinValue || dValue > dMaxValue)
                        {
                            SetError(control, propertyName, dMinValue, dMaxValue);
                        }
                        else
                        {
                            ResetError(control);

                            ret = true;
                        }
                    }
                    else
                    {
                        // Unparsable text reports the effective range that was computed above.
                        SetError(control, propertyName, dMinValue, dMaxValue);
                    }
                    break;
            }

            // The provider returned is null if this instance has never shown an error.
            provider = errorProvider;
            return ret;
        }

        /// <summary>
        /// This returns default(T), which is 0 for the numeric types used here, when the name is
        /// missing or the property has no LimitAttribute.
        /// </summary>
        private static T GetMaxValue<T>(string propertyName)
        {
            T ret = default(T);
            PropertyInfo pi;
            if (!PropertyInfos.TryGetValue(propertyName, out pi))
            {
                return ret;
            }

            LimitAttribute attr;
            if (pi.GetCustomAttribute(out attr))
            {
                ret = (T)attr.MaxValue;
            }

            return ret;
        }

        /// <summary>
        /// The lookup mirrors GetMaxValue but reads MinValue.
        /// </summary>
        private static T GetMinValue<T>(string propertyName)
        {
            T ret = default(T);
            PropertyInfo pi;
            if (!PropertyInfos.TryGetValue(propertyName, out pi))
            {
                return ret;
            }

            LimitAttribute attr;
            if (pi.GetCustomAttribute(out attr))
            {
                ret = (T)attr.MinValue;
            }

            return ret;
        }

        private void ResetError(System.Windows.Forms.Control control)
        {
            // With no provider there is no shown error to clear.
            var provider = errorProvider;
            if (provider != null)
            {
                provider.SetError(control, "");
            }
        }

        /// <summary>
        /// Lazily creates the provider, owned by m_components. Each call rebinds DataSource to this
        /// object.
        /// </summary>
        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue)
        {
            // The provider is created with BeginInit only on the first error. Later calls reuse
            // it.
            if (errorProvider == null)
            {
                errorProvider = new ErrorProvider(m_components);
                ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            }

            errorProvider.DataSource = this;
            // string.Format uses the current culture, for example: "The X is out of range. Valid
            // range is 0 to 100."
            errorProvider.SetError(control, string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue));
        }
    }
}
