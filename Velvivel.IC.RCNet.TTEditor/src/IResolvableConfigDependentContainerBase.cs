using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{
    /// <summary>
    /// The ResolutionEnum values rise with severity, from Consistent = 0 to
    /// ManualResolutionRequired = 3. Each documented result is triggered by at least one limit. So
    /// the overall result is the most severe case found: one AutomaticallyResolvable limit plus one
    /// ManualResolutionRequired limit returns ManualResolutionRequired. The caller passes in the
    /// inconsistencies list, which receives BOValidationError entries.
    /// </summary>
    public interface IResolvableConfigDependentContainerBase : IReportableConfigDependentContainerBase, IConfigDependentContainerBase        
    {
        /// <summary>
        /// Updates the container's lower and upper limits according to the new <paramref name="configuration"/> for all
        /// config dependent business objects that can handle this internally. For business objects that do not support this
        /// representation of the config-dependent part the container has to provide an adaption mechanism.
        /// The container also has to check for inter-object inconsistencies and apply automatic or half-automatic resolution
        /// algorithms where applicable. It is mandatory to provide ResolutionEnum.ManualResolutionRequired for all
        /// inconsistencies where this enum is applicable.
        /// </summary>
        /// <returns>
        /// ResolutionEnum.Consistent: if all limits are consistent with the new configuration.
        /// ResolutionEnum.AutomaticallyResolvable: if at least one limit violates only border constraints and can be 
        ///                                         resolved automatically by the container.
        /// ResolutionEnum.ManualResolutionRecommended: if at least one limit violates a border constraint and cannot be
        ///                                             resolved automatically by the container, but it is allowed to
        ///                                             clip the violating limits to the valid range, and to attach an
        ///                                             appropriate error message to the container.
        /// ResolutionEnum.ManualResolutionRequired: if at least one limit violates more than border constraints and cannot
        ///                                          be resolved automatically by the container, but it must be clipped
        ///                                          to the valid range in order to attach the resulting error message
        ///                                          to the container.
        /// </returns>
        ResolutionEnum UpdateConfigurationAndResolve(IConfiguration configuration, System.Collections.Generic.IList<BOValidationError> inconsistencies);
    }
}
