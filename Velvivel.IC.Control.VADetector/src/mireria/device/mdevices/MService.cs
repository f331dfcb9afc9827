/*
 * Forwards typed reads, writes and actions for one service to a BinProt object that several
 * services can share. Every call first writes this service's process and service ids into the
 * protocol head through Sh, then delegates, so each request carries the caller's ids. A subclass
 * must assign M_BIN_PROT before any call. The text exchanges write a zero-terminated byte string,
 * flush, read characters until a NUL and then release the protocol.
 */
using System.Text;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	using System;
	using Velvivel.IC.Control.VADetector.mireria.common.device.mdevices;
	using Debug = mireria.sys.Debug;
	using Utils = mireria.sys.Utils;

	public abstract class MService
	{
		public const int ROOT = 0;
		/// <summary>
		/// Assigned by subclasses; ServiceIc copies it from a ServiceSystem so both use one
		/// channel.
		/// </summary>
		public BinProt M_BIN_PROT;
		private readonly int mUsbAddress;
		private readonly int mServiceId;
		private readonly int mProcessId;

		public virtual BinProt BP
		{
			set
			{
				this.M_BIN_PROT = value;
			}
		}

		public virtual int ReadTimeout
		{
			set
			{
				M_BIN_PROT.ReadTimeout = value;
			}
		}

		public virtual int PID
		{
			get
			{
				return mProcessId;
			}
		}

		public virtual int SID
		{
			get
			{
				return mServiceId;
			}
		}

		public virtual int Address
		{
			get
			{
				return mUsbAddress;
			}
		}

		/// <summary>
		/// Sets the Id on the shared protocol, so it applies to every service using that BinProt.
		/// </summary>
		public virtual int ID
		{
			set
			{
				M_BIN_PROT.Id = value;
			}
		}

		public virtual int ProcessId
		{
			get
			{
				return mProcessId;
			}
		}

		protected MService(int usbAddress, int serviceId, int processId)
		{
			mUsbAddress = usbAddress;
			mServiceId = serviceId;
			mProcessId = processId;
		}

		public virtual void  AddServiceListener(IServiceListener listener, int nodeId)
		{
			M_BIN_PROT.AddService(this, nodeId, listener);
		}

		public virtual void RemoveServiceListener(IServiceListener listener)
		{
			M_BIN_PROT.RemoveService(listener);
		}

		/// <summary>
		/// Must come before each protocol call so the next request goes out under this service's
		/// process and service ids.
		/// </summary>
		private void Sh()
		{
			M_BIN_PROT.SetHead(mProcessId, mServiceId);
		}

		public virtual ServiceItem GetItem(int itemId, int idx)
		{
			Sh();
			return M_BIN_PROT.GetItem(itemId, idx);
		}

		public virtual ServiceItem GetItem(int itemId)
		{
			return GetItem(itemId, - 1);
		}

		public virtual float GetFloat(int itemId)
		{
			Sh();
			return M_BIN_PROT.GetFloat(itemId);
		}

		/// <summary>
		/// Reads a float and widens it, so the result has only float precision.
		/// </summary>
		public virtual double GetDouble(int itemId)
		{
			Sh();
			return M_BIN_PROT.GetFloat(itemId);
		}

		public virtual float GetFloat(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetFloat(itemId, index);
		}

		public virtual double GetDouble(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetFloat(itemId, index);
		}

		public virtual int GetInt(int itemId)
		{
			Sh();
			return M_BIN_PROT.GetInt(itemId);
		}
        
		public virtual int GetInt(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetInt(itemId, index);
		}

		public virtual bool GetFlag(int itemId)
		{
			Sh();
			return M_BIN_PROT.GetFlag(itemId);
		}

		public virtual bool GetFlag(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetFlag(itemId, index);
		}

		public virtual string GetString(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetString(itemId, index);
		}

		public virtual StringBuilder GetUString(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetUString(itemId, index);
		}

		public virtual sbyte[] GetMemory(int itemId, int index)
		{
			Sh();
			return M_BIN_PROT.GetMemory(itemId, index);
		}

		public virtual void SetValue(int itemId, float f)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, f);
		}

		/// <summary>
		/// Narrowed to float before sending, so digits beyond float precision are lost.
		/// </summary>
		public virtual void SetValue(int itemId, double d)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, (float)d);
		}

		public virtual void SetValue(int itemId, int i)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, i);
		}

		/// <summary>
		/// True is sent as meaning 0 and false as 1, matching ServiceItem.Value, which is true only
		/// for meaning 0.
		/// </summary>
		public virtual void SetFlag(int nid, bool flag)
		{
			Sh();
			M_BIN_PROT.SetMeaning(nid, flag?0:1);
		}

		public virtual void SetFlag(int nid, int index, bool flag)
		{
			Sh();
			M_BIN_PROT.SetMeaning(nid, index, flag?0:1);
		}

		public virtual int SetAction(int action)
		{
			return SetAction(CommoNidFields.ROOT, action);
		}

		public virtual int SetAction(int nodeId, int action)
		{
			Sh();
			return M_BIN_PROT.SetAction(nodeId, action);
		}

		public virtual void SetAction(int nodeId, int index, int action)
		{
			Sh();
			M_BIN_PROT.SetAction(nodeId, index, action);
		}

		public virtual void SetMeaning(int itemId, int meaning)
		{
			Sh();
			M_BIN_PROT.SetMeaning(itemId, meaning);
		}

		public virtual void SetMeaning(int itemId, int index, int meaning)
		{
			Sh();
			M_BIN_PROT.SetMeaning(itemId, index, meaning);
		}

		public virtual void SetValue(int itemId, int index, float f)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, index, f);
		}

		public virtual void SetValue(int itemId, int index, double d)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, index, (float)d);
		}

		public virtual void SetValue(int itemId, int index, int i)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, index, i);
		}

		public virtual void SetValue(int itemId, int index, sbyte[] data)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, index, data);
		}

		public virtual void SetValue(int itemId, int index, string s)
		{
			Sh();
			M_BIN_PROT.SetValue(itemId, index, s);
		}

		public virtual void SetStringBin(int itemId, int index, string s)
		{
			Sh();
			M_BIN_PROT.SetStringBin(itemId, index, s);
		}

		public virtual void SetStringBin(int itemId, int index, sbyte[] b)
		{
			Sh();
			M_BIN_PROT.SetStringBin(itemId, index, b);
		}
		
		/// <summary>
		/// Each char is written as its low byte, so characters above 255 lose their high byte,
		/// followed by a 0 terminator. Nothing is flushed here; callers flush. Exceptions go to
		/// AssertM.
		/// </summary>
		private void SetString(string s)
		{
			try
			{
				Sh();
				for (int i = 0; i < s.Length; i++)
				{
					M_BIN_PROT.DataOutputStream.Write((byte) s[i]);
				}
				M_BIN_PROT.DataOutputStream.Write((byte) 0);
			}
			catch (Exception e)
			{
				Utils.AssertM(e);
			}
		}

		public virtual void  SetUString(int itemId, int index, string i)
		{
			Sh();
			M_BIN_PROT.SetUString(itemId, index, i);
		}

		/// <summary>
		/// The terminating NUL is appended before the loop test, so it ends the returned text. The
		/// protocol is released even after a caught error, and a partial reply is returned.
		/// </summary>
		public virtual StringBuilder GetHtml(string s)
		{
			StringBuilder sb = new StringBuilder(1000);
			try
			{
				SetString(s);
				M_BIN_PROT.SkipAndFlush();
                char c;
				do 
				{
					c = M_BIN_PROT.ReadChar();
					sb.Append(c);
				}
				while (c != '\0');
			}
			catch (Exception e)
			{
				Utils.AssertM(e);
			}
			M_BIN_PROT.Release();
			return sb;
		}
		
		/// <summary>
		/// Same exchange as GetHtml, but the NUL is dropped and errors are only printed, returning
		/// whatever text arrived.
		/// </summary>
		public virtual string SetAscii(string s)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				SetString(s);
				M_BIN_PROT.SkipAndFlush();
                char c;
				do 
				{
					c = M_BIN_PROT.ReadChar();
					if (c != 0)
					{
						sb.Append(c);
					}
				}
				while (c != '\0');
			}
			catch (Exception e)
			{
				Debug.PrintStackTrace(e);
			}
			M_BIN_PROT.Release();
			return sb.ToString();
		}
		
		/// <summary>
		/// Exceptions from SetAscii3 reach the caller.
		/// </summary>
		public virtual string SetAscii2(string s)
		{
			return SetAscii3(s).ToString();
		}
		
		/// <summary>
		/// Errors are not caught here; callers must handle them. A failed read still releases the
		/// protocol (a failed flush has released it already).
		/// </summary>
		public virtual StringBuilder SetAscii3(string s)
		{
			StringBuilder sb = new StringBuilder();
			SetString(s);
			M_BIN_PROT.SkipAndFlush();
            char c;
			try
			{
				do 
				{
					c = M_BIN_PROT.ReadChar();
					if (c != 0)
					{
						sb.Append(c);
					}
				}
				while (c != '\0');
			}
			finally
			{
				M_BIN_PROT.Release();
			}
			return sb;
		}
	}
}
