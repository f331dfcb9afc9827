/*
 * Holds the settings of one method: version, time program, firmware reply type, post-time flag,
 * and the peristaltic pump, stirrer and MSB module objects, serialized with XmlSerializer. A
 * private PropertyInfos map, filled once by the static constructor, lets GetDefault, GetLimit,
 * GetMinValue and GetMaxValue read a property's DefaultValue and Limit attributes by its name.
 * ValidateValueFromGUI parses text from a Windows Forms control, checks it against those limits,
 * and shows or clears a message on an ErrorProvider that is created on first use and handed back
 * to the caller. CopyFrom and the copy constructor take over another instance's state.
 */
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Description of MethodDataObject.
    /// </summary>
    [Description("Method Data")]
    [XmlRoot("MethodDataObject")]
    [XmlType("MethodDataObject")]
    public sealed class MethodDataObject : CustomAttributeProviderBase, IResourcePropertyProvider
    {
        #region Fields (5)

        /// <summary>
        /// Set to true by GetDefaultMethod and carried over by CopyFrom; the other constructors
        /// leave it false.
        /// </summary>
        public bool DefaultMethod;
        /// <summary>
        /// Feeds the DefaultValue attribute of VersionNumber, so
        /// GetDefault&lt;int&gt;("VersionNumber") returns 1.
        /// </summary>
        private const int VersionNumberC = 1;
        /// <summary>
        /// Private to this class and keyed by property name; it is filled once in the static
        /// constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> PropertyInfos;
        /// <summary>
        /// Container that owns the ErrorProvider created by SetError.
        /// </summary>
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

        /// <summary>
        /// Stays null until the first SetError call, so ResetError and the provider handed out by
        /// ValidateValueFromGUI must allow for null.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;

        #endregion Fields

        #region Enums (1)

        /// <summary>
        /// Description of TypeValue.
        /// </summary>
        public enum TypeValue
        {
            /// <summary>
            /// Description of Integer.
            /// </summary>
            Integer,

            /// <summary>
            /// Description of Float.
            /// </summary>
            Float,

            /// <summary>
            /// Description of String.
            /// </summary>
            String
        }

        #endregion Enums

        #region Constructors (3)

        /// <summary>
        /// Runs once before any member of the type is used, so every lookup by name sees all public
        /// instance properties of this class.
        /// </summary>
        static MethodDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in VelvivelDriverExtensions.GetPublicInstProperties(typeof(MethodDataObject)))
            {
                PropertyInfos.Add(p.Name, p);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so the defaults are in place before ResourceId
        /// is set.
        /// </summary>
        public MethodDataObject(string resourceId)
            : this()
        {
            ResourceId = resourceId;
        }

        /// <summary>
        /// Field initializers have already created the base, pump, stirrer and MSB objects; this
        /// adds the version, an empty time program and an empty time-table method.
        /// </summary>
        public MethodDataObject()
        {
            VersionNumber = 1;
            TimeProgram = new BindingList<TimeProgramEntry>();
            TimeTableMethod = string.Empty;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="methodDataObject"></param>
        public MethodDataObject(MethodDataObject methodDataObject)
        {
            // Field initializers run here too, but there is no chaining to this(), so properties
            // CopyFrom does not set keep their type defaults, e.g. FirmwareReplyType stays null. A
            // null argument throws.
            CopyFrom(methodDataObject);
        }

        #endregion Constructors

        #region Properties (7)

        [Name("Attribute_Name_Method_FirmwareReplyType")]
        [Description("")]
        [DefaultValue("")]
        public string FirmwareReplyType { get; set; }

        [XmlIgnore()]
        [Description("")]
        [DriverResourceIgnore]
        public string ResourceId { get; internal set; }

        [Description("")]
        [Name("Attribute_Name_Method_TimeProgram")]
        public BindingList<TimeProgramEntry> TimeProgram { get; set; }

        [Name("Attribute_Name_Method_TimeTableMethod")]
        [DefaultValue("")]
        [Description("TimeTableMethod")]
        [DriverResourceIgnore]
        public string TimeTableMethod { get; set; }

        [Name("Attribute_Name_Method_UsePostTime")]
        [Description("")]
        [DefaultValue(false)]
        public bool UsePostTime { get; set; }

        [Name("Attribute_Name_Method_VersionNumber")]
        [Description("")]
        [DefaultValue(VersionNumberC)]
        [DriverResourceIgnore]
        public int VersionNumber { get; set; }

        #endregion Properties

        /// <summary>
        /// Not written by XmlSerializer; after deserialization it holds the new BaseDataObject from
        /// this initializer.
        /// </summary>
        [XmlIgnore]
        public BaseDataObject BaseDataObject = new BaseDataObject();

        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each MSBDataObject as its own MSBDevices
        /// element, with no wrapping element around them.
        /// </summary>
        [XmlElement(ElementName = "MSBDevices")]
        public List<MSBDataObject> MSBDevices = new List<MSBDataObject>();

        [XmlElement(ElementName = "PeristalticPump")]
        public PerPumpDataObject PeristalticPump = new PerPumpDataObject();

        [XmlElement(ElementName = "Stirrer")]
        public StirrerDataObject Stirrer = new StirrerDataObject();

        #region Methods (10)

        /// <summary>
        /// Returns default(T) when the name is not in PropertyInfos or the property has no
        /// DefaultValue attribute; otherwise the attribute's value is cast to T, so T must match
        /// the stored type, e.g. int for VersionNumber, or the cast throws.
        /// </summary>
        public static T GetDefault<T>(string propertyName)
        {
            T result = default(T);

            PropertyInfo propertyInfo;
            DefaultValueAttribute defaultValueAttribute;
            if (PropertyInfos.TryGetValue(propertyName, out propertyInfo) && propertyInfo.GetCustomAttribute(out defaultValueAttribute))
                result = (T)defaultValueAttribute.Default;

            return result;
        }

        /// <summary>
        /// Builds a method marked as default with ResourceId "method" and fresh, empty component
        /// objects; TimeProgram is the empty list set by the constructor.
        /// </summary>
        public static MethodDataObject GetDefaultMethod()
        {
            return new MethodDataObject()
            {
                DefaultMethod = true,
                ResourceId = "method",
                VersionNumber = 1,
                TimeTableMethod = string.Empty,
                BaseDataObject = new BaseDataObject(),
                FirmwareReplyType = string.Empty,
                MSBDevices = new List<MSBDataObject>(),
                PeristalticPump = new PerPumpDataObject(),
                Stirrer = new StirrerDataObject(),
                UsePostTime = false,
            };
        }

        /// <summary>
        /// On success min and max receive the Limit attribute's bounds cast to T; when the name or
        /// the attribute is missing it returns false and leaves both ref arguments as they were.
        /// </summary>
        public static bool GetLimit<T>(string propertyName, ref T min, ref T max)
        {
            bool result = false;

            PropertyInfo propertyInfo;
            if (PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                LimitAttribute limitAttribute;
                result = propertyInfo.GetCustomAttribute(out limitAttribute);
                if (result)
                {
                    min = (T)limitAttribute.MinValue;
                    max = (T)limitAttribute.MaxValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Base object, pump, stirrer and MSB list are assigned by reference, so both instances
        /// then share them; TimeProgram becomes a new list holding the source's entries in order.
        /// FirmwareReplyType, UsePostTime and ResourceId are not copied.
        /// </summary>
        public void CopyFrom(MethodDataObject methodDataObject)
        {
            DefaultMethod = methodDataObject.DefaultMethod;
            BaseDataObject = methodDataObject.BaseDataObject;
            PeristalticPump = methodDataObject.PeristalticPump;
            Stirrer = methodDataObject.Stirrer;
            MSBDevices = methodDataObject.MSBDevices;
            VersionNumber = methodDataObject.VersionNumber;
            TimeProgram = new BindingList<TimeProgramEntry>();
            foreach (TimeProgramEntry entry in methodDataObject.TimeProgram)
            {
                TimeProgram.Add(entry);
            }
            TimeTableMethod = methodDataObject.TimeTableMethod;
        }



        /// <summary>
        /// Returns true only when the value parses and lies inside the bounds; on every path
        /// provider receives the current errorProvider, which is null if SetError has never run.
        /// </summary>
        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider, String min = "", String max = "")
        {
            bool result = false;
            switch (type)
            {
                case TypeValue.Integer:
                    // A property without a Limit attribute gives 0 for both bounds, so only 0
                    // passes.
                    int minValue = GetMinValue<int>(propertyName);
                    int maxValue = GetMaxValue<int>(propertyName);

                    int temp;
                    // A null value turns into a null string, which fails TryParse and takes the
                    // error path.
                    if (Int32.TryParse(value?.ToString(), out temp))
                    {
                        if (temp < minValue || temp > maxValue)
                        {
                            SetError(control, propertyName, minValue, maxValue);
                        }
                        else
                        {
                            ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        SetError(control, propertyName, minValue, maxValue);
                    }
                    break;

                case TypeValue.Float:
                    // -99999 marks a caller bound that was not given or did not parse.
                    double callerMin = -99999;
                    double callerMax = -99999;

                    if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out callerMin))
                    {
                        callerMin = -99999;
                    }

                    if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out callerMax))
                    {
                        callerMax = -99999;
                    }

                    // The caller's min can only narrow the range: it replaces the attribute
                    // minimum only when it is greater. Example: attribute limits 0..100 with min
                    // "5" and max "50" give 5..50; empty min and max leave 0..100.
                    double dMinValue = GetMinValue<double>(propertyName);
                    if (dMinValue < callerMin)
                    {
                        dMinValue = callerMin;
                    }

                    double dMaxValue = GetMaxValue<double>(propertyName);
                    // The second condition stops the -99999 marker from pulling the maximum down
                    // when no caller max was given.
                    if (dMaxValue > callerMax && callerMax > -99999)
                    {
                        dMaxValue = callerMax;
                    }

                    double d;
                    if (double.TryParse(Misc.ReplaceDecimalPoint(value?.ToString()), out d))
                    {
                        if (d < dMinValue || d > dMaxValue)
                        {
                            SetError(control, propertyName, dMinValue, dMaxValue);
                        }
                        else
                        {
                            ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        SetError(control, propertyName, dMinValue, dMaxValue);
                    }
                    break;

                // Strings are not checked: result stays false and the error display is left
                // untouched.
                case TypeValue.String:
                    break;
            }
            provider = errorProvider;
            return result;
        }

        /// <summary>
        /// Same lookup as GetLimit but for one bound, returning default(T) when the name or the
        /// Limit attribute is missing.
        /// </summary>
        private static T GetMaxValue<T>(string propertyName)
        {
            T maxValue = default(T);

            PropertyInfo p;
            if (!PropertyInfos.TryGetValue(propertyName, out p))
            {
                return maxValue;
            }

            LimitAttribute attribute;
            if (p.GetCustomAttribute(out attribute))
            {
                maxValue = (T)attribute.MaxValue;
            }

            return maxValue;
        }

        /// <summary>
        /// Lower-bound counterpart of GetMaxValue.
        /// </summary>
        private static T GetMinValue<T>(string propertyName)
        {
            T minValue = default(T);

            PropertyInfo p;
            if (!PropertyInfos.TryGetValue(propertyName, out p))
            {
                return minValue;
            }

            LimitAttribute attribute;
            if (p.GetCustomAttribute(out attribute))
            {
                minValue = (T)attribute.MinValue;
            }

            return minValue;
        }

        /// <summary>
        /// Passing an empty string to ErrorProvider.SetError removes the error icon from the
        /// control.
        /// </summary>
        private void ResetError(System.Windows.Forms.Control control)
        {
            if (errorProvider != null)
            {
                errorProvider.SetError(control, "");
            }
        }

        /// <summary>
        /// Creates the provider inside m_components on first use, then shows the message next to
        /// the control; bounds 5 and 50 give "Valid range is 5 to 50.", and integer bounds arrive
        /// here widened to double.
        /// </summary>
        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue)
        {
            if (errorProvider == null)
            {
                errorProvider = new ErrorProvider(m_components);
                ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            }
            errorProvider.DataSource = this;
            errorProvider.SetError(control, string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue));
        }

        #endregion Methods
    }
}
