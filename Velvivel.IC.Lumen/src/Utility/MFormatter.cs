using System;
using System.Text;
using System.Globalization;

namespace Velvivel.IC.Lumen.Utility
{
	internal class MFormatter
	{
	    private static readonly SimpleDateFormat sdf = new SimpleDateFormat();
		/// <summary>
		/// Translated once, when the type is first used, so a later language switch does not change
		/// the UTC label.
		/// </summary>
		private static readonly string UTC = TextPool.getDialogText(TID.getID("DGEN_P_UTC"), false);
		public static string STRING_SEPARATOR = ";";

		public static string HTML_START = "<html><body>";
		public static string HTML_END = "</body></html>";

		public static string DATE_PATTERN = @"yyyy-MM-dd";
		public static string AIA_PATTERN = @"yyyyMMddHHmmss";
		public static string AIA_PATTERN_EXTENDED = @"yyyy,MM,dd,HH:mm:ss";
		/// <summary>
		/// A single shared buffer, so wrapStringWithHTMLtags must not be called from two threads at
		/// once.
		/// </summary>
		private static readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
		public static char DOTSEPARATOR = '.';
		public static char COMMASEPARATOR = ',';

		public static string formatInt(int i, int numIntegerDigits)
		{
			return formatInt(i, 10, numIntegerDigits, '0');
		}

		/// <summary>
		/// Left-pads to numIntegerDigits characters; a longer value is returned unchanged. Example:
		/// formatInt(7, 10, 3, '0') gives "007". For a negative value the padding goes before the
		/// sign, so -5 with width 3 gives "0-5".
		/// </summary>
		public static string formatInt(int i, int radix, int numIntegerDigits, char padChar)
		{
			string val = IntToString(i, radix);
			int diff = numIntegerDigits - val.Length;

			if (diff > 0)
			{
				StringBuilder sb = new StringBuilder(20);
				do
				{
					sb.Append(padChar);
				} while (--diff > 0);

				sb.Append(val);
				return sb.ToString();
			}

			return val;
		}

		/// <summary>
		/// Fills a buffer from the right, one digit per division. Zero and negative values take the
		/// first digit from the negated remainder, because negating int.MinValue would overflow.
		/// Example: -255 in radix 16 gives "-FF". radix must be between 2 and 16.
		/// </summary>
		private static string IntToString(int a, int radix)
		{
			char[] chars = @"0123456789ABCDEF".ToCharArray();

			char[] buf = new char[32];
			int charPos = buf.Length;
			bool negative = a < 0;

			// Also handles zero, so 0 yields "0" and the loop below is skipped.
			if (!(a > 0))
			{
				buf[--charPos] = chars[-(a % radix)];
				a = -(a / radix);
			}

			while (a != 0)
			{
				buf[--charPos] = chars[a % radix];
				a /= radix;
			}

			if (negative)
			{
				buf[--charPos] = '-';
			}

			return new string(buf, charPos, (buf.Length - charPos));
		}

		public static string formatDouble(double val, int numDecimals)
		{
			DecimalFormat df = getPCDecimalFormat();
			return formatDouble(df, val, 1, numDecimals);
		}

		public static string formatDouble(double val, int numDecimals, bool trailingZeros)
		{
			DecimalFormat df = getPCDecimalFormat();
			return formatDouble(df, val, 1, numDecimals, trailingZeros);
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
			DecimalFormat df = getPCDecimalFormat();
			return formatDouble(df, val, numIntegerDigits, numDecimals);
		}

		public static string formatDouble(DecimalFormat df, double val, int numIntegerDigits, int numDecimals)
		{
			return formatDouble(df, val, numIntegerDigits, numDecimals, true);
		}

