/*
 * Validation rule for a numeric entry. The value is parsed to a double and then rejected if it
 * equals ExcludedValue, lies outside Min to Max, or is not a whole multiple of Step. Every
 * rejection returns the same message, built from Min, Max and Step formatted with Format in the
 * invariant culture, plus an excluded-value note.
 */
namespace Velvivel.IC.RCNet.PlugIn.DataBinding
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Windows.Controls;

	using Velvivel.IC.RCNet.Alias.ManualControlUI;
	#endregion

	[Localizable(false)]
	public class ModuleRangeWithStepRule : ValidationRule
	{
		#region Constructors

		public ModuleRangeWithStepRule()
		{
			this.Min = 0;
			this.Max = 0;
			this.DataSource = null;
			this.ValueType = ModuleRangeRule.RangeValueType.UnKnown;
		}
		#endregion

		#region Properties

		public string Format { get; set; }

		public double Max { get; set; }

		public double Min { get; set; }

		public object DataSource { get; set; }

		public double ExcludedValue { get; set; }

		public double Step { get; set; }

		public ModuleRangeRule.RangeValueType ValueType { get; set; }
		#endregion

		#region Methods

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			double nValue = 0.0;
			String sUIRangeExpt;
			String sStepExpt;

			//UI range exception information.
			String sMin = this.Min.ToString(Format, CultureInfo.InvariantCulture);
			String sMax = this.Max.ToString(Format, CultureInfo.InvariantCulture);
			sUIRangeExpt = "Please enter an value in the range: " + sMin + " to " + sMax;

			//Step exception information.
			sStepExpt = ", step " + Step.ToString(Format, CultureInfo.InvariantCulture);
			// A Step of -1 drops the step text from the message and also skips the step check
			// below. A Step of 0 skips the check too but still prints ", step 0". The check
			// computes the remainder in decimal: Step 0.5 accepts 2.5 (remainder 0) and rejects
			// 2.3 (remainder 0.3).
			if (Step == -1)
			{
				// Step = -1, that the entry is free.
				sStepExpt = "";
			}
			try
			{
				//Check if value is valid
				if (value != null && string.IsNullOrEmpty(value.ToString()) != true)
				{
					if (!double.TryParse(Helper.Misc.ReplaceDecimalPoint((string)value), out nValue))
					{
						return new ValidationResult(false, "Can not convert string value to double");
					}
				}
			}
			catch (Exception ex)
			{
				return new ValidationResult(false, "Illegal characters or " + ex.Message);
			}
			//Check if value is in range of min and max
			double max = 0.0;
			double min = 0.0;
			max = this.Max;
			min = this.Min;
			string strMsg = ".";
			// The note names the excluded value only when it is below 999999; otherwise the
			// message simply ends with a period.
			if (this.ExcludedValue < 999999)
			{
				strMsg = String.Format(" [excluded {0}].", ExcludedValue);
			}

			//[Exception] Excluded
			if (nValue == this.ExcludedValue)
			{
				// Excluded
				return new ValidationResult(false, sUIRangeExpt + sStepExpt + strMsg);
			}

			//[Exception] Check range
			if ((nValue < min) || (nValue > max))
			{
				//Exception Information
                return new ValidationResult(false, sUIRangeExpt + sStepExpt + strMsg);
			}

			//[Exception] Check step
			if (Step != -1 && Step != 0 && (double.IsNaN(nValue) || (decimal)nValue % (decimal)Step != 0))
			{
				//Exception Information
                return new ValidationResult(false, sUIRangeExpt + sStepExpt + strMsg);
			}

			return new ValidationResult(true, null);
		}
		#endregion
	}
}
