using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Lists the asynchronous result types and infos that a device offers.
    /// </summary>
    public interface IAsyncResultConfigInfoSupportBase
    {
        /// <summary>
        /// Returns a collection of all result types available on the device
        /// </summary>
        string[] GetResultTypes();

        /// <summary>
        /// Returns a collection of all result infos available on the device
        /// </summary>
        IEnumerable<IAsyncResultConfigInfo> GetResultInfos();
    }
}
