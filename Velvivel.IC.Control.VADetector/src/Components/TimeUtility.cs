using System;

using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Provides methods for time unit conversion. 
	/// </summary>
	public static class TimeUtility 
	{
		/// <summary>
		/// Converts the specified time, given in the given unit, to the whole seconds the device
		/// stores.
		/// </summary>
		public static int convert(long time, TimeUnit unit) 
		{
			// Stays 0 for any unit other than seconds or milliseconds.
			int result = 0;
			switch(unit) 
			{
                case TimeUnit.SECONDS:
					// The cast keeps the low 32 bits, so values beyond int range wrap.
					result = (int) time;
					break;
                case TimeUnit.MILLISECONDS:
					// Truncates toward zero, so 1999 ms become 1 s.
					result = (int) (time / 1000);
					break;
			}
			return result;
		}

		/// <summary>
		/// Converts the whole seconds the device stores to the given unit.
		/// </summary>
		public static long fromSeconds(int seconds, TimeUnit unit)
		{
			return unit == TimeUnit.MILLISECONDS ? seconds * 1000L : seconds;
		}
	}
}
