namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Business Objects that implement IDataErrorInfoSet allow for manipulation of 
    /// overall error text from outside the object.
    /// </summary>
    public interface IDataErrorInfoSet
    {
        /// <summary>
        /// Sets the the overall error text.
        /// </summary>
        /// <param name="OverallError">The string to assign to OverallError.</param>
        void SetDataOverallError(string OverallError);
        
        /// <summary>
        /// Set a property error message.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        /// <param name="PropertyError">The property error.</param>
        void SetDataPropertyError(string PropertyName, string PropertyError);
        
        /// <summary>
        /// Clear property and overall errors.
        /// </summary>
        void ClearErrors();
    }
}
