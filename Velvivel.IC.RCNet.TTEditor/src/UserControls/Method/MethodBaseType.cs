/*
 * Abstract base for a method business object that holds a timetable, a module type, a
 * configuration and a serialized snapshot of that configuration, and hands serialization, cloning,
 * reporting and configuration updates to its container through interface casts. Validation runs
 * through IsMethodConsistent, which merges plausibility errors (from the container when it
 * implements IMethodInfrastructureSupport, otherwise from this object) with limit errors, clears
 * old errors and attaches the new ones to the objects they concern. MakeMethodConsistent builds on
 * that: it makes the method plausible, copies failing properties back from FullDefault or Default,
 * and throws if errors still remain. The configuration snapshot is refreshed by
 * UpdateConfiguration, AdaptToConfig, AdaptToApplicationCustomization and the copy overrides, and
 * an empty snapshot makes the configuration consistency check demand adaptation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using System.Xml.Schema;
using System.Xml.Serialization;

using System.Reflection;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class MethodBaseType : MethodPart, IMethod, IConfigDependentBusinessObject, IReportableBusinessObjectRoot, IBusinessObjectRoot, IReportResourceSupport, IConfigDependentBusinessObjectRoot, ISuspendResumeObjectChangedNotification, IMethodInfrastructureSupport
    {
		#region Privates
		private readonly IConfiguration m_configuration;
		private readonly ResourceMapper m_resourceMapper;
		private readonly IServiceProvider m_serviceProvider;
		private readonly IMethodContainerBase m_container;
		/// <summary>
		/// Set once by each constructor through the derived CreateTimeTable and registered there as
		/// a nested object; the public setter only replaces the reference.
		/// </summary>
		private MethodBaseTypeTimetable m_timetable;
		private string m_moduleType;
		/// <summary>
		/// Serialized configuration snapshot kept with the method; when it is null or empty,
		/// OnIsConsistentWithConfig reports the method as needing automatic adaptation.
		/// </summary>
		private string m_configurationXml;
		/// <summary>
		/// Created lazily by the ExpectedTraceHandler property, so it stays null until first use.
		/// </summary>
		private ExpectedTraceHandler m_expectedTraceHandler;
		#endregion

		public event ObjectChangedSuspendedEventHandler ObjectChangedSuspended;	// variable naming confusion is intended to make it fit to the way how PropertyChanged is handled
		public event ObjectChangedResumedEventHandler ObjectChangedResumed;	// variable naming confusion is intended to make it fit to the way how PropertyChanged is handled

		
        #region Methods to be implemented by kind

        protected abstract MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, DataType type);
        protected abstract MethodBaseTypeTimetable CreateTimeTable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper, MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData);

        // kind version of base members

        public MethodBaseTypeTimetable Timetable {
			get {
				return m_timetable;
            }
            // Only swaps the reference: unlike ModuleType it raises no PropertyChanged, and unlike
            // the constructors it does not call RegisterNestedObject.
            set {
				if (m_timetable != value)
				{
					m_timetable = value;
				}
			}
		}

		ITimetable IMethod.Timetable {
			get {
				return m_timetable;
			}
		}


        #endregion

		#region IMethod

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
		public string ModuleType
		{
			get
			{
				return m_moduleType;
			}
			// PropertyChanged fires only when the value really changes, so assigning the same
			// module type again stays silent.
			set
			{
				if (m_moduleType != value)
				{
					m_moduleType = value;
				    OnPropertyChanged("ModuleType");
                }
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodBaseType Default {
			get {
				// The base stores the related method objects; the cast assumes they are
				// MethodBaseType instances and throws InvalidCastException otherwise.
				return (MethodBaseType) base.Default;
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodBaseType LowerLimit {
			get {
				return (MethodBaseType) base.LowerLimit;
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodBaseType UpperLimit {
			get {
				return (MethodBaseType) base.UpperLimit;
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodBaseType FullDefault {
			get {
				return (MethodBaseType) base.FullDefault;
			}
		}

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public IServiceProvider ServiceProvider
		{
			get
			{
				return m_serviceProvider;
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public ResourceMapper ResourceMapper {
			get {
				return m_resourceMapper;
			}
		}

		[IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public ConfigBaseType Configuration {
			get {
				// The constructors accept any IConfiguration, but this cast requires the stored
				// object to be a ConfigBaseType.
				return (ConfigBaseType) m_configuration;
			}
		}
		IConfiguration IConfigDependentBusinessObjectRoot.Configuration {
			get {
				return Configuration;
			}
		}
		IConfiguration IMethod.Configuration {
			get {
				return Configuration;
			}
		}
		IMethod IMethod.Default {
			get {
				return Default;
			}
		}
		IMethod IMethod.LowerLimit {
			get {
				return LowerLimit;
			}
		}
		IMethod IMethod.UpperLimit {
			get {
				return UpperLimit;
			}
		}
		IMethod IMethod.FullDefault {
			get {
				return FullDefault;
			}
		}

		public IMethodContainerBase Container {
			get {
				return m_container;
			}
		}
		IContainerBase IBusinessObjectRoot.Container {
			get {
				return Container;
			}
		}

		/// <summary>
		/// Gets the expected trace handler for this method. The handler is
		/// created lazily on first access to this property, using the 
		/// <see cref="CreateExpectedTraceHandler"/> method and setting the
		/// <see cref="ExpectedTraceHandler.Method"/> property to <c>this</c>.
		/// </summary>
		public ExpectedTraceHandler ExpectedTraceHandler {
			get {
				if (m_expectedTraceHandler == null) {
					m_expectedTraceHandler = CreateExpectedTraceHandler();
					m_expectedTraceHandler.Method = this;
				}
				return m_expectedTraceHandler;
			}
		}

		#endregion
		
		#region Constructors

		/// <summary>
		/// Builds a method of the given data type with an empty timetable; Container must already
		/// be set when GetNewResourceMapper is called, so the assignment order here matters and a
		/// null container throws.
		/// </summary>
		protected MethodBaseType (IServiceProvider serviceProvider,
			IMethodContainerBase container, IConfiguration configuration, DataType type) : 
			base (null, type) {
			m_container = container;
			m_serviceProvider = serviceProvider;
			m_configuration = configuration;
			m_resourceMapper = Container.GetNewResourceMapper (m_configuration);

			// construct timetable according to given data type
			m_timetable = CreateTimeTable(this, type);

            // Registering the timetable makes it a nested object of this method, which the base
            // class relies on for the nested-object handling of the timetable.
            RegisterNestedObject(m_timetable);
		}

		/// <summary>
		/// Builds a method whose timetable is derived from the timetables of the four limit and
		/// default methods; all four arguments must be non-null because their Timetable properties
		/// are read directly.
		/// </summary>
		protected MethodBaseType (IServiceProvider serviceProvider,
			IMethodContainerBase container, IConfiguration configuration, MethodBaseType lower, MethodBaseType upper, MethodBaseType fullDefault, MethodBaseType defaultData) : 
			base (null, lower, upper, fullDefault, defaultData) {
			m_container = container;
			m_serviceProvider = serviceProvider;
			m_configuration = configuration;
			m_resourceMapper = Container.GetNewResourceMapper (m_configuration);	
			m_timetable = CreateTimeTable (this, lower.Timetable, upper.Timetable, fullDefault.Timetable, defaultData.Timetable);

            RegisterNestedObject(m_timetable);
		}

		/// <summary>
		/// A method that does not hold infrastructure data owns its default, full default, limit
		/// methods and configuration and disposes them here before the base disposal;
		/// infrastructure instances leave them alone.
		/// </summary>
		protected override void OnDisposing ()
		{
			if (!ContainsInfrastructureData)
			{
				if (FullDefault != null)
				{
					FullDefault.Dispose ();
				}
				if (Default != null)
				{
					Default.Dispose ();
				}
				if (LowerLimit != null)
				{
					LowerLimit.Dispose ();
				}
				if (UpperLimit != null)
				{
					UpperLimit.Dispose ();
				}
				if (Configuration != null)
				{
					Configuration.Dispose ();
				}
			}
			base.OnDisposing ();
		}

		#endregion

		#region Methods to be implemented by kind
		
		/// <summary>
		/// Derived kinds override this to supply a specialised handler; the ExpectedTraceHandler
		/// property sets the handler's Method afterwards, so an override need not do it.
		/// </summary>
		protected virtual ExpectedTraceHandler CreateExpectedTraceHandler() {
			return new ExpectedTraceHandler();
		}
		
		#endregion

		#region Public Methods

		/// <summary>
		/// Errors are cleared before copying so that flags from an earlier validation do not remain
		/// on values that now come from Default.
		/// </summary>
		public void SetDefaults ()
		{
			if (ContainsInfrastructureData)
			{
				throw new InvalidOperationException("SetDefaults() not supported on infrastructure method");
			}
			ClearErrors ();
			CopyFrom (Default);
		}

		/// <summary>
		/// The snapshot is stored before the container applies the new configuration; a container
		/// without IConfigDependentContainerUpdateConfigSupport raises InvalidCastException and
		/// leaves the snapshot already updated.
		/// </summary>
		public void UpdateConfiguration (IConfiguration config)
		{
			if (ContainsInfrastructureData)
			{
				throw new InvalidOperationException("UpdateConfiguration not supported on infrastructure method");
			}
			IConfigDependentContainerUpdateConfigSupport container = Container as IConfigDependentContainerUpdateConfigSupport;
			if (container == null)
			{
				throw new InvalidCastException("Cannot cast Container to IConfigDependentContainerUpdateConfigSupport");
			}
			m_configurationXml = config.Serialize ();
			container.UpdateConfiguration (this, config);
		}

		/// <summary>
		/// Uses a direct cast, so a container that does not support resolving updates throws
		/// InvalidCastException; the container fills inconsistencies and decides the resolution.
		/// </summary>
		public ResolutionEnum UpdateConfigurationAndResolve(IConfiguration config,
			IList<BOValidationError> inconsistencies)
		{
			if (ContainsInfrastructureData)
			{
				throw new InvalidOperationException("UpdateConfigurationAndResolve() not supported on infrastructure method");
			}
			return ((IResolvableConfigDependentContainerBaseUpdateConfigSupport) Container).UpdateConfigurationAndResolve(
				this, config, inconsistencies);;
		}

		/// <summary>
		/// After the base adaptation the snapshot is taken from the configuration container's
		/// current configuration, so the method and its stored configuration XML stay in step.
		/// </summary>
		public void AdaptToApplicationCustomization()
		{
			base.AdaptToApplicationCustomization();
			m_configurationXml = Configuration.Container.SerializeCurrentConfig();
		}

		public ResolutionEnum IsConsistentWithApplicationCustomization(IList<BOValidationError> inconsistencies)
		{
			return base.IsConsistentWithApplicationCustomization(inconsistencies);
		}

		/// <summary>
		/// Same order as AdaptToApplicationCustomization: adapt first, then capture the
		/// configuration that the adaptation used.
		/// </summary>
		public void AdaptToConfig()
		{
			base.AdaptToConfig();
			m_configurationXml = Configuration.Container.SerializeCurrentConfig();
		}

		public ResolutionEnum IsConsistentWithConfig(IList<BOValidationError> inconsistencies)
		{
			return base.IsConsistentWithConfig(inconsistencies);
		}

        public String GetConfigurationXml() {
            return m_configurationXml;
        }

        internal void SetConfigurationXml( String configXml ) {
            m_configurationXml = configXml;
        }

        /// <summary>
        /// Infrastructure instances cannot be cloned; other instances are cloned by the container,
        /// which must implement IMethodContainerCloneSupport or the cast throws.
        /// </summary>
        public MethodBaseType CreateTemporaryClone() {
            if (ContainsInfrastructureData)
            {
                throw new Exception("CreateTemporaryClone() not allowed on infrastructure instances");
            }
            return (MethodBaseType) ((IMethodContainerCloneSupport)Container).GetTemporaryMethodBoClone(this);
        }

        /// <summary>
        /// Only the method whose TypeOfData is DataType.Default may be refreshed from a full
        /// default; any other data type throws InvalidOperationException.
        /// </summary>
        public void UpdateDefaultFromFullDefault(IMethod fullDefault) {
            if (TypeOfData != DataType.Default)
            {
                throw new InvalidOperationException("UpdateDefaultFromFullDefault is only allowed on the Default Method");
            }
            OnUpdateDefaultFromFullDefault(fullDefault);

        }

        /// <summary>
        /// After copying, all timetable entries are cleared, so the refreshed default keeps the
        /// full default's parameters but starts with an empty timetable; SetupUnits then runs on
        /// the copied values.
        /// </summary>
        protected virtual void OnUpdateDefaultFromFullDefault(IMethod fullDefault) {
            CopyFrom(fullDefault);
            Timetable.TimetableEntry.Clear();
            SetupUnits();
        }

		/// <summary>
		/// Gets the time/value pairs expected from a test run of the current
		/// method according to the expected trace properties of the current
		/// instrument configuration.
		/// </summary>
		/// <param name="expectedTrace">The expected trace properties
		/// of the current instrument configuration.</param>
		/// <param name="maxTime">The maximum time to which expected trace data
		/// should be created.</param>
		/// <param name="dTime">Output: an array containing the time scale
		/// for the method according to the expected trace properties.</param>
		/// <param name="dData">Output: an array containing the method data
		/// existing on the time scale <paramref name="dTime"/>.</param>
		public void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace,
							double maxTime, out double[] dTime, out double[] dData) {
			// Goes through the property, so the first call here creates and wires up the handler.
			this.ExpectedTraceHandler.GetExpectedTraceData(expectedTrace, maxTime,
									out dTime, out dData);
		}

        #endregion

        #region IMethod methods

        IMethod IMethod.CreateTemporaryClone() {
            return CreateTemporaryClone();
        }

        #endregion

		#region Protected Methods

		/// <summary>
		/// After the base adaptation, the module type follows whatever the configuration reports.
		/// </summary>
		protected override void OnAdaptToConfig()
		{
			base.OnAdaptToConfig();

			ModuleType = Configuration.ModuleType;
		}

		/// <summary>
		/// When the snapshot is missing, a schema-changed error is added and the result is raised
		/// to at least AutomaticallyResolvable in enum order; a result already at or above that
		/// level is left as it is.
		/// </summary>
		protected override ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
		{
			ResolutionEnum result = base.OnIsConsistentWithConfig(inconsistencies);
			if (String.IsNullOrEmpty(m_configurationXml))
			{
				// old methods does not contain configuration. Force adaptation.
				inconsistencies.Add(new BOValidationError("", "", null, MethodBaseResources.String_ConfigurationSchemaChanged, null, null));
				if (result < ResolutionEnum.AutomaticallyResolvable)
				{
					result = ResolutionEnum.AutomaticallyResolvable;
				}
			}

			return result;
		}

		#endregion

		#region Internals

		/// <summary>
		/// Groups timetable entries by the same time-and-type key as
		/// MakePlausibleConcurrentEntries.
		/// </summary>
		internal static void DoPlausiCheckConcurrentEntries(ITimetable timetable, IValidationContext context, List<BOValidationError> errors)
		{
			Dictionary<string,List<ITimetableEntry>> concurrentEntriesDictionary = new Dictionary<string, List<ITimetableEntry>>();
			foreach (ITimetableEntry entry in timetable.TimetableEntries)
			{
				string hash = string.Format(CultureInfo.InvariantCulture, "{0:f4}-{1}", entry.Time, entry.GetType());
				if (!concurrentEntriesDictionary.ContainsKey(hash))
				{
					concurrentEntriesDictionary[hash] = new List<ITimetableEntry>();
				}
				concurrentEntriesDictionary[hash].Add(entry);
			}
		}


		/// <summary>
		/// Makes concurrent entries plausible. If one of the concurrent entries is not valid it is removed as long as there is another entry
		/// with same timetable entry type which validates against it.
		/// </summary>
		/// <param name="timetable"></param>
		internal static void MakePlausibleConcurrentEntries(ITimetable timetable)
		{
			Dictionary<string, List<ITimetableEntry>> concurrentEntriesDictionary = new Dictionary<string, List<ITimetableEntry>>();
			foreach (ITimetableEntry entry in timetable.TimetableEntries)
			{
				string hash = string.Format(CultureInfo.InvariantCulture, "{0:f4}-{1}", entry.Time, entry.GetType());
				if (!concurrentEntriesDictionary.ContainsKey(hash))
				{
					concurrentEntriesDictionary[hash] = new List<ITimetableEntry>();
				}
				concurrentEntriesDictionary[hash].Add(entry);
			}
			
			// Only groups with two or more entries are checked; a single entry at a time has
			// nothing to clash with.
			foreach (List<ITimetableEntry> concurrentEntriesList in concurrentEntriesDictionary.Values)
			{
				if (concurrentEntriesList.Count > 1)
				{
					// The group is copied before iterating; removed entries stay in the group
					// list, so entries checked later are still compared against them.
					foreach (ITimetableEntry entry in concurrentEntriesList.ToList())
					{
						ITimetableEntry filteredEntry = entry; // enable access on modified closure
						// The timetable must be a MethodBaseTypeTimetable for this cast, and each
						// entry is checked against every other member of its group, found by
						// reference.
						if (!entry.IsConcurrentEntryValid(concurrentEntriesList.Where(x => !ReferenceEquals(x, filteredEntry)).ToList()))
						{
							((MethodBaseTypeTimetable) timetable).TimetableEntry.Remove(entry as TimeTableEntryBaseType);
						}
					}
				}
			}
		}

		#endregion

		#region IBusinessObjectRoot

		/// <summary>
		/// Validation is the same pass as IsMethodConsistent, including clearing and re-attaching
		/// errors on the objects.
		/// </summary>
		public List<BOValidationError> Validate ()
		{
			List<BOValidationError> errors = IsMethodConsistent ();

			return errors;
		}

		/// <summary>
		/// Method make the consistent by the help of modular concepts
		/// </summary>
		public void MakeMethodConsistent()
		{
			// The first pass decides whether repair is needed at all; a consistent method is left
			// unchanged.
			List<BOValidationError> errors = IsMethodConsistent ();

			//If error is greated than zero then make the consistency.
			if (errors.Count > 0)
			{
				// Plausibility repair may be done by the container instead of this object,
				// depending on GetInfrastructureSupport.
				GetInfrastructureSupport().MakeMethodPlausible();

				// sucks but re-validate because parameters maybe changed
				errors = IsMethodConsistent ();
				bool plausibilityCheckAgain = false;
				foreach (BOValidationError e in errors)
				{
					// For each remaining error the property named by the error is reset via
					// reflection to the value held by the error object's FullDefault, or by its
					// Default when it has no full default; errors on objects without either are
					// left as they are.
					object limit = null;

					IBusinessObjectWithFullDefault wfd = e.Obj as IBusinessObjectWithFullDefault;
					IBusinessObjectWithDefault wd = e.Obj as IBusinessObjectWithDefault;

					if (wfd != null)
						limit = wfd.FullDefault;
					else if (wd != null)
						limit = wd.Default;

					if (limit != null)
					{
						PropertyInfo pi = ReflectionHelper.FindInstanceProperty (e.Obj.GetType (), e.Name);
						object value = pi.GetValue (limit, null);
						pi.SetValue (e.Obj, value, null);
						plausibilityCheckAgain = true;
					}
				}
				// A second validation is only needed when at least one property was reset; any
				// error that still remains ends in an exception.
				if (plausibilityCheckAgain)
				{
					errors = IsMethodConsistent ();
				}

				if (errors.Count > 0)
				{
					throw new Exception ("MakeMethodConsistent failed!");
				}
			}
		}

		/// <summary>
		/// Runs in three steps: remove entries whose type has no function mapping, resolve clashing
		/// concurrent entries, then trim the list to the configured maximum.
		/// </summary>
		protected virtual void OnMakePlausible()
		{
			// The entries are copied first so that entries can be removed from the timetable while
			// iterating.
			List<TimeTableEntryBaseType> ttEntryList = new List<TimeTableEntryBaseType>(Timetable.TimetableEntry);
			foreach (TimeTableEntryBaseType ttEntry in ttEntryList)
			{
                List<TimetableFunctionMapping> ttMapping = Timetable.GetFunctionMappings();
                bool found = false;
                foreach(TimetableFunctionMapping map in ttMapping)
                {
                    if (map.FunctionType == ttEntry.GetType())
                    {
                        found = true;
                        break;
                    }
                }
                if(!found)
                {
                    Timetable.TimetableEntry.Remove(ttEntry);
                }
			}
			MakePlausibleConcurrentEntries(Timetable);


			//Making the times table according to maximum value
			for (int i = Timetable.TimetableEntry.Count - 1; i >= Configuration.MaxTimeTableEntries; i--)
			{
				Timetable.TimetableEntry.RemoveAt(i);
			}

		}

		/// <summary>
		/// Each call creates a fresh validation context, so exclusion marks from an earlier run do
		/// not carry over.
		/// </summary>
		public List<BOValidationError> IsMethodConsistent ()
		{
			//Applying Validation Context 
			IValidationContext context = new ValidationContext ();

			List<BOValidationError> plausibilityErrors = DoPlausibilityCheck (context);
			List<BOValidationError> limitErrors = DoLimitCheck (context);
            List<BOValidationError> allErrors = new List<BOValidationError>();

			//Though List of Errors
            foreach (BOValidationError err in plausibilityErrors)
            {
                allErrors.Add(err);
            }

            // A limit error is kept only when no error for the same object is already in the list;
            // so an object with a plausibility error gets no limit error, and an object gets at
            // most one limit error.
            foreach (BOValidationError err in limitErrors)
            {
                if (! allErrors.Exists(delegate (BOValidationError err1) { return err1.Obj == err.Obj; })) {
                    allErrors.Add(err);
                }
            }

			// clear old errors before adding new errors
			ClearErrors ();

			//Adding errors to object
			foreach (BOValidationError err in allErrors) 
			{
				// Every error must belong to this method; any error whose RootObj is a different
				// object throws.
				if (!ReferenceEquals (err.RootObj, this)) 
				{
					throw new Exception ("Error in validation code (probably plausibility checks)");
				}
				// Only objects implementing IDataErrorInfoSet can carry the error text; other
				// errors are still returned but are not shown on any object.
				IDataErrorInfoSet eis = err.Obj as IDataErrorInfoSet;
				if (eis != null) 
				{
					eis.SetDataPropertyError (err.Name, err.Text);
				}
			}
			return allErrors;
		}

		/// <summary>
		/// Called when we have errors caused by Limit Checks.
		/// </summary>
		/// <param name="error"></param>
		/// <returns></returns>
		protected virtual string OnGetLimitErrorText (BOValidationError error)
		{
			return string.Empty;
		}

		/// <summary>
		/// DoLimitCheck
		/// </summary>
		/// <returns></returns>
		private List<BOValidationError> DoLimitCheck (IValidationContext context)
		{
			//Checking the boundary of the limits applicable on it
			List<BOValidationError> limitErrors = BOValidation.DoValidation (context, this, LowerLimit, UpperLimit);
			foreach (BOValidationError err in limitErrors)
			{
				err.Text = err.Name + " " + err.Values[0] + GetInfrastructureSupport().GetLimitErrorText(err);
			}
			return limitErrors;
		}

		/// <summary>
		/// DoPlausibilityCheck
		/// </summary>
		/// <returns></returns>
		private List<BOValidationError> DoPlausibilityCheck (IValidationContext context)
		{
			List<BOValidationError> plausibilityErrors = new List<BOValidationError> ();
			GetInfrastructureSupport().DoMethodPlausibilityCheck(context, plausibilityErrors, this);
			return plausibilityErrors;
		}

		/// <summary>
		/// The kind-wide check runs first because it marks entries beyond the maximum for
		/// exclusion, which the per-entry checks then skip; entries are passed with 1-based
		/// positions.
		/// </summary>
		private void DoPlausibilityCheck (IValidationContext context, List<BOValidationError> errors)
		{

			OnDoPlausibilityCheck (context, errors);

			// check plausibility of concurrent entries
			DoPlausiCheckConcurrentEntries(Timetable, context, errors);

			for (int index = 0; index < Timetable.TimetableEntry.Count; index++)
			{
				OnDoPlausibilityCheckEntry (context, errors, Timetable.TimetableEntry[index], index + 1);
			}
		}

		/// <summary>
		/// Entries at positions from the configured maximum upward are reported; for example with a
		/// maximum of 10 and 12 entries, indices 10 and 11 each get an error and are excluded from
		/// further checks.
		/// </summary>
		protected virtual void OnDoPlausibilityCheck (IValidationContext context, List<BOValidationError> errors)
		{
			for (int ttIndex = Configuration.MaxTimeTableEntries; ttIndex < Timetable.TimetableEntry.Count; ttIndex++)
			{
				errors.Add (BoErrorHelper.CreatePlausibilityError ("Parameter"
					, null
					, string.Format (MethodBaseResources.Validation_ErrorEntryPlausibility_MaxTimetableEntries, Configuration.MaxTimeTableEntries)
					, Timetable.TimetableEntry[ttIndex]
					, this));
				context.MarkForExclusion (Timetable.TimetableEntry[ttIndex]);
			}

		}

		/// <summary>
		/// Entries already marked for exclusion are skipped; otherwise an entry whose runtime type
		/// matches no function mapping of its root's timetable is reported and marked, so later
		/// checks can ignore it.
		/// </summary>
		protected virtual void OnDoPlausibilityCheckEntry (IValidationContext context, List<BOValidationError> errors, ITimetableEntry ttEntry, int index)
		{
			if (context.IsMarkedForExclusion (ttEntry))
			{
				return;
			}

            List<TimetableFunctionMapping> ttMapping = ttEntry.Root.Timetable.GetFunctionMappings();
            bool found = false;
            foreach(TimetableFunctionMapping map in ttMapping)
            {
                if (map.FunctionType == ttEntry.GetType())
                {
                    found = true;
                    break;
                }
            }
            if(!found)
            {
                errors.Add(new BOValidationError("Function", "Property_Timetable_TimetableEntry_Function", null, MethodBaseResources.Validation_ErrorEntry_InvalidTTEntry, ttEntry, ttEntry.Root));
                context.MarkForExclusion(ttEntry);
            }
		}

		public void ValidateFinal (List<BOValidationError> validationErrors)
		{
			OnValidateFinal (validationErrors);
		}

		protected virtual void OnValidateFinal (List<BOValidationError> validationErrors)
		{
		}

		#endregion

		#region XML Serialization

		/// <summary>
		/// Serialization is done by the container, which must implement
		/// IMethodContainerDeSerializeSupport or the cast throws.
		/// </summary>
		public string Serialize ()
		{
			return ((IMethodContainerDeSerializeSupport) Container).Serialize (this);
		}

		public void Deserialize (string xml)
		{
			((IMethodContainerDeSerializeSupport) Container).Deserialize (xml, this);
		}
		
		/// <summary>
		/// Hides the base Initialize with a public version that only calls the base.
		/// </summary>
		public new void Initialize () 
		{
			base.Initialize ();
		}

		/// <summary>
		/// The container deserializes into this object and reports through isValid whether the XML
		/// passed schema validation.
		/// </summary>
		public void TryDeserializeAndSchemaValidate (string xml, out bool isValid)
		{
			((IMethodContainerDeSerializeSupport) Container).TryDeserializeAndSchemaValidate (xml, this, out isValid);
		}
		#endregion

        #region Method Resource Adaption

		/// <summary>
		/// Adapts a RCNet configuration XML according to a RCNet method XML. The configuration XML is seen
		/// as the 'master'. The contained instances are taken from this master while all other properties
		/// are taken over from the method.
		/// </summary>
		/// <param name="moduleType">Module type description for config and method.</param>
		/// <param name="configXML">The XML was saved by the platform framework and represents an RCNet.Configuration.XML.</param>
		/// <param name="methodXML">The XML was saved with the platform framework and represents an RCNet.???.Method.XML.</param>
		/// <returns>The adapted RCNet configuration XML.</returns>
		public string AdaptConfigToMethod(string moduleType, string configXML, string methodXML)
		{
			return OnAdaptConfigToMethod(moduleType, configXML, methodXML);
		}

		/// <summary>
		/// Adapts RCNet configuration XML according to RCNet method XML. Derived classes can
		/// override this because each method needs a special algorithm.
		/// </summary>
		/// <param name="moduleType"></param>
		/// <param name="configXML"></param>
		/// <param name="methodXML"></param>
		/// <returns></returns>
		protected virtual string OnAdaptConfigToMethod(string moduleType, string configXML, string methodXML)
		{
			return string.Empty;
		}

		#endregion

        #region ObjectChangedSuspended handling

        /// <summary>
        /// Signals that sending ObjectChanged - events is suspended temporarily
        /// </summary>
        protected void InternalSuspendObjectChangedEvents() {
            FireObjectChangedSuspended();
        }

        /// <summary>
        /// Signals that sending ObjectChanged - events is resumed
        /// </summary>
        protected void InternalResumeObjectChangedEvents() {
            FireObjectChangedResumed();            
        }

        /// <summary>
        /// Handlers get no arguments; with no subscribers nothing happens.
        /// </summary>
        private void FireObjectChangedSuspended() {
            if (ObjectChangedSuspended != null) {
                ObjectChangedSuspended();
            }
        }

        private void FireObjectChangedResumed() {
            if (ObjectChangedResumed != null) {
                ObjectChangedResumed();
            }
        }

        #endregion ObjectChangedSuspended handling

		#region Overrides

		/// <summary>
		/// Besides the base data, the serializer receives the module type, the timetable's
		/// serializer form and the current configuration serialized to a string, rather than the
		/// stored snapshot.
		/// </summary>
		protected override void OnCopyToSerializer(object serObj)
		{
			base.OnCopyToSerializer(serObj);

			SerializerMethodBaseType method = (SerializerMethodBaseType)serObj;
			method.ModuleType = ModuleType;
			method.Timetable = (SerializerMethodBaseTypeTimetable) Timetable.ToSerializer();
			method.ConfigurationXml = ToSerString(Configuration.Serialize());
		}

		/// <summary>
		/// Infrastructure instances take the module type from their configuration and ignore the
		/// serialized one; a serialized method without a timetable leaves the current timetable
		/// unchanged.
		/// </summary>
		protected override void OnCopyFromSerializer(object serObj)
		{
			base.OnCopyFromSerializer(serObj);

			SerializerMethodBaseType method = (SerializerMethodBaseType)serObj;
			if (ContainsInfrastructureData)
			{
				ModuleType = Configuration.ModuleType;
			}
			else
			{
				ModuleType = method.ModuleType;
			}
			if (method.Timetable != null)
			{
				Timetable.FromSerializer(method.Timetable);
			}
			m_configurationXml = FromSerString(method.ConfigurationXml);
        }

        /// <summary>
        /// The source must be a MethodBaseType or the cast throws; the configuration snapshot is
        /// copied along with the module type and timetable.
        /// </summary>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            MethodBaseType m = (MethodBaseType)src;

            ModuleType = m.ModuleType;
            Timetable.CopyFrom(m.Timetable);
            m_configurationXml = m.m_configurationXml;
        }
		
		#endregion Overrides

		#region IReportableBusinessObjectRoot

		public IReport CreateReport()
		{
			return Container.CreateReport(this);
		}

		/// <summary>
		/// Dots in the property path become underscores before lookup, for example
		/// Timetable.TimetableEntry becomes Timetable_TimetableEntry; null is returned when the
		/// name is excluded from the report.
		/// </summary>
		public string GetPropertyName ( string propertyName )
		{
			string localizedName;
			bool bExcludeFromReport;
			GetReportPropertyName(propertyName.Replace('.', '_'), out localizedName, out bExcludeFromReport);
			if (!bExcludeFromReport)
			{
				return localizedName;
			}
			else
			{
				return null;
			}
		}

		public void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType)
		{
			moduleDisplayName = Configuration.DisplayName;
			moduleType = Configuration.ModuleDisplayType;
		}

		/// <summary>
		/// Passes -1 to the resource mapper; the base implementation never excludes a property, but
		/// derived kinds may override it to do so.
		/// </summary>
		public virtual void GetReportPropertyAttributes(string propertyName, object value, string formatString, 
										out string localizedName, out string localizedValue, out bool bExcludeFromReport)
		{
			ResourceMapper.GetPropertyStrings(propertyName, value, -1,formatString, out localizedName, out localizedValue);
			bExcludeFromReport = false;
		}

		public virtual void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
		{
			localizedName = ResourceMapper.GetPropertyName(propertyName);
			bExcludeFromReport = false;
		}
		#endregion

		/// <summary>
		/// Lets a container take over plausibility checking, repair and limit error texts; without
		/// such a container this object's explicit interface implementations below are used.
		/// </summary>
		private IMethodInfrastructureSupport GetInfrastructureSupport()
		{
			IMethodInfrastructureSupport support = Container as IMethodInfrastructureSupport;
			return (support != null) ? support : (IMethodInfrastructureSupport) this;
		}

		#region IMethodInfrastructureSupport

		void IMethodInfrastructureSupport.MakeMethodPlausible()
		{
			OnMakePlausible ();
		}

		void IMethodInfrastructureSupport.DoMethodPlausibilityCheck(IValidationContext context, List<BOValidationError> errors, IMethod method)
		{
			DoPlausibilityCheck (context, errors);
		}

		string IMethodInfrastructureSupport.GetLimitErrorText(BOValidationError error)
		{
			return OnGetLimitErrorText (error);
		}
		#endregion
	}
}
