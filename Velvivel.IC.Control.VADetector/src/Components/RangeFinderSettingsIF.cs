/*
 * Exposes the range finder configuration: the konfig mode, the wait setting, and Ufi and Mux
 * values as four-int tuples.
 */
using System;



namespace Velvivel.IC.Control.VADetector.Components
{
    public interface RangeFinderSettingsIF
    {
       ELCDOutputParamOptionsIF.KonfigMode getKonfigMode();
       ELCDOutputParamOptionsIF.RangeWait getRangeWait();
       Tuple<int, int, int, int>  getUfi();
       Tuple<int, int, int, int> getMux();        
    }
}
