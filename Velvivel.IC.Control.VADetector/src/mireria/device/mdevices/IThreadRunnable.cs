/*
 * Declares a single parameterless Run method that implementers fill with work.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	public interface IThreadRunnable
	{
		void  Run();
	}
}
