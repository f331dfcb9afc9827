/*
 * Supplies fixed range settings for IPAD measurement. A static table of four ranges is shared by
 * all instances, the range finder uses fixed mode and wait values with the ELCDInfoHelper
 * defaults, all filters are off, both interpolation counts are zero and the pot range index is 1.
 * The constructor forwards the range and three fixed integers to BaseRangeSettings.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Method.Instruments.Modules;
    using System.Collections.Generic;

    public class IPADRangeSettings : BaseRangeSettings, RangeSettingsIF
    {
        /// <summary>
        /// Passes the chosen range and the integers 1, 3 and 2 to the base as they stand.
        /// </summary>
        public IPADRangeSettings(Range range) : base(range, 1, 3, 2)
        {
        }

        protected override List<RangeTableItem> getRangeTableItems()
        {
            // The cast succeeds because ranges is a RangeTable, which derives from
            // List<RangeTableItem>. It returns the shared static list itself, so changes made
            // through it affect every instance.
            return (List<RangeTableItem>)ranges;
        }

        /// <summary>
        /// Built once and shared by all instances.
        /// </summary>
        private static readonly IList<RangeTableItem> ranges = new RangeTable();

        private class RangeTable : List<RangeTableItem>
        {
            /// <summary>
            /// The capacity of 8 is only a size hint; four entries are added.
            /// </summary>
            public RangeTable() : base(8)
            {
                // The first two entries are identical, both for the 2 mA range. setRangeSettings
                // adds the entries in exactly this order.
                Add(new RangeTableItem(Range.RANGE_2mA, ELCDOutputParamOptionsIF.RangeResistor.R_2MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
                Add(new RangeTableItem(Range.RANGE_2mA, ELCDOutputParamOptionsIF.RangeResistor.R_2MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
                Add(new RangeTableItem(Range.RANGE_200uA, ELCDOutputParamOptionsIF.RangeResistor.R_200UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
                Add(new RangeTableItem(Range.RANGE_20uA, ELCDOutputParamOptionsIF.RangeResistor.R_20UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us));
            }
        }

        public List<RangeTableItemIF> getMeasRanges()
        {
            // Returns a copy of the list, so adding or removing entries leaves the table
            // unchanged; the items themselves are still shared.
            return new List<RangeTableItemIF>(ranges);
        }

        public int getNumInterpolValuesDeformation()
        {
            return 0;
        }

        public int getNumInterpolValuesRangeChanged()
        {
            return 0;
        }

        /// <summary>
        /// Fixed index, independent of the range given to the constructor.
        /// </summary>
        public int getPotRangeIndex()
        {
            return 1;
        }

        public RangeFinderSettingsIF getRangeFinderSettings()
        {
            // A new range-finder object is created on each call. All of its values are constants
            // or helper defaults.
            return new RangeFinderSettings(this);
        }

        private class RangeFinderSettings : RangeFinderSettingsIF
        {
            private IPADRangeSettings IPADRangeSettings;

            public RangeFinderSettings(IPADRangeSettings ipadRangeSettings)
            {
                this.IPADRangeSettings = ipadRangeSettings;
            }


            public ELCDOutputParamOptionsIF.KonfigMode getKonfigMode()
            {
                return ELCDOutputParamOptionsIF.KonfigMode.MODE_0V;
            }

            public ELCDOutputParamOptionsIF.RangeWait getRangeWait()
            {
                return ELCDOutputParamOptionsIF.RangeWait.WAIT;
            }

            /// <summary>
            /// Calls ELCDInfoHelper.getUfiDefaults each time; the defaults are not stored.
            /// </summary>
            public System.Tuple<int, int, int, int> getUfi()
            {
                return ELCDInfoHelper.getUfiDefaults();
            }

            public System.Tuple<int, int, int, int> getMux()
            {
                return ELCDInfoHelper.getMuxDefaults();
            }
        }

        /// <summary>
        /// All three filter getters return OFF regardless of range.
        /// </summary>
        public ELCDOutputParamOptionsIF.FilterState getFilter2uA()
        {
            return ELCDOutputParamOptionsIF.FilterState.OFF;
        }

        public ELCDOutputParamOptionsIF.FilterState getFilter200nA()
        {
            return ELCDOutputParamOptionsIF.FilterState.OFF;
        }

        public ELCDOutputParamOptionsIF.FilterState getFilter200nASpezial()
        {
            return ELCDOutputParamOptionsIF.FilterState.OFF;
        }
    }
}
