using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.DataBindingHelper;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Provides methods for calculation of valve positions and pressures.
    /// </summary>
    public interface IValveHeadDescription
    {
        #region GetPressureAndPositionData
        /// <summary>
        /// Determines if this instance is generic valve
        /// </summary>
        bool IsGenericValve { get; }

        /// <summary>
        /// Gets the type of the valve.
        /// </summary>
        ILCValveDescriptionBaseType GetValveType();

        /// <summary>
        /// Get the local var string list of valve types.
        /// </summary>
        /// <returns>The local var string list.</returns>
        List<EnumerationValue> GetValveVersionEnumStringList();
        #endregion

        #region AdaptValveHeadInformation
        /// <summary>
        /// Adapts the valve head information.
        /// </summary>
        /// <param name="ports">The ports.</param>
        /// <param name="position">The position.</param>
        /// <param name="maxPressure">The maximum pressure.</param>
        /// <param name="headID">The head identifier.</param>
        void AdaptValveHeadInformation(int ports, int position, double maxPressure,
            string headID);

        /// <summary>
        /// Adapts the valve head information.
        /// </summary>
        /// <param name="headID">The head identifier.</param>
        void AdaptValveHeadInformation(string headID);
        #endregion
    }
}
