/*
 * Derives one combined serial string from a configuration name. GetSerialsFromConfig takes the
 * text between the first and second "#" and splits it on spaces. It passes each token of at least
 * four characters to SetSerial, which matches a prefix such as "IC=" and stores the formatted
 * value in the matching parameter. FormatSerialNumber then joins the non-empty serials with "_" in
 * the fixed order IC, DT, SP, SC, EL, UV. The methods share no state, and all data flows through
 * out and ref parameters.
 */
namespace Velvivel.IC.RCNet.Virgo.Control
{
    using System;
    using System.Linq;

    /// <summary>
    /// This class contains some method that could be used by Control
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Formats the serial number.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <returns>string</returns>
        public static string FormatSerialNumber(string configurationName)
        {
            string icSerial, detSerial, sepSerial, scSerial, eluentPMSerial, uvSerial;
            // The bool result is ignored, because missing serials come back empty and are skipped
            // below.
            GetSerialsFromConfig(configurationName, out icSerial, out detSerial, out sepSerial, out scSerial, out eluentPMSerial, out uvSerial);

            string tempSerial = string.Empty;
            if (!string.IsNullOrEmpty(icSerial)) tempSerial = icSerial;
            // The first non-empty serial starts the string, and each later one adds "_" before it:
            // IC=12345 and DT=678 give "12345_00678".
            if (!string.IsNullOrEmpty(detSerial)) tempSerial = (string.IsNullOrEmpty(tempSerial)) ? detSerial ?? "" : tempSerial + "_" + detSerial;
            if (!string.IsNullOrEmpty(sepSerial)) tempSerial = (string.IsNullOrEmpty(tempSerial)) ? sepSerial ?? "" : tempSerial + "_" + sepSerial;
            if (!string.IsNullOrEmpty(scSerial)) tempSerial = (string.IsNullOrEmpty(tempSerial)) ? scSerial ?? "" : tempSerial + "_" + scSerial;
            if (!string.IsNullOrEmpty(eluentPMSerial)) tempSerial = (string.IsNullOrEmpty(tempSerial)) ? eluentPMSerial ?? "" : tempSerial + "_" + eluentPMSerial;
            if (!string.IsNullOrEmpty(uvSerial)) tempSerial = (string.IsNullOrEmpty(tempSerial)) ? uvSerial ?? "" : tempSerial + "_" + uvSerial;

            return tempSerial;
        }

        public static bool GetSerialsFromConfig(string configName, out string icSerial, out string detSerial, out string spSerial, out string scSerial, out string eluentPMSerial, out string uvSerial)
        {
            icSerial = string.Empty;
            detSerial = string.Empty;
            spSerial = string.Empty;
            scSerial = string.Empty;
            eluentPMSerial = string.Empty;
            uvSerial = string.Empty;

            try
            {
                // A null configName throws here, and the catch then returns false with every
                // serial empty.
                string[] names = configName.Split(new[] { "#" }, StringSplitOptions.None);
                if (names.Any())
                {
                    // Split always returns at least one element, so a name with no "#" throws
                    // IndexOutOfRangeException at names[1]. The catch absorbs that too.
                    string[] deviceItems = names[1].Split(new[] { " " }, StringSplitOptions.None);
                    if (deviceItems.Any())
                    {
                        // The length filter drops bare prefixes such as "IC=", so SetSerial always
                        // gets at least one character after the prefix. A repeated prefix
                        // overwrites the earlier value.
                        foreach (string item in deviceItems.Where(item => item.Length >= 4))
                        {
                            SetSerial(item, ref icSerial, ref detSerial, ref spSerial, ref scSerial,  ref eluentPMSerial,  ref uvSerial);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Ignore errors if serials are not given
            }
            // The non-short-circuit | evaluates every length. The result is true when at least one
            // serial was found, including serials set before an exception.
            return icSerial.Length > 0 | detSerial.Length > 0 | spSerial.Length > 0 | scSerial.Length > 0 | eluentPMSerial.Length > 0 | uvSerial.Length > 0  ;
        }

        static void SetSerial(string item, ref string icSerial, ref string detSerial, ref string spSerial, ref string scSerial, ref string eluentPMSerial, ref string uvSerial)
        {
            // Prefix matching ignores case, and a token with any other prefix leaves all serials
            // unchanged.
            if (item.StartsWith("IC=", StringComparison.InvariantCultureIgnoreCase))
            {
                // Takes the last five characters of the value. "IC=12345" gives "12345"; shorter
                // values are zero-padded to five, so "IC=1234" gives "01234".
                icSerial = FormatDeviceSerial(item);
            }
            if (item.StartsWith("DT=", StringComparison.InvariantCultureIgnoreCase))
            {
                detSerial = FormatDeviceSerial(item);
            }
            if (item.StartsWith("SP=", StringComparison.InvariantCultureIgnoreCase))
            {
                spSerial = FormatDeviceSerial(item);
            }
            if (item.StartsWith("EL=", StringComparison.InvariantCultureIgnoreCase))
            {
                eluentPMSerial = FormatDeviceSerial(item);
            }
            if (item.StartsWith("UV=", StringComparison.InvariantCultureIgnoreCase))
            {
                uvSerial = FormatDeviceSerial(item);
            }
            if (item.StartsWith("SC=", StringComparison.InvariantCultureIgnoreCase))
            {
                // SC values are padded to six characters but never trimmed: "SC=123" gives
                // "000123", while "SC=1234567" stays "1234567".
                scSerial = item.Substring(3).PadLeft(6, '0').Replace("=", "");
            }
        }

        private static string FormatDeviceSerial(string item)
        {
            string value = item.Substring(3);
            // Long values keep their last five characters, so "DT=9876543" gives "76543", and
            // short ones are left-padded to five. Removing "=" after padding can shorten the
            // result: "DT=1=2" pads to "001=2" and returns "0012".
            return value.Length >= 5
                ? item.Substring(item.Length - 5, 5).PadLeft(5, '0').Replace("=", "")
                : value.PadLeft(5, '0').Replace("=", "");
        }
    }
}
