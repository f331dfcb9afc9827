
/*
 * Four public, writable int fields preset to 10, 20, 30 and 40.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	public class ELCDIPADStepConst
	{
		public int MD_STEP_DURATION = 10;
		public int MD_STEP_CUMULATED_MEASDURATION = 20;
		public int MD_STEP_STARTPOT = 30;
		public int MD_STEP_ENDPOT = 40;
	}
}
