namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Result of a sample identifier comparison.
    /// </summary>
    public enum ESampleIdentifierCompareStates
    {
        /// <summary>
        /// Not compared.
        /// </summary>
        eNotCompared = 0,

        /// <summary>
        /// Match.
        /// </summary>
        eMatch = 1,

        /// <summary>
        /// Mismatch.
        /// </summary>
        eMismatch = 2
    }
}
