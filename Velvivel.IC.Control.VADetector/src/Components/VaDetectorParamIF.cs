/*
 * Base contract shared by the flex and Scan2 parameter interfaces: meas mode, end voltage and
 * command type.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamIF
    {
        void setMeasMode(ELCDOutputParamOptionsIF.MeasMode measMode);

        void setEndVoltage(double endVoltage);
        CommandType getCommandType();
    }
}
