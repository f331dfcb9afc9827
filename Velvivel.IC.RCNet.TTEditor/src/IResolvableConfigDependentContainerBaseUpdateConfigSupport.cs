/*
 * Per-object form of UpdateConfigurationAndResolve: it takes one config-dependent business object,
 * the new configuration and an inconsistency list, and returns a ResolutionEnum.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IResolvableConfigDependentContainerBaseUpdateConfigSupport
    {
        ResolutionEnum UpdateConfigurationAndResolve(IConfigDependentBusinessObjectRoot configDependentBusinessObject, IConfiguration configuration, System.Collections.Generic.IList<BOValidationError> inconsistencies);
    }
}
