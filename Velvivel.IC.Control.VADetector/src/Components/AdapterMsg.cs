using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// The AdapterMsgIF of one AdapterMsgEnum value, which as a C# enum cannot implement the
	/// interface itself. Its node is the enum's number (as getMsgType maps nodes back), every
	/// adapter message comes from a device node, and it equals its enum value.
	/// </summary>
	public sealed class AdapterMsg : AdapterMsgIF
	{
		private readonly AdapterMsgEnum msgType;

		public AdapterMsg(AdapterMsgEnum msgType)
		{
			this.msgType = msgType;
		}

		public int getNode()
		{
			return (int)msgType;
		}

		public IEnumerable<DevEventIF> getInfoClass()
		{
			return new DevEventIF[0];
		}

		public bool isDevEvent()
		{
			return true;
		}

		public override bool Equals(object obj)
		{
			AdapterMsg other = obj as AdapterMsg;
			if (other != null)
			{
				return other.msgType == msgType;
			}
			return obj is AdapterMsgEnum && (AdapterMsgEnum)obj == msgType;
		}

		public override int GetHashCode()
		{
			return msgType.GetHashCode();
		}

		public override string ToString()
		{
			return msgType.ToString();
		}
	}
}
