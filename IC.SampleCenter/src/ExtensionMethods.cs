using System;

namespace IC.SampleCenter
{
	public static class ExtensionMethods
	{
		#region Methods
		/// <summary>
		/// Relative tolerance scaled by the larger magnitude, so two zeros compare equal only when
		/// exactly equal. Example: 1000f against 1000.0001f uses epsilon of about 1E-3.
		/// </summary>
		public static bool AboutEquals(this float value1, float value2)
		{
			// Equal if they agree to within float precision (about 6 significant digits)
			double epsilon = Math.Max(Math.Abs(value1), Math.Abs(value2)) * 1E-6;
			return Math.Abs(value1 - value2) <= epsilon;
		}

		/// <summary>
		/// The caller supplies the tolerance, for reuse across many comparisons against the same
		/// scale.
		/// </summary>
		public static bool AboutEquals(this float value1, float value2, float precalculatedContextualEpsilon)
		{
			// Equal if they are within 15 decimal places
			return Math.Abs(value1 - value2) <= precalculatedContextualEpsilon;
		}
		#endregion
	}
}
