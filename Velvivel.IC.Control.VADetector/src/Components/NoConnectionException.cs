using System;

namespace  Velvivel.IC.Control.VADetector.Components
{
    
	// Exception sent by ServiceSystem, if communication with device could not be established
	
    public class NoConnectionException : CommunicationException
    {
		/// <summary>
		/// Carries no message or inner exception; only the type tells callers that no link could be
		/// opened.
		/// </summary>
		public NoConnectionException():base()
		{
		}
    }
}
