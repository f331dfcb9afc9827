namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    #endregion using

    /// <summary>
    /// Interface that is used to performing resolution in the method editor. These methods will be called before the method is started.
    /// </summary>
    internal interface IUnifiedMethodResolution
    {
        /// <summary>
        /// Method called as the method is being resolved before execution. This is used so that the method can be updated and
        /// determined whether it is valid to run.
        /// </summary>
        /// <param name="xmlUnifiedMethodSettings">XML serialized unified method object</param>
        void ResolveUnifiedMethod(string xmlUnifiedMethodSettings);
    }
}
