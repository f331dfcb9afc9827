namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// decimalSep is stored, but format uses only the pattern, so output follows the current
    /// culture's separator.
    /// </summary>
    internal class DecimalFormat
    {
        private string patern;
        private char decimalSep;

        public void applyPattern(string patern)
        {
            this.patern = patern;
        }

        public string format(double value)
        {
            return value.ToString(patern);
        }

        public void setDecimalFormatSymbols(char decimalSep)
        {
            this.decimalSep = decimalSep;
        }
    }
}
