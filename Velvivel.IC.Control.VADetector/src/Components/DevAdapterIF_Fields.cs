/*
 * Holds sentinel values that mark a node as not existing or a value as invalid, one pair each for
 * string, int and double.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
	
	public static class DevAdapterIF_Fields
	{
	  public static String STRING_NODE_NOT_EXISTING = "@NE";
	  public static int INT_NODE_NOT_EXISTING = int.MaxValue;
	  public static double DOUBLE_NODE_NOT_EXISTING = Double.MaxValue;

	  public static String INVALID_STRING_VALUE = "!!";
	  public static int INVALID_INT_VALUE = int.MinValue;
	  public static double INVALID_DOUBLE_VALUE = double.NaN;
	}

}
