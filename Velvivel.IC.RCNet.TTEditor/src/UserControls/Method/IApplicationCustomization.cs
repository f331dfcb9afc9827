namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Platform flags that turn editor and runtime features on or off; all members are read-only.
    /// </summary>
    public interface IApplicationCustomization
    {
        /// <summary>
        /// Returns if the additional wavelength spectrum trace is supported.
        /// </summary>
        bool FLDSpectraEnabled { get; }

        /// <summary>
        /// Returns if the additional wavelength 3D scan trace is supported.
        /// </summary>
        bool FLD3DScanEnabled { get; }

        /// <summary>
        /// Returns if the additional wavelength spectrum trace is supported.
        /// </summary>
        bool VWDScanEnabled { get; }

        /// <summary>
        /// Returns if the run recovery is supported.
        /// </summary>
        bool RunRecoveryEnabled { get; }

        /// <summary>
        /// Returns if overlapped injection is supported.
        /// </summary>
        bool OverlappedInjectionSupported { get; }

        /// <summary>
        /// Types of licop files for this platform.
        /// </summary>
        LicopTypeEnum LicopType { get; }

        /// <summary>
        /// Returns if the device name is editable.
        /// </summary>
        bool IsDisplayNameEditable { get; }

        /// <summary>
        /// Returns if 3D data will be saved with full spectrum resolution.
        /// When this is set to 'true' the option for a user configurable
        /// spectral resolution will not be available.
        /// </summary>
        bool OnlyFullSpectraSupported { get; }

        /// <summary>
        /// Returns if extending the device run until the end of raw data since
        /// a specific obscure device is delivering more raw data after the STOP event.
        /// </summary>
        bool ExtendDeviceRunUntilEndOfRawData { get; }

        /// <summary>
        /// Returns if the amplitude scale factor and the signal data unit are configurable.
        /// </summary>
        bool SignalDataUnitsConfigurable { get; }

        /// <summary>
        /// Returns if the traditional sample extensions are supported.
        /// </summary>
        bool SampleExtensionsSupported { get; }

        /// <summary>
        /// Returns if the default tray UI context menu entries are supported.
        /// </summary>
        bool ShowDefaultTrayUIContextMenuEntries { get; }

        /// <summary>
        /// Returns if multiple spectra per device are supported.
        /// </summary>
        bool MultipleSpectraPerDeviceSupported { get; }

        /// <summary>
        /// Returns if wellplate information will be shown in diagnostic items.
        /// </summary>
        bool ShowWellplateInformationAsDiagItems { get; }

        /// <summary>
        /// Returns if clustering is supported.
        /// </summary>
        bool ClusteringSupported { get; }

        /// <summary>
        /// Returns if visualization is only supported at integral spectra wavelengths.
        /// </summary>
        bool OnlyIntegralSpectraWavelengthsSupported { get; }

        /// <summary>
        /// Returns diagnostics functionality is enabled.
        /// </summary>
        bool DiagnosticsEnabled { get;}

        /// <summary>
        /// Returns if Hide Show Method In Dashboard Menu is present in the Dashboard menu.
        /// </summary>
        bool HideShowMethodInDashboardMenu { get; }

        /// <summary>
        /// Returns arrangement mode for dashboard plugin result Displays
        /// </summary>
        DashboardPluginArrangementModeEnum DashboardPluginArrangementMode { get; }

        /// <summary>
        /// Returns if schema validation is enabled. 
        /// This has a performance impact.
        /// </summary>
        bool SchemaValidationEnabled { get; }
        
        /// <summary>
        /// Returns if the recorded device signals are displayed combined with the current data in the monitor plugin.
        /// </summary>
        bool RDFeaturesSupported { get; }

        /// <summary>
        /// The monitor time axis is reset when the device changes to RUNNING.
        /// </summary>
        bool ResetMonitorTimeOnStartRecord { get; }

        /// <summary>
        /// The monitor start marker is combined with the StartRecord event to indicate where the recording starts.
        /// </summary>
        bool SetMonitorStartMarkerOnStartRecord { get; }

        /// <summary>
        /// Returns if the UI shall be show and be editable for the start time of the correlated fraction traces.
        /// </summary>
        bool ShowFractionStartLocationUI { get; }

        /// <summary>
        /// Selects loading through an assembly load context.
        /// </summary>
        bool UseAssemblyLoadContext { get; }
        
        /// <summary>
        /// Injection volume is no longer supported in method, hide it from user
        /// </summary>
        bool HideInjectionVolumeInMethodUI { get; }

        // Whether the StopTime of the companion method can be edited by the user (EditStopTimePlugin)
        bool IsStopTimeEditable { get; }
        
        /// <summary>
        /// Enables feature set for manual Chemstation runs where the acquisition targets the MWD/ DAD
        /// </summary>
        bool EnableSpecialFcHandlingForChemStation { get; }
    }
}
