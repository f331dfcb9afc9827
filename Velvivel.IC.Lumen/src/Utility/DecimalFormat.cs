namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// format applies the pattern, using decimalSep as the decimal separator when one has been set,
    /// otherwise the current culture's separator.
    /// </summary>
    internal class DecimalFormat
    {
        private string pattern;
        private char decimalSep;

        public void applyPattern(string pattern)
        {
            this.pattern = pattern;
        }

        public string format(double value)
        {
            if (decimalSep == '\0')
                return value.ToString(pattern);
            var nfi = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
            nfi.NumberDecimalSeparator = decimalSep.ToString();
            return value.ToString(pattern, nfi);
        }

        public void setDecimalFormatSymbols(char decimalSep)
        {
            this.decimalSep = decimalSep;
        }
    }
}
