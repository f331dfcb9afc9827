/*
 * The visitor passed to VaCommandIF.accept, with one method per data kind: mode, potential, ramp,
 * Fg, sweep, measurement value and range.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VisitorVaIF
    {
        void visitMode(VaSequenceModeIF modeData);
        void visitPot(VaSequencePotentialIF potentialData);
        void visitRamp(VaSequenceRampIF rampData);
        void visitFg(VaSequenceFgIF fgData);
        void visitSweep(VaSweepControllerIF sweepData);
        void visitMeasValue(VaMeasValueIF measValue);
        void visitRange(VaRangeIF rangeData);
    }
}
