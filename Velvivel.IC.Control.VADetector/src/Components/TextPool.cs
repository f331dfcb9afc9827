/*
 * Maps a TID's key string to its dialog text through a switch and returns an empty string for
 * unknown keys; existDialogTID treats any empty result as absent.
 */
using System.Resources;
using System.Globalization;
using System;

using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	// This class handles all the text strings 
	public static class TextPool
	{
		public static string getDialogText(TID tid, bool defaultLanguage)
		{
			string returnString = string.Empty;

			switch (tid.getRef())
			{
				// Dummy-Dialog Beispiel
				case "DGEN_P_VOLT":
					returnString = "";
					break;

                // Returns the current UTC time formatted with the invariant culture, so the text
                // changes on every call.
                case "DGEN_P_UTC":
                    var culture = new CultureInfo("en-US");
                    var utcTime = System.DateTime.UtcNow;
                    var cetTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(utcTime, "W. Europe Standard Time");
                    returnString = utcTime.ToString(CultureInfo.InvariantCulture);
                    break;
			}
			return returnString;
		}

		public static bool existDialogTID(TID tid)
		{
			// Existence means non-empty text, so a key whose text is an empty string reports
			// false.
			return TextPool.getDialogText(tid, true) != string.Empty;
		}

		public static string formatString(string format, string input)
		{
            return string.Format(format, input);
		}
	}
}
