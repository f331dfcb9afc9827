/*
 * Lists the adapter message kinds that belong to the VA detector adapter. There are thirteen: the
 * two generic device control events (error and status), then eleven detector-specific events
 * covering errors, cell, potentiostat, heater state and tolerance, potential, current, charge,
 * temperature, measuring point and test potential.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public static class DevAdapterVaDetectorIF_Fields
    {
        /// <summary>
        /// The readonly modifier fixes only the array reference. Its elements can still be
        /// reassigned by any code holding the array.
        /// </summary>
        public static readonly AdapterMsgEnum[] messages = new AdapterMsgEnum[]
        {
            AdapterMsgEnum.DEVICE_EVENT_CTRL_ERROR,
            AdapterMsgEnum.DEVICE_EVENT_CTRL_STATUS,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_CELL_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIOSTAT_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_STATE_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_TOLERANCE_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_CURRENT_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_CHARGE_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_TEMP_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_MEASPOINT_INFO_EVENT,
            AdapterMsgEnum.DEVADAPTER_VADETECTOR_TESTPOTENTIAL_INFO_EVENT
        };
    }
}