		/// <summary>
		/// Builds a pattern such as "00.000" for 2 integer and 3 decimal digits, or "##.###" when
		/// showZeros is false, which drops leading and trailing zeros. Rounding first uses
		/// Math.Round's banker's rounding rather than the pattern's own rounding.
		/// </summary>
		public static string formatDouble(DecimalFormat df, double val, int numIntegerDigits, int numDecimals, bool showZeros)
		{
			char emptyDigit = showZeros ? '0' : '#';

			double rounded = roundDouble(val, numDecimals);

			StringBuilder format = new StringBuilder(emptyDigit.ToString());
			for (int i = 1; i < numIntegerDigits; i++)
			{
				format.Append(emptyDigit);
			}
			format.Append((numDecimals > 0) ? "." : "");
			for (int i = 0; i < numDecimals; i++)
			{
				format.Append(emptyDigit);
			}

			df.applyPattern(format.ToString());
			return df.format(rounded);
		}

		public static string formatSientific(double val, int numDecimals, int maxLength)
		{
			DecimalFormat df = getPCDecimalFormat();
			return formatSientific(df, val, numDecimals, maxLength);
		}

		public static string formatSientific(DecimalFormat df, double val, int numDecimals, int maxLength)
		{
			double rounded = roundDouble(val, numDecimals);

			string asString;
			StringBuilder pattern = new StringBuilder("0");
			if (numDecimals > 0)
			{
				pattern = pattern.Append('.');
			}
			for (int i = 0; i < numDecimals; i++)
			{
				pattern.Append('0');
			}
			df.applyPattern(pattern.ToString());
			asString = df.format(rounded);

			// Values smaller than one unit in the last shown decimal switch to exponent form.
			// Example: with 2 decimals, 0.004 becomes "4E-3" instead of "0.00".
			bool useScientificFormat = System.Math.Abs(val) < System.Math.Pow(10, numDecimals * -1);
			// A maxLength of -1 forces exponent form for every nonzero value.
			if (maxLength == -1 || asString.Length > maxLength || useScientificFormat)
			{
				// Zero keeps the fixed format, because exponent form gives no useful digits for
				// it.
				if (val != 0)
				{
					pattern = new StringBuilder(@"0.##############E0");
					df.applyPattern(pattern.ToString());
					asString = df.format(val);
				}
			}
			return asString;
		}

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
			DecimalFormat df = getPCDecimalFormat();
			df.applyPattern(pattern.ToString());
			return df.format(val);
		}

		public static string formatRaw(double d)
		{
			DecimalFormat df = getPCDecimalFormat();
			df.applyPattern("0.00000000000000000E000");
			return df.format(d);
		}

		public static string formatDate(DateTime date, bool addTime)
		{
		    sdf.applyPattern(DATE_PATTERN + (addTime ? " HH:mm:ss" : ""));

		    if (addTime)
		    {
		        var sb = new StringBuilder(sdf.format(date));
		        sb.Append(" ").Append(UTC);

		        // Splits the local UTC offset into whole hours and remaining milliseconds.
		        // Example: +5:30 gives hours 5 and minutes 1800000, printed as "UTC+5:30".
		        var offsetMillis = (int)DateTimeOffset.Now.Offset.TotalMilliseconds;
		        var hours = offsetMillis/3600000;
		        var minutes = offsetMillis%3600000;

		        if (hours >= 0)
		        {
		            // Negative hours already print with their own minus sign.
		            sb.Append("+");
		        }
		        sb.Append(hours);
		        if (minutes != 0)
		        {
		            // The offset separator uses the en-US time separator, so it does not change
		            // with the current culture.
		            var fi = CultureInfo.GetCultureInfo("en-US");
		            DateTimeFormatInfo dtfi = DateTimeFormatInfo.GetInstance(fi);
		            sb.Append(dtfi.TimeSeparator);
		            sb.Append(minutes/60000);
		        }
		        return sb.ToString();
		    }
		    else
		    {
		        return sdf.format(date);
		    }
		}

