using System;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler configuration 2 write - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandRackWrite : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.CHANGER_SERVICE);
        }

        /// <summary>
        /// Command start (for special sampler configuration2 write command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strMeas = "Changer.Setup.Rack.";
            string strRackTagValue = getStringParameter(0);

            // The tag must contain the "&co.ra.re." marker. Without it nothing is sent and the
            // command fails.
            if (-1 == strRackTagValue.IndexOf("&co.ra.re.", StringComparison.Ordinal))
                return false;

            // Everything up to and including the first marker is dropped. The rest has the form
            // key"value.
            strRackTagValue = strRackTagValue.Substring(strRackTagValue.IndexOf("&co.ra.re.", StringComparison.Ordinal) + "&co.ra.re.".Length);

            string strValue = String.Empty;
            // The text is split on double quotes: part 0 is the key and part 1 the value. With no
            // quote at all, tagPartList has one element and index 1 throws.
            string[] tagPartList = strRackTagValue.Split(Convert.ToChar("\""));
            strValue = strValue + "=" + tagPartList[1];

            strRackTagValue = tagPartList[0];

            // For example, "&co.ra.re.name"X" gives "Changer.Setup.Rack.name=X".
            strMeas = strMeas + strRackTagValue + strValue;

            if (-1 != strRackTagValue.IndexOf("po.", StringComparison.Ordinal))
            {
                // Replace changes every "po." in the whole path, including any in the value part.
                strMeas = strMeas.Replace("po.", "PosTab.");
                //subtract the position len and then test if it's a sample beaker or a spec beaker
                strRackTagValue = strRackTagValue.Substring(strRackTagValue.IndexOf("po.", StringComparison.Ordinal) + "po.".Length);

                int iPosition = 0;
                string StrKind = strRackTagValue;
                // The kind is whatever follows the first dot of the position text. For example,
                // "3.sb" gives position 3 and kind "sb".
                if (2 == sscanf(strRackTagValue, "%d %s", ref iPosition, ref StrKind))
                {
                    string oldKey = iPosition.ToString() + "." + StrKind;

                    //the new settings has a other index browsing
                    //all numbers are subtracted for one
                    iPosition--;

                    string newKey = iPosition.ToString() + "." + StrKind;

                    //replace the position in an existing string (because the records are not sorted)
                    strMeas = strMeas.Replace(oldKey, newKey);
                }
            }
            else if (-1 != strRackTagValue.IndexOf("spezb.", StringComparison.Ordinal))
            {
                strMeas = strMeas.Replace("spezb.", "SpecBeaker.");
                //subtract the position len and then test if it's a sample beaker or a spec beaker
                strRackTagValue = strRackTagValue.Substring(strRackTagValue.IndexOf("spezb.", StringComparison.Ordinal) + "spezb.".Length);

                int iPosition = 0;
                string StrKind = strRackTagValue;
                if (2 == sscanf(strRackTagValue, "%d %s", ref iPosition, ref StrKind))
                {
                    string oldKey = iPosition.ToString() + "." + StrKind;

                    //the new settings has a other index browsing

                    //all numbers are subtracted for one
                    iPosition--;

                    string newKey = iPosition.ToString() + "." + StrKind;

                    //replace the position in an existing string (because the records are not sorted)
                    strMeas = strMeas.Replace(oldKey, newKey);
                }
            }


            return (_service.setAction(strMeas));
        }

        /// <summary>
        /// Parse a formated input parameter (e.g.: 1.sb)
        /// </summary>
        /// <param name="input">the input parameter</param>
        /// <param name="format">the format string (%d,%s) [two parameters]</param>
        /// <param name="param1">the integer</param>
        /// <param name="param2">the string</param>
        /// <returns>the number of recognized variables or -1</returns>
        private static int sscanf(string input, string format, ref int param1, ref string param2)
        {
            String[] formatStrings = format.Split(' ');
            if (formatStrings.Length != 2)
                return -1;

            String[] inputStrings = input.Split('.');
            if (inputStrings.Length != 2)
                return -1;

            if (formatStrings[0] == "%d")
            {
                // If TryParse fails, param1 is set to 0. The caller then decrements it to -1.
                int.TryParse(inputStrings[0].ToString(System.Globalization.CultureInfo.InvariantCulture), out param1);
            }

            if (formatStrings[1] == "%s")
            {
                param2 = inputStrings[1].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }


            return 2;
        }


    } // class CCommandRackWrite
} // namespace Velvivel.IC.OEMInterface.SourceFiles
