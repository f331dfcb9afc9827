namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// this class is the root device for sample changer which have to use the specific way to wash the sample processor
    internal class CDeviceSampleChanger858 : CDeviceSampleChanger
    {
        /// <summary>
        ///     Constructor of a CDeviceSampleChanger858.
        /// </summary>
        /// <param name="devicePool">Device pool to register remote boxes at.</param>
        /// <param name="strType">The "702" value.</param>
        /// <param name="iProductID">The product ID of the sample changer device.</param>
        public CDeviceSampleChanger858(CDevicePool devicePool, string strType, int iProductID) : base(devicePool, strType, iProductID)
        {
            // add available functions
            m_AvailableFunctions.Add(FUNCTIONS.PER_PUMP);
            // These are added after the base constructor has already read the serial number, so
            // they are not available during that read.
            m_AvailableFunctions.Add(FUNCTIONS.INJECT);
        }
    }
}
