/*
 * Holds the settings the detector uses for one measuring range. The constructor sets every value
 * once and the getters return them unchanged, so an item never changes after it is built and can
 * be shared. No argument is checked, so a null passes straight through to its getter.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// One row of a range table: the measuring range and the resistor, sense amplification and
	/// settling times the detector uses for it.
	/// </summary>
	public class RangeTableItem : RangeTableItemIF
	{
		/// <summary>
		/// Callers read the range through this public field, since the class offers no getter for
		/// it.
		/// </summary>
		public readonly Range inputRange;
		private readonly ELCDOutputParamOptionsIF.RangeResistor resistor;
		private readonly ELCDOutputParamOptionsIF.RangeSense sense;
		private readonly ELCDOutputParamOptionsIF.RangeWaitTime waitUpTime;
		private readonly ELCDOutputParamOptionsIF.RangeWaitTime waitDownTime;

		/// <summary>
		/// The up wait time comes before the down wait time, and both have the same type, so
		/// swapped arguments compile but swap what the two getters return.
		/// </summary>
		public RangeTableItem(Range inputRange, ELCDOutputParamOptionsIF.RangeResistor resistor, ELCDOutputParamOptionsIF.RangeSense sense,
			ELCDOutputParamOptionsIF.RangeWaitTime waitUpTime, ELCDOutputParamOptionsIF.RangeWaitTime waitDownTime)
		{
			this.inputRange = inputRange;
			this.resistor = resistor;
			this.sense = sense;
			this.waitUpTime = waitUpTime;
			this.waitDownTime = waitDownTime;
		}

		public ELCDOutputParamOptionsIF.RangeResistor getResistor()
		{
			return resistor;
		}

		public ELCDOutputParamOptionsIF.RangeSense getSense()
		{
			return sense;
		}

		public ELCDOutputParamOptionsIF.RangeWaitTime getWaitUpTime()
		{
			return waitUpTime;
		}

		public ELCDOutputParamOptionsIF.RangeWaitTime getWaitDownTime()
		{
			return waitDownTime;
		}
	}
}
