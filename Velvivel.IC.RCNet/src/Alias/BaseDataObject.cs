/*
 * Holds the Active and PartOfTimeProgram flags shared by the module settings classes, and checks
 * values typed into WinForms controls against limits read from property attributes. A static
 * dictionary maps property names to PropertyInfo. The private lookups find a name there and read
 * one attribute, falling back to default(T), -99999 or the name itself when the name or attribute
 * is absent. ValidateValueFromGUI uses them to parse and check a value, then sets or clears a
 * message on an ErrorProvider that is created on the first failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Alias
{
    #region Enum

    public class BaseDataObject
    {
        /// <summary>
        /// Inject (0) and MaintainCurrent (2) serve as the Limit bounds of
        /// InjectorDataObject.InjectorPosition.
        /// </summary>
        public enum InjectorPositionEnum
        {
            Inject = 0,
            Fill = 1,
            MaintainCurrent = 2
        }

        /// <summary>
        /// Chooses the parse path in ValidateValueFromGUI; String has no case there, so such a call
        /// returns false and sets no error.
        /// </summary>
        public enum TypeValue
        {
            Integer,
            Float,
            String
        }

        #endregion

        /// <summary>
        /// Shared by this class and every subclass whose static constructor adds to it; keys are
        /// bare property names, and Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static Dictionary<string, PropertyInfo> PropertyInfos;
        private const int VersionNumberC = 1;
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();
        /// <summary>
        /// Null until the first failed validation on this instance, then reused for every control
        /// it validates.
        /// </summary>
        private ErrorProvider errorProvider;

        /// <summary>
        /// Leaves both flags false, whereas GetDefaultModule reads their DefaultValue attributes
        /// (true).
        /// </summary>
        public BaseDataObject()
        {
            Active = false;
            PartOfTimeProgram = false;
        }

        public BaseDataObject(BaseDataObject moduleDataObject)
        {
            CopyFrom(moduleDataObject);
        }

        static BaseDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var item in typeof(BaseDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(item.Name, item);
            }
        }

        #region Properties

        [Name("Attribute_Name_Method_Active")]
        [System.ComponentModel.Description("Active")]
        [DefaultValue(true)]
        public bool Active { get; set; }

        [Name("Attribute_Name_Method_TimeProgram")]
        [System.ComponentModel.Description("Part of Time Program")]
        [DefaultValue(true)]
        public bool PartOfTimeProgram { get; set; }

        #endregion

        /// <summary>
        /// Returns default(T) when the name is unregistered or has no DefaultValue attribute;
        /// otherwise casts the stored value to T, e.g. GetDefault&lt;int&gt;("CoolingTemperature")
        /// gives 20.
        /// </summary>
        public static T GetDefault<T>(string propertyName)
        {
            T defaultVlaue = default(T);

            PropertyInfo pi;
            if (!PropertyInfos.TryGetValue(propertyName, out pi))
            {
                return defaultVlaue;
            }

            DefaultValueAttribute attr;
            if (pi.GetCustomAttribute(out attr))
            {
                defaultVlaue = (T)attr.Default;
            }

            return defaultVlaue;
        }

        /// <summary>
        /// The nested BaseDataObject comes from the parameterless constructor, so its flags are
        /// false.
        /// </summary>
        public static MethodDataObject GetDefaultMethod()
        {
            return new MethodDataObject
            {
                DefaultMethod = true,
                ResourceId = "method",
                VersionNumber = VersionNumberC,
                TimeTableMethod = string.Empty,
                BaseDataObject = new BaseDataObject(),
                FirmwareReplyType = string.Empty,
                UsePostTime = false
            };
        }

        public static BaseDataObject GetDefaultModule()
        {
            return new BaseDataObject
            {
                Active = GetDefault<bool>("Active"),
                PartOfTimeProgram = GetDefault<bool>("PartOfTimeProgram")
            };
        }

        /// <summary>
        /// The copy constructor relies on this; a null argument throws NullReferenceException.
        /// </summary>
        public void CopyFrom(BaseDataObject moduleDataObject)
        {
            Active = moduleDataObject.Active;
            PartOfTimeProgram = moduleDataObject.PartOfTimeProgram;
        }

        /// <summary>
        /// Returns true only when the value parses and passes the exclude and range checks.
        /// provider receives this instance's ErrorProvider, which is still null if no check on this
        /// instance has failed yet.
        /// </summary>
        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider, string min = "", string max = "", double deltaMin = 0, double deltaMax = 0)
        {
            bool ret = false;

            var excludeValue = GetExcludeValue(propertyName);
            var msg = propertyName;
            switch (type)
            {
                // Integer checks use only the Limit attribute; min, max and the deltas are
                // ignored. With no registered name or Limit attribute, both bounds are 0, so only
                // 0 passes.
                case TypeValue.Integer:
                    var minValue = GetMinValue<int>(propertyName);
                    var maxValue = GetMaxValue<int>(propertyName);

                    int intValue;
                    if (int.TryParse(value != null ? value.ToString() : null, out intValue))
                    {
                        // -99999 means "no exclude value", so this check applies only when an
                        // Exclude attribute supplied one.
                        if (intValue == excludeValue && excludeValue > -99999)
                        {
                            SetError(control, msg, minValue, maxValue, excludeValue.ToString());
                        }
                        else if (intValue < minValue || intValue > maxValue)
                        {
                            SetError(control, msg, minValue, maxValue);
                        }
                        else
                        {
                            ResetError(control);

                            ret = true;
                        }
                    }
                    else
                    {
                        SetError(control, msg, minValue, maxValue);
                    }
                    break;

                // The effective range is the tighter of the Limit attribute and the min/max text
                // narrowed by the deltas. For example, min "1.5" with deltaMin 0.25 gives 1.75,
                // and max "10" with deltaMax 0.5 gives 9.5. Against a limit of 4 to 22, the range
                // becomes 4 to 9.5.
                case TypeValue.Float:
                    double dMin;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out dMin))
                    {
                        // Unparsable min text gets the -99999 sentinel, so the attribute minimum
                        // stays unless it is lower.
                        dMin = -99999d;
                    }
                    else
                    {
                        dMin = Math.Round(dMin + deltaMin, 2);
                    }

                    double dMax;
                    if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out dMax))
                    {
                        dMax = -99999d;
                    }
                    else
                    {
                        dMax = Math.Round(dMax - deltaMax, 2);
                    }

                    var dMinValue = GetMinValue<double>(propertyName);
                    if (dMinValue < dMin)
                    {
                        dMinValue = dMin;
                    }

                    var dMaxValue = GetMaxValue<double>(propertyName);
                    // The second condition skips the sentinel, so unparsable max text keeps the
                    // attribute maximum.
                    if (dMaxValue > dMax && dMax > -99999d)
                    {
                        dMaxValue = dMax;
                    }

                    double dValue;
                    if (double.TryParse(Misc.ReplaceDecimalPoint(value != null ? value.ToString() : null), out dValue))
                    {
                        // The exclude check runs first; the range check applies only to other
                        // values.
                        if (Math.Abs(dValue - excludeValue) <= 0d && excludeValue > -99999)
                        {
                            // Only an exact match with the exclude value is rejected.
                            SetError(control, msg, dMinValue, dMaxValue, excludeValue.ToString());
                        }
                        else if ( dValue < dMinValue || dValue > dMaxValue)
                        {
                            SetError(control, msg, dMinValue, dMaxValue);
                        }
                        else
                        {
                            ResetError(control);

                            ret = true;
                        }
                    }
                    else
                    {
                        SetError(control, msg, dMinValue, dMaxValue);
                    }
                    break;
            }

            provider = errorProvider;
            return ret;
        }

        /// <summary>
        /// Falls back to the property name when the name is unregistered, the attribute is missing
        /// or its text is empty.
        /// </summary>
        private static string GetDescription(string propertyName)
        {
            string ret = propertyName;
            PropertyInfo pi;
            if (!PropertyInfos.TryGetValue(propertyName, out pi))
            {
                return ret;
            }

            System.ComponentModel.DescriptionAttribute attr;
            if (pi.GetCustomAttribute(out attr))
            {
                ret = attr.Description;
                if (string.IsNullOrEmpty(ret))
                {
                    ret = propertyName;
                }
            }

            return ret;
        }

        private static int GetExcludeValue(string propertyName)
        {
            int ret = -99999;

            PropertyInfo pi;
            if (!PropertyInfos.TryGetValue(propertyName, out pi))
            {
                return ret;
            }

            ExcludeAttribute attr;
            if (pi.GetCustomAttribute(out attr))
            {
                ret = attr.ExcludeValue;
            }

            return ret;
        }

        /// <summary>
        /// Casts the Limit attribute's MaxValue to T; GetMinValue does the same with MinValue. Both
        /// return default(T) when the name or attribute is missing.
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

        /// <summary>
        /// An empty message clears the control's error; with no provider yet there is nothing to
        /// clear.
        /// </summary>
        private void ResetError(System.Windows.Forms.Control control)
        {
            var provider = errorProvider;
            if (provider != null)
            {
                provider.SetError(control, "");
            }
        }

        /// <summary>
        /// The message uses the current culture, e.g. "The CoolingTemperature is out of range.
        /// Valid range is 4 to 22.", and appends "[exclude n]" when excludeValue is non-empty.
        /// </summary>
        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue, string excludeValue = "")
        {
            if (errorProvider == null)
            {
                errorProvider = new ErrorProvider(m_components);
                ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            }

            errorProvider.DataSource = this;
            string msg = string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue);
            if (!string.IsNullOrEmpty(excludeValue) )
            {
                msg = string.Format("The {0} is out of range. Valid range is {1} to {2} [exclude {3}].", propertyName, dMinValue, dMaxValue, excludeValue);
            }

            errorProvider.SetError(control, msg);
        }
    }
}
