using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

namespace Velvivel.IC.RCNet.Flamingo
{
    public class BaseDataObject
    {
        public enum TypeValue
        {
            Integer,
            Float,
            String
        };

        /// <summary>
        ///     Lists all public instance properties with theirs property info.
        /// </summary>
        public static Dictionary<string, PropertyInfo> PropertyInfos;

        /// <summary>
        ///     ErrorProvider to store and handle action to be done (displayed error).
        /// </summary>
        private ErrorProvider errorProvider;

        /// <summary>
        ///     Static constructor to save the names and property info of all PropertyInfos.
        /// </summary>
        static BaseDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            // Only BaseDataObject's own public instance properties are registered, so validation
            // and default lookups for a derived class's properties fall back to defaults. A
            // duplicate name would make Add throw in the type initializer.
            foreach (var pInfo in typeof (BaseDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pInfo.Name, pInfo);
            }
        }

        /// <summary>
        ///     Container holding the error provider.
        /// </summary>
        private readonly IContainer components = new Container();

        /// <summary>
        ///     Default constructor to create an instance of the flamingo module configuration.
        /// </summary>
        public BaseDataObject()
        {
            // These explicit false values differ from the DefaultValue attributes (true);
            // GetDefaultModule applies the attribute defaults instead.
            Active = false;
            PartOfTimeProgram = false;
        }

        /// <summary>
        ///     Overload the default constructor to copy a base flamingo data
        ///     object instance to a new flamingo configuration object.
        /// </summary>
        /// <param name="moduleDataObject">base flamingo data object which is copied to the new one</param>
        public BaseDataObject(BaseDataObject moduleDataObject)
        {
            CopyFrom(moduleDataObject);
        }

        /// <summary>
        ///     Gets or Sets if active.
        /// </summary>
        [DefaultValue(true)]
        [Name("Attribute_Name_Method_Active")]
        [Description("Active")]
        public bool Active { get; set; }

        /// <summary>
        ///     Gets or Sets if part of time program.
        /// </summary>
        [DefaultValue(true)]
        [Name("Attribute_Name_Method_TimeProgram")]
        [Description("Part of Time Program")]
        public bool PartOfTimeProgram { get; set; }