	    /// <summary>
		/// converts dateString in pattern format: 'yyyy,MM,dd,HH:mm:ss.SSZ' to a long formatted timestamp with milliseconds
		/// </summary>
		/// <param name="importDateString"></param>
		/// <returns></returns>
		public static long formatAIAimport(String importDateString)
		{
			if (importDateString.Contains(":"))
			{
				sdf.applyPattern(AIA_PATTERN_EXTENDED);
			}
			else
			{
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

            // The calendar result is discarded. The method returns milliseconds counted from
            // DateTime.MinValue, the same base that formatAIAexport reads.
            var calendar = new GregorianCalendar();
			calendar.AddMilliseconds(date, date.Millisecond);

			var offsetUTC = (int) (TimeZoneInfo.Local.BaseUtcOffset.TotalMilliseconds/3600000);
			var offsetLocal = (int) ((DateTimeOffset.Now.Offset - TimeZoneInfo.Local.BaseUtcOffset).TotalMilliseconds/3600000);

			int len = importDateString.Length;
			// Expects the string to end in a sign and four digits, as in "+0130"; dividing by 100
			// keeps only the hours.
			int offset = int.Parse(importDateString.Substring(len - 4))/100;
			String posneg = importDateString.Substring(len - 5, 1);
			long dif;
			if (posneg.CompareTo("+") == 0)
			{
				dif = (offsetUTC + offsetLocal - offset)*3600000;
			}
			else if (posneg.CompareTo("-") == 0)
			{
				dif = (offsetUTC + offsetLocal + offset)*3600000;
			}
			else
			{
				throw new Exception();
			}
			date = date.AddMilliseconds(dif);

			return date.Ticks / TimeSpan.TicksPerMillisecond;
		}

		/// <summary>
		/// convert long date (timestamp) to a string in format: 'yyyyMMddHHmmss+/-hhmm' 
		/// local time-zone will be used
		/// </summary>
		/// <param name="timestamp"></param>
		/// <returns></returns>
		public static string formatAIAexport(long timestamp)
		{
			// The timestamp counts milliseconds from DateTime.MinValue.
			DateTime date = new DateTime();
			date = date.AddMilliseconds(timestamp);
			sdf.applyPattern(AIA_PATTERN);

			var sb = new StringBuilder(sdf.format(date));

			var offsetUTC = (int)(TimeZoneInfo.Local.BaseUtcOffset.TotalMilliseconds / 3600000);
			var offsetLocal = (int)((DateTimeOffset.Now.Offset - TimeZoneInfo.Local.BaseUtcOffset).TotalMilliseconds / 3600000);

			if (offsetUTC + offsetLocal < 0)
			{
				sb.Append("-");
			}
			else
			{
				sb.Append("+");
			}

			String off = (Math.Abs(offsetUTC + offsetLocal) * 100).ToString(CultureInfo.InvariantCulture);

            // Pads a single leading zero when the offset has fewer than four digits, so 100
            // becomes "0100".
            if (off.Length < 4)
            {
                sb.Append(0);
            }

            sb.Append(off);

			return (sb.ToString());
		}

		public static string formatDateForFileName(DateTime date, bool addTime)
		{
            return formatDateForFileName(date, addTime, false);
		}

		public static string formatDateForFileName(DateTime date, bool addTime, bool addMS)
		{
            if (addMS)
            {
                sdf.applyPattern(@"yyyyMMdd" + (addTime ? "-HHmmss-SSS" : ""));
            }
            else
            {
                sdf.applyPattern(@"yyyyMMdd" + (addTime ? "-HHmmss" : ""));
            }

			return sdf.format(date);
		}

		public static DateTime parseDateString(string dateString)
		{
			sdf.applyPattern(DATE_PATTERN);
		    ParsePosition pos = new ParsePosition(0);
			return sdf.parse(dateString, pos);
		}

		/// <summary>
		/// Valid only if parsing reads the whole string and formatting the result gives the same
		/// text back. This rejects values that parse leniently but are written differently, such as
		/// a missing leading zero.
		/// </summary>
		public static bool checkDateTimeString(string dateTimeString)
		{
			sdf.applyPattern(getPatternForDateTime(dateTimeString));
            ParsePosition pos = new ParsePosition(0);
			DateTime test = sdf.parse(dateTimeString, pos);
			if (!(pos.getErrorIndex() == -1))
			{
				return false;
			}
			return dateTimeString.Equals(sdf.format(test));
		}

		/// <summary>
		/// parses a string according to the pattern (DATE_PATTERN) into a date object
		/// </summary>
		/// <param name="dateTimeString"></param>
		/// <returns></returns>
		public static DateTime parseDateTimeString(string dateTimeString)
		{
			sdf.applyPattern(getPatternForDateTime(dateTimeString));
            ParsePosition pos = new ParsePosition(0);
			return sdf.parse(dateTimeString, pos);
		}

		/// <summary>
		/// Strings longer than 12 characters are treated as date plus " HH:mm". Example:
		/// "2020-01-02" uses the date-only pattern.
		/// </summary>
		private static string getPatternForDateTime(string dateTimeString)
		{
			string dateTimePattern = DATE_PATTERN;
			if (dateTimeString.Length > DATE_PATTERN.Length + 2)
			{
				dateTimePattern += " HH:mm";
			}
			return dateTimePattern;
		}

		public static string formatTime(DateTime date)
		{
			sdf.applyPattern(@"HH:mm:ss");
			return sdf.format(date);
		}

		public static string getTimeAsString(long waitTimeInMilliSeconds)
		{
			// Whole seconds only; the cast wraps for inputs above about 68 years.
			return getTimeAsString((int)(waitTimeInMilliSeconds / 1000));
		}

		public static string getTimeMinutesAsString(long timeInMilliSeconds)
		{
			return getTimeMinutesAsString((int)(timeInMilliSeconds / 1000));
		}

		/// <summary>
		/// Hours are not capped at 24, and they widen past two digits when large: 90061 s gives
		/// "25:01:01".
		/// </summary>
		public static string getTimeAsString(int waitTimeInSeconds)
		{
			int hours = waitTimeInSeconds / 3600;
			int minutes = ((waitTimeInSeconds % 3600) / 60);
			int seconds = waitTimeInSeconds % 60;

			return formatInt(hours, 2) + ':' + formatInt(minutes, 2) + ':' + formatInt(seconds, 2);
		}

		public static string getTimeMinutesAsString(int timeInSeconds)
		{
			string time = getTimeAsString(timeInSeconds);
			// Cuts off ":ss" at the last colon, giving "HH:mm".
			return time.Substring(0, time.LastIndexOf(':'));
		}

		public static DateTime parseTimeString(string timeString)
		{
			sdf.applyPattern(@"HH:mm:ss");
		    ParsePosition pos = new ParsePosition(0);
			return sdf.parse(timeString, pos);
		}

		public static string formatFileSizeInKB(long size)
		{
			// Uses 1000 bytes per KB and integer division, so 999 bytes show as "0 KB".
			return ((size / 1000).ToString() + " KB");
		}

		public static string formatStrToFU(string val)
		{
			// Throws on an empty string, because Substring(0, 1) needs at least one character.
			return val.Substring(0, 1).ToUpper() + (val.Substring(1)).ToLower();
		}

		/**
		 * rounds a double value to n(numDecimals) decimal places. Needed parameters:
		 * @param val
		 * @param numDecimals
		 * @return rounded double
		 */

		public static double roundDouble(double val, int numDecimals)
		{
			if (double.IsInfinity(val) || double.IsNaN(val))
			{
				return val;
			}
			else
			{
				return Math.Round(val, numDecimals);
			}
		}

		public static double truncateDouble(double val, int numDecimals)
		{
			if (double.IsInfinity(val) || double.IsNaN(val))
			{
				return val;
			}
			else
			{
				// Clamped here to no fewer than zero decimals. Both branches cut toward zero, so
				// round = false in formatSignificant cuts. The scaled value is first rounded to ten
				// places, so floating noise such as 0.29 * 100 = 28.999999999999996 does not cut
				// 0.29 to 0.28.
				numDecimals = numDecimals < 0 ? 0 : numDecimals;
				double factor = Math.Pow(10, numDecimals);
                if(val>=0)
				{
				    return Math.Floor(roundDouble(val * factor, 10)) / factor;
				}
				else
				{
				    return Math.Ceiling(roundDouble(val * factor, 10)) / factor;
				}
			}
		}

		/// <summary>
		/// The current separator is mapped to '.' before an invariant parse. Unparseable text
		/// returns 0, so it cannot be told apart from a real zero.
		/// </summary>
		public static double parseDouble(string checkText)
		{
			string decimalSeparator = getDecimalSeparator().ToString(CultureInfo.InvariantCulture);
			checkText = checkText.Replace(decimalSeparator, DOTSEPARATOR.ToString(CultureInfo.InvariantCulture));
			
			double d;
			Double.TryParse(checkText, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
			return d;
			
		}

		private static string spezDecSep = null;
		public static char getDecimalSeparator()
		{
			if (spezDecSep == null)
			{
				// Takes only the first character of the culture's separator; this throws if that
				// separator is longer than one character.
				return Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			}
			else
			{
				return spezDecSep[0];
			}
		}

		public static DecimalFormat getPCDecimalFormat()
		{
			return getDecimalFormat(MFormatter.getDecimalSeparator());
		}

		public static DecimalFormat getDecimalFormat(char separator)
		{
			DecimalFormat df = new DecimalFormat();
			char decimalSep;
			decimalSep = separator;
			df.setDecimalFormatSymbols(decimalSep);			
			return df;
		}

		public static string replaceDecimalSepToDot(string doubleString)
		{
			// After mapping the system separator, any comma also becomes a dot, so grouping commas
			// turn into dots as well.
			string formattedNumber = doubleString.Replace(MFormatter.getDecimalSeparator(), DOTSEPARATOR);
			return formattedNumber.Replace(COMMASEPARATOR, DOTSEPARATOR);
		}

		public static string convertRoundDoubleToString(double d, int decimals, bool defaultLanguage)
		{
			if (Double.IsNaN(d) || Double.IsInfinity(d))
			{
				return TextPool.getDialogText(TID.getID("DDB_DETOVERVIEW_NOTVALID"), defaultLanguage);
			}
			double val = roundDouble(d, decimals);
			string s = formatDouble(val, decimals);
			if (defaultLanguage)
			{
				s = replaceDecimalSepToDot(s);
			}
			return s;
		}

		public static string formatSignificant(double val, int sign, int nks)
		{
			return formatSignificant(val, sign, nks, false);
		}

		/**
		 * Formats val to at most sign digits, with at most nks decimals.
		 *
		 * @param val       value to format
		 * @param sign      defines the max. digits
		 * @param nks       max. decimals to be shown
		 * @return formatted value by sign and nks
		 */

		public static string formatSignificant(double val, int sign, int nks, bool round)
		{
			return formatSignificant(val, sign, nks, round, false);
		}

		/**
		 * Formats val to at most sign digits, with at most nks decimals.
		 *
		 * @param val       value to format
		 * @param sign      defines the max. digits
		 * @param nks       max. decimals to be shown
		 * @param round     decide whether round or cut.
         * @param dotSeparator decide whether to use a '.' or sys sep
		 * @return formatted value by sign and nks
		 */

		public static string formatSignificant(double val, int sign, int nks, bool round, bool dotSeparator)
		{
			if (double.IsInfinity(val) || double.IsNaN(val))
			{
				return val.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				// valueOrder is the count of integer digits, and 0 below one. Example: for 123.4
				// it is 3.
				int valueOrder = Math.Abs(val) < 1 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(val))) + 1;
				sign = sign < valueOrder ? valueOrder : sign;
				int numDecimals = sign > 0 ? Math.Min((sign - (valueOrder)), nks) : nks;
				if (round)
				{
					val = roundDouble(val, numDecimals);
				}
				else
				{
					val = truncateDouble(val, numDecimals);
				}
				String asString = formatDouble(val, numDecimals);

				if (sign > 0)
				{
					int maxLength = (val < 0 ? sign + 1 : sign);
					// When the separator falls inside the cap, one more character is allowed for
					// it. If the separator is absent, IndexOf gives -1, which also adds one.
					if (asString.IndexOf(getDecimalSeparator()) < maxLength)
					{
						maxLength++;
					}
					if (asString.Length > maxLength)
					{
						// Cutting the string truncates digits without rounding them.
						return asString.Substring(0, maxLength);
					}
				}
			    if (dotSeparator)
			    {
			        asString = sysSepToDotSep(asString);
			    }
			    return asString;
			}
		}

