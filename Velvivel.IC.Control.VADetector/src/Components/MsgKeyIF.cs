namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Key under which a message type is registered in MessageNet (MNetMsg).
	/// </summary>
	public interface MsgKeyIF
	{
	}
}
