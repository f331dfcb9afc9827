/*
 * Reportable wrapper around one configuration. It reads resource strings, builds an audit trail
 * from an old and a new wrapper, and moves the current configuration to and from XML. It checks
 * consistency in two forms: a bool for the held configuration, or an error list for a
 * configuration passed in.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGenericConfigBO : IGenericReportableBO, IReportResourceSupport
    {
        IConfiguration Config { get; }
        string GetResourceString(string resourceName);
        bool IsConfigConsistent();
        List<BOValidationError> IsConfigConsistent(IConfiguration config);
        IAuditTrail CreateAuditTrail(IGenericConfigBO oldConfigBO, IGenericConfigBO newConfigBO);
        string SerializeCurrentConfig();
        void DeserializeCurrentConfig(string xml);
    }
}