		/// <summary>
		/// replaces all occurrence of '<'; '>'; '\n' by their paragiven replacements
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string makeHTMLcompliant(string s)
		{
			// The verbatim @"\n" matches a backslash followed by 'n', not a newline character.
			string[] replace = {"<", ">", @"\n"};
			string[] by = {"&lt;", "&gt;", ""};

			for (int i = 0; i < replace.Length; i++)
			{
				s = s.Replace(replace[i], by[i]);
			}

			return s;
		}

		/// <summary>
		/// replaces all <, > and \n occurrences by replacements, and adds the missing starting and 
		/// closing html tags.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string wrapStringWithHTMLtags(string s)
		{
			sb.Remove(0, sb.Length);
			sb.Append(HTML_START);
			sb.Append(makeHTMLcompliant(s));
			sb.Append(HTML_END);

			return sb.ToString();

		}

		/**
		 * removes all html tags from input html.
		 * @param htmlString
		 * @return input html without out any html tags.
		 */
		public static string stripHtmlTags(string htmlString)
		{
			return System.Text.RegularExpressions.Regex.Replace(htmlString, "<[^>]*>", "");
		}

		/// <summary>
		/// format result id to its pojo equivalent 'RS<xy>' where xy is the number of the result
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string getResultName(int id)
		{
			return "RS" + formatInt(id, 2);
		}

