namespace Velvivel.IC.RCNet.Lumen
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// These are the property set enums that can be used to call into the Lumen plugin.
    /// </summary>
    public enum LumenDevicePropertySet
    {
        /// <summary>
        /// Gets the status of the Lumen plugin. Will report plugin still runnning, alarms, etc.
        /// This is of the type <see cref="Velvivel.IC.RCNet.Lumen.StatusDataType"/>
        /// </summary>
        StatusPluginType = 1,

        // Lumen Properties
        /// <summary>
        /// Gets or sets whether the UV lamp is on or off.
        /// </summary>
        UVLampOnOff = 701,

        /// <summary>
        /// Gets or sets whether the VIS lamp is on or or.
        /// </summary>
        VISLampOnOff = 702,

        /// <summary>
        /// Gets or sets the intensity level for the primary methods.
        /// </summary>
        IntensityLevel = 703,

        /// <summary>
        /// Gets or sets the duration (msec) that the Lumen CCD chip integrates between having its pixels cleared and being read out.
        /// </summary>
        IntegrationDuration = 704,

        /// <summary>
        /// The type of spectra being acquired.
        /// </summary>
        SpectrumType = 705,

        /// <summary>
        /// Used to access the IVirgoConfiguration element
        /// </summary>
        ConfigurationObject = 600

    }
}
