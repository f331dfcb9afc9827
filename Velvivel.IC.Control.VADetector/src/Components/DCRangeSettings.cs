/*
 * Describes the DC measuring ranges as a fixed table that maps each range to a resistor, a sense
 * setting and two wait times. It also gives interpolation counts and filter states that depend on
 * damping. The table is static and shared by every instance; only the damping flag differs per
 * instance. Range finder settings come from a nested class built fresh on each call.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{

	public class DCRangeSettings : BaseRangeSettings, RangeSettingsIF
	{

		/// <summary>
		/// Fixed at construction; chooses between the damped and undamped interpolation counts and
		/// the state of the special 200nA filter.
		/// </summary>
		private readonly bool dampingOn;

		public DCRangeSettings(Range range, bool dampingOn) : base(range, 1, 6, 1)
		{
			this.dampingOn = dampingOn;
		}

		/// <summary>
		/// One table for all instances, built once when the class is first used.
		/// </summary>
		private static readonly IList<RangeTableItem> ranges = new RangeTable();

		private class RangeTable : List<RangeTableItem>
		{
			public RangeTable() : base(8)
			{
				// Rows run from 20mA down to 200pA. The first six ranges each have their own
				// resistor with sense V_1. The last three reuse R_200NA and step the sense from
				// V_10 up to V_1000 instead. Both wait times are W_2560us in every row.
				Add(new RangeTableItem(Range.RANGE_20mA, ELCDOutputParamOptionsIF.RangeResistor.R_20MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_2mA, ELCDOutputParamOptionsIF.RangeResistor.R_2MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_200uA, ELCDOutputParamOptionsIF.RangeResistor.R_200UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_20uA, ELCDOutputParamOptionsIF.RangeResistor.R_20UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_2uA, ELCDOutputParamOptionsIF.RangeResistor.R_2UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_200nA, ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_20nA, ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_10, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_2nA, ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_100, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
				Add(new RangeTableItem(Range.RANGE_200pA, ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1000, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
			}
		}

		protected override List<RangeTableItem> getRangeTableItems()
		{
			// Returns the shared table itself, not a copy, so changes made through this list reach
			// every instance. The cast holds because the field always holds a RangeTable.
			return (List<RangeTableItem>) ranges;
		}

		public int getPotRangeIndex()
		{
			return 1;
		}

		public List<RangeTableItemIF> getMeasRanges()
		{
			// Returns a new list holding the same items, so adding or removing entries leaves the
			// shared table untouched.
			return new List<RangeTableItemIF>(ranges);
		}

		public int getNumInterpolValuesDeformation()
		{
			// Damping widens interpolation: 25 values instead of 10 here, and 3 instead of 1 in
			// the range-change count below.
			return dampingOn ? 25 : 10;
		}

		public int getNumInterpolValuesRangeChanged()
		{
			return dampingOn ? 3 : 1;
		}

		public RangeFinderSettingsIF getRangeFinderSettings()
		{
			// A new object on each call; its values are constants and helper defaults, the same
			// whatever the damping flag.
			return new RangeFinderSettings(this);
		}

		private class RangeFinderSettings : RangeFinderSettingsIF
		{
			private readonly DCRangeSettings outerInstance;

			public RangeFinderSettings(DCRangeSettings outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public ELCDOutputParamOptionsIF.KonfigMode getKonfigMode()
			{
				return ELCDOutputParamOptionsIF.KonfigMode.MODE_0V;
			}

			public ELCDOutputParamOptionsIF.RangeWait getRangeWait()
			{
				return ELCDOutputParamOptionsIF.RangeWait.WAIT;
			}

			public Tuple<int, int, int, int> getUfi()
			{
				return ELCDInfoHelper.getUfiDefaults();
			}

			public Tuple<int, int, int, int> getMux()
			{
				return ELCDInfoHelper.getMuxDefaults();
			}
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter2uA()
		{
			return ELCDOutputParamOptionsIF.FilterState.ON;
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter200nA()
		{
			return ELCDOutputParamOptionsIF.FilterState.ON;
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter200nASpezial()
		{
			// Only this filter follows the damping flag; the two above stay ON either way.
			return dampingOn ? ELCDOutputParamOptionsIF.FilterState.ON : ELCDOutputParamOptionsIF.FilterState.OFF;
		}
	}

}