        /// <summary>
        /// formats integer value to a binary string representation.
        /// example: value = 5 -> output = 101
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length">bit length of the binary string</param>
        /// <returns></returns>
        public static string toBinString(int value, int length)
        {
            var bin = new StringBuilder(length);
            // Tests bits from the highest (bit length-1) down to bit 0. Example: value 5 with
            // length 4 gives "0101". A length of 0 or less produces no digits.
            var testValue = 1 << (length - 1);
            while (testValue > 0)
            {
                bin.Append((testValue & value) != 0 ? '1' : '0');
                testValue >>= 1;
            }
            return bin.ToString();
        }

        public static string dotSepToSysSep(string val)
        {
            return val.Replace(DOTSEPARATOR, MFormatter.getDecimalSeparator());
        }

        public static string sysSepToDotSep(string val)
        {
            return val.Replace(MFormatter.getDecimalSeparator(), DOTSEPARATOR);
        }

        /**
         * Formats given text tid string to one translateable string containing the main the subtids.
         * TIDs can be seperated by space char, e.g. 'DDB_PARAM_RS rs1 rs2' . The first tid is used as pattern with the 
         * other remaining tids as placeholder paramters, translated in order of their appreance, e.g. output will
         * have pattern = DDB_PARAM_RS, rs1Text = rs1, rs2Text = rs2.
         * 
         * A leading '%' of a tid is removed before it is translated.
         *
         * NOTE that each text of the given sub placeholder tids will be seperated by the defined STRING_SEPERATOR. 
         * @param refStr
         */

