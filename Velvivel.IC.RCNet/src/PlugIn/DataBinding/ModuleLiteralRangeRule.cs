/*
 * Validation rule for a one-letter entry. It applies only when DataSource is an AliasMoveData and
 * the value isn't null. The value, cast to string, must then be exactly one character between Min
 * and Max, which default to A and P. In every other case it passes.
 */
namespace Velvivel.IC.RCNet.PlugIn.DataBinding
{
	#region Using Directives

	using Velvivel.IC.RCNet.Alias.ManualControlUI;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Controls;

	#endregion

	[Localizable(false)]
	public class ModuleLiteralRangeRule : ValidationRule
	{
		public ModuleLiteralRangeRule()
		{
			this.Min = "A";
			this.Max = "P";
			this.DataSource = null;
		}

		public object DataSource { get; set; }

		public string Max { get; set; }

		public string Min { get; set; }

		#region Methods

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			if ((this.DataSource is AliasMoveData) && (value != null))
			{
				// For example, Min "A" and Max "P" give ^[A-P]{1}$, so "C" passes, while "Q", "c"
				// and "AB" fail.
				string regExPattern = @"^[" + Min + @"-" + Max + @"]{1}$";
				Match match = Regex.Match((string)value, regExPattern, RegexOptions.None);

				if (!match.Success)
				{
					return new ValidationResult(false, "Please enter an value in the range: " + this.Min + " to " + this.Max);
				}
			}

			return new ValidationResult(true, null);
		}
		#endregion
	}
}
