/*
 * Holds an output signal string and a pulse length, both settable, with defaults assigned in the
 * constructor.
 */
using System.Xml.Serialization;


namespace Velvivel.IC.RCNet.Generic.DataBinding
{
    public class RemoteBoxDataSource
    {
		public RemoteBoxDataSource()
		{
			OutputSignal = "**************";
			PulseLength = 200;
		}
		public string OutputSignal
		{
			set;
			get;
		}
		public int PulseLength
		{
			set;
			get;
		}
    }
}
