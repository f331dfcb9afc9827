/*
 * Describes a command through per-measurement-index voltage, time and cycle values, its ranges and
 * a count of ADC values, which is returned as a double. accept takes a VisitorVaIF together with a
 * VaCommonDataDetector. VaCommandIF_CommandType lists the command kinds from NONE to END.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaCommandIF
    {
        double getVoltageValue(int measIndex);
        double getTimeValue(int i);
        int getCycleNumber(int measIndex);
        List<UtilVaRange> getRanges();
        double getNumMeasAdcValues();
        void accept(VisitorVaIF visitor, VaCommonDataDetector commonData);
    }

    public enum VaCommandIF_CommandType
    {
        NONE,
        ELECTRODE,
        ELECTRODE_PSA,
        CONDITIONING,
        POTENTIAL,
        STIR,
        WAIT,
        SWEEP_DP,
        SWEEP_AC,
        SWEEP_DC,
        SWEEP_SQW,
        SWEEP_LS,
        SWEEP_CV,
        SWEEP_CPVS,
        SWEEP_NP,
        SWEEP_PSA,
        SWEEP_DC2,
        END
    }
}
