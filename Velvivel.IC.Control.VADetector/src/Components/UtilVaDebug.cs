/*
 * Maps integer constants of SYSTEMid, VAid and ICid to their field names once, when the class is
 * first used. Trace lines are written at log level 1 as name[index] = value, and the number itself
 * is shown when no name is known. printFgArray dumps bytes as hex in groups of three and turns the
 * last two bytes of each group into a voltage, which needs the UtilVaParamConst context to be set.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	using Velvivel.IC.Control.VADetector.Utilities;
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using mireria.common.device.mdevices;

	public abstract class UtilVaDebug
	{

	  /// <summary>
	  /// Only values above 100 are stored, and int arguments convert to the Nullable&lt;int&gt; key
	  /// on lookup.
	  /// </summary>
	  private static readonly Dictionary<Nullable<int>, String> nodeIds = new Dictionary<Nullable<int>, String>();

	  static UtilVaDebug()
	  {
		// Types are scanned in this order, so when two types share a value the later field name
		// replaces the earlier one.
		fillUpConstants(typeof(SYSTEMid));
		fillUpConstants(typeof(VAid));
		fillUpConstants(typeof(ICid));
	  }

	  public static void trace(string text)
	  {
		Debug.GetInstance().Log(1, text);
	  }

	  public static void traceGet(int nodeId, int index)
	  {
		Debug.GetInstance().Log(1, getNodeId(nodeId) + "[" + index + "]");
	  }

	  public static void trace(int nodeId, int index, string value)
	  {
		Debug.GetInstance().Log(1, getNodeId(nodeId) + "[" + index + "] = " + value);
	  }

	  public static void trace(int nodeId, int index, int value)
	  {
		Debug.GetInstance().Log(1, getNodeId(nodeId) + "[" + index + "] = " + string.Format("{0:X}",value) + "   (" + string.Format("{0}",value) + ")");
	  }

	  public static void trace(int nodeId, int index, double value)
	  {
		Debug.GetInstance().Log(1, getNodeId(nodeId) + "[" + index + "] = " + string.Format("{0:E}",value));
	  }

	  public static void trace(int nodeId, int value)
	  {
			Debug.GetInstance().Log(1, getNodeId(nodeId) + " = " + string.Format("{0:X}",value) + "   (" + string.Format("{0}",value) + ")");
	  }

	  private static void fillUpConstants(Type consts)
	  {
		FieldInfo[] arr = consts.GetFields();
		foreach (FieldInfo fi in arr)
		{
		  Type type = fi.FieldType;

		  if (type.IsPrimitive)
		  {
			try
			{
			  // A field that needs an instance or does not convert to int throws here; it is
			  // logged and the scan moves on to the next field.
			  int intValue = Convert.ToInt32(fi.GetValue(null));
			  string name = fi.Name;

			  if (intValue > 100)
			  {
				nodeIds[intValue] = name;
			  }
			}
			catch (Exception ignore)
			{
			  Debug.GetInstance().Log(1, ignore.StackTrace);
			}
		  }

		}
	  }

	  /// <summary>
	  /// An ID that is not registered is shown as its number, so a trace call with an unknown
	  /// node still logs.
	  /// </summary>
	  private static String getNodeId(int nodeId)
	  {
		String name;
		if (nodeIds.TryGetValue(nodeId, out name))
		{
		  return name;
		}
		return nodeId.ToString();
	  }

	  public static void printFgArray(byte[] data)
	  {
		if (data != null)
		{
		  int cnt = 0;
		  double voltage;
		  int msb, lsb;
		  System.Text.StringBuilder buffer = new System.Text.StringBuilder();
		  buffer.Append("FG-Array: \n");
		  for (int i = 0; i < data.Length; i++)
		  {
			buffer.Append(string.Format("{0:x2} ",data[i]));
			// Every third byte closes a group, and one or two trailing bytes print as hex only.
			// For 00 80 00 the last two bytes give 32768, which minus DA_OUT_NULL is 0 V; 00 FF FF
			// gives 65535, which is 32767/32768, about 0.99997, of the coarse maximum.
			if ((i + 1) % 3 == 0)
			{
			  msb = (data[i-1] << 8) & 0xffff;
			  lsb = data[i] & 0xff;
			  voltage = msb + lsb;
			  buffer.Append(" " + voltage + " ");

			  voltage -= UtilVaParamConst.DA_OUT_NULL;
			  voltage /= UtilVaParamConst.DA_OUT_NULL;
			  voltage *= UtilVaParamConst.DA_COARSE_MAX_AMPL();
			  buffer.Append(string.Format(" = {0: 0.000;-0.000}V",voltage));
			  buffer.Append(" [" + cnt + "]\n");
			  cnt++;
			}
		  }
		  Debug.GetInstance().Log(1, buffer.ToString());
		}
	  }
	}

}
