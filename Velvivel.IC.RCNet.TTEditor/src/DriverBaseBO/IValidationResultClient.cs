namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Methods of the business object to support validation messages
    /// </summary>
    public interface IValidationResultClient
    {
        /// <summary>
        /// Tells the business object that validation results are ready to be reported.
        /// </summary>
        void NotifyValidationResults();
    }
}
