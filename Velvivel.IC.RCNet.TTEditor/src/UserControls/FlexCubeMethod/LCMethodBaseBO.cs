using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod {
    /// <summary>
    /// Base Business Object for LC Methods
    /// </summary>
    /// <typeparam name="T">Class derrived from LCMethodBaseType</typeparam>
    public abstract class LCMethodBaseBO<T, TConfig>
        : DriverMethodBaseBO<T, TConfig>,
        IGenericLCMethodBO
        where T : LCMethodBaseType
        where TConfig : LCConfigBaseType {
        #region IGenericLCMethodBO Members
        /// <summary>
        /// Explicit implementation so callers holding only the interface get the method typed as
        /// ILCMethod, while the class keeps its strongly typed Method member of type T.
        /// </summary>
        ILCMethod IGenericLCMethodBO.Method {
            get { return this.Method; }
        }
        #endregion

        #region External class Constructors
        /// <summary>
        /// Initializes a new instance of the LCMethodBaseBO class.
        /// </summary>
        /// <param name="config">Assigned Driver Configuration</param>
        protected LCMethodBaseBO(TConfig config)
            : base(config) {
        }
        #endregion

        #region - IGenericLCMethodBO Members -
        /// <summary>
        /// Create an expected trace based on the given data
        /// </summary>
        /// <param name="expectedTrace">Expected trace driver configuration to use</param>
        /// <param name="dTime">array of x coordinates (out parameter)</param>
        /// <param name="dData">array of y coordinates (out parameter)</param>
        public virtual void GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, out double[] dTime, out double[] dData) {
            // Uses a fixed step of 5 for the trace points; callers needing another step must call
            // the overload that takes one.
            GetExpectedTraceData(expectedTrace, 5, out dTime, out dData);

        }

        /// <summary>
        /// The interface call is routed to the public virtual overload, so a derived class that
        /// overrides it changes the result for interface callers as well.
        /// </summary>
        void IGenericLCMethodBO.GetExpectedTraceData(IConfigExpectedTracesProperties expectedTrace, out double[] dTime, out double[] dData) {
            this.GetExpectedTraceData(expectedTrace, out dTime, out dData);
        }
        #endregion
    }
}
