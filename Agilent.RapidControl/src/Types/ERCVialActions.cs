namespace Agilent.RapidControl.Types
{
    using System;

    /// <summary>
    /// Vial actions of the tray UI.
    /// </summary>
    [Obsolete("The TrayUI interfaces have been depreciated.")]
    public enum ERCVialActions
    {
        /// <summary>
        /// Vial clicked.
        /// </summary>
        eVialClick = 1,

        /// <summary>
        /// Run vial.
        /// </summary>
        eRunVial = 2,

        /// <summary>
        /// Open data.
        /// </summary>
        eOpenData = 3,

        /// <summary>
        /// Open method.
        /// </summary>
        eOpenMethod = 4,

        /// <summary>
        /// Open pretreatment.
        /// </summary>
        eOpenPretreat = 5
    }
}
