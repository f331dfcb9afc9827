/*
 * Parses device response lines into Error objects and gives each error code a description and a
 * remedy. CreateErrors removes line terminators and splits the response on ';'. If the response
 * starts with "$R", it wraps each element that begins with "E" in a new Error, which fills its own
 * lookup table in the private constructor. Description and Workaround both go through Lookup,
 * which trims Code and reads the table; a code with no entry gives empty strings for both. Code
 * can be set only inside the class, so every Error with a code comes from CreateErrors.
 */
using System.Collections.Generic;
using System.Linq;

namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// Representation of a Device error during initialization
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Text and suggested remedy for one device error code.
        /// </summary>
        private class ErrorDescription
        {
            /// <summary>
            /// Read-only and set once by the constructor; the text is returned exactly as stored,
            /// including any trailing spaces.
            /// </summary>
            public string Description { get; }
            public string Workaround { get; }

            public ErrorDescription(string description, string workaround)
            {
                Description = description;
                Workaround = workaround;
            }
        }

        /// <summary>
        /// Assigned by the object initializer in CreateErrors, which runs after the constructor has
        /// filled the table, so Lookup always sees a complete table.
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Returns an empty string for a code that has no entry in the table, for example
        /// "E99".
        /// </summary>
        public string Description => Lookup()?.Description ?? string.Empty;

        /// <summary>
        /// Does the same lookup as Description; each property read repeats the search instead of
        /// caching the result.
        /// </summary>
        public string Workaround => Lookup()?.Workaround ?? string.Empty;

        /// <summary>
        /// Gives null when there is no match, and both properties turn that into an empty string.
        /// </summary>
        private ErrorDescription Lookup()
        {
            ErrorDescription description;
            // The null check covers an Error whose Code was never set. Trim lets a padded code
            // match its entry: " E29 " finds "Illegal value". The dictionary's default string
            // comparer is case-sensitive, so "e29" would miss.
            return Code != null && errorDescriptions.TryGetValue(Code.Trim(), out description) ? description : null;
        }

        /// <summary>
        /// Each Error instance builds its own copy of the table in its constructor.
        /// </summary>
        readonly Dictionary<string, ErrorDescription> errorDescriptions = new Dictionary<string, ErrorDescription>();

        /// <summary>
        /// Private, so callers outside the class can only get Errors through CreateErrors.
        /// </summary>
        private Error()
        {
            // Dictionary.Add throws on a duplicate key. Adding a code that is already listed would
            // make this constructor throw, and then every CreateErrors call that finds an error
            // element would fail.
            errorDescriptions.Add("E6",
                new ErrorDescription("Error in external loop back diagnosis of host port",
                    "Check test connector. If error remains, forward device to Velvivel service"));
            errorDescriptions.Add("E28", new ErrorDescription("Bad object call", "correct path"));
            errorDescriptions.Add("E29", new ErrorDescription("Illegal value", "correct value"));
            errorDescriptions.Add("E30", new ErrorDescription("Illegal trigger", "correct trigger"));
            errorDescriptions.Add("E33", new ErrorDescription("Value error",
                "Illegal value in persistent storage, changed automatically to legal default"));
            // The entries for E36 and E37 point to settings that must match on both ends of the
            // serial link.
            errorDescriptions.Add("E36", new ErrorDescription("Parity error", "set parity equal on PC and 844"));
            errorDescriptions.Add("E37",
                new ErrorDescription("Frame error (stop bits)", "set stop bit count equal on PC and 844"));
            errorDescriptions.Add("E38", new ErrorDescription("Bit overrun", "repeat transmission"));
            errorDescriptions.Add("E39", new ErrorDescription("Receiver buffer overflow", "repeat transmission"));
            errorDescriptions.Add("E43",
                new ErrorDescription("Handshake >3s locked (no error on host port)",
                    "send XON and repeat transmission "));
            errorDescriptions.Add("E44",
                new ErrorDescription("Transmission error, RS-parameter are different", "set correct parameters"));
            errorDescriptions.Add("E45",
                new ErrorDescription("Incomplete line received (missing Linefeed)", "send LF or repeat transmission"));
            errorDescriptions.Add("E46",
                new ErrorDescription("String oversize", "System error, report to manufacturer"));
            errorDescriptions.Add("E47",
                new ErrorDescription("Transmitter buffer overflow", "Increase speed of transmission"));
            errorDescriptions.Add("E48",
                new ErrorDescription("Timeout while sending to a port", "Increase speed of transmission"));
            errorDescriptions.Add("E60",
                new ErrorDescription("Hardware error of UART configuration", "Defect, forward device to Velvivel-service"));
            // The three-digit codes start here. Lookup matches whole keys, so "E291" and "E29" are
            // separate entries and neither matches the other.
            errorDescriptions.Add("E291", new ErrorDescription("Internal communication to column oven unit corrupted",
                "Retry. If no success forward device to Velvivel service"));
            errorDescriptions.Add("E310",
                new ErrorDescription("Attempt to write on read only parameter ", "Change access"));
            errorDescriptions.Add("E311",
                new ErrorDescription("Attempt to read on write only parameter", "Change access"));
            errorDescriptions.Add("E312",
                new ErrorDescription("Un-authorized write on write protected parameter ", "Change access"));
            errorDescriptions.Add("E313",
                new ErrorDescription("Baud rate not allowed for intended action", "Change baud rate"));
            errorDescriptions.Add("E314",
                new ErrorDescription("DAD mode denied for RS connection at current speed",
                    "Increase output time constant or connect by USB"));
            errorDescriptions.Add("E315", new ErrorDescription("USB write timeout", "Reconnect and try again"));
            errorDescriptions.Add("E316",
                new ErrorDescription("USB input buffer overflow", "Slow down data transfer from host to device"));
            errorDescriptions.Add("E317", new ErrorDescription("UV lamp heat error", "Reconnect or replace UV lamp"));
            errorDescriptions.Add("E318", new ErrorDescription("UV lamp anode error", "Reconnect or replace UV lamp"));
            errorDescriptions.Add("E319", new ErrorDescription("Integration time too high ",
                "Clean or replace cuvette, if no success: replace UV or Vis lamp"));
            errorDescriptions.Add("E320", new ErrorDescription("Integration time too low",
                "Clean or replace cuvette, if no success: Replace UV or Vis lamp."));
            errorDescriptions.Add("E321", new ErrorDescription(
                "Integration time can not be estimated. Measure value not stable", "Purge cuvette"));
            errorDescriptions.Add("E322", new ErrorDescription("UV lamp heats in off state",
                "Reconnect or replace UV lamp, if no success: forward device + lamp to Velvivel service"));
            errorDescriptions.Add("E323", new ErrorDescription("UV lamp anode current in off state",
                "Reconnect or replace UV lamp, if no success: forward device + lamp to Velvivel service"));
            errorDescriptions.Add("E324", new ErrorDescription("Vis lamp error", "Reconnect or replace Vis lamp"));
            errorDescriptions.Add("E325", new ErrorDescription("Vis lamp current in off state",
                "Reconnect or replace Vis lamp, if no success: Forward device + lamp to Velvivel service"));
            errorDescriptions.Add("E326", new ErrorDescription("Attempt to ignite while lamp is on",
                "Forward device + lamp to Velvivel service"));
            errorDescriptions.Add("E327", new ErrorDescription("Internal communication to control unit corrupted",
                "Retry. If no success forward device to Velvivel service"));
            errorDescriptions.Add("E328", new ErrorDescription("Timeout in measuring system",
                "Retry. If no success forward device to Velvivel service"));
            errorDescriptions.Add("E495", new ErrorDescription("Diagnosis error on control unit port",
                "Check test connector. If error remains, forward device to Velvivel service"));
            errorDescriptions.Add("E496", new ErrorDescription("Diagnosis error on oven port",
                "Check test connector. If error remains, forward device to Velvivel service"));
        }

        /// <summary>
        /// Builds one Error for each element that starts with "E" in a "$R;...;E..." response; any
        /// other response gives an empty list.
        /// </summary>
        public static List<Error> CreateErrors(string responseString)
        {
            // Stays empty unless the response passes the "$R" check below. A null responseString
            // throws at the Contains test before this list is used.
            var errors = new List<Error>();

            // Every CR and LF is removed before splitting, so the line terminator does not end up
            // stuck to the last code.
            while (responseString.Contains("\r") || responseString.Contains("\n"))
            {
                // Replace removes every occurrence in one call, so after these two lines the loop
                // condition is false. For example, "$R;E29\r\r\n" becomes "$R;E29".
                responseString = responseString.Replace("\r", "");
                responseString = responseString.Replace("\n", "");
            }

            // "$R;12;E29;E310" splits into "$R", "12", "E29" and "E310". Two adjacent separators
            // give an empty element, which fails the "E" test and is skipped.
            var responseElements = responseString.Split(';');

            // At least two elements are needed and the first must start with "$R"; otherwise no
            // errors are reported.
            if (responseElements.Length >= 2 && responseElements[0].StartsWith("$R"))
            {
                // Element zero is also visited, but it starts with "$R", so it is never taken as
                // an error.
                foreach (var element in responseElements)
                {
                    // Codes are kept as sent, so a code with a suffix will miss the
                    // description table.
                    if (element.StartsWith("E"))
                    {
                        // Each new Error builds its own table of descriptions, so a response with
                        // two codes builds two tables.
                        errors.Add(new Error { Code = element });
                    }
                }
            }

            // Errors are listed in the order their codes appear in the response.
            return errors;
        }
    }
}
