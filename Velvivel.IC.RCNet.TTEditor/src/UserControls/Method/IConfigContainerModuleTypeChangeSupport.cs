/*
 * Internal hook for module type changes. It offers a check of whether a configuration's BO type
 * must be exchanged for a new module type, plus two separate ways to apply the change: exchanging
 * the BO type, or only updating the module type.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    internal interface IConfigContainerModuleTypeChangeSupport
    {
        void ExchangeBoTypeForNewModuleType(IConfiguration config,
                                            string newModuleType);
        bool IsBoTypeSwitchNecessaryForModuleType(IConfiguration config, string newModuleType);
        void UpdateModuleType(IConfiguration config, string newModuleType);
    }
}
