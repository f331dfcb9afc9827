namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// One electrode (working or reference) of the ELCD cell, reached through the cell's own nodes: the same service and
	/// (no) event types as DevAdapterELCDCell, whose helpers fill in the accessors.
	/// </summary>
	public abstract class DevAdapterELCDCellIF_Electrode : DevAdapterMUsbBase
	{
		protected DevAdapterELCDCellIF_Electrode(string deviceId, int index) : base(deviceId, index)
		{
		}

		protected override AdapterMsgEnum[] getSupportedMsgTypes()
		{
			return new AdapterMsgEnum[0];
		}

		protected override int getServiceType()
		{
			return 1;
		}
	}
}
