/*
 * Extends the configuration container with events named for preparing and finishing a BO type
 * switch. It also builds an audit trail from old and new configuration XML and hands out a
 * resource mapper for a given BO type.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigContainerBase2 : IConfigContainerBase, IReportableContainer
    {
        event PrepareBoTypeSwitchPrecedureEventHandler PrepareBoTypeSwitchProcedure;
        event AfterBoTypeSwitchPrecedureEventHandler AfterBoTypeSwitchProcedure;
        IAuditTrail CreateAuditTrail(string oldConfigXML, string newConfigXML);
        ResourceMapper GetNewResourceMapper(System.Type boType);
    }
}
