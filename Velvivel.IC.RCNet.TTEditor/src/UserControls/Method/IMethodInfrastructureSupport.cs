/*
 * Method support hooks: text for a limit error, making the method plausible without a method
 * argument, a plausibility check that adds errors to a caller's list within a validation context,
 * and expected-trace data.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IMethodInfrastructureSupport
    {
        string GetLimitErrorText(BOValidationError error);
        void MakeMethodPlausible();
        void DoMethodPlausibilityCheck(IValidationContext context, List<BOValidationError> result, IMethod method);
        void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, double maxTime, out double[] dTime,out double[] dData);       
    }
}