        public static string formatMultiTidStr(string refStr, bool defaultLanguage)
        {
            var texts = refStr.Split(' ');
            string pattern = string.Empty;

            var parameterTexts = new StringBuilder();

            // The first token is used as the pattern and is also translated and added as the first
            // parameter.
            foreach (string tid in texts)
            {
                if (string.IsNullOrEmpty(pattern))
                {
                    pattern = tid;
                }
                
                String formatTid = tid;
                int removeChars = 0;
                if (formatTid.StartsWith("%"))
                {
                    removeChars = 1;
                }
                formatTid = TextPool.getDialogText(TID.getUncheckedID(formatTid.Substring(removeChars)), defaultLanguage);

                if (parameterTexts.Length > 0)
                {
                    parameterTexts.Append(STRING_SEPARATOR);
                }
                parameterTexts.Append(formatTid);
            }

            // Joining a single-element array returns that element unchanged; the separators were
            // added in the loop.
            string resultStr = string.Join(STRING_SEPARATOR, new[] {parameterTexts.ToString()});

            return TextPool.formatString(TextPool.getDialogText(TID.getUncheckedID(pattern), defaultLanguage), resultStr);
        }


        /**
         * Format given tid-containig-string to one translateable string, according to TextPool pattern.
         * TIDs can be seperated by space char, e.g. 'DDB_PARAM_RS rs1 rs2' . The first tid is used as pattern with the
         * other remaining tids as placeholder paramters, translated in order of their appreance, e.g. output will
         * have pattern = DDB_PARAM_RS, rs1Text = rs1, rs2Text = rs2.
         * 
         * Params that are no known tid are taken as they are.
         *
         * @param refStr
         */

