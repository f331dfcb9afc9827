
/*
 * One row of the measurement range table: resistor, sense, and separate wait times for switching
 * up and down.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface RangeTableItemIF
    {
        ELCDOutputParamOptionsIF.RangeResistor getResistor();
        ELCDOutputParamOptionsIF.RangeSense getSense();
        ELCDOutputParamOptionsIF.RangeWaitTime getWaitUpTime();
        ELCDOutputParamOptionsIF.RangeWaitTime getWaitDownTime();
    }

}
