/*
 * Formats dates through a composite format pattern and parses them with DateTime.TryParse.
 */
using System;

namespace Velvivel.IC.Lumen.Utility
{
    class SimpleDateFormat
    {
        private string pattern;

        public void applyPattern(string pattern)
        {
            this.pattern = pattern;
        }

        public string format(DateTime date)
        {
            // The pattern must be a composite format such as "{0:yyyy-MM-dd}"; before applyPattern
            // it is null and string.Format throws.
            return string.Format(this.pattern, date);
        }

        public DateTime parse(string importDateString)
        {
            DateTime date = new DateTime();
            // Unparsable text leaves date at DateTime.MinValue, which is returned without error.
            DateTime.TryParse(importDateString, out date);
            return date;
        }

        public DateTime parse(string importDateString, ParsePosition pos)
        {
            DateTime date = new DateTime();
            DateTime.TryParse(importDateString, out date);
            return date;
        }
    }
}
