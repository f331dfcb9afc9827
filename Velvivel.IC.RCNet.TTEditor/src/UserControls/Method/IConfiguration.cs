/*
 * Root of a configuration tree. It ties one configuration to its BO service, service provider,
 * container and device capability, and exposes separate trace lists for aux, chrom, monitor,
 * spectra, spectra monitor, expected and diag traces. Beyond naming and module identity, it offers
 * temporary cloning, defaulting, initialization, validation, a consistency check and XML
 * round-tripping.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfiguration : IConfigPart, IBusinessObjectWithDefault, IReportableBusinessObjectRoot
    {
        IBOService Service { get; }
        IServiceProvider ServiceProvider { get; }
        IConfigContainerBase Container { get; }

        IDeviceCapability DeviceCapability { get; }

        /// <summary>
        /// Hides the inherited Default, so callers get an IConfiguration without a cast.
        /// </summary>
        new IConfiguration Default { get; }

        string DisplayName { get; set; }

        string SerialNumber { get; set; }

        string ModuleType { get; set; }

        /// <summary>
        /// user-friendly literal for ModuleType
        /// </summary>
        string ModuleDisplayType { get; set; }

        int MaxTimeTableEntries { get; }

        IReadOnlyBindingList<IConfigSignalProperties> AuxTraces { get; }
        IReadOnlyBindingList<IConfigSignalProperties> ChromTraces { get; }
        IReadOnlyBindingList<IConfigSignalProperties> MonitorTraces { get; }
        IReadOnlyBindingList<IConfigSpectrumProperties> SpectraTraces { get; }
        IReadOnlyBindingList<IConfigSpectrumProperties> SpectraMonitorTraces { get; }
        IReadOnlyBindingList<IConfigExpectedTracesProperties> ExpectedTraces { get; }
        IReadOnlyBindingList<IConfigDiagTraceProperty> DiagTraceProperties { get; }
        
        IConfiguration CreateTemporaryClone();

        void SetDefaults();

        void Initialize();

        void NotifyCapabilityChange();

        /// <summary>
        /// Returns every error as a list, while IsConfigConsistent below reports only a bool.
        /// </summary>
        List<BOValidationError> Validate();

        bool IsConfigConsistent();

        /// <summary>
        /// Takes plain IDiagTraceProperty items, whose four properties are all settable; the
        /// overload below takes IConfigDiagTraceProperty items instead.
        /// </summary>
        void UpdateDiagTraces(IEnumerable<IDiagTraceProperty> diagSignalProperties);
        
        void UpdateDiagTraces(IEnumerable<IConfigDiagTraceProperty> diagSignalProperties);

        string Serialize();
        void Deserialize(string xml);
    }
}
