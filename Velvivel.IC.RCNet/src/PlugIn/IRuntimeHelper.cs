/*
 * Exposes a plug-in's runtime state: elapsed and total runtime, whether control is allowed, and a
 * tooltip; StatusPropertyChanged passes the name of a status property that changed.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    public interface IRuntimeHelper
    {
        #region Public Properties and Indexers

        double ElapsedRuntime
        {
            get; 
        }

        bool IsControlAllowed
        {
            get; 
        }

        double Runtime
        {
            get; 
        }

        string Tooltip
        {
            get; 
        }
        #endregion Public Properties and Indexers

        #region Public Methods

        void StatusPropertyChanged(string ePropertyName);

        #endregion Public Methods
    }
}
