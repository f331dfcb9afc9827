using System;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
/// <summary>
/// <para>
/// ELCDInfoHelper - Helper class for elcd specific values.
/// </para>
/// </summary>
public class ELCDInfoHelper
{

	/// <summary>
	/// <para>
	/// getUfiDefaults - returns default values for elcd.
	/// </para>
	/// </summary>
	/// 
	/// <returns>the default values as a tuple.</returns>
	public static Tuple<int, int, int, int> getUfiDefaults()
	{
		// Both helpers return the same four values, and each call creates a new tuple.
		return new Tuple<int, int, int, int>(242, 13, 138, 117);
	}

	/// <summary>
	/// <para>
	/// getMuxDefaults - returns default values for mux.
	/// </para>
	/// </summary>
	/// 
	/// <returns>the default values as a tuple.</returns>
	public static Tuple<int, int, int, int> getMuxDefaults()
	{
		return new Tuple<int, int, int, int>(242, 13, 138, 117);
	}
}
}