        public static string formatParamTidStr(string refStr, bool defaultLanguage)
        {
            var texts = refStr.Split(' ');
            string pattern = string.Empty;

            var parameterTexts = new StringBuilder();

            foreach (string tid in texts)
            {
                if (string.IsNullOrEmpty(pattern))
                {
                    pattern = tid;
                }

                string formatTid = tid;

                if (TextPool.existDialogTID(TID.getUncheckedID(formatTid)))
                {
                    // This Substring keeps the whole string.
                    formatTid = formatTid.Substring(0, formatTid.Length);
                    formatTid = TextPool.getDialogText(TID.getUncheckedID(formatTid), defaultLanguage);
                }                
                

                if (parameterTexts.Length > 0)
                {
                    parameterTexts.Append(STRING_SEPARATOR);
                }
                parameterTexts.Append(formatTid);
            }

            string resultStr = string.Join(STRING_SEPARATOR, new[] {parameterTexts.ToString()});

            return TextPool.formatString(TextPool.getDialogText(TID.getUncheckedID(pattern), defaultLanguage), resultStr);
        }

        public static void setSpezDecSep(String spezDecSep)
        {
            MFormatter.spezDecSep = spezDecSep;
        }

        public static int getDecimal(string value) 
        {
            // Group 1 holds the digits after the separator and group 3 the exponent with its minus
            // sign. Example: "1.25e-3" gives 2 - (-3) = 5 decimals. Negative results become 0, and
            // no match gives -1.
            var regEx =
                new System.Text.RegularExpressions.Regex(@"[-+]?[0-9]+[\" + getDecimalSeparator() + "|.]?([0-9]*)?([eE][+]?([-]?[0-9]+))?");

            var matches = regEx.Matches(value);

            if (matches.Count > 0)
            {
                var match = matches[0];
                var groups = match.Groups;
                var decimals = groups[1].ToString();
                var exponent = groups[3].ToString();

                var result = 0;
                if (decimals != null)
                {
                    result += decimals.Length;
                }
                if (!string.IsNullOrEmpty(exponent))
                {
                    result -= int.Parse(exponent);
                }
                return result > 0 ? result : 0;
            }
            return -1;

        }

        public static int indexOfExponent(string value) 
        {
            var index = value.IndexOf("E");
            // Matches an uppercase E first and falls back to a lowercase e; -1 when neither is
            // present.
            index = (index == -1) ? value.IndexOf("e") : index;
            return index;
        }

        public static string exceptionToString(Exception e) 
        {
            if (e != null) {
                return e.Message;
            }
            return "";
        }
	}
}
