using System.Collections;
using System.Text;


namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{

    /// <summary>
    /// This class supplies the IDataErrorInfo implementation in the BOs, because BOs are used in other projects
    /// </summary>
    public class DataErrorInfoHelper
    {

        /// <summary>
        /// The errors
        /// </summary>
        private readonly Hashtable m_PropErrors = new Hashtable();

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public string Error { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the value associated with the specified property.
        /// </summary>
        /// <value></value>
        public string this[string columnName]
        {
            get
            {
                // Returns null for a property with no error, because a Hashtable indexer returns
                // null for a missing key. It does not return an empty string.
                return (string)m_PropErrors[columnName];
            }
        }

        /// <summary>
        /// Clears the errors.
        /// </summary>
        public void Clear()
        {
            Error = string.Empty;
            m_PropErrors.Clear();
        }

        /// <summary>
        /// Sets the data overall error.
        /// </summary>
        /// <param name="OverallError">The overall error.</param>
        public void SetDataOverallError(string OverallError)
        {
            Error = OverallError;
        }

        /// <summary>
        /// Sets the data property error.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        /// <param name="PropertyError">The property error.</param>
        public void SetDataPropertyError(string PropertyName, string PropertyError)
        {
            // A null or empty error clears the entry for that property instead of storing an empty
            // value.
            if(!string.IsNullOrEmpty(PropertyError))
            {
                m_PropErrors[PropertyName] = PropertyError;
            }
            else
            {
                m_PropErrors.Remove(PropertyName);
            }

            // The overall Error is rebuilt from all property errors on every call. Any text set
            // through SetDataOverallError is overwritten here.
            Error = string.Empty;

            if(m_PropErrors.Count > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach(string error in m_PropErrors.Values)
                {
                    // Duplicate messages are skipped with a substring test on the text built so
                    // far. For example, "Too low" is dropped if "Value too low" is already
                    // present. The order follows Hashtable enumeration, not insertion order.
                    if(error.Length > 0 && !stringBuilder.ToString().Contains(error))
                    {
                        stringBuilder.Append(error + ", ");
                    }
                }
                // Removes the trailing ", " left after the last message. At least one message is
                // always appended here, because only non-empty errors are stored.
                stringBuilder.Remove(stringBuilder.Length - 2, 2);

                Error = stringBuilder.ToString();
            }
        }
    }
}
