/*
 * Translates device error text in both directions. GetErrorCode maps an "Error : "-prefixed
 * description back to its numeric code through a fixed table. FilterErrorMessage cuts a trailing
 * ", error code {...}" part off a message. Both rely on exact text matching, so any change of
 * wording on either side makes the match fail.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// Provides helper class for decoding alias error messages
    /// </summary>
    internal static class ErrorDecodingHelper
    {
        /// <summary>
        /// Alias error codes and related description
        /// </summary>
        private static readonly Dictionary<int, string> ErrorCodesDesc = new Dictionary<int, string>
        {
            //Tray error codes
            { 294, "Home sensor not reached." },
            { 295, "Tray position check error. Deviation of more than +/-0.85mm towards home. Tray adjustment may be required." },
            { 296, "Home sensor not de-activated." },
            { 297, "Home sensor activated when not expected." },
            { 298, "Tray position is unknown." },
            //Needle error codes 
            //Horizontal needle error codes
            { 303, "Horizontal: needle position is unknown." },
            { 304, "Horizontal: home sensor not reached." },
            { 306, "Horizontal: home sensor not de-activated." },
            { 307, "Horizontal: home sensor activated when not expected." },
            { 308, "Needle position check error. Deviation more than +/-0.85mm towards home. Needle adjustment may be required." },
            //Vertical needle error codes
            { 312, "Vertical: needle position is unknown." },
            { 313, "Vertical: home sensor not reached." },
            { 315, "Vertical: home sensor not de-activated." },
            { 317, "Vertical: stripper did not detect plate (or wash/waste)." },
            { 318, "Vertical: stripper stuck." },
            { 319, "Vertical: The sample needle arm is at an invalid position." },
            //Syringe error codes
            { 324, "Syringe valve did not find destination position." },
            { 330, "Syringe home sensor not reached." },
            { 331, "Syringe home sensor not de-activated." },
            { 334, "Syringe position is unknown." },
            { 335, "Syringe rotation error." },
            { 340, "Destination position not reached." },
            { 341, "Wear-out limit reached." },
            { 342, "Illegal sensor readout." },
            { 347, "Temperature above 48˚C at cooling ON." },
            //EEPROM error codes 
            { 280, "EEPROM write error." },
            { 282, "EEPROM error in settings." },
            { 283, "EEPROM error in adjustments." },
            { 284, "EEPROM error in log counter." },
            //Initiallization error codes
            { 290, "Error occurred during initialization, the Alias cannot start." },
        };

        /// <summary>
        /// Decode values to error code and description
        /// </summary>
        /// <param name="errorDescription">Alias error message</param>
        /// <returns>Error code (for example 285)</returns>
        public static int GetErrorCode(string errorDescription)
        {
            // -1 is returned for text without the exact prefix, or whose remainder matches no
            // table entry.
            int retErrortCode = -1;

            // The prefix match is case-sensitive and includes the spaces around the colon, and a
            // null argument throws here. Example: "Error : Syringe rotation error." gives 335,
            // while "Error: Syringe rotation error." gives -1.
            if (errorDescription.StartsWith("Error : "))
            {
                string trimmedErrorDescription = errorDescription.Substring("Error : ".Length);

                // The whole remainder must equal a description exactly, case included.
                // Descriptions in the table must stay unique, because SingleOrDefault and Single
                // throw when more than one entry matches.
                var knownError = ErrorCodesDesc.Values.SingleOrDefault(d => d == trimmedErrorDescription);
                if (knownError != null)
                {
                    var knownCodeError = ErrorCodesDesc.Single(d => d.Value == trimmedErrorDescription);
                    retErrortCode = knownCodeError.Key;
                }
            }
            return retErrortCode;
        }

        /// <summary>
        /// Filter Alias error messages - removes inconsistent Alias error code description
        /// </summary>
        /// <param name="errorMessage">Alias error message</param>
        /// <returns>{ErrorDescription from XML - json file}</returns>
        public static string FilterErrorMessage(string errorMessage)
        {
            string errorDescription = errorMessage;
            // The errordescription group is greedy, so when ", error code {" occurs more than once
            // the split falls at the last occurrence. Example: "Tray position is unknown., error
            // code {298}" yields "Tray position is unknown.".
            Regex regex = new Regex(@"(?<errordescription>^.*)(?<errorcode>(,\s*error code\s*{.*}.*))");
            
            var match = regex.Match(errorMessage);
            // Without a match, or when the description part is empty, the message is returned
            // unchanged.
            if (match.Success && match.Groups.Count > 0 && !string.IsNullOrEmpty(match.Groups["errordescription"].Value))
            {
                errorDescription = match.Groups["errordescription"].Value;
            }
            return errorDescription;
        }
    }
}
