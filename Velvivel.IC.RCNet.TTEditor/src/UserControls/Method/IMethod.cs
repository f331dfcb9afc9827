/*
 * Root of a method tree that is bound to a configuration and a container and owns a timetable. It
 * retypes the inherited container, configuration, default, limit and full default members to
 * method types. It offers consistency checks and adaptation against the configuration and the
 * application customization, consistency repair, validation, expected-trace data, and XML
 * round-tripping that includes a schema-validating read.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IMethod : IMethodPart, IReportableBusinessObjectRoot, IConfigDependentBusinessObjectRoot
    {
        new IMethodContainerBase Container { get; }
        new IConfiguration Configuration { get; }
        new IMethod Default { get; }
        new IMethod LowerLimit { get; }
        new IMethod UpperLimit { get; }
        new IMethod FullDefault { get; }
        ITimetable Timetable { get; }
        string ModuleType { get; }
        bool ContainsInfrastructureData { get; }
        /// <summary>
        /// Takes a new configuration, adds each inconsistency to the caller's list, and returns a
        /// ResolutionEnum.
        /// </summary>
        ResolutionEnum UpdateConfigurationAndResolve(IConfiguration config, IList<BOValidationError> inconsistencies);
        void SetDefaults();
        void AdaptToApplicationCustomization();
        /// <summary>
        /// Like IsConsistentWithConfig below, fills a caller-supplied list and returns a
        /// ResolutionEnum; AdaptToApplicationCustomization above is its counterpart that takes no
        /// arguments.
        /// </summary>
        ResolutionEnum IsConsistentWithApplicationCustomization(IList<BOValidationError> inconsistencies);
        void AdaptToConfig();
        ResolutionEnum IsConsistentWithConfig(IList<BOValidationError> inconsistencies);
        IMethod CreateTemporaryClone();
        void UpdateDefaultFromFullDefault(IMethod fullDefault);
        void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime, out double[] dData);
        List<BOValidationError> Validate();
        List<BOValidationError> IsMethodConsistent();
        void MakeMethodConsistent();        
        /// <summary>
        /// Appends to a caller-supplied list, unlike Validate and IsMethodConsistent, which return
        /// a new list.
        /// </summary>
        void ValidateFinal(List<BOValidationError> validationErrors);
        void Initialize();

        string Serialize();
        void Deserialize(string xml);
        /// <summary>
        /// Reports schema validity through isValid rather than through a return value.
        /// </summary>
        void TryDeserializeAndSchemaValidate(string xml,out bool isValid);

        /// <summary>
        /// Takes a module type together with configuration XML and method XML, and returns a
        /// string.
        /// </summary>
        string AdaptConfigToMethod(string moduleType, string configXML, string methodXML);
    }
}
