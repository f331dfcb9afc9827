/*
 * Configures the FlexCube line-controller business object by filling in the hooks of its generic
 * base. These hooks are factories for default and regular configuration instances, the XML schema
 * string and schema resource managers, the XML resource manager, the serializer, and localization
 * of audit trail and report entries. Localized names and values come from a
 * FlexCubeConfigResourceMapper built on FlexCubeConfigResources. GetExpectedTraceUnit searches the
 * loaded configuration's expected traces for one named after a number. It returns that trace's
 * localized unit text via UnitHelper, and throws RCDriverException when none matches.
 */
using System;
using Agilent.RapidControl.Types;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Resources;
using System.Text;
using System.Xml.Serialization;


using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Adds no behavior of its own; it binds the base ResourceMapper to a given resource manager
    /// under a FlexCube-specific type.
    /// </summary>
    public class FlexCubeConfigResourceMapper : ResourceMapper
    {
        public FlexCubeConfigResourceMapper(ResourceManager resourceManager)
            : base(resourceManager)
        {
        }
    }

    /// <summary>
    /// FlexCube config
    /// </summary>
    public sealed class FlexCubeConfigBO : LCConfigBaseBO<FlexCubeConfig.FlexCubeConfig>
    {
        /// <summary>
        /// Mapper used by GetResourceString and both report methods; GetNewConfigResourceMapper
        /// returns a separate new mapper instead of this one.
        /// </summary>
        private readonly FlexCubeConfigResourceMapper m_resourceMapper;

        #region Abstract implementation

        protected override ResourceMapper ResourceMapper
        {
            get
            {
                return m_resourceMapper; 
            }
        }

        /// <summary>
        /// Builds a regular configuration with the default flag false and the supplied default
        /// configuration; capability and default config are cast directly, so other types throw
        /// InvalidCastException.
        /// </summary>
        protected override IConfiguration GetNewConfigInstance(Type boType, IDeviceCapability capability, IConfiguration defaultConfig)
        {
            return new FlexCubeConfig.FlexCubeConfig(this, false, (FlexCubeDeviceCapabilityType)capability, (FlexCubeConfig.FlexCubeConfig)defaultConfig);
        }

        protected override IConfiguration GetNewDefaultConfigInstance(Type boType, IDeviceCapability capability)
        {
            // A default configuration is built with the flag true and no default configuration of
            // its own.
            return new FlexCubeConfig.FlexCubeConfig(this, true, (FlexCubeDeviceCapabilityType)capability, null);
        }

        protected override ResourceMapper GetNewConfigResourceMapper()
        {
            return new FlexCubeConfigResourceMapper(FlexCubeConfigResources.ResourceManager);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Without a module type the object is created for "G4227A"; the chained constructor
        /// already assigns the mapper, and this body assigns a new one again.
        /// </summary>
        internal FlexCubeConfigBO(IServiceProvider serviceprovider, IBOService service)
            : this(serviceprovider, service, "G4227A")
        {
            m_resourceMapper = new FlexCubeConfigResourceMapper(FlexCubeConfigResources.ResourceManager);
        }

        internal FlexCubeConfigBO(IServiceProvider serviceprovider, IBOService service, string moduleType)
            : base(serviceprovider, service, moduleType)
        {
            m_resourceMapper = new FlexCubeConfigResourceMapper(FlexCubeConfigResources.ResourceManager);
        }

        #endregion

        #region Internal methods

        #region Schema definitions

        protected override string GetXmlSchemaString()
        {
            return CurrentXmlSchemaResources.FlexCubeCONFIG_XSD;
        }

        protected override List<ResourceManager> GetXmlSchemaResources()
        {
           return ResourceHierarchyGetXmlSchemaResources();
        }

        /// <summary>
        /// The list starts with the FlexCube schema resource manager and appends the Ex list, which
        /// holds that same manager, so the result has two entries referring to one manager.
        /// </summary>
        public static List<ResourceManager> ResourceHierarchyGetXmlSchemaResources()
        {          
            List<ResourceManager> res = new List<ResourceManager>() {FlexCubeConfig.XmlSchemaResources.ResourceManager};
            res.AddRange(ResourceHierarchyGetXmlSchemaResourcesEx());
            return res;
        }

        public static List<ResourceManager> ResourceHierarchyGetXmlSchemaResourcesEx()
        {
            return new List<ResourceManager> { FlexCubeConfig.XmlSchemaResources.ResourceManager };
        }		

        #endregion Schema definitions

        /// <summary>
        /// Returns the resource manager that contains the localized resources of this config.
        /// </summary>
        /// <returns></returns>
        protected override ResourceManager GetXmlResourceManager()
        {
            return FlexCubeConfig.XmlResources.ResourceManager;
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return FlexCubeConfigSerializer.Create();
        }

        #endregion Internal methods

        #region Overrides and interface overrides

        /// <summary>
        /// Gets local resource name of property
        /// </summary>
        /// <param name="resourceName">Name of the property</param>
        /// <returns>Localized name of the property</returns>
        public override string GetResourceString(string resourceName)
        {
            return m_resourceMapper.GetString(resourceName);
        }

        /// <summary>
        /// Gets Audit Trail text per config param (implementation of config interface)
        /// </summary>
        /// <param name="entry">Audit trail entry</param>
        /// <param name="oldMapper">Old resource mapper</param>
        /// <param name="newMapper">New resource mapper</param>
        /// <returns>Text that explains the audit trail entry</returns>
        protected override string GetConfigAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper, ResourceMapper newMapper)
        {
            string pname;
            string pvalue;

            // Added entries are described with the new mapper and new values, Deleted with the old
            // mapper and old values, and Changed with both; any other operation goes to the base
            // implementation.
            switch (entry.Operation)
            {
                case OperationEnum.Added:
                    newMapper.GetPropertyStrings(entry.ID, entry.NewObject, entry.NewRowIndex, entry.NewFormatString, out pname, out pvalue);
                    return string.Format(FlexCubeConfigResources.AuditTrail_AddedConfigParameter, pname, pvalue, entry.NewUnit);

                case OperationEnum.Deleted:
                    oldMapper.GetPropertyStrings(entry.ID, entry.OldObject, entry.OldRowIndex, entry.OldFormatString, out pname, out pvalue);
                    return string.Format(FlexCubeConfigResources.AuditTrail_DeletedConfigParameter, pname, pvalue, entry.OldUnit);

                case OperationEnum.Changed:
                    string oldPname;
                    string oldPvalue;
                    newMapper.GetPropertyStrings(entry.ID, entry.NewObject, entry.NewRowIndex, entry.NewFormatString, out pname, out pvalue);
                    oldMapper.GetPropertyStrings(entry.ID, entry.OldObject, entry.OldRowIndex, entry.OldFormatString, out oldPname, out oldPvalue);
                    // The format arguments are the new property name, old value, new value, old
                    // unit and new unit in that order, so an old value "1" and new value "2" fill
                    // the second and third placeholders.
                    return string.Format(FlexCubeConfigResources.AuditTrail_ChangedConfigParameter, pname, oldPvalue, pvalue, entry.OldUnit, entry.NewUnit);

                default:
                    return base.GetConfigAuditTrailText(entry, oldMapper, newMapper);
            }
        }

        /// <summary>
        /// Support of IReportResourceSupport interface
        /// </summary>
        public override void GetReportPropertyAttributes(string propertyName, object value, string formatString, out string localizedName, out string localizedValue, out bool bExcludeFromReport)
        {
            // A row index of -1 is passed to the mapper, and this override never excludes a
            // property from the report.
            m_resourceMapper.GetPropertyStrings(propertyName, value, -1, formatString, out localizedName, out localizedValue);

            bExcludeFromReport = false;
        }

        public override void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport)
        {
            // Names come from the same mapper as the report values; exclusion is always false here
            // as well.
            localizedName = m_resourceMapper.GetPropertyName(propertyName);
            bExcludeFromReport = false;
        }

        #endregion Overrides and interface overrides


        #region IGenericLCConfigBO Members
        /// <summary>
        /// Returns the unit of the expected trace
        /// </summary>
        /// <param name="nTraceNumber">Trace number</param>
        /// <returns>Unit</returns>
        public string GetExpectedTraceUnit(int nTraceNumber)
        {
            // The count check only rejects numbers above the trace count: with three traces, 2
            // passes and the loop looks for a trace named "2", while 5 skips the loop and throws
            // at once. Zero and negative numbers pass the check too.
            if(Config.ExpectedTraces.Count >= nTraceNumber)
            {
                foreach (var expectedTrace in Config.ExpectedTraces)
                {
                    // The match compares the trace's name text with the decimal text of the
                    // number, so a trace named anything else is never found by this method.
                    if(expectedTrace.TraceName == nTraceNumber.ToString())
                    {
                        return UnitHelper.GetUnitString(expectedTrace.YAxisUnit);
                    }
                }
            }

            // Reached both when the count check fails and when no trace name matches.
            throw new RCDriverException(string.Format("No expected trace declared for {0}, TraceNumber: {1}", Config.ModuleType, nTraceNumber));
        }
        #endregion
    }

    public static class UnitHelper
    {
        public static string GetUnitString(UnitEnum unit)
        {
            // A new mapper over UnitDictionaryResources is built on each call, and GetEnumValue
            // turns the unit enum value into its display text.
            ResourceMapper rm = new ResourceMapper(UnitDictionaryResources.ResourceManager);
            return rm.GetEnumValue(unit);
        }
    }
}
