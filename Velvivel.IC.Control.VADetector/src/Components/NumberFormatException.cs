/*
 * Communication exception with no data of its own, created only through the parameterless base
 * constructor.
 */
namespace  Velvivel.IC.Control.VADetector.Components
{
    
    public class NumberFormatException : CommunicationException
    {
		public NumberFormatException():base()
		{
		}

    }
}
