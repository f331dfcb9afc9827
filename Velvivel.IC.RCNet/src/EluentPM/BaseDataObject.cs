/*
 * Holds two per-module flags, Active and PartOfTimeProgram, and supplies attribute-driven helpers
 * that derived data objects build on. A static constructor indexes this type's public instance
 * properties by name into the shared PropertyInfos map. GetDefault, GetMinValue, GetMaxValue,
 * GetDescription and GetExcludeValue look a name up there and read the matching attribute. When
 * either the key or the attribute is absent they fall back to default(T), the name itself or
 * -99999. ValidateValueFromGUI combines these to parse a value typed into a Windows Forms control
 * and check it against the limits. It then sets or clears a message on a lazily created
 * ErrorProvider and hands that provider back to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.EluentPM
{
    [XmlRoot("BaseDataObject")]
    [XmlType("BaseDataObject")]
    public class BaseDataObject : CustomAttributeProviderBase
    {
        #region Enums
        public enum Action
        {
            RecordMessage = 0,
            AbortCurrentRunAndSequence = 1,
            CompleteCurrentRunAndAbortSequence = 2
        }

        public enum Mode
        {
            None = 0,
            MonitoringFull = 1,
            MonitoringEmpty = 2,
            ProductionFull = 3,
            ProductionEmpty = 4,
        }

        public enum RodLength
        {
            None = 0,
            Short = 1,
            Long= 2,
        }

        /// <summary>
        /// Chooses the parsing branch in ValidateValueFromGUI; String and any other value skip
        /// validation entirely, so the call returns false and leaves the error display untouched.
        /// </summary>
        public enum TypeValue
        {
            Integer,
            Float,
            String,
        }
        #endregion

        #region variables

        /// <summary>
        /// Static map from property name to PropertyInfo, filled by static constructors and read by
        /// every attribute lookup here; derived classes write to the same field, so its contents
        /// depend on which static constructors have run.
        /// </summary>
        public static Dictionary<string, PropertyInfo> PropertyInfos;

        /// <summary>
        /// Owns the ErrorProvider that SetError creates on first use.
        /// </summary>
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

        /// <summary>
        /// Stays null until the first failed validation, so ResetError does nothing before then and
        /// ValidateValueFromGUI may hand back a null provider.
        /// </summary>
        private ErrorProvider errorProvider;

        #endregion

        static BaseDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var pi in typeof(BaseDataObject).GetPublicInstProperties())
            {
                // Dictionary.Add throws on a duplicate key, so each property name may appear only
                // once in the map.
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        #region Constructors

        public BaseDataObject()
        {
            // A plain instance starts with both flags false, whereas GetDefaultModule reads the
            // DefaultValue(true) attributes and so yields true for both.
            Active = false;
            PartOfTimeProgram = false;
        }

        public BaseDataObject(BaseDataObject moduleDataObject)
        {
            // The source must not be null, since CopyFrom reads its two flags directly.
            CopyFrom(moduleDataObject);
        }

        #endregion

        #region Public

        [Name("Attribute_Name_Method_Active")]
        [Description("Active")]
        [DefaultValue(true)]
        public bool Active
        {
            get;
            set;
        }

        [Name("Attribute_Name_Method_TimeProgram")]
        [Description("Part of Time Program")]
        [DefaultValue(true)]
        public bool PartOfTimeProgram
        {
            get;
            set;
        }

        /// <summary>
        /// Gets default module
        /// </summary>
        /// <returns></returns>
        public static BaseDataObject GetDefaultModule()
        {
            // The initializer runs after the parameterless constructor, replacing its false values
            // with the attribute defaults.
            BaseDataObject dataObject = new BaseDataObject
            {
                Active = GetDefault<bool>("Active"),
                PartOfTimeProgram = GetDefault<bool>("PartOfTimeProgram"),
            };
            return dataObject;
        }

        /// <summary>
        /// Gets the DefaultValue of property with propertyName.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">name of a property</param>
        /// <returns></returns>
        public static T GetDefault<T>(string propertyName)
        {
            // Starts from default(T) and only replaces it when the name is in the map and the
            // property carries a DefaultValue attribute; the stored value is cast to T, so T must
            // be a type it can be cast to, e.g. GetDefault<bool>("Active") gives true.
            T defaultValue = default(T);

            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                DefaultValueAttribute attribute;
                if (target.GetCustomAttribute<PropertyInfo, DefaultValueAttribute>(out attribute))
                {
                    defaultValue = (T)attribute.Default;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets the MinValue of property with propertyName.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">name of a property</param>
        /// <returns></returns>
        public static T GetMinValue<T>(string propertyName)
        {
            // Same lookup as GetDefault but reads LimitAttribute.MinValue; a property without a
            // Limit attribute yields default(T), e.g. 0 for int or double.
            T minValue = default(T);

            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                LimitAttribute attribute;
                if (target.GetCustomAttribute<PropertyInfo, LimitAttribute>(out attribute))
                {
                    minValue = (T)attribute.MinValue;
                }
            }
            return minValue;
        }

        /// <summary>
        /// Copies BaseDataObject's values 
        /// </summary>
        /// <param name="moduleDataObject"></param>
        public void CopyFrom(BaseDataObject moduleDataObject)
        {
            this.Active = moduleDataObject.Active;
            this.PartOfTimeProgram = moduleDataObject.PartOfTimeProgram;
        }

        /// <summary>
        /// Gets the MaxValue of property with propertyName.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">name of a property</param>
        /// <returns></returns>
        public T GetMaxValue<T>(string propertyName)
        {
            // Mirror of GetMinValue for LimitAttribute.MaxValue; without a Limit attribute the
            // upper bound is default(T), which is 0 for numeric T.
            T maxValue = default(T);

            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                LimitAttribute attribute;
                if (target.GetCustomAttribute<PropertyInfo, LimitAttribute>(out attribute))
                {
                    maxValue = (T)attribute.MaxValue;
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Validates value from GUI
        /// </summary>
        /// <param name="control"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider,
                                         string min = ""/*Use propper min value*/, string max = ""/*use propper max value*/, double deltaMin = 0, double deltaMax = 0)
        {
            // Stays false unless a branch reaches ResetError, so unparsable input, an excluded
            // value, an out-of-range value and the String type all return false.
            bool result = false;
            // -99999 means the property has no Exclude attribute, and the checks below skip
            // exclusion in that case.
            int excludeValue = GetExcludeValue(propertyName);
            string propertyDescription = GetDescription(propertyName);
            switch (type)
            {
                case TypeValue.Integer:
                    {
                        // The integer branch uses only the attribute limits; min, max, deltaMin
                        // and deltaMax are ignored here.
                        int minValue = GetMinValue<int>(propertyName);
                        int maxValue = this.GetMaxValue<int>(propertyName);
                        int enteredValue;
                        if (int.TryParse(value?.ToString(), out enteredValue))
                        {
                            // Exclusion is checked before the range, so an excluded value inside
                            // the range still fails, and its message names the excluded number.
                            if (enteredValue == excludeValue && excludeValue > -99999)
                            {
                                SetError(control, propertyDescription, minValue, maxValue, excludeValue.ToString());
                            }
                            else if ((enteredValue < minValue) || (enteredValue > maxValue))
                            {
                                SetError(control, propertyDescription, minValue, maxValue, "");
                            }
                            else
                            {
                                this.ResetError(control);
                                result = true;
                            }
                        }
                        else
                        {
                            SetError(control, propertyDescription, minValue, maxValue, "");
                        }
                    }
                    break;
                case TypeValue.Float:
                    {
                        // Caller bounds are parsed after Misc.ReplaceDecimalPoint, and an empty or
                        // unparsable string becomes -99999.0; a parsed min is raised by deltaMin
                        // and rounded to two places, e.g. min "1.5" with deltaMin 0.25 gives 1.75.
                        double callerMin = 0.0;
                        if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out callerMin))
                        {
                            callerMin = -99999.0;
                        }
                        else
                        {
                            callerMin = Math.Round(callerMin + deltaMin, 2 /*NUMBER_OF_DECIMAL_PLACES*/);
                        }
                        double callerMax = 0.0;
                        if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out callerMax))
                        {
                            callerMax = -99999.0;  //-99999.0 is reserved
                        }
                        else
                        {
                            // A parsed max is lowered by deltaMax, e.g. max "10" with deltaMax 0.5
                            // gives 9.5.
                            callerMax = Math.Round(callerMax - deltaMax, 2 /*NUMBER_OF_DECIMAL_PLACES*/);
                        }

                        // The effective lower bound is the larger of the attribute minimum and the
                        // caller's; an unparsed caller min of -99999.0 only wins when the
                        // attribute minimum is lower still.
                        double minValue = GetMinValue<double>(propertyName);
                        if (minValue < callerMin)
                        {
                            minValue = callerMin;
                        }

                        // The caller can only tighten the upper bound, and only when it supplied
                        // one, since -99999.0 marks an absent max; with attribute limits 0 to 100
                        // and the values above, the accepted range is 1.75 to 9.5.
                        double maxValue = this.GetMaxValue<double>(propertyName);
                        if ((maxValue > callerMax) && callerMax > -99999.0)
                        {
                            maxValue = callerMax;
                        }

                        double enteredValue;
                        if (double.TryParse(Misc.ReplaceDecimalPoint(value?.ToString()), out enteredValue))
                        {
                            // The double entry is compared to the integer exclude value within a
                            // 1e-9 tolerance rather than by exact equality.
                            if (Math.Abs(enteredValue - excludeValue) < 1e-9 && excludeValue > -99999)
                            {
                                SetError(control, propertyDescription, minValue, maxValue, excludeValue.ToString());
                            }
                            else if ((enteredValue < minValue) || (enteredValue > maxValue))
                            {
                                SetError(control, propertyDescription, minValue, maxValue, "");
                            }
                            else
                            {
                                this.ResetError(control);
                                result = true;
                            }
                        }
                        else
                        {
                            SetError(control, propertyDescription, minValue, maxValue, "");
                        }
                    }
                    break;
                case TypeValue.String:
                    break;
                default:
                    break;
            }

            // Returned whether or not validation passed, so the caller gets the same provider that
            // now shows or clears the message.
            provider = this.errorProvider;

            return result;
        }

        #endregion

        #region Private Method
        private static string GetDescription(string propertyName)
        {
            // Falls back to the property name when the name is unknown, has no Description
            // attribute, or the description text is empty.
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

        private static int GetExcludeValue(string propertyName)
        {
            // -99999 is the no-exclusion marker that ValidateValueFromGUI tests against.
            int excludeValue = -99999;

            PropertyInfo target;
            if (PropertyInfos.TryGetValue(propertyName, out target))
            {
                ExcludeAttribute attribute;
                if (target.GetCustomAttribute<PropertyInfo, ExcludeAttribute>(out attribute))
                {
                    excludeValue = attribute.ExcludeValue;
                }
            }
            return excludeValue;
        }

        private void ResetError(System.Windows.Forms.Control control)
        {
            // Clearing uses an empty message; before any error the provider does not exist and
            // nothing is cleared.
            if (this.errorProvider != null)
            {
                this.errorProvider.SetError(control, "");
            }
        }

        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue, string excludeValue)
        {
            if (this.errorProvider == null)
            {
                // The provider is created once, registered with m_components, and BeginInit is
                // called only at that point.
                this.errorProvider = new ErrorProvider(this.m_components);
                ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            }
            this.errorProvider.DataSource = this;
            // The propertyName parameter receives the description text from ValidateValueFromGUI,
            // and integer limits arrive widened to double.
            string error = $"The {propertyName} is out of range. Valid range is {dMinValue} to {dMaxValue}.";
            // A non-empty excludeValue selects the longer message, e.g. "The Active is out of
            // range. Valid range is 0 to 100 [exclude 0]."
            if (!string.IsNullOrEmpty(excludeValue))
            {
                error = $"The {propertyName} is out of range. Valid range is {dMinValue} to {dMaxValue} [exclude {excludeValue}].";
            }
            this.errorProvider.SetError(control, error);
        }
        #endregion
    }
}
