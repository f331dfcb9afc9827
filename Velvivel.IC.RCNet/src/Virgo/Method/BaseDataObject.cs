namespace Velvivel.IC.RCNet.Virgo.Method
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Velvivel.IC.RCNet.Attributes;
	using Velvivel.IC.RCNet.Helper;

	using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

	/// <summary>
	/// Base for all module settings objects. Holds the common flags and looks up defaults, limits
	/// and display names from the property attributes by name.
	/// </summary>
	[XmlRoot("BaseDataObject")]
	[XmlType("BaseDataObject")]
	public class BaseDataObject : Velvivel.IC.RCNet.Helper.CustomAttributeProviderBase
	{
		#region Constructors and Destructors

		public BaseDataObject()
		{
			this.Active = false;
			this.PartOfTimeProgram = false;
		}

		/// <summary>
		/// Copy constructor. It takes over only the common flags.
		/// </summary>
		public BaseDataObject(BaseDataObject moduleDataObject)
		{
			this.CopyFrom(moduleDataObject);
		}

		#endregion

		#region Public Properties

		[Name("Attribute_Name_Method_Active")]
		[Description("Active")]
		[DefaultValue(true)]
		public bool Active { get; set; }

		[Name("Attribute_Name_Method_TimeProgram")]
		[Description("Part of Time Program")]
		[DefaultValue(true)]
		public bool PartOfTimeProgram { get; set; }

        /// <summary>
        /// Shared by every data object type. Each type's static constructor adds its own
        /// properties, so lookups go by property name alone. Dictionary.Add throws on a name
        /// already present, so property names must stay distinct across registered types.
        /// </summary>
        public static Dictionary<string, PropertyInfo> PropertyInfos;

		#endregion

        private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

		private ErrorProvider errorProvider;

		#region Static Fields

		/// <summary>
		/// Runs once before first use of the type. Subclass static constructors add to the same
		/// dictionary, or create it if it is still null.
		/// </summary>
		static BaseDataObject()
		{
			PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(BaseDataObject).GetPublicInstProperties())
			{
				PropertyInfos.Add(pi.Name, pi);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Copies the common settings from the given data object.
		/// </summary>
		/// <param name="moduleDataObject"> Source data object </param>
		public void CopyFrom(BaseDataObject moduleDataObject)
		{
			this.Active = moduleDataObject.Active;
			this.PartOfTimeProgram = moduleDataObject.PartOfTimeProgram;
		}

		/// <summary>
		/// Gets the property's DefaultValueAttribute value.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public static T GetDefault<T>(string propertyName)
		{
			T result = default(T);
			PropertyInfo propertyInfo;
			if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
			{
				return result;
			}

			DefaultValueAttribute defaultValueAttribute;
			if (propertyInfo.GetCustomAttribute<PropertyInfo, DefaultValueAttribute>(out defaultValueAttribute))
			{
				result = (T)defaultValueAttribute.Default;
			}

			return result;
		}

		/// <summary>
		/// Builds a module from the attribute defaults rather than the constructor values. Here
		/// that sets both flags true, while the constructor sets them false.
		/// </summary>
		public static BaseDataObject GetDefaultModule()
		{
			BaseDataObject dataObject = new BaseDataObject()
			{
				Active = GetDefault<bool>("Active"),
				PartOfTimeProgram = GetDefault<bool>("PartOfTimeProgram")
			};
			return dataObject;
		}

		/// <summary>
		/// Gets the property's LimitAttribute maximum value.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public T GetMaxValue<T>(string propertyName)
		{
			T result = default(T);
			PropertyInfo propertyInfo;
			if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
			{
				return result;
			}

			LimitAttribute limitAttribute;
			if (propertyInfo.GetCustomAttribute<PropertyInfo, LimitAttribute>(out limitAttribute))
			{
				result = (T)limitAttribute.MaxValue;
			}

			return result;
		}

		/// <summary>
		/// Gets the property's LimitAttribute minimum value.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public static T GetMinValue<T>(string propertyName)
		{
			T result = default(T);
			PropertyInfo propertyInfo;
			if (!PropertyInfos.TryGetValue(propertyName, out propertyInfo))
			{
				return result;
			}

			LimitAttribute limitAttribute;
			if (propertyInfo.GetCustomAttribute<PropertyInfo, LimitAttribute>(out limitAttribute))
			{
				result = (T)limitAttribute.MinValue;
			}

			return result;
		}
		
		/// <summary>
		/// Validates value entered by client from GUI and displays error if the typed value is not valid.
		/// </summary>
		/// <param name="control"> Textbox where the value is entered </param>
		/// <param name="propertyName"> Class member priperty name having range attributes </param>
		/// <param name="value"> Vallue to check against the Range Attribute </param>
		/// <param name="type"> Data type to which the value corresponds </param>
        /// <param name="provider">Error provider for display error</param>
        /// <returns>True if validation has been passed, False otherwise</returns>
		public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type, out ErrorProvider provider,
            string min = "",string max = "",double deltaMin = 0,double deltaMax = 0)
		{
            //default value
            bool isValidate = false;
           
            //Get data
	        int excludeValue = GetExcludeValue((propertyName));
            // Falls back to the property name when there is no Description text.
            string displayName = GetDescription(propertyName);
            switch (type)
            {
                case TypeValue.Integer:
					int intMin = GetMinValue<int>(propertyName);
					int intMax = GetMaxValue<int>(propertyName);

                    int typedValue;
                    //If user types valid number that belongs to integer range then no error is shown.
                    if (int.TryParse(value == null ? null : value.ToString(), out typedValue))
                    {
                        // -99999 means no ExcludeAttribute. Any other value is rejected even when
                        // it lies inside the limits.
                        if (typedValue == excludeValue && excludeValue > -99999)
                        {
                            SetError(control, displayName, intMin, intMax, excludeValue.ToString());
						}
                        else if(typedValue < intMin || typedValue > intMax)
                        {
							SetError(control, displayName, intMin, intMax,"");
                        }
                        else
                        {
                            ResetError(control);
                            isValidate = true;
                        }

                    }
                    else
                    {
						// Text that is not an integer, null included, is reported with the same
						// range message.
						SetError(control, displayName, intMin, intMax, "");
                    }
                    break;
                case TypeValue.Float:

		        // The optional min and max strings tighten the attribute limits. An empty or
		        // unparsable string becomes -99999, meaning "no extra bound".
		        double minDecimalValue;
		        if (!double.TryParse(Velvivel.IC.RCNet.Helper.Misc.ReplaceDecimalPoint(min), out minDecimalValue))
		        {
			        minDecimalValue = -99999;
		        }
                else
                {
                    //Round value for exact comparing  
                    minDecimalValue = System.Math.Round((minDecimalValue + deltaMin),2);
                }

				double maxDecimalValue;
				if (!double.TryParse(Velvivel.IC.RCNet.Helper.Misc.ReplaceDecimalPoint(max), out maxDecimalValue))
		        {
			        maxDecimalValue = -99999;
		        }
                else
                {
					//Round value for exact comparing  
					maxDecimalValue = System.Math.Round((maxDecimalValue - deltaMax),2);
		        }

                double doubleMinValue = GetMinValue<double>(propertyName);
                // Keeps the tighter of the two lower bounds. The -99999 sentinel never wins
                // against an ordinary attribute minimum.
                if(doubleMinValue < minDecimalValue)
                {
                    doubleMinValue = minDecimalValue;
                }

                double doubleMaxValue =GetMaxValue<double>(propertyName);
                // The sentinel check is needed here because -99999 is smaller than any real
                // maximum and would otherwise always replace it.
                if(doubleMaxValue > maxDecimalValue && maxDecimalValue > -99999)
                {
                    doubleMaxValue = maxDecimalValue;
                }

		        double typedDoubleValue;
                //If user types valid number that belongs to the valid range then no error is shown.
                if (double.TryParse(Velvivel.IC.RCNet.Helper.Misc.ReplaceDecimalPoint(value == null ? null : value.ToString()), out typedDoubleValue))
                {
                    // Abs(...) <= 0 holds only on exact equality with the exclude value.
                    if (System.Math.Abs(typedDoubleValue-excludeValue)<=0 && excludeValue > -99999)
                    {
                        SetError(control, displayName, doubleMinValue, doubleMaxValue, excludeValue.ToString());
                    }
                    else if (typedDoubleValue < doubleMinValue || typedDoubleValue > doubleMaxValue)
                    {
                        SetError(control, displayName, doubleMinValue, doubleMaxValue,"");
                    }
                    else
                    {
                        ResetError(control);
                        isValidate = true;
                    }

                }
                else
                {
                    SetError(control, displayName, doubleMinValue, doubleMaxValue,"");
                }
                break;
                // Strings are not range-checked, so isValidate stays false.
                case TypeValue.String:
                    break;
            }

            provider = this.errorProvider;
            return isValidate;
        }

		#endregion

		#region Methods

		/// <summary>
		/// Returns description of given property
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
        private static string GetDescription(string propertyName)
        {
            string description = propertyName;
            PropertyInfo propertyInfo;
            if (PropertyInfos.TryGetValue(propertyName, out propertyInfo))
            {
                DescriptionAttribute descriptionAttribute;
                if (propertyInfo.GetCustomAttribute<System.Reflection.PropertyInfo, DescriptionAttribute>(out descriptionAttribute))
                {
                    description = descriptionAttribute.Description;
                    if (string.IsNullOrEmpty(description))
                    {
                        description = propertyName;
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// Gets the property's ExcludeAttribute value.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private static int GetExcludeValue(string propertyName)
        {
	        int result = -99999;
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
		/// Resets error message from control.
		/// </summary>
		/// <param name="control"></param>
		private void ResetError(Control control)
		{
			if (this.errorProvider != null)
			{
				this.errorProvider.SetError(control, "");
			}
		}
        /// <summary>
        /// Sets error and tooltip for error for control
        /// </summary>
        /// <param name="control"> Conntrol</param>
        /// <param name="propertyName"> Property name associated with control </param>
        private void SetError(Control control, string propertyName, double dMinValue, double dMaxValue, string excludeValue)
        {
            if (this.errorProvider == null)
	        {
		        this.errorProvider = new ErrorProvider(this.m_components);

				((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			}
            this.errorProvider.DataSource = this;
	        string tooltip = string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyName, dMinValue, dMaxValue);
	        if (!string.IsNullOrEmpty(excludeValue))
	        {
		        // The exclude variant is used only when an exclude value string is passed.
		        tooltip = string.Format("The {0} is out of range. Valid range is {1} to {2} [exclude {3}].", propertyName, dMinValue, dMaxValue, excludeValue);
	        }
	        this.errorProvider.SetError(control, tooltip);
        }

		#endregion
	}
}
