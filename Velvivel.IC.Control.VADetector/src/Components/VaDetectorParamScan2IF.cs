/*
 * Scan parameters: start voltage, two zenith voltages, step voltage and step time, shift and
 * measurement time windows within a step, and the cycle count. End voltage and meas mode come from
 * VaDetectorParamIF.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamScan2IF : VaDetectorParamIF
    {
        void setStartVoltage(double startVoltage);
        void setFirstZenithVoltage(double firstZenithVoltage);
        void setSecondZenithVoltage(double secondZenithVoltage);
        void setStepVoltage(double stepVoltage);
        void setStepTime(double stepTimeFactor);
        void setStepShiftEndTime(double stepShiftEndTime);
        void setStepMeasStartTime(double stepMeasStartTime);
        void setStepMeasEndTime (double stepMeasEndTime);
        void setCycles (int cycles);
    }
}