        /// <summary>
        ///     Validates a changed GUI value based on its min-, max-range,
        ///     exclude- and delta values as well as on its type value.
        /// </summary>
        /// <param name="control">control to show error display if needed</param>
        /// <param name="propertyName">name of property (on which value shall be checked)</param>
        /// <param name="value">new value to be checked</param>
        /// <param name="type">type of value (either Integer, Float or String)</param>
        /// <param name="provider">output ErrorProvider instance</param>
        /// <param name="min">optional overriding min value from outside</param>
        /// <param name="max">optional overriding max value from outside</param>
        /// <param name="deltaMin">optional overriding delta min value from outside</param>
        /// <param name="deltaMax">optional overriding delta max value from outside</param>
        /// <returns>True, if new value is validated as valid, false if not</returns>
        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value,
            TypeValue type, out ErrorProvider provider, string min = "", string max = "",
            double deltaMin = 0, double deltaMax = 0)
        {
            // The result stays false for String, so string values never validate as valid, and the
            // provider returned may still be null.
            var ret = false;
            var excludeValue = GetExcludeValue(propertyName);
            var description = GetDescription(propertyName);

            switch (type)
            {
                case TypeValue.Integer:
                    int dMinValue = GetMinValue<int>(propertyName);
                    int dMaxValue = GetMaxValue<int>(propertyName);

                    int iValue;
                    if (int.TryParse(value?.ToString(), out iValue))
                    {
                        // -99999 means no exclude value, so an integer equal to the excluded value
                        // is rejected only when an ExcludeAttribute is set.
                        if (iValue == excludeValue && excludeValue > -99999)
                            SetError(control, description, dMinValue, dMaxValue, excludeValue.ToString());
                        else if (iValue < dMinValue || iValue > dMaxValue)
                            SetError(control, description, dMinValue, dMaxValue, "");
                        else
                        {
                            ResetError(control);
                            ret = true;
                        }
                    }
                    else
                        SetError(control, description, dMinValue, dMaxValue, "");
                    break;
                case TypeValue.Float:
                    double defaultMin;
                    // An unparsable outside minimum becomes -99999, which never raises the
                    // attribute minimum. A parsed one is moved up by deltaMin and rounded to 2
                    // places: min "1.5" with deltaMin 0.25 gives 1.75.
                    if (!double.TryParse(min.ReplaceDecimalPoint(), out defaultMin))
                        defaultMin = -99999;
                    else
                        defaultMin = Math.Round(defaultMin + deltaMin, 2);

                    double defaultMax;
                    // The outside maximum is lowered by deltaMax, e.g. "10" with deltaMax 0.5
                    // gives 9.5. A max that fails to parse becomes -99999 and is ignored by the
                    // check below.
                    if (!double.TryParse(max.ReplaceDecimalPoint(), out defaultMax))
                        defaultMax = -99999;
                    else
                        defaultMax = Math.Round(defaultMax - deltaMax, 2);

                    // The tighter of the attribute limit and the outside limit wins on each side.
                    // Without a LimitAttribute both start at 0, so the range is 0..0 unless
                    // outside limits widen the lower one only.
                    var minOut = GetMinValue<double>(propertyName);
                    if (minOut < defaultMin)
                        minOut = defaultMin;

                    var maxOut = GetMaxValue<double>(propertyName);
                    if (maxOut > defaultMax && defaultMax > -99999)
                        maxOut = defaultMax;

                    double dValue;
                    if (double.TryParse((value?.ToString()).ReplaceDecimalPoint(), out dValue))
                    {
                        // -99999 means no exclude value, so a float equal to the excluded value
                        // is rejected only when an ExcludeAttribute is set.
                        if (Math.Abs(dValue - excludeValue) < double.Epsilon && excludeValue > -99999)
                            SetError(control, description, minOut, maxOut, excludeValue.ToString());
                        else if (dValue < minOut || dValue > maxOut)
                            SetError(control, description, minOut, maxOut, "");
                        else
                        {
                            ResetError(control);
                            ret = true;
                        }
                    }
                    else
                        SetError(control, description, minOut, maxOut, "");
                    break;
                case TypeValue.String:
                    break;
            }
            // The provider is created lazily by SetError, so it is null until the first error on
            // this instance.
            provider = errorProvider;
            return ret;
        }

        private static string GetDescription(string propertyName)
        {
            var ret = propertyName;
            PropertyInfo pInfo;
            if (PropertyInfos.TryGetValue(propertyName, out pInfo))
            {
                DescriptionAttribute descriptionAttribute;
                if (AttributeHelper.GetCustomAttribute(pInfo, out descriptionAttribute))
                {
                    ret = descriptionAttribute.Description;
                    if (string.IsNullOrEmpty(ret))
                        ret = propertyName;
                }
            }
            return ret;
        }

        private static int GetExcludeValue(string propertyName)
        {
            var ret = -99999;
            PropertyInfo pInfo;
            if (PropertyInfos.TryGetValue(propertyName, out pInfo))
            {
                ExcludeAttribute excludeAttribute;
                if (AttributeHelper.GetCustomAttribute(pInfo, out excludeAttribute))
                    ret = excludeAttribute.ExcludeValue;
            }
            return ret;
        }

        private static T GetMaxValue<T>(string propertyName)
        {
            var ret = default(T);
            PropertyInfo pInfo;
            if (PropertyInfos.TryGetValue(propertyName, out pInfo))
            {
                LimitAttribute limitAttribute;
                if (AttributeHelper.GetCustomAttribute(pInfo, out limitAttribute))
                    ret = (T) limitAttribute.MaxValue;
            }
            return ret;
        }

        private static T GetMinValue<T>(string propertyName)
        {
            var ret = default(T);
            PropertyInfo pInfo;
            if (PropertyInfos.TryGetValue(propertyName, out pInfo))
            {
                LimitAttribute limitAttribute;
                if (AttributeHelper.GetCustomAttribute(pInfo, out limitAttribute))
                    ret = (T) limitAttribute.MinValue;
            }
            return ret;
        }

        /// <summary>
        ///     Clears the error message shown for a control.
        /// </summary>
        /// <param name="control">control whose error display is cleared</param>
        private void ResetError(System.Windows.Forms.Control control)
        {
            errorProvider?.SetError(control, "");
        }

        /// <summary>
        ///     Sets an error message to an error provider.
        /// </summary>
        /// <param name="control">control to show error display if needed</param>
        /// <param name="propertyName">name of property (on which the error refers)</param>
        /// <param name="dMinValue">allowed min. value</param>
        /// <param name="dMaxValue">allowed max. value</param>
        /// <param name="excludeValue">exclude value which is not allowed either</param>
        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue,
            string excludeValue)
        {
            if (errorProvider == null)
            {
                // The provider is created once and kept in components; each later error reuses it.
                errorProvider = new ErrorProvider(components);
                ((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
            }
            // The provider is bound to this object on every call.
            errorProvider.DataSource = this;
            var errorMsg = $"The {propertyName} is out of range. Valid range is {dMinValue} to {dMaxValue}.";
            if (!string.IsNullOrEmpty(excludeValue))
                errorMsg = $"The {propertyName} is out of range. Valid range is {dMinValue} to {dMaxValue} [exclude {excludeValue}].";
            errorProvider.SetError(control, errorMsg);
        }

        #region [static Methods]

        public static T GetDefault<T>(string propertyName)
        {
            var ret = default(T);
            PropertyInfo pInfo;
            if (PropertyInfos.TryGetValue(propertyName, out pInfo))
            {
                DefaultValueAttribute defaultValueAttribute;
                if (AttributeHelper.GetCustomAttribute(pInfo, out defaultValueAttribute))
                    ret = (T) defaultValueAttribute.Default;
            }
            return ret;
        }

        public static BaseDataObject GetDefaultModule()
        {
            return new BaseDataObject
            {
                Active = GetDefault<bool>("Active"),
                PartOfTimeProgram = GetDefault<bool>("PartOfTimeProgram")
            };
        }

        #endregion [static Methods]

        #region [public Methods]

        /// <summary>
        ///     Copies the base module data object's current field values.
        /// </summary>
        /// <param name="moduleDataObject">base module data object</param>
        public void CopyFrom(BaseDataObject moduleDataObject)
        {
            // Copies only the two base flags; a null argument throws NullReferenceException.
            Active = moduleDataObject.Active;
            PartOfTimeProgram = moduleDataObject.PartOfTimeProgram;
        }

        #endregion [public Methods]
    }
}
