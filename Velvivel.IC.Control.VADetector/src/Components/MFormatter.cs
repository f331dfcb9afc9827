using System;
using System.Text;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Common conversion routines for strings, integers and floats.
    /// </summary>
    public class MFormatter
    {
        /// <summary>
        /// When set, the first character of this string replaces the culture's decimal separator
        /// everywhere in this class. Null means the current culture's separator applies.
        /// </summary>
        static String spezDecSep = null;

        /// <summary>
        /// One shared instance whose pattern every date method resets before use. Concurrent calls
        /// would overwrite each other's pattern.
        /// </summary>
        private static readonly SimpleDateFormat sdf = new SimpleDateFormat();
        private static readonly String UTC = TextPool.getDialogText(TID.getID("DGEN_P_UTC"), false);

        public static string STRING_SEPARATOR = ";";
        public static string HTML_START = "<html><body>";
        public static string HTML_END = "</body></html>";
        public static string DATE_PATTERN = "yyyy-MM-dd";
        public static string AIA_PATTERN = "yyyyMMddHHmmss";
        public static string AIA_PATTERN_EXTENDED = "yyyy,MM,dd,HH:mm:ss";

        private static readonly StringBuilder sb = new StringBuilder();

        public static char DOTSEPARATOR = '.';
        public static char COMMASEPARATOR = ',';

        /// <summary>
        /// Decimal, zero-padded to the given width. For example, formatInt(7, 3) gives "007".
        /// </summary>
        public static string formatInt(int i, int numIntegerDigits)
        {
            return formatInt(i, 10, numIntegerDigits, '0');
        }

        /// <summary>
        /// Formats an int value to a string using specified radix and padding char.
        /// </summary>
        public static string formatInt(int i, int radix, int numIntegerDigits, char padChar)
        {
            String s = IntToString(i, radix);
            int pos = numIntegerDigits - s.Length;
            if (pos > 0)
            {
                StringBuilder sb = new StringBuilder(20);
                do
                {
                    sb.Append(padChar);
                } while (--pos > 0);
                sb.Append(s);
                return sb.ToString();
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Digits are taken from a non-positive value, so int.MinValue never has to be negated.
        /// radix must be 2 to 16, or the lookup table overflows.
        /// </summary>
        private static string IntToString(int a, int radix)
        {
            char[] tbl = "0123456789ABCDEF".ToCharArray();
            char[] cbuf = new char[32];
            int pos = cbuf.Length;
            
            bool neg = (a < 0);
            // Zero and negatives take their first digit here. A non-positive a has a non-positive
            // remainder, so negating it gives the table index. For example, -255 in radix 16 gives
            // 'F', then a becomes 15, then "-FF". Zero yields "0".
            if (!(a > 0))
            {
                cbuf[--pos] = tbl[-(a % radix)];
                a = -(a / radix);
            } 
            while (a != 0)
            {
                cbuf[--pos] = tbl[a % radix];
                a /= radix;
            } 
            if (neg)
            {
                cbuf[--pos] = '-';
            }

            // Digits were filled from the end of the buffer, so the result starts at pos.
            return new string(cbuf, pos, cbuf.Length - pos);
        }

        public static string formatDouble(double val, int numDecimals)
        {
            DecimalFormat pcdf = getPCDecimalFormat();
            return formatDouble(pcdf, val, 1, numDecimals);
        }

        public static string formatDouble(double val, int numDecimals, bool trailingZeros)
        {
            DecimalFormat pcdf = getPCDecimalFormat();
            return formatDouble(pcdf, val, 1, numDecimals, trailingZeros);
        }

        public static string formatDouble(string val, int numDecimals)
        {
            double d = parseDouble(val);
            return formatDouble(d, numDecimals);
        }

        public static string formatDouble(string val, int numDecimals, bool trailingZeros)
        {
            double d = parseDouble(val);
            return formatDouble(d, numDecimals, trailingZeros);
        }

        public static string formatDouble(double val, int numIntegerDigits, int numDecimals)
        {
            DecimalFormat pcdf = getPCDecimalFormat();
            return formatDouble(pcdf, val, numIntegerDigits, numDecimals);
        }

        public static string formatDouble(DecimalFormat df, double val, int numIntegerDigits, int numDecimals)
        {
            return formatDouble(df, val, numIntegerDigits, numDecimals, true);
        }

        /// <summary>
        /// The pattern is one symbol per integer digit and per decimal. For example, 2 integer
        /// digits and 3 decimals give "00.000", or "##.###" when showZeros is false.
        /// </summary>
        public static string formatDouble(DecimalFormat df, double val, int numIntegerDigits, int numDecimals, bool showZeros)
        {
            // avoid to split numbers that have to be round up at end of the series
            // eg 9,9999 shold be round up to 10.00 instead of 1.000
            char symbol = (showZeros ? '0' : '#');
            // Rounding happens before formatting so a value like 9.9999 becomes 10.00 rather than
            // being split across the carry.
            double roundetVal = roundDouble(val, numDecimals);

            StringBuilder pattern = new StringBuilder(symbol.ToString());

            for (int i = 1; i < numIntegerDigits; i++)
            {
                pattern.Append(symbol);
            }
            pattern.Append((numDecimals > 0 ? "." : ""));

            for (int i = 0; i < numDecimals; i++)
            {
                pattern.Append(symbol);
            }

            df.applyPattern(pattern.ToString());
            return df.format(roundetVal);
        }
        
        public static string formatSientific(double val, int numDecimals, int maxLength) 
        {
            DecimalFormat pcdf = MFormatter.getPCDecimalFormat();
            return formatSientific(pcdf, val, numDecimals, maxLength);
        }

        /// <summary>
        /// Plain fixed-point unless maxLength is -1, the text exceeds maxLength, or |val| is below
        /// 10^-numDecimals. In those cases the exponent form is used. Zero always stays
        /// fixed-point.
        /// </summary>
        public static string formatSientific(DecimalFormat df, double val, int numDecimals, int maxLength) 
        {
            val = roundDouble(val, numDecimals);

            string formatedVal;

            StringBuilder pattern = new StringBuilder("0");
            if (numDecimals > 0) {
                pattern = pattern.Append('.');
            }

            for (int i = 0; i < numDecimals; i++) {
                pattern.Append('0');
            }

            df.applyPattern(pattern.ToString());
            formatedVal = df.format(val);

            bool toSmallForNumDecimals = Math.Abs(val) < Math.Pow(10, numDecimals * -1);
            // The non-short-circuit | evaluates both sides. Both are plain bools, so the result is
            // the same as ||.
            if ((maxLength == -1 || formatedVal.Length > maxLength) | toSmallForNumDecimals) {
                if (val != 0.0) {
                    pattern = new StringBuilder("0.##############E0");
                    df.applyPattern(pattern.ToString());
                    formatedVal = df.format(val);
                }
            }
            return formatedVal;
        }

        /// <summary>
        /// Always exponent form. For example, 2 decimals give the pattern "0.00E0".
        /// </summary>
        public static string formatStrictScientific(double val, int numDecimals)
        {
            StringBuilder pattern = new StringBuilder("0");
            if (numDecimals > 0)
            {
                pattern = pattern.Append('.');
            }
            for (int i = 0; i < numDecimals; i++)
            {
                pattern.Append('0');
            }
            pattern.Append("E0");
            var pcdf = getPCDecimalFormat();
            pcdf.applyPattern(pattern.ToString());
            return pcdf.format(val);
        }

        public static string formatRaw(double d)
        {
            DecimalFormat pcdf = getPCDecimalFormat();
            pcdf.applyPattern("0.00000000000000000E000");
            return pcdf.format(d);
        }

        public static string formatDate(DateTime date, bool addTime)
        {
            sdf.applyPattern(DATE_PATTERN + (addTime ? " HH:mm:ss" : ""));

            if (addTime)
            {
                StringBuilder str = new StringBuilder(sdf.format(date));
                str.Append(" ").Append(UTC);
                // The offset is split into whole hours and a millisecond remainder. For example,
                // +5:30 is 19800000 ms, which gives 5 hours and a remainder of 1800000, printed as
                // "UTC+5:30".
                var timeoffset = (int) TimeZoneInfo.Local.GetUtcOffset(date).TotalMilliseconds;
                int hoursOffset = timeoffset / 3600000;
                int minutesOffset = timeoffset % 3600000;
                if (hoursOffset >= 0)
                {
                    str.Append("+");
                }
                str.Append(hoursOffset);
                if (minutesOffset != 0)
                {
                    // The en-US time separator is used so the offset text does not depend on the
                    // user's culture.
                    var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                    var dfi = System.Globalization.DateTimeFormatInfo.GetInstance(culture);
                    str.Append(dfi.TimeSeparator);
                    str.Append(minutesOffset / 60000);
                }
                return str.ToString();
            }
            else
            {
                return sdf.format(date);
            }
        }

        public static long formatAIAimport(String importDateString)
        {
            if (importDateString.Contains(":"))
            {
                sdf.applyPattern(AIA_PATTERN_EXTENDED);
            } else {
                sdf.applyPattern(AIA_PATTERN);
            }
            DateTime date;
            try
            {
                date = sdf.parse(importDateString);
            }
            catch (Exception e)
            {
                throw new Exception("formatAIAimport exception", e);
            }

            var gregorianCalendar = new System.Globalization.GregorianCalendar();
            gregorianCalendar.AddMilliseconds(date, date.Millisecond);

            var dateTimeOffsetUtc = (int) (TimeZoneInfo.Local.BaseUtcOffset.Ticks / TimeSpan.TicksPerHour);
            var dateTimeOffset = (int) ((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now) - TimeZoneInfo.Local.BaseUtcOffset).Ticks / TimeSpan.TicksPerHour);
            int length = importDateString.Length;

            int hourDifferenceFormImport = int.Parse(importDateString.Substring(length - 4)) / 100;
            String operand = importDateString.Substring(length - 5, 1);
            long timeShift;

            if (operand.CompareTo("+") == 0)
            {
                timeShift = (dateTimeOffsetUtc + dateTimeOffset - hourDifferenceFormImport) * 3600000;
            } else if (operand.CompareTo("-") == 0)
            {
                timeShift = (dateTimeOffsetUtc + dateTimeOffset + hourDifferenceFormImport) * 3600000;
            } else {
                throw new Exception();
            }
            date = date.AddMilliseconds(timeShift);
            return date.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static string formatAIAexport(long timestamp)
        {
            DateTime date = default(DateTime);

            date = date.AddMilliseconds(timestamp);

            sdf.applyPattern(AIA_PATTERN);

            StringBuilder sb = new StringBuilder(sdf.format(date));

            var dateTimeOffsetUtc = (int) (TimeZoneInfo.Local.BaseUtcOffset.Ticks / TimeSpan.TicksPerHour);
            var dateTimeOffset = (int) ((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now) - TimeZoneInfo.Local.BaseUtcOffset).Ticks / TimeSpan.TicksPerHour);

            if (dateTimeOffsetUtc + dateTimeOffset < 0)
            {
                sb.Append("-");
            } else {
                sb.Append("+");
            }

            var constDiff = ((dateTimeOffsetUtc + dateTimeOffset) * 100).ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            if (constDiff.Length < 4) {
                sb.Append(0);
            }
            sb.Append(constDiff);

            return sb.ToString();
        }

        public static string formatDateForFileName(DateTime date, bool addTime)
        {
            return formatDateForFileName(date, addTime, false);
        }

        /// <summary>
        /// The "SSS" part is passed unchanged to .NET DateTime formatting.
        /// </summary>
        public static string formatDateForFileName(DateTime date, bool addTime, bool addMS)
        {
            if (addMS)
            {
                sdf.applyPattern("yyyyMMdd" + (addTime ? "-HHmmss-SSS" : ""));
            } else
            {
                sdf.applyPattern("yyyyMMdd" + (addTime ? "-HHmmss" : ""));
            }
            return sdf.format(date);
        }

        public static DateTime parseDateString(String dateString)
        {
            sdf.applyPattern(DATE_PATTERN);
            ParsePosition pos = new ParsePosition(0);
            return sdf.parse(dateString, pos);
        }

        public static bool checkDateTimeString(String dateTimeString)
        {
            // The check passes only if parsing succeeds and re-formatting reproduces the input
            // exactly.
            sdf.applyPattern(getPatternForDateTime(dateTimeString));
            ParsePosition pos = new ParsePosition(0);
            DateTime date = sdf.parse(dateTimeString, pos);
            if (pos.getErrorIndex() != -1)
            {
                return false;
            }
            return dateTimeString.Equals(sdf.format(date));
        }

        public static DateTime parseDateTimeString(String dateTimeString)
        {
            sdf.applyPattern(getPatternForDateTime(dateTimeString));
            ParsePosition pos = new ParsePosition(0);
            return sdf.parse(dateTimeString, pos);
        }

        /// <summary>
        /// Input longer than the date pattern plus 2 characters (more than 12) is treated as
        /// carrying an " HH:mm" time part.
        /// </summary>
        private static string getPatternForDateTime(String dateTimeString)
        {
            String pattern = DATE_PATTERN;
            if (dateTimeString.Length > DATE_PATTERN.Length + 2)
            {
                pattern += " HH:mm";
            }
            return pattern;
        }

        public static string formatTime(DateTime date)
        {
            sdf.applyPattern("HH:mm:ss");
            return sdf.format(date);
        }

        /// <summary>
        /// Milliseconds are truncated to whole seconds before formatting.
        /// </summary>
        public static string getTimeAsString(long waitTimeInMilliSeconds)
        {
            return getTimeAsString((int)(waitTimeInMilliSeconds/1000));
        }

        public static string getTimeMinutesAsString(long timeInMilliSeconds)
        {
            return getTimeMinutesAsString((int)(timeInMilliSeconds/1000));
        }

        /// <summary>
        /// Example: 3725 s gives "01:02:05". Hours are not capped, so 360000 s gives "100:00:00".
        /// </summary>
        public static String getTimeAsString(int waitTimeInSeconds)
        {
            int hours = waitTimeInSeconds / 3600;
            int minutes = (waitTimeInSeconds % 3600) / 60;
            int seconds = waitTimeInSeconds % 60;
            return formatInt(hours, 2) + ":" + formatInt(minutes, 2) + ":" + formatInt(seconds, 2);
        }

        /// <summary>
        /// Drops the seconds field. For example, 3725 s gives "01:02".
        /// </summary>
        public static String getTimeMinutesAsString(int timeInSeconds)
        {
            String str = getTimeAsString(timeInSeconds);
            return str.Substring(0, str.LastIndexOf(":"));
        }

        public static DateTime parseTimeString(String timeString)
        {
            sdf.applyPattern("HH:mm:ss");
            ParsePosition pos = new ParsePosition(0);
            return sdf.parse(timeString, pos);
        }

        /// <summary>
        /// Uses 1000, not 1024, and integer division. For example, 1999 gives "1 KB".
        /// </summary>
        public static string formatFileSizeInKB(long size)
        {
            return (size / 1000) + " KB";
        }

        /// <summary>
        /// The input must hold at least one character, or Substring throws.
        /// </summary>
        public static String formatStrToFU(String val)
        {
            return val.Substring(0, 1).ToUpper() + val.Substring(1).ToLower();
        }

        /// <summary>
        /// NaN and infinities pass through. Math.Round uses banker's rounding by default, so 2.5
        /// with 0 decimals gives 2. numDecimals must be 0 to 15, or Math.Round throws.
        /// </summary>
        public static double roundDouble(double val, int numDecimals)
        {
            if (double.IsInfinity(val) || double.IsNaN(val))
            {
                return val;
            }
            return Math.Round(val, numDecimals);
        }

        /**
         *  Reduces a double to numDecimals positions
         */
        public static double truncateDouble(double val, int numDecimals)
        {
            if (double.IsInfinity(val) || double.IsNaN(val))
            {
                return val;
            }

            // Negative decimal counts are clamped to 0.
            numDecimals = numDecimals < 0 ? 0 : numDecimals;
            double factor = Math.Pow(10, numDecimals);
            if (val >= 0)
            {
                return Math.Floor(val * factor) / factor;
            }
            return Math.Ceiling(val * factor) / factor;
        }

        /// <summary>
        /// The system separator is turned into a dot, then the text is parsed invariantly. Text
        /// that cannot be parsed yields 0, because TryParse sets the out value to 0 on failure.
        /// </summary>
        public static double parseDouble(String checkText)
        {
            String radixSeparator = MFormatter.getDecimalSeparator().ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            checkText = checkText.Replace(radixSeparator, DOTSEPARATOR.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
            double val;
            double.TryParse(checkText, System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out val);
            return val;
        }

        /// <summary>
        /// Returns the decimal point used in this system.
        /// </summary>
        public static char getDecimalSeparator() {
            // The override set through setSpezDecSep takes precedence over the current culture.
            if (spezDecSep == null) {
                return Convert.ToChar(global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            } else {
                return spezDecSep[0];
            }
        }

        /// <summary>
        /// Returns a DecimalFormat according to the current Locale.
        /// </summary>
        public static DecimalFormat getPCDecimalFormat()
        {
            return getDecimalFormat(getDecimalSeparator());
        }

        /// <summary>
        /// Returns a DecimalFormat with the given Separator.
        /// </summary>
        public static DecimalFormat getDecimalFormat(char separator)
        {
            DecimalFormat df = new DecimalFormat();
            char DecimalSeparator = separator;

            df.setDecimalFormatSymbols(DecimalSeparator);

            return df;
        }


        /**
         * Replace all decimal separator to a dot
         * This method is used to generate locale independent File
         * which are supposed to be read later for further analyses 
         * as for example excel macros
         * 
         * @param doubleString the string to manipulate
         * @return doubleString with dot as decimal separator
         */
        public static string replaceDecimalSepToDot(String doubleString)
        {
            // Commas also become dots, including any grouping commas.
            var result = doubleString.Replace(getDecimalSeparator(), DOTSEPARATOR);
            return result.Replace(COMMASEPARATOR, DOTSEPARATOR);
        }


        /**
         * This method is used to convert double values to string according to the language
         * if default language is used the decimal separator is converted to a dot
         * 
         * if double can not be converted into a valid number a connected language dependent TiD will be returned
         * 
         * @param d the double to convert into a string
         * @param decimals how often the double needs to be rounded
         * @param defaultLanguage if true default language will be used to convert double
         * @return the rounded and converted double in a string or a TiD
         */
        public static string convertRoundDoubleToString(double d, int decimals, bool defaultLanguage)
        {
            // Values that are not finite get the translated "not valid" text instead of a number.
            if (double.IsNaN(d) || double.IsInfinity(d))
            {
                return TextPool.getDialogText(TID.getID("DDB_DETOVERVIEW_NOTVALID"), defaultLanguage);
            }

            double rounded = roundDouble(d, decimals);
            String converted = formatDouble(rounded, decimals);

            // if user want to see language depending number do not convert comma to dot
            if (defaultLanguage)
            {
                converted = replaceDecimalSepToDot(converted);
            }

            return converted;
        }

        /**
         *  formats the value to a formated double as string.
         *  if sign is set to a value greater than 0, then the number of integer places is defined and the result
         *  is cut to at most sign digits; nks defines the maximum number of decimals.
         *  The value is rounded or truncated depending on round.
         *
         * @param val
         * @param sign
         * @param nks
         * @return
         */
        public static string formatSignificant(double val, int sign, int nks)
        {
            return formatSignificant(val, sign, nks, false);
        }

        public static string formatSignificant(double val, int sign, int nks, bool round)
        {
            return formatSignificant(val, sign, nks, round, false);
        }

        /// <summary>
        /// Example: val 123.456, sign 5, nks 3. intLength is 3, so 2 decimals are kept, giving
        /// "123.46". Its length 6 fits maxSigLength 5 + 1 for the separator.
        /// </summary>
        public static string formatSignificant(double val, int sign, int nks, bool round, bool dotSeperator)
        {
            if (double.IsInfinity(val) || double.IsNaN(val))
            {
                return val.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            }

            int intLength = ((int)Math.Abs(val)).ToString(global::System.Globalization.CultureInfo.InvariantCulture).Length;

            // sign is raised to at least the integer length, so integer digits are never cut off.
            sign = (sign < intLength) ? intLength : sign;
            int nksResult = sign > 0 ? Math.Min(sign - intLength, nks) : nks;

            if (round)
            {
                val = roundDouble(val, nksResult);
            } else
            {
                val = truncateDouble(val, nksResult);
            }

            String ret = formatDouble(val, nksResult);


            if (sign > 0)
            {
                // A leading minus sign takes one extra character.
                int maxSigLength = val < 0 ? sign + 1 : sign;
                if (ret.IndexOf(getDecimalSeparator()) < maxSigLength)
                {
                    maxSigLength++;
                }

                if (ret.Length > maxSigLength)
                {
                    return ret.Substring(0, maxSigLength);
                }
            }
            if (dotSeperator)
            {
                ret = sysSepToDotSep(ret);
            }
            return ret;
        }

        /**
         * 
         * @param s a string what should be Web browser capable
         * @return a corrected String
         * 
         * 
         * maps "<" -> "&lt;" , ">" -> "&gt;" and "\n" -> "<br>"
         */
        public static string makeHTMLcompliant(string s)
        {
            // "\\n" is the two characters backslash and n, not a newline. The angle brackets are
            // replaced before "<br>" is inserted, so the inserted tag stays intact.
            string[] toReplace = { "<", ">", "\\n" };
            string[] substitute = { "&lt;", "&gt;", "<br>" };

            for (int i = 0; i < toReplace.Length; i++)
            {
                s = s.Replace(toReplace[i], substitute[i]);
            }

            return s;
        }

        /// <summary>
        /// Reuses the shared static builder. It is cleared first so earlier output does not carry
        /// over.
        /// </summary>
        public static string wrapStringWithHTMLtags(string s)
        {
            sb.Remove(0, sb.Length);
            sb.Append(HTML_START);
            sb.Append(makeHTMLcompliant(s));
            sb.Append(HTML_END);
            return sb.ToString();
        }

        public static string stripHtmlTags(string htmlString)
        {
            return System.Text.RegularExpressions.Regex.Replace(htmlString, "<[^>]*>", "");
        }

        /// <summary>
        /// Example: id 3 gives "RS03".
        /// </summary>
        public static string getResultName(int id)
        {
            return "RS" + formatInt(id, 2);
        }

        /// <summary>
        /// to bin string.
        /// </summary>
        public static string toBinString(int value, int length)
        {
            StringBuilder ret = new StringBuilder(length);
            int bit = 1 << (length - 1);
            while (bit > 0)
            {
                ret.Append(((bit & value) != 0 ? '1' : '0'));
                bit >>= 1;
            }
            return ret.ToString();
        }

        /// <summary>
        /// Converts from "." Format to system specific decimal separator
        /// </summary>
        public static string dotSepToSysSep(string val)
        {
            return val.Replace(DOTSEPARATOR, getDecimalSeparator());
        }

        /// <summary>
        /// Converts from System specific decimal separator to ""." Format
        /// </summary>
        public static string sysSepToDotSep(string val)
        {
            return val.Replace(getDecimalSeparator(), DOTSEPARATOR);
        }
        /// <summary>
        /// Formats a string of space separated TIDs, i.e. "DDB_PLTITLE2 RDB_AMPTITLE0".
        /// The text of the first TID is used as format text from the TextPool; every TID (a leading "%" is ignored)
        /// is translated and the results are inserted into the format text.
        /// </summary>
        /// <param name="refStr"></param>
        /// <returns></returns>
        public static string formatMultiTidStr(String refStr, bool defaultLanguage)
        {
            string[] split = refStr.Split(' ');
            string firstTid = string.Empty;
            StringBuilder builder = new StringBuilder();
            //TO prevent adding of stringseparator at first time
            foreach (var s in split)
            {
                if (String.IsNullOrEmpty(firstTid))
                {
                    firstTid = s;
                }

                var str = s;
                int i = 0;
                if (str.StartsWith("%"))
                {
                    i = 1;
                }

                str = TextPool.getDialogText(TID.getUncheckedID(str.Substring(i)), defaultLanguage);
                if (builder.Length > 0)
                {
                    builder.Append(STRING_SEPARATOR);
                }

                builder.Append(str);
            }

            var joined = string.Join(STRING_SEPARATOR, new[] { builder.ToString() } );

            return TextPool.formatString(TextPool.getDialogText(TID.getUncheckedID(firstTid), defaultLanguage), joined);
        }

        /// <summary>
        /// Like formatMultiTidStr, but tokens that are not known dialog TIDs are inserted as
        /// literal text, and a leading "%" is not stripped.
        /// </summary>
        public static string formatParamTidStr(string refStr, bool defaultLanguage)
        {
            string[] split = refStr.Split(' ');
            string firstTid = string.Empty;
            StringBuilder builder = new StringBuilder();
            //TO prevent adding of stringseparator at first time
            foreach (var s in split)
            {
                if (String.IsNullOrEmpty(firstTid))
                {
                    firstTid = s;
                }
                var str = s;
                if (TextPool.existDialogTID(TID.getUncheckedID(str)))
                {
                    str = TextPool.getDialogText(TID.getUncheckedID(str.Substring(0, str.Length)), defaultLanguage);
                }
                if (builder.Length > 0)
                {
                    builder.Append(STRING_SEPARATOR);
                }

                builder.Append(str);
            }

            var joined = string.Join(STRING_SEPARATOR, new[] { builder.ToString() });

            return TextPool.formatString(TextPool.getDialogText(TID.getUncheckedID(firstTid), defaultLanguage), joined);
        }

        /// <summary>
        /// This method may be used to override the system's decimal separator (for example all decimal separators
        /// will be "." for method parameters as a result of a method import performed on a machine that has the
        /// German locale). Use this method with care!
        /// </summary>
        /// <param name="spezDecSep"></param>
        public static void setSpezDecSep(String spezDecSep)
        {
            MFormatter.spezDecSep = spezDecSep;
        }

        /// <summary>
        /// Returns the number of digits behind the decimal separator
        /// for the given value string.
        /// 
        /// Currently only the creation of value strings from double values is supported.
        /// 
        /// Negative values as a result of parsing an exponent (like 1E-6) are always converted
        /// to positive values and used to expand the number of decimal places.
        /// </summary>
        public static int getDecimal(string value)
        {
            // RE: [-+]?[0-9]+\.?[0-9]*([eE][+]?([-]?[0-9]+))?

            var p = new System.Text.RegularExpressions.Regex(@"[-+]?[0-9]+[\"
                                                             + getDecimalSeparator()
                                                             + "|.]?([0-9]*)?([eE][+]?([-]?[0-9]+))?");
            var foundMatches = p.Matches(value);
            if (foundMatches.Count > 0)
            {
                var match = foundMatches[0];

                var groups = match.Groups;
                var decimals = groups[1].ToString();
                var exponent = groups[3].ToString(); // 2 excluded, but compatible to java code

                int result = 0;

                if (decimals != null)
                {
                    result = result + decimals.Length;
                }

                if (!string.IsNullOrEmpty(exponent))
                {
                    result = result - int.Parse(exponent);
                }

                // only for java compatibility
                return result > 0 ? result : 0;
            }
            return -1;
        }

        /// <summary>
        /// Uppercase 'E' is searched first. The result is -1 when neither 'E' nor 'e' occurs.
        /// </summary>
        public static int indexOfExponent(string value)
        {
            var index = value.IndexOf("E");
            index = index == - 1 ? value.IndexOf("e") : index;
            return index;
        }

		/// <summary>
		/// Null gives an empty string rather than throwing.
		/// </summary>
		public static string exceptionToString(System.Exception e)
		{
			if (e != null)
			{
				return e.Message;
			}

			return "";
		}
    }
}
