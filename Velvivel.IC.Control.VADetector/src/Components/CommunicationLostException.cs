/*
 * A distinct CommunicationException subtype without a message, so callers can catch it separately.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	public class CommunicationLostException : CommunicationException
	{
		public CommunicationLostException() : base()
		{
		}
	}

}
