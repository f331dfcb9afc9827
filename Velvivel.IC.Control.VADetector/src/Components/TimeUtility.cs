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
		/// Converts the specified tickCount to the given unit.
		/// </summary>
		public static int convert(long tickCount, TimeUnit unit) 
		{
			// Stays 0 for any unit other than seconds or milliseconds.
			int result = 0;
			// tickCount is in 100 ns ticks; 25,000,000 ticks give 2 seconds or 2500 milliseconds.
			TimeSpan timeSpan = new TimeSpan(tickCount);
			switch(unit) 
			{
                case TimeUnit.SECONDS:
					// The cast truncates toward zero, so 1.9 s becomes 1; beyond int range the
					// result is unspecified.
					result = (int) timeSpan.TotalSeconds;
					break;
                case TimeUnit.MILLISECONDS:
					result = (int) timeSpan.TotalMilliseconds;
					break;
			}
			return result;
		}
	}
}
