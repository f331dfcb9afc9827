/*
 * Generic base class whose protected constructor takes a device statement model and stores
 * nothing.
 */
namespace  Velvivel.IC.Control.VADetector.Components
{
	public class DevStmtModel<T>
	{
		protected DevStmtModel(DBDeviceStmtModel model)
		{
		}
	}
}
