/*
 * Float helpers: a tolerance comparison, and a converter that reads an invariant-culture numeric
 * string and rewrites it in the current culture, keeping as many decimal places as the input
 * showed. A string that doesn't parse is returned unchanged.
 */
namespace Velvivel.IC.Method
{
    public static class FloatExtensions
    {
        public static bool AlmostEquals(this float float1, float float2, float precision)
        {
            // The bound is inclusive, so a difference exactly equal to precision counts as equal;
            // a NaN operand makes the comparison false.
            return System.Math.Abs(float1 - float2) <= precision;
        }

        public static string FromInvariantValueToCurrentCultureValueFloat(this string value)
        {
            string returnValue = value;

            float floatValue;

            if(float.TryParse(
                value
                , System.Globalization.NumberStyles.Float
                , System.Globalization.CultureInfo.InvariantCulture
                , out floatValue)
            ){
                Debug.GetInstance().LogFormat(Debug.LogLevel.NORMAL, "floatValue : {0}", floatValue);

                // One decimal is the fallback, so "12" becomes "12.0", or "12,0" in a comma
                // culture.
                int precision = 1;

                // A freshly constructed NumberFormatInfo is culture-independent, so the separator
                // split on here is the invariant "." that matches the parse above.
                System.Globalization.NumberFormatInfo numberInfo = new System.Globalization.NumberFormatInfo();
                string decimalSeparator = numberInfo.NumberDecimalSeparator;

                // Places are counted in the mantissa only; an exponent shifts them below.
                int exponentAt = value.IndexOfAny(new[] { 'e', 'E' });
                string[] splitDecimals = (exponentAt < 0 ? value : value.Substring(0, exponentAt)).Split(new string[] { decimalSeparator }, System.StringSplitOptions.None);
                if(splitDecimals.GetUpperBound(0) > 0)
                {
                    precision = splitDecimals[1].Length;
                }
                if(exponentAt >= 0)
                {
                    // "1.5E-05" needs six places and "1E-05" five; at least one is kept.
                    int exponent = int.Parse(value.Substring(exponentAt + 1), System.Globalization.CultureInfo.InvariantCulture);
                    precision = System.Math.Max(1, (splitDecimals.GetUpperBound(0) > 0 ? precision : 0) - exponent);
                }

                Debug.GetInstance().LogFormat(Debug.LogLevel.NORMAL, "decimals : {0}", precision);

                // Fixed-point with the counted places, e.g. "3.14159" gives F5; the current
                // culture only chooses the separators.
                returnValue = floatValue.ToString(
                    string.Format("F{0}", precision)
                    , System.Globalization.CultureInfo.CurrentCulture);

                Debug.GetInstance().LogFormat(Debug.LogLevel.NORMAL, "float culture reformat: {0}", returnValue);
            }

            return returnValue;

        }

    }
}
