/*
 * Looks up dialog text by identifier, with only two known identifiers; any other identifier yields
 * an empty string.
 */
using System;
using System.Globalization;

namespace Velvivel.IC.Lumen.Utility
{
    static class TextPool
    {
        public static string getDialogText(TID tid, bool defaultLanguage)
        {
            string Result = string.Empty;

            switch (tid.getRef())
            {
                case "DGEN_P_VOLT":
                    Result = "";
                    break;
                case "DGEN_P_UTC":
                    var originalCultureInfo = new CultureInfo("en-US");
                    DateTime utcTime = DateTime.UtcNow;
                    // Mono on Linux knows the zone by its IANA name only.
                    DateTime switzerlandTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(utcTime, Environment.OSVersion.Platform == PlatformID.Win32NT ? "W. Europe Standard Time" : "Europe/Zurich");
                    // The returned text is the current UTC time in the invariant culture, in
                    // MM/dd/yyyy HH:mm:ss form.
                    Result = utcTime.ToString(CultureInfo.InvariantCulture);
                    break;
            }

            return Result;
        }

        public static bool existDialogTID(TID tid)
        {
            // DGEN_P_VOLT maps to an empty string, so it counts as absent just like an unknown
            // identifier.
            return getDialogText(tid, true) != string.Empty;
        }

        public static string formatString(string format, string input)
        {
            // The format needs a {0} placeholder to use input; unbalanced braces throw
            // FormatException.
            return string.Format(format, input);
        }
    }
}
