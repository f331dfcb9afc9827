/*
 * Range finder parameters: start, limits, park, wait enable, two filters, Ufi and Mux A to D, and
 * a range parameter list. RangeSettingsIF returns enums and tuples, but every field here is an
 * int. A visitor receives this data through visitRange.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaRangeIF
    {
        int getRangefinderStart();

        int getRangefinderMinLimit();

        int getRangefinderMaxLimit();

        int getRangefinderPark();

        int getRangefinderEnableWait();

        int getRangefinderFilter();

        int getRangefinderFilterSpez();

        int getRangefinderUfiA();

        int getRangefinderUfiB();

        int getRangefinderUfiC();

        int getRangefinderUfiD();

        int getRangefinderMuxA();

        int getRangefinderMuxB();

        int getRangefinderMuxC();

        int getRangefinderMuxD();

        List<UtilVaRange> getRangeParameters();
    }
}
