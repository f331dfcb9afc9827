using System.Globalization;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class NumberValue
    {
        /// <summary>
        /// Only the field matching the constructor is set; the other one reads 0.
        /// </summary>
        private readonly int myInt;
		private readonly double myDouble;

        public NumberValue(int number)
        {
            myInt = number;
        }

        public NumberValue(double number)
        {
            myDouble = number;
        }

        /// <summary>
        /// Get number as integer
        /// </summary>
        /// <returns>integer value</returns>
        public int intValue() { return myInt; }

        /// <summary>
        /// Get number as double
        /// </summary>
        /// <returns>double value</returns>
        public double doubleValue() { return myDouble; }

    }
	
	/// <summary>
    /// Validation/Initialize a number according to it's type.
    /// </summary>
    public class VNumber
    {
        private readonly NumberValue myNumberValue;

        public VNumber( string number)
        {
            double d;
            int i;

            // Integer is tried first so that integer text like "5" is stored as int.
            if( int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ) {
                myNumberValue = new NumberValue(i);
                return;
            }

            if( double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ) {               
                myNumberValue = new NumberValue(d);
                return;
            }
             
            // Reached only when double parsing fails. This parse uses the current culture, unlike
            // the invariant double parse.
            if( int.TryParse(number, out i) ) {
                myNumberValue = new NumberValue(i);
                return;
            } 

            // Text that parses as neither, including null, becomes int 0.
            myNumberValue = new NumberValue(0);
            return;
        }

        /// <summary>
        /// Set number using double
        /// </summary>
        /// <param name="number">double</param>
        public VNumber(double number )
        {
            myNumberValue = new NumberValue(number);
        }

        /// <summary>
        /// Set number using integer
        /// </summary>
        /// <param name="number">integer</param>
        public VNumber(int number)
        {
            myNumberValue = new NumberValue(number);
        }

        /// <summary>
        /// Accepts every value; the argument is not inspected.
        /// </summary>
        public bool valid(DBMValueIF value)
        {
            return true;
        }

        // /// <summary>
        // /// Returns the error code sent .
        // /// </summary>
        // /// <returns>integer</returns>
        public int getErrorID()
        {
            return 1;
        }

        // /// <summary>
        // /// Returns the validation error messages.
        // /// </summary>
        // /// <returns>Error Message</returns>
        public string getErrorParam()
        {
            return "ERROR";
        }

        public NumberValue getNumberValue() { return myNumberValue; } 
    
    }

}
