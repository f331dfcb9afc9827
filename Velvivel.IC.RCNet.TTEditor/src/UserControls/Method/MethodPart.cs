using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Basisklasse für Methoden-Bestandteile. A part is either infrastructure data (one of the
    /// limit or default methods, built with its DataType) or a method the user edits, which is
    /// built with its lower and upper limit, full default and default counterparts.
    /// </summary>
    public abstract class MethodPart : ConfigDependentBusinessObject, IMethodPart
    {
        /// <summary>
        /// What an infrastructure part holds.
        /// </summary>
        public enum DataType
        {
            Default,
            FullDefault,
            LowerLimit,
            UpperLimit
        }

        private readonly MethodBaseType m_root;
        private readonly MethodPart m_lower;
        private readonly MethodPart m_upper;
        private readonly MethodPart m_fullDefault;
        private readonly MethodPart m_default;
        private readonly bool m_isInfrastructureData;
        private readonly DataType m_type;

        /// <summary>
        /// Create an infrastructure part (limit or default data).
        /// </summary>
        /// <param name="root">Method holding the part; null if the part is the method itself</param>
        /// <param name="type">What the part holds</param>
        protected MethodPart(MethodBaseType root, DataType type)
        {
            m_root = root;
            m_type = type;
            m_isInfrastructureData = true;
        }

        /// <summary>
        /// Create a part the user edits, bound to its limits and defaults.
        /// </summary>
        protected MethodPart(MethodBaseType root, MethodPart lower, MethodPart upper, MethodPart fullDefault, MethodPart defaultData)
        {
            m_root = root;
            m_lower = lower;
            m_upper = upper;
            m_fullDefault = fullDefault;
            m_default = defaultData;
            m_isInfrastructureData = false;
        }

        /// <summary>
        /// Root-Objekt
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodBaseType Root
        {
            get
            {
                // A null root means this part is the method itself.
                return m_root ?? (MethodBaseType)this;
            }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodPart Default
        {
            get { return m_default; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodPart FullDefault
        {
            get { return m_fullDefault; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodPart LowerLimit
        {
            get { return m_lower; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public MethodPart UpperLimit
        {
            get { return m_upper; }
        }

        /// <summary>
        /// Objekt enthält Infrastrukturdaten
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public bool ContainsInfrastructureData
        {
            get { return m_isInfrastructureData; }
        }

        /// <summary>
        /// What an infrastructure part holds; a part the user edits counts as Default data.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public DataType TypeOfData
        {
            get { return m_type; }
        }

        IMethod IMethodPart.Root { get { return Root; } }
        IMethodPart IMethodPart.Default { get { return Default; } }
        IMethodPart IMethodPart.LowerLimit { get { return LowerLimit; } }
        IMethodPart IMethodPart.UpperLimit { get { return UpperLimit; } }
        IBusinessObject IBusinessObjectWithDefault.Default { get { return Default; } }
        IBusinessObject IBusinessObjectWithFullDefault.FullDefault { get { return FullDefault; } }
        IBusinessObject IBusinessObjectWithLimits.LowerLimit { get { return LowerLimit; } }
        IBusinessObject IBusinessObjectWithLimits.UpperLimit { get { return UpperLimit; } }

        /// <summary>
        /// Units are looked up in the configuration of the method.
        /// </summary>
        protected override IConfiguration GetConfiguration()
        {
            return Root.Configuration;
        }

        /// <summary>
        /// Wird von den abgeleiteten Objekten zur Initialisierung verwendet, wird nur
        /// via Initialize() aufgerufen
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// Initialisiert das Objekt und danach alle verschachtelten Methoden-Bestandteile.
        /// </summary>
        protected void Initialize()
        {
            OnInitialize();
            foreach (IBusinessObject nested in NestedObjects)
            {
                MethodPart part = nested as MethodPart;
                if (part != null)
                {
                    part.Initialize();
                }
            }
        }

        #region Configuration and application customization

        /// <summary>
        /// Adapts this part and then its nested parts to the configuration.
        /// </summary>
        public void AdaptToConfig()
        {
            OnAdaptToConfig();
            foreach (MethodPart part in NestedParts())
            {
                part.AdaptToConfig();
            }
        }

        /// <summary>
        /// Checks this part and its nested parts against the configuration; the most severe result
        /// is returned.
        /// </summary>
        public ResolutionEnum IsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            ResolutionEnum result = OnIsConsistentWithConfig(inconsistencies);
            foreach (MethodPart part in NestedParts())
            {
                ResolutionEnum nested = part.IsConsistentWithConfig(inconsistencies);
                if (nested > result)
                {
                    result = nested;
                }
            }
            return result;
        }

        public void AdaptToApplicationCustomization()
        {
            OnAdaptToApplicationCustomization();
            foreach (MethodPart part in NestedParts())
            {
                part.AdaptToApplicationCustomization();
            }
        }

        public ResolutionEnum IsConsistentWithApplicationCustomization(IList<BOValidationError> inconsistencies)
        {
            ResolutionEnum result = OnIsConsistentWithApplicationCustomization(inconsistencies);
            foreach (MethodPart part in NestedParts())
            {
                ResolutionEnum nested = part.IsConsistentWithApplicationCustomization(inconsistencies);
                if (nested > result)
                {
                    result = nested;
                }
            }
            return result;
        }

        protected virtual void OnAdaptToConfig()
        {
        }

        protected virtual ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            return ResolutionEnum.Consistent;
        }

        protected virtual void OnAdaptToApplicationCustomization()
        {
        }

        protected virtual ResolutionEnum OnIsConsistentWithApplicationCustomization(IList<BOValidationError> inconsistencies)
        {
            return ResolutionEnum.Consistent;
        }

        /// <summary>
        /// Reports a part that the configuration requires but the method lacks.
        /// </summary>
        protected void CheckIfMissing(string propertyName, string localizedObjectName, bool required, bool available,
            IList<BOValidationError> inconsistencies, ref ResolutionEnum result, ResolutionEnum resolution)
        {
            if (required && !available)
            {
                inconsistencies.Add(new BOValidationError(propertyName, localizedObjectName, this, Root));
                if (result < resolution)
                {
                    result = resolution;
                }
            }
        }

        /// <summary>
        /// Reports a part that the method holds but the configuration does not require.
        /// </summary>
        protected void CheckIfUnnecessary(string propertyName, string localizedObjectName, bool required, bool available,
            IList<BOValidationError> inconsistencies, ref ResolutionEnum result, ResolutionEnum resolution)
        {
            if (!required && available)
            {
                inconsistencies.Add(new BOValidationError(propertyName, localizedObjectName, this, Root));
                if (result < resolution)
                {
                    result = resolution;
                }
            }
        }

        private List<MethodPart> NestedParts()
        {
            List<MethodPart> parts = new List<MethodPart>();
            foreach (IBusinessObject nested in NestedObjects)
            {
                MethodPart part = nested as MethodPart;
                if (part != null)
                {
                    parts.Add(part);
                }
            }
            return parts;
        }

        #endregion
    }
}
