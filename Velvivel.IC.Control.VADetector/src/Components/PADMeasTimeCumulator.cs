/*
 * Sums PAD step durations as ints in list order. cumulateMeasDurations gives each step the total
 * of its own and all earlier durations; calculateCycleTime returns just the total, which is 0 for
 * an empty list.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{

	public static class PADMeasTimeCumulator
	{

		public static void cumulateMeasDurations(List<ELCDPADStepIF> steps)
		{
			int duration = 0;

			foreach (var step in steps)
			{
				duration += step.getvStepDuration().getNumberValue().intValue();
				step.setCumulatedMeasDuration(duration);
			}
		}

		public static int calculateCycleTime(List<ELCDPADStepIF> steps)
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
