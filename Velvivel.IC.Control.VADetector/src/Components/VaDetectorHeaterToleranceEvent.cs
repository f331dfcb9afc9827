/*
 * A state event that keeps heater tolerance as info text, either set directly as a string or
 * derived from a service item's integer code. isStable and isInstable compare against upper-cased
 * text, so any other stored value makes both return false.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	using mireria.common.device.mdevices;


	/// <summary>
	/// Zeigt an ob die VA-Detektor Heizung eine gleichmaessige Heizleistung besitzt.
	/// </summary>
	public class VaDetectorHeaterToleranceEvent : StateInfoEvent
	{

		public VaDetectorHeaterToleranceEvent(string deviceId, int index, string value) : base(deviceId, index, value)
		{
		}

		public VaDetectorHeaterToleranceEvent(string deviceId, int index, USBServiceItem serviceItem) : base(deviceId, index, serviceItem)
		{
		}

		public bool isStable()
		{
			return getInfoValue().ToUpper().Equals("STABLE");
		}

		public bool isInstable()
		{
			return getInfoValue().ToUpper().Equals("INSTABLE");
		}

		protected void setValue(string value)
		{
			setInfoValue(value.ToUpper());
		}

		protected void setValid(bool value)
		{
			setInfoValue(value.ToString());
		}

		public bool isValid()
		{
			return true;
		}

		protected void setValue(USBServiceItem item)
		{

			// If reading the item's integer throws, the event ends up in the same state as for an
			// unrecognised code.
			try
			{
				// The item carries a code of VADETECTOR_HEATER_INFO_TOLERANCE; any other value is
				// invalid.
				if (item.getInt() == (int)ICid.VADETECTOR_HEATER_INFO_TOLERANCE_INSTABLE)
				{
					setValue("INSTABLE");
				}
				else if (item.getInt() == (int)ICid.VADETECTOR_HEATER_INFO_TOLERANCE_STABLE)
				{
					setValue("STABLE");
				}
				else
				{
						setValue("INVALID");
						setValid(false);
				}
			}
			catch (System.Exception)
			{
				setValue("INVALID");
				setValid(false);
			}
		}
	}

}
