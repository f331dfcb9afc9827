namespace Velvivel.IC.Control.VADetector.Components
{
    public class DecimalFormat
    {
        private string patern;
        private char decimalSep;

        public void applyPattern(string patern)
        {
            this.patern = patern;
        }

        /// <summary>
        /// The pattern is used as a composite format string, e.g. "{0:0.00}" with 3.14159 gives
        /// "3.14" under the current culture; a null pattern throws.
        /// </summary>
        public string format(double value)
        {
            return string.Format(this.patern, value);
        }

        public void setDecimalFormatSymbols(char decimalSep)
        {
            this.decimalSep = decimalSep;
        }
    }
}
