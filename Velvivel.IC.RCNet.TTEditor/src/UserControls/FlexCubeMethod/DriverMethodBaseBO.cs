/*
 * Abstract base for a business object that holds one timetable method of type T and keeps it in
 * step with a device configuration. The constructor works on a clone of the configuration and
 * builds four helper sub-objects (lower limit, upper limit, full default and default). The first
 * three are filled from XML resources named by the device capability, and the default is derived
 * from the full default. The current method is then built around these four and stored as the
 * business object. Later calls serialize it, check and repair its timetable, turn object
 * comparisons into audit trail text, and reload it against a new configuration. The XML resource
 * manager is a static field, fetched once per closed generic type and shared by all its instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using static Velvivel.IC.RCNet.TTEditor.UserControls.Method.MethodPart;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Derived classes supply the factories and resources listed under abstracts. The current
    /// method lives in the base class BusinessObject, and every accessor here casts it to T, so the
    /// factories must return objects of type T.
    /// </summary>
    public abstract class DriverMethodBaseBO<T, TConfig> : DriverReportableBaseBO<T>, 
        IMethodContainerBase,
        IMethodContainerCloneSupport,
        IMethodContainerDeSerializeSupport,
        IGenericMethodBO,
        IReportResourceSupport,
        IMethodInfrastructureSupport,
        IConfigDependentContainerUpdateConfigSupport,
        IResolvableConfigDependentContainerBaseUpdateConfigSupport
        where T : IMethod
        where TConfig : IConfiguration
    {
        /// <summary>
        /// Static, so one value exists per closed DriverMethodBaseBO&lt;T, TConfig&gt; type. The
        /// first constructor of that type fills it, and every later instance reuses it without
        /// calling GetXmlResourceManager again.
        /// </summary>
        private static System.Resources.ResourceManager m_xmlResourceManager;
        /// <summary>
        /// Created lazily by the ExpectedTraceHandler property on first use.
        /// </summary>
        private ExpectedTraceHandler m_expectedTraceHandler;

        #region abstracts

        /// <summary>
        /// CreateAuditTrail reads this from both the old and the new business object, to turn
        /// timetable functions and property IDs into readable text.
        /// </summary>
        protected abstract ResourceMapper ResourceMapper { get; }
        
        /// <summary>
        /// boType is null when called from the constructor, and is the runtime type of the method
        /// being copied when called from GetTemporaryMethodBoClone. dataType picks which of the
        /// four helper roles is built.
        /// </summary>
        protected abstract IMethod GetNewInfrastructureMethodInstance(
            Type boType, DataType dataType, IConfiguration configuration);

        /// <summary>
        /// Receives the four helper objects after they are already filled: loaded from resources in
        /// InitializeCurrent, or copied in GetTemporaryMethodBoClone.
        /// </summary>
        protected abstract IMethod GetNewMethodInstance(Type boType, IConfiguration configuration,
                                                        IMethod fullDefault, IMethod defaultMethod, IMethod lowerLimit,
                                                        IMethod upperLimit);

        protected abstract ResourceMapper GetNewMethodResourceMapper(IConfiguration configuration);

        protected abstract System.Resources.ResourceManager GetXmlResourceManager();

        public abstract string GetResourceString(string resourceName);

        /// <summary>
        /// Exposed to callers through IMethodInfrastructureSupport.GetLimitErrorText.
        /// </summary>
        protected abstract string GetLimitErrorText(BOValidationError error);

        #endregion

        public T Method
        {
            get { return (T) BusinessObject; }
        }

        // from IGenericMethodBO
        IMethod IGenericMethodBO.Method
        {
            get { return Method; }
        }

        /// <summary>
        /// Returns the same instance as the public Method property.
        /// </summary>
        IMethod IMethodContainerBase.Method
        {
            get { return (T) BusinessObject; }
        }


        /// <summary>
        /// Binds the handler to Method once, on first access. It is created through the virtual
        /// CreateExpectedTraceHandler, so derived classes can supply a specialised handler.
        /// </summary>
        private ExpectedTraceHandler ExpectedTraceHandler
        {
            get
            {
                if (m_expectedTraceHandler == null)
                {
                    m_expectedTraceHandler = CreateExpectedTraceHandler();
                    m_expectedTraceHandler.Method = (IMethod) Method;
                }
                return m_expectedTraceHandler;
            }
        }


        /// <summary>
        /// Set only when the constructor receives a non-null configuration. Otherwise it stays
        /// null.
        /// </summary>
        public IServiceProvider ServiceProvider { get; private set; }


        #region "Constructor, Destructor, Initialize"

        /// <summary>
        /// Constructor used for initalizing this Businessobject
        /// </summary>
        protected DriverMethodBaseBO(TConfig config)
        {
            // With a null configuration, InitializeCurrent also does nothing, so no business
            // object is created in this constructor.
            if (config != null)
            {
                ServiceProvider = config.ServiceProvider;
            }

            if (m_xmlResourceManager == null)
            {
                // This virtual call, and the factory calls in InitializeCurrent, run from the base
                // constructor. Overrides therefore execute before the derived constructor body and
                // must not rely on fields that body sets.
                m_xmlResourceManager = GetXmlResourceManager();
            }

            // create business object instance for current method
            InitializeCurrent(config);
        }


        /// <summary>
        /// Initialize current method with given configuration (=tag)
        /// </summary>
        private void InitializeCurrent(IConfiguration config)
        {
            if (config != null)
            {
                // All four helper objects and the method receive the object returned by
                // CreateTemporaryClone, not the caller's configuration.
                IConfiguration myConfig = config.CreateTemporaryClone();

                // create default, LowerLimit and UpperLimit sub-objects for current method
                IMethod lowerLimit = GetNewInfrastructureMethodInstance(null, DataType.LowerLimit, myConfig);
                IMethod upperLimit = GetNewInfrastructureMethodInstance(null, DataType.UpperLimit, myConfig);
                // All four helpers are created before any of them is filled, because filling the
                // default needs the full default to be loaded first.
                IMethod fullDefault = GetNewInfrastructureMethodInstance(null, DataType.FullDefault, myConfig);
                IMethod defaultMethod = GetNewInfrastructureMethodInstance(null, DataType.Default, myConfig);

                // initialize infrastructure sub-objects with default values provided for the given configuration
                InitializeInfrastructure(lowerLimit, upperLimit, fullDefault, defaultMethod);

                // now we have default infrastructure sub-objects, lets initialize our own instance
                IMethod method = GetNewMethodInstance(null, myConfig, fullDefault, defaultMethod, lowerLimit,
                                                      upperLimit);


                // and let allow derived classes to do something with their instance
                OnInitializeCurrent(method);

                // remember for future access
                BusinessObject = method;
            }
        }

        #endregion

        /// <summary>
        ///  initialize infrastructure sub-objects with default values provided for the given configuration
        /// </summary>
        private void InitializeInfrastructure(IMethod lowerLimit, IMethod upperLimit, IMethod fullDefault,
                                              IMethod defaultMethod)
        {
            // Only forwards to the virtual hook, so derived classes can change how the helpers are
            // filled.
            OnInitializeInfrastructure(lowerLimit, upperLimit, fullDefault, defaultMethod);
        }


        /// <summary>
        /// Looks up the XML text under the given resource name and deserializes it into the helper,
        /// which is therefore cast to T. AdaptToConfig runs afterwards so the loaded values are
        /// fitted to the current configuration, and SetupUnits runs last on the adapted content.
        /// </summary>
        private void UpdateInfrastructure(IMethod infrastructure, string infrastructureXmlResource)
        {
            string xml = m_xmlResourceManager.GetString(infrastructureXmlResource);
            Deserialize((T) infrastructure, xml);
            infrastructure.AdaptToConfig();
            infrastructure.SetupUnits();
        }


        /// <summary>
        /// Each helper is initialized before it is loaded. The default is not read from XML; it is
        /// derived from the full default, so the full default must be loaded first.
        /// </summary>
        protected virtual void OnInitializeInfrastructure(IMethod lowerLimit, IMethod upperLimit, IMethod fullDefault,
                                                          IMethod defaultMethod)
        {
            // full default
            fullDefault.Initialize();
            UpdateInfrastructure(fullDefault, fullDefault.Configuration.DeviceCapability.XMLResources.MethodDefault);

            // lower limit
            lowerLimit.Initialize();
            UpdateInfrastructure(lowerLimit, lowerLimit.Configuration.DeviceCapability.XMLResources.MethodLower);

            // upper limit
            upperLimit.Initialize();
            UpdateInfrastructure(upperLimit, upperLimit.Configuration.DeviceCapability.XMLResources.MethodUpper);

            // default = subset of full default
            defaultMethod.Initialize();
            // Depends on fullDefault having been loaded a few lines above.
            defaultMethod.UpdateDefaultFromFullDefault(fullDefault);
            defaultMethod.SetupUnits();
        }

        /// <summary>
        /// Implementation of initialisation of Method BO code
        /// </summary>
        /// <param name="currentMethod">BO for current method</param>
        protected virtual void OnInitializeCurrent(IMethod currentMethod)
        {
            // Runs in this order: initialize, then set up units, then apply defaults. Overrides
            // replace the whole sequence unless they call this base method.
            currentMethod.Initialize();
            currentMethod.SetupUnits();
            currentMethod.SetDefaults();
        }


        /// <summary>
        /// Sets this objects Method from given xml string
        /// </summary>
        public void DeserializeCurrentMethod(string xml)
        {
            // Errors are cleared before loading, so errors from the previous content do not stay
            // attached to the new content.
            Method.ClearErrors();
            Deserialize(Method, xml);
        }

        /// <summary>
        /// Returns "serialized" method (xml-string)
        /// </summary>
        public string SerializeCurrentMethod()
        {
            return Serialize(Method);
        }

        /// <summary>
        /// Returns "serialized" default method (xml-string)
        /// </summary>
        public string SerializeDefaultMethod()
        {
            T method = Method;
            // Default is typed as IMethod and cast to T, so it must be of the same type as the
            // current method.
            return Serialize((T) method.Default);
        }

        /// <summary>
        /// Implementing make plausible behavior as needed by the interface Imethod of the MethodBO
        /// </summary>
        protected virtual void OnMakePlausible()
        {
            // Works in three steps. First it removes timetable entries whose runtime type matches
            // no function mapping. Then it lets MethodBaseType adjust concurrent entries. Finally
            // it trims the timetable to the configured maximum. The outer loop walks a copy of the
            // list, so removing entries from the real list does not break the enumeration.
            T method = Method;
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (TimeTableEntryBaseType ttEntry in new List<TimeTableEntryBaseType>(((MethodBaseTypeTimetable) method.Timetable).TimetableEntry))
            {
                // Mappings are fetched again for each entry, and null mappings are skipped. The
                // check compares types exactly, so an entry whose type is a subclass of a mapped
                // function type is still removed.
                List<TimetableFunctionMapping> mappings = Method.Timetable.GetFunctionMappings();
                bool foundFunctionType = false;
                foreach (var mapping in mappings)
                {
                    if (mapping != null && mapping.FunctionType == ttEntry.GetType())
                    {
                        foundFunctionType = true;
                        break;
                    }
                }
                if (!foundFunctionType)
                {
                    // delete function...
                    ((MethodBaseTypeTimetable) Method.Timetable).TimetableEntry.Remove(ttEntry);
                }
            }
            // ReSharper restore LoopCanBeConvertedToQuery

            MethodBaseType.MakePlausibleConcurrentEntries(Method.Timetable);
            // Removes entries from the end down to the limit. Example: with 12 entries and
            // MaxTimeTableEntries 10, indices 11 and then 10 are removed, leaving 10. With 10 or
            // fewer entries the loop does not run.
            for (int i = ((MethodBaseTypeTimetable) Method.Timetable).TimetableEntry.Count - 1; i >= Method.Configuration.MaxTimeTableEntries; i--)
            {
                ((MethodBaseTypeTimetable) Method.Timetable).TimetableEntry.RemoveAt(i);
            }
        }

        public void MakeMethodConsistent(T method)
        {
            // Both consistency members delegate to the method object itself.
            method.MakeMethodConsistent();
        }

        public List<BOValidationError> IsMethodConsistent(T method)
        {
            return method.IsMethodConsistent();
        }

        /// <summary>
        /// Implementation of the validation Behavior of the method containing timetable like Synergy, FlexCube and Others
        /// </summary>
        /// <param name="context"></param>
        /// <param name="errors"></param>
        /// <param name="method"></param>
        protected virtual void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, T method)
        {
            // The entry index is passed one-based (i + 1) for use in messages.
            for (int i = 0; i < ((MethodBaseTypeTimetable) method.Timetable).TimetableEntry.Count; i++)
            {
                DoPlausibilityCheck(context, errors, ((MethodBaseTypeTimetable) method.Timetable).TimetableEntry[i], i + 1);
            }

            MethodBaseType.DoPlausiCheckConcurrentEntries(method.Timetable, context, errors);
            // Overflow entries are reported, not removed. Example: with MaxTimeTableEntries 10 and
            // 13 entries, one error each is added for the entries at indices 10, 11 and 12.
            for (int i = method.Configuration.MaxTimeTableEntries; i < ((MethodBaseTypeTimetable) method.Timetable).TimetableEntry.Count; i++)
            {
                errors.Add(BoErrorHelper.CreatePlausibilityError("Parameter",
                                                                 null,
                                                                 String.Format(MethodBaseResources.
                                                                                   Validation_ErrorEntryPlausibility_MaxTimetableEntries,
                                                                               method.Configuration.
                                                                                   MaxTimeTableEntries),
                                                                 ((MethodBaseTypeTimetable) method.Timetable).TimetableEntry[i],
                                                                 (IReportResourceSupport) (T) method.Root));
            }
        }

        /// <summary>
        /// Implementation of the validation Behavior of the timetable of the method, like generically valid timeentries
        /// </summary>
        /// <param name="context"></param>
        /// <param name="errors"></param>
        /// <param name="ttEntry"></param>
        /// <param name="idx"></param>
        protected virtual void DoPlausibilityCheck(IValidationContext context, List<BOValidationError> errors,
                                                   ITimetableEntry ttEntry, int idx)
        {
            // Skips entries already marked in this validation context. An entry found invalid
            // below is marked too, so later checks that share the context pass over it.
            if (context.IsMarkedForExclusion(ttEntry))
                return;
            bool mappingsContainTType = false;
            // Mappings come from the entry's own Root timetable, not from this object's Method.
            List<TimetableFunctionMapping> functionMappings = ttEntry.Root.Timetable.GetFunctionMappings();
            foreach (TimetableFunctionMapping mapping in functionMappings)
            {
                if (mapping != null && mapping.FunctionType == ttEntry.GetType())
                {
                    mappingsContainTType = true;
                    break;
                }
            }
            if (!mappingsContainTType)
            {
                errors.Add(new BOValidationError("Function",
                                                 "Property_Timetable_TimetableEntry_Function",
                                                 null,
                                                 MethodBaseResources.Validation_ErrorEntry_InvalidTTEntry,
                                                 ttEntry,
                                                 ttEntry.Root));
                context.MarkForExclusion(ttEntry);
            }
        }

        #region Audittrail

        /// <summary>
        /// Helper method - transforms the given AuditTrailEntry into an AuditTrail entry
        /// </summary>
        /// <param name="entry">Entry which needs to be transformed</param>
        /// <param name="oldMapper">Resourcemapper for creating the readable form for the old timetable entry</param>
        /// <param name="newMapper">Resourcemapper for creating the readable form for the new timetable entry</param>
        /// <returns>An AuditTrail entry for the given Audittrailtype entry</returns>
        private static string GetTimetableAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper,
                                                         ResourceMapper newMapper)
        {
            // An entry with neither an old nor a new object produces no text, and CreateAuditTrail
            // then drops it.
            if (entry.NewObject == null && entry.OldObject == null)
                return "";

            // When there is no old object, oldT falls back to the new object. For an Added entry,
            // the old-side values are therefore built from the new entry.
            TimeTableEntryBaseType oldT;
            if (entry.OldObject != null)
            {
                oldT = entry.OldObject as TimeTableEntryBaseType;
            }
            else
            {
                oldT = entry.NewObject as TimeTableEntryBaseType;
            }
            // newT stays null for a deletion, so the Deleted branch below relies only on oldT.
            TimeTableEntryBaseType newT = (entry.NewObject as TimeTableEntryBaseType);

            string oldParallelType;
            if (entry.OldObject != null)
            {
                oldParallelType = String.Format(", Parallel = {0}",
                                                ((TimeTableEntryBaseType) entry.OldObject).Parallel);
            }
            else
            {
                oldParallelType = String.Format(", Parallel = {0}",
                                                ((TimeTableEntryBaseType) entry.NewObject).Parallel);
            }

            // Uses the new object when present and the old one otherwise, so a deletion still
            // produces a Parallel text.
            string newParallelType = String.Format(", Parallel = {0}",
                                                   ((TimeTableEntryBaseType) (entry.NewObject ?? entry.OldObject)).Parallel);

            // Added needs the new entry, Deleted the old one, and Changed both. Any other
            // operation, or a missing side, falls through to an empty string.
            switch (entry.Operation)
            {
                case OperationEnum.Added:
                    if (newT != null)
                    {
                        return String.Format(MethodBaseResources.AuditTrail_AddedTimetableEntry,
                                             newMapper.GetTimetableFunction(newT.Function) + newParallelType,
                                             newT.Parameter);
                    }
                    break;

                case OperationEnum.Deleted:
                    if (oldT != null)
                    {
                        return String.Format(MethodBaseResources.AuditTrail_DeletedTimetableEntry,
                                             oldMapper.GetTimetableFunction(oldT.Function) + oldParallelType,
                                             oldT.Parameter);
                    }
                    break;

                case OperationEnum.Changed:
                    if (oldT != null && newT != null)
                    {
                        return String.Format(MethodBaseResources.AuditTrail_ChangedTimetableEntry,
                                             oldMapper.GetTimetableFunction(oldT.Function) + oldParallelType,
                                             oldT.Parameter,
                                             newMapper.GetTimetableFunction(newT.Function) + newParallelType,
                                             newT.Parameter);
                    }
                    break;
            }

            return "";
        }

        /// <summary>
        /// Helper method - transforms the given AuditTrailEntry into an AuditTrail entry
        /// </summary>
        /// <param name="entry">Entry which needs to be transformed</param>
        /// <param name="oldMapper">Resourcemapper for creating the readable form for the old timetable entry</param>
        /// <param name="newMapper">Resourcemapper for creating the readable form for the new timetable entry</param>
        /// <returns>An AuditTrail entry for the given Audittrailtype entry</returns>
        protected virtual string GetMethodAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper,
                                                         ResourceMapper newMapper)
        {
            // Any change where either side is a timetable entry gets timetable text. All other
            // changes are described as method parameters through the mappers.
            if (entry.OldObject is TimeTableEntryBaseType || entry.NewObject is TimeTableEntryBaseType)
            {
                return DriverMethodBaseBO<T, TConfig>.GetTimetableAuditTrailText(entry, oldMapper, newMapper);
            }

            switch (entry.Operation)
            {
                case OperationEnum.Added:
                {
                    string property;
                    string value;
                    // The mapper turns the entry ID, object, row index and format string into a
                    // display name and a value text, which fill the resource format together with
                    // the unit.
                    newMapper.GetPropertyStrings(entry.ID, entry.NewObject, entry.NewRowIndex, entry.NewFormatString, out property, out value);
                    return String.Format(MethodBaseResources.AuditTrail_AddedMethodParameter,
                                         property, value, entry.NewUnit);
                }

                case OperationEnum.Deleted:
                    {
                    string property;
                    string value;
                    oldMapper.GetPropertyStrings(entry.ID, entry.OldObject, entry.OldRowIndex, entry.OldFormatString, out property, out value);
                    return String.Format(MethodBaseResources.AuditTrail_DeletedMethodParameter,
                                         property, value, entry.OldUnit);
                }

                case OperationEnum.Changed:
                    {
                    string newProperty;
                    string newValue;
                    newMapper.GetPropertyStrings(entry.ID, entry.NewObject, entry.NewRowIndex, entry.NewFormatString, out newProperty, out newValue);
                    string oldProperty;
                    string oldValue;
                    oldMapper.GetPropertyStrings(entry.ID, entry.OldObject, entry.OldRowIndex, entry.OldFormatString, out oldProperty, out oldValue);
                    // The format receives the property name from the new mapper, then the old
                    // value, the new value, the old unit and the new unit, in that order.
                    return String.Format(MethodBaseResources.AuditTrail_ChangedMethodParameter,
                                         newProperty, oldValue, newValue, entry.OldUnit, entry.NewUnit);

                }
                    
            }
            return "";
        }

        /// <summary>
        /// Both arguments are cast to this closed generic type, so both must be
        /// DriverMethodBaseBO&lt;T, TConfig&gt; instances. Each compared difference gets its text,
        /// and entries left with empty text are dropped.
        /// </summary>
        public IAuditTrail CreateAuditTrail(IGenericMethodBO oldMethodBO, IGenericMethodBO newMethodBO)
        {
            var oldResourceMapper = ((DriverMethodBaseBO<T, TConfig>) oldMethodBO).ResourceMapper;
            var newResourceMapper = ((DriverMethodBaseBO<T, TConfig>) newMethodBO).ResourceMapper;
            var entries = AuditTrailHelper.CompareObjects(oldMethodBO.Method, newMethodBO.Method);
            foreach (AuditTrailEntryType entry in entries)
            {
                entry.AuditTrailText = GetMethodAuditTrailText(entry, oldResourceMapper, newResourceMapper);
            }
            //remove lines, which are not visible to the end user
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                // The loop runs from the end, so RemoveAt does not shift entries that have not
                // been visited yet.
                if (String.IsNullOrEmpty(entries[i].AuditTrailText))
                {
                    entries.RemoveAt(i);
                }
            } 
            return new AuditTrail(entries);
        }
        #endregion

        public override void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType)
        {
            // Both values come straight from the current method's configuration.
            moduleDisplayName = Method.Configuration.DisplayName;
            moduleType = Method.Configuration.ModuleDisplayType;
        }

        public IReport CreateReport(T method)
        {
            // Sorts a clone, so the report lists entries by time while the edited method keeps its
            // own order.
            IMethod clone = Method.CreateTemporaryClone();
            clone.Timetable.SortByTime();
            return base.CreateReport((T) clone);
        }

        List<BOValidationError> IGenericMethodBO.IsMethodConsistent(IMethod method)
        {
            // These explicit interface members cast the IMethod argument to T. An argument of
            // another type throws InvalidCastException.
            return IsMethodConsistent((T) method);
        }

        void IGenericMethodBO.MakeMethodConsistent(IMethod method)
        {
            MakeMethodConsistent((T) method);
        }

        void IMethodInfrastructureSupport.MakeMethodPlausible()
        {
            // The interface call reaches the virtual OnMakePlausible, so derived overrides take
            // effect.
            OnMakePlausible();
        }

        void IMethodInfrastructureSupport.DoMethodPlausibilityCheck(IValidationContext context,
                                                                    List<BOValidationError> result, IMethod method)
        {
            DoPlausibilityCheck(context, result, (T) method);
        }

        string IMethodInfrastructureSupport.GetLimitErrorText(BOValidationError error)
        {
            return GetLimitErrorText(error);
        }

        public void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime,
                                         out double[] dData)
        {
            // The first call creates the handler through the lazy property.
            ExpectedTraceHandler.GetExpectedTraceData(expectedTrace, maxTime, out dTime, out dData);
        }

        protected virtual ExpectedTraceHandler CreateExpectedTraceHandler()
        {
            // Override to supply a derived handler. The property sets its Method after creation.
            return new ExpectedTraceHandler();
        }


        public void TryDeserializeCurrentAndSchemaValidate(string xml, out bool isValid)
        {
            // Validates the XML against the schema while loading it into the current method. The
            // outcome is reported through isValid.
            TryDeserializeAndSchemaValidate(Method, xml, out isValid);
        }


        public ResourceMapper GetNewResourceMapper(IConfiguration configuration)
        {
            return GetNewMethodResourceMapper(configuration);
        }

        public ResolutionEnum UpdateConfigurationAndResolve(IConfiguration configuration,
                                                            IList<BOValidationError> inconsistencies)
        {
            // brutal copy only supported, my currenly configured content could be used otherwise, but this will work
            string xml = Method.Serialize();
            UpdateConfiguration(configuration);
            Method.Deserialize(xml);

            List<BOValidationError> errors = new List<BOValidationError>();
            // The severity found here is kept, and its errors are added to inconsistencies only
            // when the result is not Consistent. A null inconsistencies list is allowed.
            ResolutionEnum result = Method.IsConsistentWithConfig(errors);
            if (result != ResolutionEnum.Consistent)
            {
                if (inconsistencies != null)
                {
                    foreach (BOValidationError error in errors)
                    {
                        inconsistencies.Add(error);
                    }
                }
            }
            // After fitting to the new configuration, any remaining consistency errors raise the
            // result and are repaired automatically.
            Method.AdaptToConfig();
            errors = Method.IsMethodConsistent();
            if (errors.Count > 0)
            {
                //ensure that the ResolutionResult is not overwritten with a less serious warning
                if (inconsistencies != null)
                {
                    foreach (BOValidationError error in errors)
                    {
                        inconsistencies.Add(error);
                    }
                }
                // The comparison relies on the enum order. Values below ManualResolutionRequired
                // are raised to it, while values at or above it are kept.
                if (result < ResolutionEnum.ManualResolutionRequired)
                {
                    result = ResolutionEnum.ManualResolutionRequired;
                }
                Method.MakeMethodConsistent();

                errors = Method.IsMethodConsistent();
                if (errors.Count > 0)
                {
                    // If MakeMethodConsistent leaves errors behind, a plain Exception is thrown
                    // instead of returning a result.
                    throw new Exception("Method is still not consistent after call to MakeMethodConsistent()");
                }
            }
            return result;
        }


        public void UpdateConfiguration(IConfiguration configuration)
        {
            UpdateConfiguration(Method, configuration);
        }

        IMethod IMethodContainerCloneSupport.GetTemporaryMethodBoClone(IMethod objectToClone)
        {
            // Mirrors the constructor, but copies the helper contents from objectToClone instead
            // of loading them from XML. Each new object is initialized before CopyFrom; before the
            // copies, SetupUnits runs only on the default helper.
            IConfiguration myConfig = objectToClone.Configuration.CreateTemporaryClone();

            IMethod lowerLimit = GetNewInfrastructureMethodInstance(objectToClone.GetType(), DataType.LowerLimit, myConfig);
            IMethod upperLimit = GetNewInfrastructureMethodInstance(objectToClone.GetType(), DataType.UpperLimit, myConfig);
            IMethod fullDefault = GetNewInfrastructureMethodInstance(objectToClone.GetType(), DataType.FullDefault, myConfig);
            IMethod defaultMethod = GetNewInfrastructureMethodInstance(objectToClone.GetType(), DataType.Default, myConfig);
            lowerLimit.Initialize();
            upperLimit.Initialize();
            fullDefault.Initialize();
            defaultMethod.Initialize();
            defaultMethod.SetupUnits();
            
            lowerLimit.CopyFrom(objectToClone.LowerLimit);
            upperLimit.CopyFrom(objectToClone.UpperLimit);
            fullDefault.CopyFrom(objectToClone.FullDefault);
            defaultMethod.CopyFrom(objectToClone.Default);

            IMethod result = GetNewMethodInstance(objectToClone.GetType(), myConfig, fullDefault, defaultMethod, lowerLimit, upperLimit);
            result.Initialize();
            result.SetupUnits();
            
            // The method's own content is copied only after its units are set up.
            result.CopyFrom(objectToClone);

            // The clone is registered through the base class RegisterClone before it is returned.
            RegisterClone(result);
            return result;
        }
        
        void IMethodContainerDeSerializeSupport.Deserialize(string xml, IMethod target)
        {
            // Clears errors first, as DeserializeCurrentMethod does.
            target.ClearErrors();
            Deserialize((T) target, xml);
        }

       
        string IMethodContainerDeSerializeSupport.Serialize(IMethod objectToSerialize)
        {
            return Serialize((T) objectToSerialize);
        }


        void IMethodContainerDeSerializeSupport.TryDeserializeAndSchemaValidate(string xml, IMethod target, out bool isValid)
        {
            TryDeserializeAndSchemaValidate((T) target, xml, out isValid);
        }



        public void UpdateConfiguration(IConfigDependentBusinessObjectRoot configDependentBusinessObject, IConfiguration configuration)
        {
            // Accepts only objects that implement IMethod; anything else throws.
            IMethod method = configDependentBusinessObject as IMethod;
            if (method == null)
            {
                throw new Exception("configDependentBusinessObject doesn't implement IMethod");
            }

            // The new values are copied into the method's existing configuration object; the
            // object itself is not replaced.
            method.Configuration.CopyFrom(configuration);
            
            method.LowerLimit.NotifyConfigChange();
            // Each helper is notified, then reloaded from the resource named by the new
            // configuration. The full default is reloaded before the default is derived from it.
            UpdateInfrastructure(method.LowerLimit, configuration.DeviceCapability.XMLResources.MethodLower);

            method.UpperLimit.NotifyConfigChange();
            UpdateInfrastructure(method.UpperLimit, configuration.DeviceCapability.XMLResources.MethodUpper);

            method.FullDefault.NotifyConfigChange();
            UpdateInfrastructure(method.FullDefault, configuration.DeviceCapability.XMLResources.MethodDefault);

            method.Default.NotifyConfigChange();
            method.Default.UpdateDefaultFromFullDefault(method.FullDefault);

            // The method itself is updated last, after all four helpers, followed by units and
            // defaults.
            method.NotifyConfigChange();
            method.SetupUnits();
            method.SetDefaults();
        }

        public ResolutionEnum UpdateConfigurationAndResolve(
            IConfigDependentBusinessObjectRoot configDependentBusinessObject,
            IConfiguration configuration,
            IList<BOValidationError> inconsistencies)
        {
            // Forwards to the business object's own container, which may be a different container
            // from this one.
            return ((IResolvableConfigDependentContainerBase) configDependentBusinessObject.Container).UpdateConfigurationAndResolve(configuration, inconsistencies);
        }
    }
}
