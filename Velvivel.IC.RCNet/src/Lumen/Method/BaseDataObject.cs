/*
 * Base for method data objects: holds the Active and PartOfTimeProgram flags, a static
 * name-to-PropertyInfo dictionary, and lookups that read the DefaultValue, Limit, Description and
 * Exclude attributes of a property by name. Subclasses add their own properties to the same
 * dictionary in their static constructors, so the lookups serve them too. ValidateValueFromGUI
 * parses a value entered in a Windows Forms control and checks it against the property's limits,
 * which the caller can narrow for floats, and against an excluded value. It then shows or clears a
 * message on a lazily created ErrorProvider and hands that provider back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Lumen.Method
{
    [XmlRoot("BaseDataObject")]
    [XmlType("BaseDataObject")]
    public class BaseDataObject : CustomAttributeProviderBase
    {
        /// <summary>
        /// Acts as "no value": it is the exclude value when a property has no Exclude attribute,
        /// and the bound used when a caller's min or max text does not parse.
        /// </summary>
        private const int VAL_MIN = -99999;

        /// <summary>
        /// Shared by all subclasses; a name not present here makes the lookups return their
        /// fallback (default(T), the name itself, or VAL_MIN).
        /// </summary>
        public static Dictionary<string, PropertyInfo> PropertyInfos;

        static BaseDataObject()
        {
            PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (var Property in typeof(BaseDataObject).GetPublicInstProperties())
            {
                if (Property.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true).Length == 0)
                {
                    PropertyInfos.Add(Property.Name, Property);
                }
            }
        }

        public BaseDataObject()
        {
            Active = false;
            PartOfTimeProgram = false;
        }

        /// <summary>
        /// Copy constructor: starts from the flags of another object via CopyFrom.
        /// </summary>
        public BaseDataObject(BaseDataObject moduleDataObject)
        {
            CopyFrom(moduleDataObject);
        }


        /// <summary>
        /// The attribute default is true, but the constructor sets false, so a plain new object is
        /// inactive while GetDefaultModule yields true.
        /// </summary>
        [Name("Attribute_Name_Method_Active")]
        [Description("Active")]
        [DefaultValue(true)]
        public bool Active { get; set; }

        [Name("Attribute_Name_Method_TimeProgram")]
        [Description("Part of Time Program")]
        [DefaultValue(true)]
        public bool PartOfTimeProgram { get; set; }

        public void CopyFrom(BaseDataObject moduleDataObject)
        {
            Active = moduleDataObject.Active;
            PartOfTimeProgram = moduleDataObject.PartOfTimeProgram;
        }

        /// <summary>
        /// Returns default(T) for an unregistered name or one without the attribute. The cast
        /// unboxes, so T must match the boxed type of the attribute's value, for example int for
        /// DefaultValue(254).
        /// </summary>
        public static T GetDefault<T>(string propertyName)
        {
            var result = default(T);
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                return result;
            }
            DefaultValueAttribute defaultValueAttribute;
            if (propertyInfo.GetCustomAttribute(out defaultValueAttribute))
            {
                result = (T)defaultValueAttribute.Default;
            }
            return result;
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
        /// Same pattern as GetDefault, but reads the Limit attribute's MaxValue; GetMinValue below
        /// reads MinValue.
        /// </summary>
        public static T GetMaxValue<T>(string propertyName)
        {
            var result = default(T);
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                return result;
            }
            LimitAttribute limitAttribute;
            if (propertyInfo.GetCustomAttribute(out limitAttribute))
            {
                result = (T)limitAttribute.MaxValue;
            }
            return result;
        }

        public static T GetMinValue<T>(string propertyName)
        {
            var result = default(T);
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                return result;
            }
            LimitAttribute limitAttribute;
            if (propertyInfo.GetCustomAttribute(out limitAttribute))
            {
                result = (T)limitAttribute.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Created on the first SetError call and reused for every later control validated through
        /// this object.
        /// </summary>
        System.Windows.Forms.ErrorProvider errorProvider;
        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

        public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type,
            out System.Windows.Forms.ErrorProvider provider, string min = "", string max = "", double deltaMin = 0, double deltaMax = 0)
        {
            bool result = false;
            // Returns VAL_MIN when no Exclude attribute exists, and the exclude checks below are
            // skipped in that case.
            int excludeValue = GetExcludeValue(propertyName);

            string description = GetDescription(propertyName);

            switch (type)
            {
                case TypeValue.Integer:
                    int v_minInt = GetMinValue<int>(propertyName);
                    int v_maxInt = GetMaxValue<int>(propertyName);

                    int Ival = 0;
                    // A null value gives a null string, and TryParse of null fails, so it lands in
                    // the error branch.
                    if (int.TryParse(value?.ToString(), out Ival))
                    {
                        // The excluded value is rejected even when it lies inside the limits, and
                        // the message then names it.
                        if (Ival == excludeValue && excludeValue > VAL_MIN)
                        {
                            SetError(control, description, v_minInt, v_maxInt, excludeValue.ToString());
                        }
                        else if (Ival < v_minInt || Ival > v_maxInt)
                        {
                            SetError(control, description, v_minInt, v_maxInt, "");
                        }
                        else
                        {
                            ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        SetError(control, description, v_minInt, v_maxInt, "");
                    }
                    break;

                case TypeValue.Float:

                    double dMinParam;
                    if (!double.TryParse(min.ReplaceDecimalPoint(), out dMinParam))
                    {
                        dMinParam = VAL_MIN;
                    }
                    else
                    {
                        // Caller bounds are tightened by the deltas: min "2" with deltaMin 0.5
                        // gives 2.5, and max "8" with deltaMax 0.25 gives 7.75, each rounded to 2
                        // decimals.
                        dMinParam = Math.Round((dMinParam + deltaMin), 2);
                    }

                    double dMaxParam;
                    if (!double.TryParse(max.ReplaceDecimalPoint(), out dMaxParam))
                    {
                        dMaxParam = VAL_MIN;
                    }
                    else
                    {
                        dMaxParam = Math.Round((dMaxParam - deltaMax), 2);
                    }

                    double v_minDouble = GetMinValue<double>(propertyName);
                    // The caller's minimum replaces the attribute minimum only when it is higher.
                    // An unparsed min of -99999 leaves the attribute limit in place. For example,
                    // attribute limits 0 to 10 with the bounds above become 2.5 to 7.75.
                    if (v_minDouble < dMinParam)
                    {
                        v_minDouble = dMinParam;
                    }
                    double v_maxDouble = GetMaxValue<double>(propertyName);
                    // The max is applied only when it parsed, since an unparsed max equals VAL_MIN
                    // and the second test rejects it.
                    if (v_maxDouble > dMaxParam && dMaxParam > VAL_MIN)
                    {
                        v_maxDouble = dMaxParam;
                    }

                    double Dval = 0;
                    if (double.TryParse((value?.ToString()).ReplaceDecimalPoint(), out Dval))
                    {
                        // Floats match the excluded value within 0.001.
                        if (Math.Abs(Dval - excludeValue) < 0.001 && excludeValue > VAL_MIN)
                        {
                            SetError(control, description, v_minDouble, v_maxDouble, excludeValue.ToString());
                        }
                        else if (Dval < v_minDouble || Dval > v_maxDouble)
                        {
                            SetError(control, description, v_minDouble, v_maxDouble, "");
                        }
                        else
                        {
                            ResetError(control);
                            result = true;
                        }
                    }
                    else
                    {
                        SetError(control, description, v_minDouble, v_maxDouble, "");
                    }
                    break;


                // Strings and any other type are not checked: the result stays false and no error
                // is set or cleared.
                case TypeValue.String:
                    break;
                default:
                    break;
            }

            // Null if SetError has never run on this object.
            provider = errorProvider;

            return result;
        }

        /// <summary>
        /// Falls back to the property name when the name is unregistered or the Description is null
        /// or empty, so the message always names something.
        /// </summary>
        private static string GetDescription(string propertyName)
        {
            string result = propertyName;
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                return result;
            }
            DescriptionAttribute descriptionAttribute;
            if (propertyInfo.GetCustomAttribute(out descriptionAttribute))
            {
                result = descriptionAttribute.Description;

                if (string.IsNullOrEmpty(result))
                {
                    result = propertyName;
                }
            }
            return result;
        }

        private static int GetExcludeValue(string propertyName)
        {
            var result = VAL_MIN;
            PropertyInfo propertyInfo;
            if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                return result;
            }
            ExcludeAttribute excludeAttribute;
            if (propertyInfo.GetCustomAttribute(out excludeAttribute))
            {
                result = excludeAttribute.ExcludeValue;
            }
            return result;
        }

        /// <summary>
        /// Does nothing until a provider has been created by SetError.
        /// </summary>
        private void ResetError(System.Windows.Forms.Control control)
        {
            errorProvider?.SetError(control, "");
        }

        /// <summary>
        /// The propertyName parameter receives the description text from the caller. For example, a
        /// Measuring Duration of 40 with limits 50 to 2000 gives "The Measuring Duration is out of
        /// range. Valid range is 50 to 2000."
        /// </summary>
        private void SetError(System.Windows.Forms.Control control, string propertyName, double dMinValue, double dMaxValue, string excludeValue)
        {
            if (errorProvider == null)
            {
                errorProvider = new System.Windows.Forms.ErrorProvider(m_components);
                ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            }

            // The provider's data source is set to this object on each call.
            errorProvider.DataSource = this;

            string message = string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue);
            if (!string.IsNullOrEmpty(excludeValue))
            {
                message = string.Format("The {0} is out of range. Valid range is {1} to {2} [exclude {3}].", propertyName, dMinValue, dMaxValue, excludeValue);
            }
            errorProvider.SetError(control, message);
        }

        /// <summary>
        /// Selects the parsing branch in ValidateValueFromGUI.
        /// </summary>
        public enum TypeValue
        {
            Integer = 0,
            Float = 1,
            String = 2
        }
    }
}
