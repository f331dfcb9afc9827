/*
 * Wraps a text identifier string, trimming stray outer spaces on creation and logging the call
 * stack that supplied them.
 */
using System;

namespace Velvivel.IC.Lumen.Utility
{
    [Serializable]
    class TID : ICloneable
    {
        private string textID;

        public TID(string textID)
        {
            this.textID = textID;
        }

        public TID()
        {
        }

        public string getRef()
        {
            return textID;
        }

        public static TID getID(string refStr)
        {
            refStr = trimAndDebug(refStr);
            return new TID(refStr);
        }

        private static string trimAndDebug(string refStr)
        {
            // Only a space at either end triggers this, and Trim then removes other outer
            // whitespace too, so " A1" becomes "A1" while a string that starts with a tab and ends
            // in a letter is left as is.
            if (null != refStr && refStr.Length > 0 && (refStr[0] == ' ' || refStr[refStr.Length - 1] == ' '))
            {
                string st = "\t\t" + Environment.StackTrace + "\n";
                Debug.GetInstance().Log(Debug.LogLevel.Info, "TID: '" + refStr
                                                             + "' contains blanks at begin or at end, called from:\n"
                                                             + st);
                refStr = refStr.Trim();
            }
            return refStr;
        }

        public static TID getUncheckedID(string varRefStr)
        {
            return getID(varRefStr);
        }

        /// <summary>
        /// A null argument compares against the empty string, so a TID with empty text equals null;
        /// a non-TID argument makes the cast throw.
        /// </summary>
        public bool equals(object obj)
        {
            string thisRef = "";
            string otherRef = "";
            thisRef = getRef();
            if (null != obj)
                otherRef = ((TID)obj).getRef();

            return thisRef.Equals(otherRef);
        }

        public int hashCode()
        {
            // A null text hashes to 0.
            return null != textID ? textID.GetHashCode() : 0;
        }

        public object Clone()
        {
            TID nTid = null;
            try
            {
                nTid = this;
            }
            catch (Exception)
            {
            }
            nTid.textID = textID;
            return nTid;
        }
    }
}
