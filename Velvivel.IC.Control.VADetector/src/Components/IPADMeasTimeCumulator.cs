/*
 * Sums IPAD step durations as ints in list order: cumulateMeasDurations writes each running total
 * back onto its step, and calculateCycleTime returns only the total. Durations 5, 10, 20 give 5,
 * 15, 35.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
public static class IPADMeasTimeCumulator
{

	public static void cumulateMeasDurations(List<ELCDIPADStepIF> steps)
	{
		int duration = 0;

		foreach (var step in steps)
		{
			duration += step.getvStepDuration().getNumberValue().intValue();
			step.setCumulatedMeasDuration(duration);
		}
	}

	public static int calculateCycleTime(List<ELCDIPADStepIF> steps)
	{
		int duration = 0;

		foreach (var step in steps)
		{
			duration += step.getvStepDuration().getNumberValue().intValue();
		}
		return duration;
	}
}

}
