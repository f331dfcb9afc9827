/*
 * Reportable wrapper around one method. It reads resource strings, serializes the default or
 * current method, reads XML into the current one, and builds an audit trail from an old and a new
 * wrapper. For a given method, it can list consistency errors or make the method consistent.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGenericMethodBO : IGenericReportableBO, IReportResourceSupport
    {
        IMethod Method { get; }
        string GetResourceString(string resourceName);
        string SerializeDefaultMethod();
        string SerializeCurrentMethod();
        void DeserializeCurrentMethod(string xml);
        List<BOValidationError> IsMethodConsistent(IMethod method);
        void MakeMethodConsistent(IMethod method);
        IAuditTrail CreateAuditTrail(IGenericMethodBO oldMethod, IGenericMethodBO newMethod);
        /// <summary>
        /// Fills two out arrays, time and data, for one expected trace up to maxTime. IMethod and
        /// IMethodInfrastructureSupport declare the same call.
        /// </summary>
        void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime, out double[] dData);
    }
}
