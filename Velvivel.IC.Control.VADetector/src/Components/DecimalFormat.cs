/*
 * Formats doubles through string.Format with the pattern given to applyPattern, so that call must
 * come first. The pattern is a composite format such as "{0:0.00}", which gives two decimals.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class DecimalFormat
    {
        private string pattern;
        private char decimalSep;

        public void applyPattern(string pattern)
        {
            this.pattern = pattern;
        }

        public string format(double value)
        {
            return string.Format(this.pattern, value);
        }

        public void setDecimalFormatSymbols(char decimalSep)
        {
            this.decimalSep = decimalSep;
        }
    }
}
