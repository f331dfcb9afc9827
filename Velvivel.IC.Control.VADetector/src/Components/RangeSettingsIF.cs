/*
 * Read side of the range configuration. It holds the min limit, max limit, start and pot range
 * indices, the measurement range table, and the two interpolation counts. It also holds three
 * filter states and the nested range finder settings.
 */
using System.Collections.Generic;



namespace Velvivel.IC.Control.VADetector.Components
{
    public interface RangeSettingsIF
    {
        int getMinLimitRangeIndex();
        int getMaxLimitRangeIndex();
        int getStartRangeIndex();
        int getPotRangeIndex();
        List<RangeTableItemIF> getMeasRanges();
        int getNumInterpolValuesDeformation();
        int getNumInterpolValuesRangeChanged();
        ELCDOutputParamOptionsIF.FilterState getFilter2uA();
        ELCDOutputParamOptionsIF.FilterState getFilter200nA();
        ELCDOutputParamOptionsIF.FilterState getFilter200nASpezial();
        RangeFinderSettingsIF getRangeFinderSettings();
    }
}
