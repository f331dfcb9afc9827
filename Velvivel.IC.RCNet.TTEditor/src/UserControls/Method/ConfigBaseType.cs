/*
 * Holds the editable configuration of one device module: its names, serial number and module type,
 * plus bound lists of chromatogram, auxiliary, monitor, expected, spectrum, async-result and
 * diagnostic traces. On initialisation and on each capability change, UpdateConfigCapabilities has
 * an overridable hook fill temporary lists from the device capabilities and copies them into the
 * bound lists. It then adds async result entries plus one fixed diagnostic-run entry, and appends
 * the user's diagnostic traces to the auxiliary and monitor lists. Cloning, module-type switching,
 * serialisation and reporting are passed to the container through optional interfaces that are
 * checked at call time. Validate runs the overridable consistency check and writes each error back
 * onto the object that caused it.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class ConfigBaseType : ConfigPart, IConfiguration
    {
        #region private fields

        /// <summary>
        /// Auxiliary traces come from the capabilities, and InternalUpdateDiagTraces appends
        /// diagnostic traces to them; outside code sees only the read-only view.
        /// </summary>
        private readonly BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties> m_auxTraces =
            new BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties>();

        /// <summary>
        /// This container is asked for the service provider, resource mapper, reports, and the
        /// optional clone, serialise and module-type interfaces.
        /// </summary>
        private readonly IConfigContainerBase m_container;

        private readonly BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties> m_chromTraces
            = new BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties>();

        private readonly DeviceCapabilityBaseType m_deviceCapability;

        private readonly BindingListWithReadOnlyInterface<ConfigExpectedTracesProperties, IConfigExpectedTracesProperties>
            m_expectedTraces =
                new BindingListWithReadOnlyInterface<ConfigExpectedTracesProperties, IConfigExpectedTracesProperties>();

        /// <summary>
        /// These are the diagnostic traces chosen by the user. They are not rebuilt from
        /// capabilities, and every capability update copies them into the auxiliary and monitor
        /// lists.
        /// </summary>
        private readonly BindingListWithReadOnlyInterface<DiagTraceProperty, IConfigDiagTraceProperty>
            m_diagTraceProperties = new BindingListWithReadOnlyInterface<DiagTraceProperty, IConfigDiagTraceProperty>();

        private readonly BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties> m_monitorTraces
            = new BindingListWithReadOnlyInterface<ConfigSignalProperties, IConfigSignalProperties>();

        private readonly ResourceMapper m_resourceMapper;

        private readonly
            BindingListWithReadOnlyInterface<ConfigSpectrumProperties, IConfigSpectrumProperties> m_spectraMonitorTraces
                =
                new BindingListWithReadOnlyInterface<ConfigSpectrumProperties, IConfigSpectrumProperties>();

        private readonly BindingListWithReadOnlyInterface<ConfigSpectrumProperties, IConfigSpectrumProperties>
            m_spectraTraces = new BindingListWithReadOnlyInterface<ConfigSpectrumProperties, IConfigSpectrumProperties>();

        private readonly BindingListWithReadOnlyInterface<ConfigAsyncResultInfo, IAsyncResultConfigInfo>
            m_asyncResultTraces =
                new BindingListWithReadOnlyInterface<ConfigAsyncResultInfo, IAsyncResultConfigInfo>();

        private string m_displayName;

        /// <summary>
        /// Set by UpdateMaxTimeTableEntries on initialisation and capability change, not by the
        /// user.
        /// </summary>
        private int m_maxTimeTableEntries;

        private string m_moduleDisplayType;

        private string m_moduleType;

        private string m_serialNumber;

        #endregion

        #region properties

        public IServiceProvider ServiceProvider
        {
            get { return m_container.ServiceProvider; }
        }

        public IConfigContainerBase Container
        {
            get { return m_container; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            // Setters here raise PropertyChanged only when the string differs by value, so
            // assigning the same text is silent.
            set
            {
                if (m_displayName != value)
                {
                    m_displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set
            {
                if (m_serialNumber != value)
                {
                    m_serialNumber = value;
                    OnPropertyChanged("SerialNumber");
                }
            }
        }

        public string ModuleType
        {
            get { return m_moduleType; }
            // The order of steps matters. The container may replace this object or update it
            // first, then the capability check runs, and only after that is the field stored and
            // the change raised.
            set
            {
                if (m_moduleType != value)
                {
                    IConfigContainerModuleTypeChangeSupport sup = Container as IConfigContainerModuleTypeChangeSupport;
                    // The container must support module type changes even for infrastructure data,
                    // or any real change throws here.
                    if (sup == null)
                    {
                        throw new InvalidCastException(
                            "Cannot cast the current Container to IConfigContainerModuleTypeChangeSupport");
                    }

                    // For user configs the container may decide that the new type needs a
                    // different business object class; it exchanges the object and this instance
                    // returns without storing the value or raising PropertyChanged.
                    if (!ContainsInfrastructureData
                        && sup.IsBoTypeSwitchNecessaryForModuleType(this, value))
                    {
                        sup.ExchangeBoTypeForNewModuleType(this, value);
                        return;
                    }
                    if (!ContainsInfrastructureData)
                    {
                        // Infrastructure data skips the container, so for it the capabilities must
                        // already report the new type or the check below throws.
                        sup.UpdateModuleType(this, value);
                    }

                    // After the container update the capabilities must report exactly the
                    // requested type. Otherwise the setter throws and m_moduleType keeps its old
                    // value.
                    if (DeviceCapability.ModuleType != value)
                    {
                        throw new Exception("ModuleType mismatch between config and capabilities");
                    }

                    m_moduleType = value;
                    OnUpdateModuleDisplayType();

                    // The OnChangeModuleType hook runs only for a user config that has a default,
                    // not for infrastructure or default-less instances.
                    if (!ContainsInfrastructureData && !ContainsDataWithoutDefault)
                    {
                        // sollte nur im wahren Leben, nachdem die Struktur aufgebaut ist vorkommen
                        OnChangeModuleType();
                    }
                    OnPropertyChanged("ModuleType");
                }
            }
        }

        public string ModuleDisplayType
        {
            get { return m_moduleDisplayType; }
            set
            {
                if (m_moduleDisplayType != value)
                {
                    m_moduleDisplayType = value;
                    OnPropertyChanged("ModuleDisplayType");
                }
            }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public int MaxTimeTableEntries
        {
            get { return m_maxTimeTableEntries; }
            set
            {
                if (m_maxTimeTableEntries != value)
                {
                    m_maxTimeTableEntries = value;
                    OnPropertyChanged("MaxTimeTableEntries");
                }
            }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IReadOnlyBindingList<IConfigSignalProperties> ChromTraces
        {
            get { return m_chromTraces; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IReadOnlyBindingList<IConfigSignalProperties> AuxTraces
        {
            get { return m_auxTraces; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IReadOnlyBindingList<IConfigSignalProperties> MonitorTraces
        {
            get { return m_monitorTraces; }
        }

        [NoLimitCheck(true), IncludeIntoReport(false)]
        public IReadOnlyBindingList<IConfigExpectedTracesProperties> ExpectedTraces
        {
            get { return m_expectedTraces; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public IReadOnlyBindingList<IConfigSpectrumProperties> SpectraTraces
        {
            get { return m_spectraTraces; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public IReadOnlyBindingList<IConfigSpectrumProperties> SpectraMonitorTraces
        {
            get { return m_spectraMonitorTraces; }
        }

        /// <summary>
        /// Mutable inner list used by the update and serialisation code here; callers through
        /// IConfiguration get only the read-only view below.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        private BindingList<DiagTraceProperty> DiagTraceProperties
        {
            get { return m_diagTraceProperties.InnerList; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        IReadOnlyBindingList<IConfigDiagTraceProperty> IConfiguration.DiagTraceProperties
        {
            get { return m_diagTraceProperties; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IReadOnlyBindingList<IAsyncResultConfigInfo> AsyncTraces
        {
            get { return m_asyncResultTraces; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public IBOService Service
        {
            // Resolved through the capability root on every read, so it follows whatever
            // capability object this config was built with.
            get { return m_deviceCapability.Root.Service; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public DeviceCapabilityBaseType DeviceCapability
        {
            get { return m_deviceCapability; }
        }

        IDeviceCapability IConfiguration.DeviceCapability
        {
            get { return DeviceCapability; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public new ConfigBaseType Default
        {
            // The default passed to the constructor is read back through the base and cast; a base
            // default of another type would throw InvalidCastException here.
            get { return (ConfigBaseType) base.Default; }
        }

        IConfiguration IConfiguration.Default
        {
            get { return Default; }
        }

        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public ResourceMapper ResourceMapper
        {
            get { return m_resourceMapper; }
        }

        IContainerBase IBusinessObjectRoot.Container
        {
            get { return Container; }
        }

        #endregion

        protected ConfigBaseType(IConfigContainerBase configContainer, bool isInfrastructure,
                                 DeviceCapabilityBaseType deviceCapability, ConfigBaseType defaultData)
            :
                base(isInfrastructure, null, defaultData)
        {
            m_deviceCapability = deviceCapability;

            m_container = configContainer;
            // A container that supports it gets the concrete runtime type, so subclasses can get
            // type-specific resources; otherwise the generic mapper is used.
            IConfigContainerBase2 t = configContainer as IConfigContainerBase2;
            if (t != null)
            {
                m_resourceMapper = t.GetNewResourceMapper(GetType());
            }
            else
            {
                m_resourceMapper = m_container.GetNewResourceMapper();
            }

            // Each of the eight trace lists is registered here. A new list field would need its
            // own call to be handled like the others.
            RegisterNestedObjectList(m_auxTraces);
            RegisterNestedObjectList(m_chromTraces);
            RegisterNestedObjectList(m_monitorTraces);
            RegisterNestedObjectList(m_spectraTraces);
            RegisterNestedObjectList(m_spectraMonitorTraces);
            RegisterNestedObjectList(m_expectedTraces);
            RegisterNestedObjectList(m_diagTraceProperties);
            RegisterNestedObjectList(m_asyncResultTraces);
        }

        protected override void OnDisposing()
        {
            // Only a user config that has a default disposes that default, so the default's
            // lifetime is bound to its user config; infrastructure instances leave theirs alone.
            if (!ContainsInfrastructureData && !ContainsDataWithoutDefault && Default != null)
            {
                Default.Dispose();
            }

            base.OnDisposing();
        }

        protected override void OnInitialize()
        {
            // The base initialises first, then the trace lists are rebuilt from capabilities and
            // the time table limit is refreshed.
            base.OnInitialize();

            UpdateConfigCapabilities();
            UpdateMaxTimeTableEntries();
        }

        public new void Initialize()
        {
            base.Initialize();
        }

        //Die eigentlichen Checks
        private void CheckConfigConsistency(IValidationContext context, List<BOValidationError> errors)
        {
            OnCheckConfigConsistency(context, errors);
        }

        protected virtual void OnCheckConfigConsistency(IValidationContext context, List<BOValidationError> errors)
        {
        }

        //wird aufgerufen wenn die Capabilities neu eingelesen wurden (von der Instrument Sammlung)
        public new void NotifyCapabilityChange()
        {
            // After the base reacts to the new capabilities, the units are set up again.
            base.NotifyCapabilityChange();
            SetupUnits();
        }

        public IConfiguration CreateTemporaryClone()
        {
            // Clones are made only of user configs; infrastructure instances throw before the
            // container is asked.
            if (ContainsInfrastructureData)
            {
                throw new Exception("CreateTemporaryClone() not allowed on infrastructure instances");
            }

            IConfigContainerCloneSupport sup = Container as IConfigContainerCloneSupport;
            if (sup == null)
            {
                throw new Exception("Container doesn't implement IConfigContainerCloneSupport");
            }

            return sup.GetTemporaryConfigBoClone(this);
        }

        public void SetDefaults()
        {
            if (ContainsInfrastructureData)
            {
                throw new InvalidOperationException("SetDefaults() not supported on infrastructure configuration");
            }

            // Old errors are cleared before copying, and the copy goes through OnCopyFrom. Setting
            // ModuleType there can make the container exchange the object.
            ClearErrors();
            CopyFrom(Default);
        }

        protected virtual void OnChangeModuleType()
        {
        }

        protected virtual void OnUpdateModuleDisplayType()
        {
        }

        #region DiagTest

        /// <summary>
        /// Each incoming entry is turned into a fresh DiagTraceProperty with the factory, and only
        /// channel, interval, name and multiplier are copied. The list then goes through the
        /// BindingList overload.
        /// </summary>
        public void UpdateDiagTraces(IEnumerable<IDiagTraceProperty> diagSignalProperties)
        {
            BindingList<DiagTraceProperty> list = new BindingList<DiagTraceProperty>();
            foreach (IDiagTraceProperty ptr in diagSignalProperties)
            {
                DiagTraceProperty diagProp = CreateDiagSignalProperties(null, 0);
                diagProp.RawdataChannel = ptr.RawdataChannel;
                diagProp.SampleInterval = ptr.SampleInterval;
                diagProp.TraceName = ptr.TraceName;
                diagProp.YAxisMultiplier = ptr.YAxisMultiplier;
                list.Add(diagProp);
            }
            UpdateDiagTraces(list);
        }

        /// <summary>
        /// Same conversion as the overload above, for the configuration-side interface.
        /// </summary>
        public void UpdateDiagTraces(IEnumerable<IConfigDiagTraceProperty> diagSignalProperties)
        {
            BindingList<DiagTraceProperty> list = new BindingList<DiagTraceProperty>();
            foreach (IConfigDiagTraceProperty ptr in diagSignalProperties)
            {
                DiagTraceProperty diagProp = CreateDiagSignalProperties(null, 0);
                diagProp.RawdataChannel = ptr.RawdataChannel;
                diagProp.SampleInterval = ptr.SampleInterval;
                diagProp.TraceName = ptr.TraceName;
                diagProp.YAxisMultiplier = ptr.YAxisMultiplier;
                list.Add(diagProp);
            }
            UpdateDiagTraces(list);
        }

        public void UpdateDiagTraces(BindingList<DiagTraceProperty> diagTraces)
        {
            // The new diag traces replace the stored ones, and then all capability lists are
            // rebuilt. This lets the auxiliary and monitor lists pick up the changed diagnostic
            // channels.
            ListHelper.CopyFrom(DiagTraceProperties, diagTraces, CreateDiagSignalProperties);
            UpdateConfigCapabilities();
        }

        private void UpdateDiagTraces(IEnumerable<SerializerDiagTraceProperty> diagTraces)
        {
            // Chosen by OnCopyFromSerializer; it works like the BindingList overload but reads
            // serializer objects.
            ListHelper.CopyFromSerializer(DiagTraceProperties, diagTraces, CreateDiagSignalProperties);
            UpdateConfigCapabilities();
        }

        #endregion

        #region Configuration object access methods

        protected override void OnCapabilityChange()
        {
            base.OnCapabilityChange();
            // A capability change rebuilds the same derived state as OnInitialize does.
            UpdateConfigCapabilities();
            UpdateMaxTimeTableEntries();
        }

        public bool IsConfigConsistent()
        {
            // Runs a full Validate, so as a side effect the error marks on the objects are cleared
            // and set again.
            return Validate().Count == 0;
        }

        public string Serialize()
        {
            // Serialisation is done entirely by the container; this object only checks that the
            // container supports it.
            IConfigContainerDeSerializeSupport sup = Container as IConfigContainerDeSerializeSupport;
            if (sup == null)
            {
                throw new Exception("Container doesn't implement IConfigContainerDeSerializeSupport");
            }

            return sup.Serialize(this);
        }

        public void Deserialize(string xml)
        {
            IConfigContainerDeSerializeSupport sup = Container as IConfigContainerDeSerializeSupport;
            if (sup == null)
            {
                throw new Exception("Container doesn't implement IConfigContainerDeSerializeSupport");
            }
            sup.Deserialize(xml, this);
        }

        public List<BOValidationError> Validate()
        {
            List<BOValidationError> valErrors = new List<BOValidationError>();
            // A fresh context is made for every validation run, so no state carries over between
            // calls.
            IValidationContext c = new ValidationContext();
            CheckConfigConsistency(c, valErrors);
            // Errors are cleared after the checks run and before the new ones are written back, so
            // marks from earlier runs are removed.
            ClearErrors();

            //Error in Objekte zurückschreiben
            foreach (BOValidationError ve in valErrors)
            {
                // Every error must belong to this root. The first foreign one throws after
                // ClearErrors and any earlier write-backs, which leaves the marks partly updated.
                if (ve.RootObj != this)
                {
                    throw new Exception("Error in validation code (probably plausibility checks)");
                }

                // An error whose object cannot take error info is still returned in the list, but
                // nothing is marked for it.
                IDataErrorInfoSet set = ve.Obj as IDataErrorInfoSet;
                if (set != null)
                {
                    set.SetDataPropertyError(ve.Name, ve.Text);
                }
            }

            return valErrors;
        }

        /// <summary>
        /// The type and index arguments are ignored; these factories only match the creator
        /// signature that ListHelper.CopyFrom expects.
        /// </summary>
        private ConfigSignalProperties CreateConfigSignalProperties(Type t, int index)
        {
            return new ConfigSignalProperties(Root);
        }

        private ConfigExpectedTracesProperties CreateConfigExpectedTracesProperties(Type t, int index)
        {
            return new ConfigExpectedTracesProperties(Root);
        }

        private ConfigSpectrumProperties CreateConfigSpectraTracesProperties(Type t, int index)
        {
            return new ConfigSpectrumProperties(Root);
        }

        /// <summary>
        /// The hook fills empty temporary lists, and those are copied into the bound lists.
        /// InternalUpdateDiagTraces must come last, because the copies above would otherwise
        /// replace the diagnostic traces it appends.
        /// </summary>
        protected void UpdateConfigCapabilities()
        {
            BindingList<ConfigSignalProperties> chromTraces = new BindingList<ConfigSignalProperties>();
            BindingList<ConfigSignalProperties> auxTraces = new BindingList<ConfigSignalProperties>();
            BindingList<ConfigSignalProperties> monitorTraces = new BindingList<ConfigSignalProperties>();
            BindingList<ConfigExpectedTracesProperties> expectedTraces =
                new BindingList<ConfigExpectedTracesProperties>();
            BindingList<ConfigSpectrumProperties> spectraTraces = new BindingList<ConfigSpectrumProperties>();
            BindingList<ConfigSpectrumProperties> spectraMonitorTraces = new BindingList<ConfigSpectrumProperties>();

            OnUpdateConfigCapabilities(chromTraces, auxTraces, monitorTraces, spectraTraces, spectraMonitorTraces,
                                       expectedTraces);

            ListHelper.CopyFrom(m_chromTraces.InnerList, chromTraces, CreateConfigSignalProperties);
            ListHelper.CopyFrom(m_auxTraces.InnerList, auxTraces, CreateConfigSignalProperties);
            ListHelper.CopyFrom(m_monitorTraces.InnerList, monitorTraces, CreateConfigSignalProperties);
            ListHelper.CopyFrom(m_expectedTraces.InnerList, expectedTraces, CreateConfigExpectedTracesProperties);
            ListHelper.CopyFrom(m_spectraTraces.InnerList, spectraTraces, CreateConfigSpectraTracesProperties);
            ListHelper.CopyFrom(m_spectraMonitorTraces.InnerList, spectraMonitorTraces,
                                CreateConfigSpectraTracesProperties);

            // Async entries are rebuilt only when a capability is present. With three async
            // capabilities the list holds those three and then the diagnostic-run entry as the
            // fourth.
            IAsyncResultCapabilitySupport asCap = DeviceCapability;
            if (asCap != null)
            {
                var asyncTraces = new BindingList<ConfigAsyncResultInfo>();
                OnUpdateAsyncConfigInfo(asyncTraces, asCap.AsyncTraces);
                asyncTraces.Add(CreateDiagRunResultInfo());
                ListHelper.CopyFrom(m_asyncResultTraces.InnerList, asyncTraces, CreateAsyncResultConfigInfo);
            }

            // DiagTraces aktualisieren
            InternalUpdateDiagTraces();
        }

        private ConfigAsyncResultInfo CreateDiagRunResultInfo()
        {
            // This entry is built from fixed values in code rather than from the device's async
            // capability list.
            var ari = new AsyncResultCapabilityInfo(DeviceCapability.Root, "ADVANCED_RUN_INFORMATION", 50000, true, false, true);
            var cra = new ConfigAsyncResultInfo(this);
            cra.CopyFromCapabilities(ari);
            return cra;
        }

        // update der Config-Capability verwaltung als Folge einer Änderung der DiagTraces
        private void InternalUpdateDiagTraces()
        {
            // New diagnostic signals are numbered after the highest index in either list. With an
            // aux maximum of 5 and a monitor maximum of 7, the first diag trace gets 8 and the
            // next 9. Empty lists give -1, so numbering starts at 0.
            int auxMaxIdx = GetMaxSignalIndex(m_auxTraces);
            int monitorMaxIdx = GetMaxSignalIndex(m_monitorTraces);
            int maxIdx = auxMaxIdx > monitorMaxIdx ? auxMaxIdx : monitorMaxIdx;

            foreach (DiagTraceProperty t in DiagTraceProperties)
            {
                // The index grows once for each diag trace, even when it is skipped in both lists,
                // so gaps are possible. A trace added to both lists gets the same index in each.
                ++maxIdx;
                // A diag trace is not added to a list that already has a signal on the same raw
                // data channel.
                if (!IsRawDataChannelInSignalList(t.RawdataChannel, m_auxTraces))
                {
                    m_auxTraces.Add(CreateConfigSignalProperties(t, maxIdx));
                }
                if (!IsRawDataChannelInSignalList(t.RawdataChannel, m_monitorTraces))
                {
                    m_monitorTraces.Add(CreateConfigSignalProperties(t, maxIdx));
                }
            }
        }

        private ConfigSignalProperties CreateConfigSignalProperties(DiagTraceProperty diag, int signalIndex)
        {
            // Diagnostic signals are not collected, have no unit or detector, and are flagged as
            // diagnostic; channel, interval, name and multiplier come from the diag trace.
            ConfigSignalProperties conSigProps = CreateConfigSignalProperties(typeof (ConfigSignalProperties), 0);

            conSigProps.CollectTrace = false;
            conSigProps.CollectTraceSpecified = true;
            conSigProps.DetectorName = "";
            conSigProps.RawdataChannel = diag.RawdataChannel;
            conSigProps.SampleIntervalSpecified = true;
            conSigProps.SampleInterval = diag.SampleInterval;
            conSigProps.SignalIndex = signalIndex;
            conSigProps.SignalIndexSpecified = true;
            conSigProps.TraceName = diag.TraceName;
            conSigProps.TraceType = (int)SignalTypeEnum.Signal;
            conSigProps.TraceTypeSpecified = false;
            conSigProps.YAxisMultiplier = diag.YAxisMultiplier;
            conSigProps.YAxisUnit = UnitEnum.NoUnit;
            conSigProps.DiagnosticSignal = true;

            return conSigProps;
        }

        /// <summary>
        /// Returns -1 for an empty list, which makes the first appended diagnostic signal get index
        /// 0.
        /// </summary>
        private static int GetMaxSignalIndex(IEnumerable<IConfigSignalProperties> signalList)
        {
            int idx = -1;
            foreach (IConfigSignalProperties signal in signalList)
            {
                if (signal.SignalIndex > idx)
                {
                    idx = signal.SignalIndex;
                }
            }
            return idx;
        }

        private static bool IsRawDataChannelInSignalList(int rawDataChannel, IEnumerable<IConfigSignalProperties> signalList)
        {
            // A linear scan over a copied array; an empty list gives false.
            return Array.Exists(new List<IConfigSignalProperties>(signalList).ToArray(), signalProp => signalProp.RawdataChannel == rawDataChannel);
        }

        // für das GUI
        protected void UpdateMaxTimeTableEntries()
        {
            MaxTimeTableEntries = GetMaxTimeTableEntries();
        }

        /// <summary>
        /// Subclasses may override this; the base value is the capability's limit.
        /// </summary>
        protected virtual int GetMaxTimeTableEntries()
        {
            return DeviceCapability.MaxTimeTableEntries;
        }

        /// <summary>
        /// The base hook fills the chromatogram, auxiliary, monitor and expected lists from the
        /// root's capabilities. It leaves both spectrum lists empty, so they stay empty unless a
        /// subclass fills them.
        /// </summary>
        protected virtual void OnUpdateConfigCapabilities(IList<ConfigSignalProperties> chromTraces,
                                                          IList<ConfigSignalProperties> auxTraces,
                                                          IList<ConfigSignalProperties> monitorTraces,
                                                          IList<ConfigSpectrumProperties> spectraTraces,
                                                          IList<ConfigSpectrumProperties> spectraMonitorTraces,
                                                          IList<ConfigExpectedTracesProperties> expectedTraces)
        {
            foreach (SignalProperties cap in Root.DeviceCapability.ChromTraces)
            {
                ConfigSignalProperties t = new ConfigSignalProperties(Root);
                t.CopyFromDeviceCapabilities(cap);
                chromTraces.Add(t);
            }

            foreach (SignalProperties cap in Root.DeviceCapability.AuxTraces)
            {
                ConfigSignalProperties t = new ConfigSignalProperties(Root);
                t.CopyFromDeviceCapabilities(cap);
                auxTraces.Add(t);
            }

            foreach (SignalProperties cap in Root.DeviceCapability.MonitorTraces)
            {
                ConfigSignalProperties t = new ConfigSignalProperties(Root);
                t.CopyFromDeviceCapabilities(cap);
                monitorTraces.Add(t);
            }

            foreach (ExpectedTracesProperties traces in Root.DeviceCapability.ExpectedTraces)
            {
                ConfigExpectedTracesProperties trace = new ConfigExpectedTracesProperties(Root);
                trace.CopyFromDeviceCapabilities(traces);
                expectedTraces.Add(trace);
            }
        }

        protected virtual void OnUpdateAsyncConfigInfo(IList<ConfigAsyncResultInfo> asyncConfigInfos,
                                                       IList<IAsyncResultCapabilityInfo> asyncDevCapInfos)
        {
            // The position in the capability list becomes the zero-based queue index; the second
            // capability entry gets queue index 1.
            for (int i = 0; i < asyncDevCapInfos.Count; i++)
            {
                IAsyncResultCapabilityInfo aci = asyncDevCapInfos[i];
                ConfigAsyncResultInfo cra = CreateAsyncResultConfigInfo(typeof (ConfigAsyncResultInfo), i);
                cra.CopyFromCapabilities(aci);
                asyncConfigInfos.Add(cra);
            }
        }

        private ConfigAsyncResultInfo CreateAsyncResultConfigInfo(Type t, int index)
        {
            var ci = new ConfigAsyncResultInfo(Root) {QueueIndexZeroBased = index};
            return ci;
        }

        // Methoden für die Serialisierung / Deserialisierung

        protected override void OnCopyToSerializer(object serObj)
        {
            // Only user configs can be written; infrastructure instances throw before the base
            // copies anything.
            if (ContainsInfrastructureData)
            {
                throw new Exception("Infrastructure config can not be serialized");
            }

            base.OnCopyToSerializer(serObj);
            // Throws InvalidCastException if the serializer object is not of the matching type.
            SerializerConfigBaseType t = (SerializerConfigBaseType) serObj;

            t.DisplayName = DisplayName;
            t.SerialNumber = SerialNumber;
            t.ModuleType = ModuleType;
            t.ModuleDisplayType = ModuleDisplayType;
            t.DiagTraceProperties = ListHelper.CopyToSerializer<DiagTraceProperty, SerializerDiagTraceProperty>(
                DiagTraceProperties, true);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerConfigBaseType t = (SerializerConfigBaseType) serObj;

            // Infrastructure data takes its module type from the capabilities, so the capability
            // check in the ModuleType setter matches. Its display name goes through the resource
            // mapper instead of being taken as stored.
            if (ContainsInfrastructureData)
            {
                // im Infra Bereich gehen wir davon aus dass die Resource und im Gerät
                // ev geladenen Resultate zusammenpassen

                ModuleDisplayType = t.ModuleDisplayType;
                ModuleType = DeviceCapability.ModuleType;
                DisplayName = ResourceMapper.GetString(t.DisplayName);
            }
            else
            {
                // In der Applikation sind die Resourcen je nach Systemsprache evtl
                // verkehrt.  Deshalb behehalen wir den String so wie er ist.  
                // In der GUI Schicht sollte er entsprechden angepasst werden.
                // Für den Report kann er mit GetReportPropertyName() ev umgerechnet werden
                // (ist aber nur für den Config, und nicht den Result Report.

                ModuleDisplayType = t.ModuleDisplayType;
                // The stored type goes through the ModuleType setter, so the container may switch
                // the object type while the file is being loaded.
                ModuleType = t.ModuleType;
                DisplayName = t.DisplayName;
            }

            SerialNumber = t.SerialNumber;
            // The cast picks the private serializer overload, which also rebuilds every capability
            // list.
            UpdateDiagTraces((IEnumerable<SerializerDiagTraceProperty>) t.DiagTraceProperties);
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // Throws InvalidCastException if the source is not a ConfigBaseType; the ModuleType
            // assignment can trigger the container's type exchange.
            ConfigBaseType t = (ConfigBaseType) src;
            ModuleDisplayType = t.ModuleDisplayType;
            ModuleType = t.ModuleType;
            DisplayName = t.DisplayName;
            SerialNumber = t.SerialNumber;
            UpdateDiagTraces(t.DiagTraceProperties);
        }

        private DiagTraceProperty CreateDiagSignalProperties(Type type, int index)
        {
            // For infrastructure data the instance built with true is returned as it is. Otherwise
            // it is passed as the third argument of a second instance built with false.
            DiagTraceProperty defSp = new DiagTraceProperty(true, this, null);
            if (ContainsInfrastructureData)
            {
                return defSp;
            }

            return new DiagTraceProperty(false, this, defSp);
        }

        #endregion

        #region IConfigurationReportSupport

        public string GetPropertyName(string propertyName)
        {
            string localizedName;
            bool bExcludeFromReport;
            // Dots become underscores before lookup, so "Pump.Flow" is looked up as "Pump_Flow".
            // The result is null only when an override marks the property as excluded.
            GetReportPropertyName(propertyName.Replace('.', '_'), out localizedName, out bExcludeFromReport);

            if (!bExcludeFromReport)
            {
                return localizedName;
            }

            return null;
        }

        public void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType)
        {
            moduleDisplayName = DisplayName;
            // The report shows the module display type, not the raw ModuleType.
            moduleType = ModuleDisplayType;
        }

        public virtual void GetReportPropertyAttributes(string propertyName, object value, string formatString,
                                                        out string localizedName, out string localizedValue,
                                                        out bool bExcludeFromReport)
        {
            ResourceMapper.GetPropertyStrings(
                propertyName,
                value,
                -1,
                formatString,
                out localizedName,
                out localizedValue);

            // The base implementation never excludes a property; overrides can do so.
            bExcludeFromReport = false;
        }

        public virtual void GetReportPropertyName(string propertyName, out string localizedName,
                                                  out bool bExcludeFromReport)
        {
            localizedName = ResourceMapper.GetPropertyName(propertyName);
            bExcludeFromReport = false;
        }

        #endregion

        #region IBusinessObjectReportSupport Members

        public IReport CreateReport()
        {
            return Container.CreateReport(this);
        }

        #endregion

        #region IReportResourceSupport Members

        public string[] GetResultTypes()
        {
            // The result types include the diagnostic-run entry whenever the capability list was
            // rebuilt with an async capability present.
            return AsyncResultConfigHelper.ExtractAsyncResultTypes(AsyncTraces);
        }

        public IEnumerable<IAsyncResultConfigInfo> GetResultInfos()
        {
            return AsyncTraces;
        }

        #endregion
    }
}
