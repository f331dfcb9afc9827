namespace Velvivel.IC.Control.VADetector
{
	/// <summary>
	/// Cuts device answers apart at a separator, e.g. the text between the quotes of a value.
	/// </summary>
	public static class StrUtil
	{
		/// <summary>
		/// The part of s before the first separator; all of s if the separator does not occur.
		/// </summary>
		public static string before(string s, string separator)
		{
			int pos = s.IndexOf(separator, System.StringComparison.Ordinal);
			return pos < 0 ? s : s.Substring(0, pos);
		}

		/// <summary>
		/// The part of s after the first separator; all of s if the separator does not occur.
		/// </summary>
		public static string after(string s, string separator)
		{
			int pos = s.IndexOf(separator, System.StringComparison.Ordinal);
			return pos < 0 ? s : s.Substring(pos + separator.Length);
		}
	}
}
