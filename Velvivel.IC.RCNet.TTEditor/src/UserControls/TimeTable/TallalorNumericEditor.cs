/*
 * Numeric editor with digit-aware spinning. Up/Down keys and spin-button clicks step the value by
 * a small increment, and PageUp/PageDown step it by a big one. The input mask is re-parsed on
 * every step and sets the number of integer and decimal places and whether negatives are allowed.
 * Integer values move by 1 or 10, and a step outside the mask or Min/MaxValue range is dropped;
 * double values are clamped instead. For doubles, repeated presses of the same kind within 100 ms
 * move the step to a higher digit once the digit being changed reads zero. The control also asks
 * Windows for character messages.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{  
    public class TallalorNumericEditor : UltraNumericEditor
    {
        #region Constants
        private const char PositivePrefix = '+';
        private const char NegativePrefix = '-';
        /// <summary>
        /// Mask character for one digit; place counts are the number of its occurrences.
        /// </summary>
        private const char DigitPlaceHolder = 'n';
        /// <summary>
        /// Values are formatted with the invariant culture before this separator is searched for,
        /// so '.' holds regardless of the user's locale.
        /// </summary>
        private const char DecimalSeperator = '.';

        // The integer value returned to Windows to indicate that the control
        // wants to receive character messages (DLGC_WANTCHARS).
        // See the documentation for the WM_GETDLGCODE message in the Windows SDK.
        private const int DlgcWantchars = 0x0080;

        // The integer value of the WM_GETDLGCODE message.
        // For more information about the WM_GETDLGCODE message,
        // see the Windows SDK documentation.
        private const int WmGetdlgcode = 0x0087;
        #endregion Constants

        #region Members

        /// <summary>
        /// Time and kind of the last double spin; a repeat of the same kind within 100 ms adapts
        /// the current increment places instead of resetting them.
        /// </summary>
        private DateTime m_lastActionTime = DateTime.Now;
        private SpinButtonItem m_lastAction = SpinButtonItem.PreviousItem;

        /// <summary>
        /// Digit counts and sign flag are taken from MaskInput by ParseInputMask before every spin.
        /// </summary>
        private int m_integerPlaces;
        private int m_decimalPlaces;
        private bool m_signed;
        /// <summary>
        /// Backing value for Increment; only the double path reads it, as a lower bound for the
        /// small step.
        /// </summary>
        private double m_increment;
        /// <summary>
        /// Offsets from the decimal separator in the formatted value: positive means a decimal
        /// place, negative an integer place. A big place p gives a step of 10^-(p+1), so -1 means 1
        /// and -2 means 10.
        /// </summary>
        private int m_currentBigIncrementPlace;
        private int m_currentSmallIncrementPlace;
        /// <summary>
        /// Set false when parsing throws; the integer path then falls back to MinValue/MaxValue and
        /// the double path changes nothing.
        /// </summary>
        private bool m_validMaskSet;
        #endregion Members

        #region C'tors
        /// <summary>
        /// The C'tor to the TallalorNumericEditor class.
        /// </summary>
        public TallalorNumericEditor()
        {
            Enter += TallalorNumericEditor_Enter;
            ValueChanged += TallalorNumericEditor_ValueChanged;
        }
        #endregion C'tors

        #region Properties
        /// <summary>
        /// Specifies an increment value in case the used mask hasn't specified decimal places.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public new double Increment
        {
            get
            {
                // The Integer type gets the increment rounded by Convert.ToInt32 (2.5 becomes 2);
                // any other numeric type reports 0. The property hides the base Increment, so the
                // setter only stores m_increment.
                if (NumericType == NumericType.Double)
                    return m_increment;
                else if (NumericType == NumericType.Integer)
                    return Convert.ToInt32(m_increment);
                else
                    return 0;
            }
            set { m_increment = value; }
        }
        #endregion Properties

        #region protected methods

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Set Spinner buttons to the right
            SpinButtonDisplayStyle = ButtonDisplayStyle.Always;

            var rightButton = new SpinEditorButton();
            // Clearing first keeps a single spin button if the control is created again.
            ButtonsRight.Clear();
            ButtonsRight.Add(rightButton);
        }

        protected override void OnEditorSpinButtonClick(SpinButtonClickEventArgs e)
        {
            // The base spin is skipped when the custom handler takes the click; it only returns
            // false for an unsupported numeric type or an unexpected button.
            if (HandleSpinAction(e.ButtonType))
                return;

            base.OnEditorSpinButtonClick(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool handled = false;

            // keyData includes modifier flags, so Shift+Up or Ctrl+PageDown fall through to the
            // base. Up adds and Down subtracts: CalculateCurrentVal and HandleIntegerSpinAction
            // map PreviousItem and Last to adding, NextItem and First to subtracting.
            switch (keyData)
            {
                case Keys.PageUp:
                    handled = HandleSpinAction(SpinButtonItem.Last);
                    break;
                case Keys.PageDown:
                    handled = HandleSpinAction(SpinButtonItem.First);
                    break;
                case Keys.Up:
                    handled = HandleSpinAction(SpinButtonItem.PreviousItem);
                    break;
                case Keys.Down:
                    handled = HandleSpinAction(SpinButtonItem.NextItem);
                    break;                            
                default:
                    break;
            }//switch

            if (handled == false)
                handled = base.ProcessCmdKey(ref msg, keyData);

            return handled;
        }


        protected bool HandleSpinAction(SpinButtonItem item)
        {
            try
            {
                // Parsing on every step makes changes to MaskInput or NumericType take effect at
                // once.
                ParseInputMask(MaskInput);
                switch(NumericType)
                {
                    case NumericType.Integer:
                        return HandleIntegerSpinAction(item);
                    case NumericType.Double:
                        return HandleDoubleSpinAction(item);
                    default:
                        return false;
                }
            }
            catch { }
            // Any exception from parsing or the handlers is swallowed and reported as handled, so
            // the base editor does not spin either.
            return true;
        }

        

        /// <summary>
        /// Overrides the WINAPI procedure.
        /// Makes the control request character messages on WM_GETDLGCODE.
        /// </summary>
        /// <param name="m">Windows message.</param>
        protected override void WndProc(ref Message m)
        {
            // The base runs first so m.Result already holds its dialog code, which WmGetDlgCode
            // extends rather than replaces.
            base.WndProc(ref m);

            // Tell Windows that we want to receive character messages
            if (m.Msg != WmGetdlgcode)
                return;
            WmGetDlgCode(ref m);
        }
        #endregion protected methods

        #region Private methods
        private void TallalorNumericEditor_ValueChanged(object sender, EventArgs e)
        {
            // Calling OnLostFocus here runs the lost-focus processing on every value change,
            // including each spin step, not only when focus leaves.
            OnLostFocus(e);
        }

        private void TallalorNumericEditor_Enter(object sender, EventArgs e)
        {
            // Selecting all on entry lets typed input replace the whole value.
            SelectAll();
        }

        private void ParseInputMask(string mask)
        {
            try
            {
                if (NumericType == NumericType.Double)
                    ParseDoubleInputMask(mask);
                else if (NumericType == NumericType.Integer)
                {
                    ParseIntegerInputMask(mask);
                }
            }
            catch
            {
                // A mask that throws, such as '{double:6}' without a decimal part, is marked
                // invalid; the other fields keep whatever was set before the exception.
                m_validMaskSet = false;
            }
        }

        private void ParseIntegerInputMask(string mask)
        {
            // Is the mask signed
            m_signed = mask.StartsWith(char.ToString(PositivePrefix)) || mask.StartsWith(char.ToString(NegativePrefix));

            m_decimalPlaces = 0;
            m_integerPlaces = 0;
            // Number of integer places is the place holder character(n) count

            string tempMask = mask.ToLowerInvariant();
            for (int i = 0; i < tempMask.Length; i++)
            {
                if (tempMask[i].Equals(DigitPlaceHolder))
                    m_integerPlaces++;
            }

            // Example: '-nnn' gives signed, three integer places and a valid mask; a mask with any
            // other character counts its digits but is marked invalid.
            m_validMaskSet = IsStringContaingOnlyTheseChars(mask, new[] { DigitPlaceHolder, PositivePrefix, NegativePrefix });
        }

        private void ParseDoubleInputMask(string mask)
        {
            // Two styles are accepted: the '{double:I.D}' form and a placeholder form built from
            // 'n', sign characters and '.'.
            int colPos = mask.IndexOf(':');

            if (colPos != -1)
            {
                // Input mask is the Infragistics style mask - {double:6.3}
                // Is the mask signed
                int signPos = (colPos + 1);
                // Only '-' right after the colon allows negatives: '{double:-6.3}' is signed,
                // '{double:6.3}' is not.
                m_signed = (mask[signPos] == NegativePrefix);

                string numberMask = mask.Split(':')[1];
                string[] numberParts = numberMask.Split(DecimalSeperator);
                // Example '{double:-6.3}': the part after ':' is '-6.3}', split into '-6' and
                // '3}', giving 6 integer places (Math.Abs drops the sign) and 3 decimal places
                // once '}' is removed.
                m_integerPlaces = Math.Abs(Convert.ToInt32(numberParts[0]));
                m_decimalPlaces = Convert.ToInt32(numberParts[1].Replace("}", string.Empty));

                m_validMaskSet = true;
                return;
            }

            // Input mask is of the style ##.##

            if (!IsStringContaingOnlyTheseChars(mask, new[] {DigitPlaceHolder, PositivePrefix, NegativePrefix, DecimalSeperator}))
                return;

            string[] maskArray = mask.Split(DecimalSeperator);

            // Example 'nnn.nn' splits into 'nnn' and 'nn': 3 integer and 2 decimal places. A mask
            // with more than one '.' matches neither branch, so the fields stay unchanged.
            if (maskArray.Length == 2)  // There are decimal places in the mask
            {
                m_validMaskSet = true;
                m_signed = IsDoubleInputMaskedSigned(maskArray);
                CalculateIntergerPlaces(maskArray[0].ToLowerInvariant());
                CalculateDecimalPlaces(maskArray[1].ToLowerInvariant());
            }

            if (maskArray.Length == 1)  // There are no decimal places in the mask
            {
                m_validMaskSet = true;
                m_signed = IsDoubleInputMaskedSigned(maskArray);
                m_decimalPlaces = 0;
                CalculateIntergerPlaces(maskArray[0].ToLowerInvariant());
            }
        }

        private bool IsDoubleInputMaskedSigned(string[] maskArray)
        {
            // Signed only when the integer part begins with '+' or '-'; a sign elsewhere passes
            // the character check but does not make the mask signed.
            return maskArray[0].StartsWith(char.ToString(PositivePrefix)) || maskArray[0].StartsWith(char.ToString(NegativePrefix));
        }

        private void CalculateDecimalPlaces(string tempMask)
        {
            // Only lowercase 'n' is counted, so callers lower-case the mask part first.
            m_decimalPlaces = 0;
            foreach (char c in tempMask)
            {
                if (c.Equals(DigitPlaceHolder))
                    m_decimalPlaces++;
            }
        }
        
        private void CalculateIntergerPlaces(string tempMask)
        {
            m_integerPlaces = 0;
            foreach (char c in tempMask)
            {
                if (c.Equals(DigitPlaceHolder))
                    m_integerPlaces++;
            }
        }

        // Checks whether a string only contains characters listed in a char array
        private static bool IsStringContaingOnlyTheseChars(string stringToCheck, char[] charsToCheck)
        {
            // The comparison is case-sensitive, and an empty string returns true.
            foreach (char c in stringToCheck)
            {
                bool found = false;
                foreach (char t in charsToCheck)
                {
                    if (c == t)
                        found = true;
                }
                if (!found)
                    return false;
            }
            return true;
        }

        // Returns a '{0:nnn.nnn}'Format string
        private static string GetFormatString(int paramNumber, int integerDigits, int decimalDigits)
        {
            // Example (0, 3, 2) yields '{0:000.00}'; the '0' digits force leading and trailing
            // zeros, so 12.5 formats as '012.50' and each place sits at a fixed index from the
            // separator.
            string formatString = '{' + paramNumber.ToString(CultureInfo.InvariantCulture) + ":";
            int i;
            for (i = 0; i < integerDigits; i++)
                formatString += "0";
            formatString += ".";
            for (i = 0; i < decimalDigits; i++)
                formatString += "0";

            return formatString + '}';
        }

        private double GetMinValue(bool signed, int integerPlaces, int decimalPlaces)
        {
            double minValue = 0;
            if (MinValue != null)
                minValue = Convert.ToDouble(MinValue);
            // Unsigned masks never go below 0. Signed masks go no lower than the negative of the
            // largest mask value, such as -999.99 for 3 integer and 2 decimal places, unless
            // MinValue is higher.
            if (!signed)
                return Math.Max(minValue, 0);

            // Get the maximum value that can be specified in order to base the
            // base the maximum range bounds on the number of input mask places    
            double maxMaskValue = -GetMaxMaskValue(integerPlaces, decimalPlaces);
            return Math.Max(minValue, maxMaskValue);
        }

        private double GetMaxValue(int integerPlaces, int decimalPlaces)
        {
            double maxValue = 0;
            if (MaxValue != null)
                maxValue = Convert.ToDouble(MaxValue);

            // Get the maximum value that can be specified in order to base the
            // base the maximum range bounds on the number of input mask places
            double maxMaskValue = GetMaxMaskValue(integerPlaces, decimalPlaces);
            // The result is the smaller of MaxValue and the largest value the mask can hold.
            return Math.Min(maxValue, maxMaskValue);
        }

        private double GetMaxMaskValue(int integerPlaces, int decimalPlaces)
        {
            // Largest value for the given places: 10^3 - 10^-2 = 999.99 for 3 and 2; with no
            // decimal places it is 10^3 - 1 = 999.
            return (Math.Pow(10, integerPlaces < 0 ? -integerPlaces : integerPlaces) - Math.Pow(10, -decimalPlaces));
        }

        private bool HandleDoubleSpinAction(SpinButtonItem item)
        {  
            if (m_validMaskSet)
            {
                // The current value is formatted to the mask's fixed width so the adapt methods
                // can read single digits by position.
                var tmpVal = string.Format(CultureInfo.InvariantCulture, 
                    GetFormatString(0, m_integerPlaces, m_decimalPlaces), Value);               

                // A repeat of the same item within 100 ms keeps the current places and may move
                // them to a higher digit. Otherwise the big place restarts at -1 (a step of 1), or
                // at 0 (a step of 0.1) when there are no integer places, and the small place
                // restarts at the last decimal (0.01 for two decimals).
                if ((DateTime.Now - m_lastActionTime) < new TimeSpan(0, 0, 0, 0, 100) && item == m_lastAction)
                {
                    AdaptCurrenIncrementPlaces(item, tmpVal);
                }
                else
                {
                    m_currentBigIncrementPlace = m_integerPlaces > 0 ? -1 : 0;
                    m_currentSmallIncrementPlace = m_decimalPlaces;
                }


                double newVal;
                try
                {
                    newVal = CalculateCurrentVal(item);
                }
                catch (InvalidEnumArgumentException)
                {
                    // An unexpected item returns false so the base editor handles it.
                    return false;
                }

                // Writing back through the format string rounds the result to the mask's decimal
                // places.
                Value = Convert.ToDouble(string.Format(CultureInfo.InvariantCulture, GetFormatString(0, m_integerPlaces, m_decimalPlaces), newVal), CultureInfo.InvariantCulture);
                m_lastActionTime = DateTime.Now;
                m_lastAction = item;
            }

            // Returns true even when the mask is invalid and nothing changed, so the base spin
            // stays suppressed.
            return true;
        }        

        private void AdaptCurrenIncrementPlaces(SpinButtonItem item, string tmpVal)
        {
            int decimalSeperatorIndex = tmpVal.IndexOf(DecimalSeperator);
            // Without a separator, as when the mask has no decimal places, the index of the last
            // character is used instead.
            if (decimalSeperatorIndex == -1)
                decimalSeperatorIndex = tmpVal.Length - 1;

            switch (item)
            {
                case SpinButtonItem.PreviousItem:
                case SpinButtonItem.NextItem:
                    AdaptSmallIncrementPlace(decimalSeperatorIndex, tmpVal);
                    break;                
                case SpinButtonItem.Last:
                case SpinButtonItem.First:
                    AdaptBigIncrementPlace(decimalSeperatorIndex, tmpVal);
                    break;                
            }
        }

        private void AdaptBigIncrementPlace(int decimalSeperatorIndex, string tmpVal)
        {
            // An offset that would reach index 0 or before is reset to point at index 0, keeping
            // the lookup below inside the string.
            if ((decimalSeperatorIndex + m_currentBigIncrementPlace <= 0))
            {
                m_currentBigIncrementPlace = -decimalSeperatorIndex;
            }

            // When the digit at the big place reads '0' and is not the leftmost integer place, the
            // place moves one digit left before this step is computed. Example: '090.00' at place
            // -1 shows '0' in the units digit, so this press adds 10 instead of 1.
            if ((tmpVal[decimalSeperatorIndex + m_currentBigIncrementPlace] == '0') &&
                        (decimalSeperatorIndex + m_currentBigIncrementPlace > decimalSeperatorIndex - m_integerPlaces))
            {
                m_currentBigIncrementPlace--;
            }
        }

        private void AdaptSmallIncrementPlace(int decimalSeperatorIndex, string tmpVal)
        {
            // When the digit at the small place reads '0', is not the leftmost integer place and
            // does not follow '-', the step moves one digit left. Example: '013.00' at place 2
            // moves to place 1, so this press adds 0.1 instead of 0.01.
            if ((tmpVal[decimalSeperatorIndex + m_currentSmallIncrementPlace] == '0') &&
                                        (decimalSeperatorIndex + m_currentSmallIncrementPlace > decimalSeperatorIndex - m_integerPlaces) &&
                                        (tmpVal[decimalSeperatorIndex + m_currentSmallIncrementPlace - 1] != NegativePrefix))
            {
                m_currentSmallIncrementPlace--;
                // Offset 0 is the separator itself, so the place moves on to -1, the units digit.
                if ((m_currentSmallIncrementPlace == 0) && (decimalSeperatorIndex + m_currentSmallIncrementPlace > 0))
                {
                    m_currentSmallIncrementPlace--;
                }
            }
        }

        private double CalculateCurrentVal(SpinButtonItem item)
        {
            // Bounds are recomputed on each step from the mask and from Min/MaxValue.
            double maxValue = GetMaxValue(m_integerPlaces, m_decimalPlaces);
            double minValue = GetMinValue(m_signed, m_integerPlaces, m_decimalPlaces);            

            double smallIncrement = CalculateSmallInc();
            double bigIncrement = Math.Pow(10, -(m_currentBigIncrementPlace + 1));

            double newVal = Convert.ToDouble(Value);
            switch (item)
            {
                case SpinButtonItem.NextItem:
                    newVal -= smallIncrement;
                    break;
                case SpinButtonItem.PreviousItem:
                    newVal += smallIncrement;
                    break;
                case SpinButtonItem.First:
                    newVal -= bigIncrement;
                    break;
                case SpinButtonItem.Last:
                    newVal += bigIncrement;
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }

            // Results out of range are clamped to the nearest bound rather than discarded, unlike
            // on the integer path.
            if (newVal > maxValue)
                newVal = maxValue;
            else if (newVal < minValue)
                newVal = minValue;

            return newVal;
        }

        private double CalculateSmallInc()
        {
            double smallIncrement = 0;
            // A place p of 0 or more gives 10^-p (2 gives 0.01); p below 0 gives 10^-(p+1) (-2
            // gives 10), so places 0 and -1 both give 1.
            if ((m_currentSmallIncrementPlace < 0))
            {
                smallIncrement = Math.Pow(10,-(m_currentSmallIncrementPlace + 1));
            }
            else if ((m_currentSmallIncrementPlace >= 0))
            {
                smallIncrement = Math.Pow(10, -m_currentSmallIncrementPlace);
            }
            // A larger Increment overrides the digit-based step: Increment 0.5 replaces a 0.01
            // step but not a 1 step.
            if (m_increment > smallIncrement)
            {
                smallIncrement = m_increment;
            }
            return smallIncrement;
        }

        private bool HandleIntegerSpinAction(SpinButtonItem item)
        {
            int val = Convert.ToInt32(Value);
            int newVal;
            // Integer steps are fixed at 1 and 10 and ignore Increment.
            switch (item)
            {
                case SpinButtonItem.NextItem:
                    newVal = (val - 1);
                    break;
                case SpinButtonItem.PreviousItem:
                    newVal = (val + 1);
                    break;
                case SpinButtonItem.First:
                    newVal = (val - 10);
                    break;
                case SpinButtonItem.Last:
                    newVal = (val + 10);
                    break;
                default:
                    return false;
            }
            // With an invalid mask the bounds come straight from MaxValue and MinValue instead of
            // the mask.
            var maxValue = m_validMaskSet ? (int)GetMaxValue(m_integerPlaces, m_decimalPlaces) : Convert.ToInt32(MaxValue);
            var minValue = m_validMaskSet ? (int)GetMinValue(m_signed, m_integerPlaces, m_decimalPlaces) : Convert.ToInt32(MinValue);
            // A step that would leave the range is dropped, not clamped: from 995 with a maximum
            // of 999, PageUp (+10) leaves 995 unchanged.
            if (newVal >= minValue && newVal <= maxValue)
                Value = newVal;
            return true;
        }

        /// <summary>
        /// Tells Windows that we want to receive character messages
        /// in addition to the standard ones.
        /// </summary>
        /// <param name="m">Windows message.</param>
        private void WmGetDlgCode(ref Message m)
        {
            // Going through long avoids the overflow check of a direct IntPtr-to-int conversion in
            // a 64-bit process; the upper bits are dropped.
            m.Result = (IntPtr)((int)(long)m.Result | DlgcWantchars);
        }
        #endregion Private methods
    }
}
