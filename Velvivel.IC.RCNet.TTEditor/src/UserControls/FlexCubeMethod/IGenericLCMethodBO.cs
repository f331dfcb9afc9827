using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Business Object, give access to specific behaviors for LCModules.
    /// </summary>
    public interface IGenericLCMethodBO : IGenericMethodBO, IGenericReportableBO
    {
        /// <summary>
        /// Get the Method.
        /// </summary>
        ILCMethod Method { get; }

        /// <summary>
        /// Get expected trace in time table time-unit .
        /// </summary>
        /// <param name="expectedTrace">The expected trace.</param>
        /// <param name="dTime">The retireved times.</param>
        /// <param name="dData">The retrieved data.</param>
        void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, out double[] dTime, out double[] dData);
    }
}
