/*
 * Holds the minimum, maximum and start range indices for measurement ranges and returns them
 * through getters, while every other RangeSettingsIF member throws NotSupportedException. The
 * constructor either takes the caller's three indices or pins all three to one position looked up
 * in the range table, which each subclass supplies through getRangeTableItems.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{


	/// <summary>
	/// Enthlt Grundeinstellungen zu den Messbereichen.
	/// </summary>
	public abstract class BaseRangeSettings : RangeSettingsIF
	{
		private readonly int minLimitRangeIndex;
		private readonly int maxLimitRangeIndex;
		private readonly int startRangeIndex;

		protected BaseRangeSettings(Range range, int minLimitRangeIndex, int maxLimitRangeIndex, int startRangeIndex)
		{
			// With a null range no field is assigned, so all three indices keep the int default of
			// 0.
			if (range != null)
			{
				switch (range.InnerEnumValue())
				{
					case Range.InnerEnum.DEFAULTRANGE:
						this.minLimitRangeIndex = minLimitRangeIndex;
						this.maxLimitRangeIndex = maxLimitRangeIndex;
						this.startRangeIndex = startRangeIndex;
						break;
					// For any range other than DEFAULTRANGE the caller's indices are ignored and
					// min, max and start all become the same table position.
					default:
						int fixedIndex = fixRangeIndex(range);
						this.startRangeIndex = fixedIndex;
						this.maxLimitRangeIndex = fixedIndex;
						this.minLimitRangeIndex = fixedIndex;
						break;
				}
			}
		}

		public int getMinLimitRangeIndex()
		{
			return minLimitRangeIndex;
		}

		public int getMaxLimitRangeIndex()
		{
			return maxLimitRangeIndex;
		}

		public int getStartRangeIndex()
		{
			return startRangeIndex;
		}

		public int getPotRangeIndex()
		{
			throw new NotSupportedException();
		}

		public List<RangeTableItemIF> getMeasRanges()
		{
			throw new NotSupportedException();
		}

		public int getNumInterpolValuesDeformation()
		{
			throw new NotSupportedException();
		}

		public int getNumInterpolValuesRangeChanged()
		{
			throw new NotSupportedException();
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter2uA()
		{
			throw new NotSupportedException();
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter200nA()
		{
			throw new NotSupportedException();
		}

		public ELCDOutputParamOptionsIF.FilterState getFilter200nASpezial()
		{
			throw new NotSupportedException();
		}

		public RangeFinderSettingsIF getRangeFinderSettings()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Scans the table and returns the position of the entry whose inputRange is the very same
		/// object as range, since references are compared rather than values. If nothing matches,
		/// it returns the entry count, one past the last valid index; for example, three entries
		/// with no match give 3.
		/// </summary>
		private int fixRangeIndex(Range range)
		{
			int index = 0;
			foreach (RangeTableItem rangeTableItem in this.getRangeTableItems())
			{
				if (ReferenceEquals(rangeTableItem.inputRange, range))
				{
					return index;
				}
				index++;
			}
			return index;
		}

		protected abstract List<RangeTableItem> getRangeTableItems();
	}

}
