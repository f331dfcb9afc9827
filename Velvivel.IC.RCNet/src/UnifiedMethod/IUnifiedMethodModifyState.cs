namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    #endregion

    /// <summary>
    /// Interface used to allow the method editor to check to see if the object is dirty.
    /// </summary>
    internal interface IUnifiedMethodModifyState
    {
        /// <summary>
        /// Indicate whether any of the data has changed.
        /// </summary>
        /// <returns>true CHANGED, else UNCHANGED</returns>
        bool IsDirty();

        /// <summary>
        /// Indicate whether the editor is in readonly mode.
        /// </summary>
        /// <param name="readOnly">true - set readonly, else false.</param>
        void SetReadOnlyMode(bool readOnly);
    }
}
