/*
 * Wraps a text identifier string used as a lookup key. getID and getUncheckedID both pass the
 * string through trimAndDebug, which logs a stack trace and strips surrounding whitespace when it
 * finds a space at either end. Equality and hashing go by the wrapped string.
 */
using System;

using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	[Serializable()]
	public class TID : System.ICloneable
	{
        private static long serialVersionUID = -6458671279582130699L;

		private String textID;

		public TID(String textID)
		{
			this.textID = textID;
		}

		public TID()
		{
		}

		public string getRef()
		{
			return this.textID;
		}

		public static TID getID(String refStr)
		{
            refStr = trimAndDebug(refStr);
            return new TID(refStr);
		}

        private static string trimAndDebug(String refStr)
        {
            // Only the space character at either end is tested: ' A1' is logged with the caller's
            // stack and becomes 'A1', while '\tA1' passes untouched even though Trim would remove
            // the tab.
            if (refStr != null && refStr.Length > 0 && (refStr[0] == ' ' || refStr[refStr.Length - 1] == ' '))
            {		
                String stackNote = "\t\t" + Environment.StackTrace + "\n";
                Debug.GetInstance().Log(1, 
                    "TID: '" + refStr + "' contains blanks at begin or at end, called from:\n" + stackNote);
                refStr = refStr.Trim();
            }

            return refStr;
        }

		public static TID getUncheckedID(String varRefStr)
		{
			return getID(varRefStr);
		}



		public bool equals(Object obj)
		{
            String refStr = "";
            String refStrCmp = "";

            refStr = this.getRef();
			if (obj != null)
			{
                refStrCmp = ((TID) obj).getRef();
			}
            return refStr.Equals(refStrCmp);
		}

		public int hashCode()
		{
            return (textID != null ? textID.GetHashCode() : 0);
		}

		public object Clone()
		{
			TID result = null;

			try
			{
				result = this;
			}
			catch (Exception)
			{
			}
            result.textID = this.textID;

		    return result;
		}

       
	}
}
