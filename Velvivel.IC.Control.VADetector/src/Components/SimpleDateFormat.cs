/*
 * Wraps .NET date handling behind an object that holds a pattern. applyPattern sets the pattern
 * that later format calls use, while both parse overloads ignore it. Callers such as MFormatter
 * share one instance, so each call must apply its own pattern first.
 */
using System;
using Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class SimpleDateFormat
    {
        private string pattern;

        public void applyPattern(String pattern)
        {
            this.pattern = pattern;
        }

        public String format(DateTime date)
        {
            // The pattern is used as a .NET custom format string. With no pattern set, ToString
            // falls back to the general format.
            return date.ToString(pattern);
        }

        public DateTime parse(String importDateString)
        {
            System.DateTime date;
            date = new System.DateTime();
            // TryParse reads the text in the current culture. On failure the result is
            // DateTime.MinValue instead of an exception.
            DateTime.TryParse(importDateString, out date);
            return date;
        }

        public DateTime parse(String importDateString, ParsePosition pos)
        {
            System.DateTime date;
            date = new System.DateTime();
            DateTime.TryParse(importDateString, out date);
            return date;
        }
    }
}
