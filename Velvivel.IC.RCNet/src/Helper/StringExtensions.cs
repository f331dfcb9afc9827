using System;
using System.Linq;
using System.Text;

namespace Velvivel.IC.RCNet.Helper
{
    public static class StringExtensions
    {
        /// <summary>
        /// Replaces all occurrences of the different characters to be replaced in a string.
        /// </summary>
        /// <param name="original">Original string</param>
        /// <param name="toBeReplaced">String of all characters or substrings to be replace</param>
        /// <param name="newValue">Character or substring to replace each occurrence</param>
        public static string ReplaceAll(this string original, string toBeReplaced, string newValue)
        {
            // A null or empty input comes back as it was, so null passes through.
            if (string.IsNullOrEmpty(original) || string.IsNullOrEmpty(toBeReplaced))
            {
                return original;
            }

            if (newValue == null)
            {
                newValue = string.Empty;
            }

            // Works one character at a time: each character of the original that appears anywhere
            // in toBeReplaced is swapped, for example "a-b_c" with "-_" and "." gives "a.b.c".
            var stringBuilder = new StringBuilder();
            foreach (var c in original)
            {
                if (toBeReplaced.IndexOf(c) < 0) // if character is not found
                {
                    stringBuilder.Append(c); // copy
                }
                else
                {
                    stringBuilder.Append(newValue); // append replacement
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Not a per-character replace: if the original contains toBeReplaced as a substring, the
        /// whole result is newValue. For example "xABy" with "AB" and "Z" gives "Z".
        /// </summary>
        public static string ReplaceAllWithChar(this string original, string toBeReplaced, string newValue)
        {
            if (string.IsNullOrEmpty(original) || string.IsNullOrEmpty(toBeReplaced))
            {
                return original;
            }

            if (newValue == null)
            {
                newValue = string.Empty;
            }

            if (original.Contains(toBeReplaced))
            {
                return newValue;
            }

            return original;
        }

        /// <summary>
        /// Replaces all occurrences of string array (implicit tokens) in the original one.
        /// </summary>
        /// <param name="original">Original string</param>
        /// <param name="toBeReplaced">Array of strings to be replaced</param>
        /// <param name="newValue">Substring to replace each occurrence</param>
        public static string ReplaceAll(this string original, string[] toBeReplaced, string newValue)
        {
            if (string.IsNullOrEmpty(original) || toBeReplaced == null || toBeReplaced.Length == 0)
            {
                return original;
            }

            if (newValue == null)
            {
                newValue = string.Empty;
            }

            // Replacements run in array order on the result of the previous one, so an earlier
            // replacement can create or consume text a later one matches. Null or empty entries
            // are skipped.
            string newStr = toBeReplaced.Where(str => !string.IsNullOrEmpty(str)).Aggregate(original,
                (current, str) => current.Replace(str, newValue));

            return newStr;
        }
    }
}
