using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// this class was defined to deal with the layout of bigger racks, so that the user can specify the correct sample containers to use
    /// for example the user may define that the L value is 13, i.e. 13 sample containers are going to be used in the plate.
    /// The row system is a little bit complex because it uses letters A to Z, so if the 13 sample containers is only in the first 13 rows,
    /// then the last row is going to be called M1.
    /// 
    /// this class is used whenever a sample container is going to be moved from one place to another, so its location is going to need to be
    /// incremented by one value. This class deals with all the cases allaround bigger racks.
    /// </summary>
    public static class AliasRackHelper
    {
        /// <summary>
        /// receives the current device location, for example LA15 and transforms in a platePosition -> L, row -> A, col -> 15
        /// if a location does not match this representation, the out values keep their defaults and false is returned.
        /// </summary>
        /// <param name="locString"></param>
        /// <param name="platePosition"></param>
        /// <param name="rackPositionLetter"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public static bool DeConstructLocation(string locString,
            out PlatePosition platePosition,
            out string rackPositionLetter,
            out string row,
            out int col)
        {
            // Defaults returned when the location does not parse: left plate, empty letter and
            // row, column 1, result false.
            platePosition = PlatePosition.Left;
            rackPositionLetter = string.Empty;
            row = string.Empty;
            col = 1;
            bool result = false;
            try
            {
                // Only rows A to P match, the rows up to the largest rack's last row. The pattern
                // is anchored, so the whole string must match.
                string pattern = @"^(?<loc>(L|R))(?<row>[A-P])(?<col>[0-9]+)$";
                System.Text.RegularExpressions.Match matchLoc = System.Text.RegularExpressions.Regex.Match(locString, pattern);

                if (matchLoc.Success)
                {
                    // The group holds exactly one character, so this keeps the single rack letter
                    // "L" or "R".
                    rackPositionLetter = matchLoc.Groups["loc"].Value.ToCharArray()[0].ToString();
                    row = matchLoc.Groups["row"].Value.ToCharArray()[0].ToString();
                    // The col group is one or more digits, so parsing only fails when the number
                    // overflows int. In that case col is set to 0.
                    int.TryParse(matchLoc.Groups["col"].ToString(), out col);
                    // Any letter other than "L" maps to the right plate. The pattern only allows L
                    // or R.
                    platePosition = rackPositionLetter == "L" ? PlatePosition.Left : PlatePosition.Right;
                    result = true;
                }
            }
            catch (System.Exception)
            {
                // nevermind..
            }

            return result;
        }

        /// <summary>
        /// Returns the last column of the rack type, which is how many vials one row of the rack
        /// holds. It is the column count used when stepping along a row. None and unknown types
        /// give 0.
        /// </summary>
        public static int GetMaxColumn(RackType rackType)
        {
            int maxVialInRow = 0;
            switch (rackType)
            {
                case RackType.Vials12:
                    maxVialInRow = 4;
                    break;
                case RackType.Vials48:
                    maxVialInRow = 8;
                    break;
                case RackType.Well96Low:
                case RackType.Well96High:
                    maxVialInRow = 12;
                    break;
                case RackType.Well384Low:
                    maxVialInRow = 24;
                    break;
                case RackType.None:
                default:
                    break;
            }
            return maxVialInRow;
        }

        /// <summary>
        /// Gets the maximum row from a rack type. the values are an approximation.
        /// </summary>
        /// <param name="rackType"></param>
        /// <returns></returns>
        public static string GetMaxRow(RackType rackType)
        {
            // The last row letter of each rack type. The empty string for None means no row letter
            // passes the row comparison.
            string lastRowLetter = string.Empty;
            switch (rackType)
            {
                case RackType.Well96Low:
                case RackType.Well96High:
                    lastRowLetter = "H";
                    break;
                case RackType.Vials12:
                    lastRowLetter = "C";
                    break;
                case RackType.Vials48:
                    lastRowLetter = "F";
                    break;
                case RackType.Well384Low:
                    lastRowLetter = "P";
                    break;
                case RackType.None:
                default:
                    break;
            }
            return lastRowLetter;
        }

        /// <summary>
        /// Gets the maximum number of vials from a rack type. the values are exact.
        /// </summary>
        /// <param name="rackType"></param>
        /// <returns></returns>
        public static int GetMaxTotalVials(RackType rackType)
        {
            // The exact total vial count per rack type. Each value is the row count times
            // GetMaxColumn, for example Vials12 gives 3 rows of 4, which is 12.
            int maxTotalVials = 0;
            switch (rackType)
            {
                case RackType.Vials12:
                    maxTotalVials = 12;
                    break;
                case RackType.Vials48:
                    maxTotalVials = 48;
                    break;
                case RackType.Well96Low:
                case RackType.Well96High:
                    maxTotalVials = 96;
                    break;
                case RackType.Well384Low:
                    maxTotalVials = 384;
                    break;
                case RackType.None:
                default:
                    break;
            }
            return maxTotalVials;
        }

        /// <summary>
        /// Gets the maximum vial in a row. For example, on a normal plate and LA1, it would increment into LA2, because the maximum colummn is 12. 
        /// So if locString is "RA5", the result would be "RA6"
        /// But in a 5 mL, the rows are displayed as C and D, and as each row has only 4 vials, in the location "HPLC3" maxVilInRow would be 4. Doesn't matter which row you are.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static int GetMaxVialInRow(ConfigurationObject config)
        {
            // Stays 1 when neither rack type is set, so every increment then overflows the row
            // after column 1.
            int maxVialInRow = 1;

            if (config?.Instrument?.LeftRackType != null || config?.Instrument?.RightRackType != null)
            {
                // this was done because the user may not be an highly skilled technician ;)
                // the user can't choose a 24 rack on the left and a 12 rack on the right.. the program would break
                // we assume that he is going to choose the same compartments.. anyways.
                RackType leftRack = config?.Instrument?.LeftRackType == null ? RackType.None : (RackType)System.Enum.Parse(typeof(RackType), config?.Instrument?.LeftRackType.ToString());
                RackType rightRack = config?.Instrument?.RightRackType == null ? RackType.None : (RackType)System.Enum.Parse(typeof(RackType), config?.Instrument?.RightRackType.ToString());
                // One width is used for both racks. The left rack wins when it is set, otherwise
                // the right rack is used. A right rack of a different width is stepped with the
                // left width.
                maxVialInRow = GetMaxColumn(leftRack != RackType.None ? leftRack : rightRack != RackType.None ? rightRack : RackType.None);
            }

            return maxVialInRow;
        }

        /// <summary>
        /// Repeats PlusOneLocation increment times and stops at the first step that cannot advance.
        /// On that failure plusPosition is left equal to the last position reached. An increment of
        /// 0 or less returns false and keeps locString.
        /// </summary>
        public static bool IncrementLocation(string locString, ConfigurationObject config, out string plusPosition, int increment)
        {
            bool advanced = false;
            plusPosition = locString;

            // replace new location
            for (int index = 1; index <= increment; index++)
            {
                advanced = PlusOneLocation(locString, config, out plusPosition);
                if (!advanced)
                    break;

                // Each step must start from the previous result, otherwise every iteration would
                // only advance by one from the original location.
                locString = plusPosition;
            }

            return advanced;
        }

        /// <summary>
        /// Adds one to a locString. For example, in the location "LA1" a plusOne operation would return "LA2". 
        /// Only one small detail to this case is that it checks for the furthest location. It handles bigger containers.
        /// </summary>
        /// <param name="locString"></param>
        /// <param name="config"></param>
        /// <param name="plusPosition"></param>
        /// <returns></returns>
        public static bool PlusOneLocation(string locString, ConfigurationObject config, out string plusPosition)
        {
            // Anything that does not parse as a rack location returns false with plusPosition
            // unchanged.
            bool advanced = false;
            plusPosition = locString;
            int maxVialInRow = GetMaxVialInRow(config);

            // make sure that our location is not HPLC.. 
            if (DeConstructLocation(locString, out PlatePosition platePosition, out string locationLetter, out string row, out int col))
            {
                // The rack type of the side being incremented decides the last row. The rack type
                // value must be set here, otherwise the conversion throws.
                string lastRow = GetMaxRow((platePosition == PlatePosition.Left) ?
                            (RackType)System.Enum.Parse(typeof(RackType), config.Instrument.LeftRackType.ToString()) :
                            (RackType)System.Enum.Parse(typeof(RackType), config.Instrument.RightRackType.ToString()));

                // increment 
                int colPlus = 1;
                // The next row letter, for example row 'A' gives 'B'. It is only used once the
                // column passes the row width.
                char rowPlus = (char)(row.ToCharArray()[0] + 1);

                // For example, on a 12-wide rack, LA12 plus one leaves the row and LA11 plus one
                // gives LA12.
                if ((col + colPlus) > maxVialInRow)
                {
                    // return 1.. search fort the next line
                    if (lastRow.Length > 0 && rowPlus <= lastRow[0])
                    {
                        // Wraps to column 1 of the next row on the same side, for example LA12
                        // becomes LB1.
                        plusPosition = string.Concat(locationLetter, rowPlus.ToString(), colPlus.ToString());
                        advanced = true;
                    }
                    else
                    {
                        // if we are in LA16 and we reach our maximum we will jump into RA1 in a normal microtray
                        if ((platePosition == PlatePosition.Left) && (config.Instrument.RightRackType.GetValueOrDefault() != (int)RackType.None))
                        {
                            // Past the last row of the left rack, numbering continues at the first
                            // position of the right rack, if one is configured. Past the last row
                            // of the right rack, no position follows and false is returned.
                            plusPosition = "RA1";
                            advanced = true;
                        }
                    }
                }
                else
                {
                    // Same row, next column, for example RA5 becomes RA6.
                    plusPosition = locationLetter + row + (col + colPlus).ToString();
                    advanced = true;
                }
            }

            return advanced;
        }
    }
}
