/*
 * Speaks a binary request-reply protocol with one USB device, and dispatches the events the device
 * pushes on a separate stream. A caller takes the lock with SetHead, which also fixes the header
 * word, and then makes one request. Each request writes the header, node id, an optional index
 * word and a command word, discards stale input, flushes, and parses the reply. The reply readers
 * (Flush, FlushAscii, TestReturn, GetMemory) and every error path through ThrowSE call Release,
 * which drains leftover input, clears the header and unlocks. A highest-priority background thread
 * started in the constructor parses event replies with the same item parser and fires them on
 * items registered through AddService.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

using Velvivel.IC.Control.VADetector.mireria.io.usb;
using Velvivel.IC.Control.VADetector.mireria.io.usb.pnp;
using Velvivel.IC.Control.VADetector.mireria.sys;
using Velvivel.IC.Control.VADetector.mireria.util;
using SupportClass = Velvivel.IC.Control.VADetector.mireria.device.mdevices.SupportClass;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	

	public sealed class BinProt : IThreadRunnable
	{
		public int ReadTimeout
		{
			set
			{
				// Forwarded unchanged to the device interface, which owns the streams read here.
				mDeviceIf.ReadTimeout = value;
			}
			
		}
		public int Id
		{
			set
			{
				// Stamped onto every ServiceItem that GetItem(reader) builds, as M_DEVICE_ID.
				mDeviceId = value;
			}
			
		}
		public System.IO.BinaryWriter DataOutputStream
		{
			get
			{
				// The writer over the device output stream; request methods flush it through
				// SkipAndFlush before reading a reply.
				return mDout;
			}
			
		}
		public System.IO.BinaryReader DataInputStream
		{
			get
			{
				return mDin;
			}
			
		}
		private int mAddress;
		private int mDeviceId;
		private readonly BinaryWriter mDout;
		private readonly BinaryReader mDin;
		/// <summary>
		/// Reader over the event stream, used only by the Run thread; GetItem(reader) recognises
		/// event parsing by comparing the reader against this reference.
		/// </summary>
		private readonly BinaryReader mDevent;
		
		private readonly System.Collections.ArrayList mEvents;
		//must be a synchronized list
		
		private int mProcessId;
		private int mServiceId;
		/// <summary>
		/// Header word sent first in every head-based request; SetHead sets it, Release resets it
		/// to 0, and the Get methods compare it with the header echoed in the reply.
		/// </summary>
		private int mHead;
		
		// locks the prot. object from the first setHead until release but all intermediate operations
		private readonly Lock mLock;
		
		private readonly IUsbDeviceIf mDeviceIf;

		private const int RETURN_OK = 0;

		public BinProt(int usbAddress):
            this(PnpController.GetDevice(usbAddress), usbAddress)
		{
		}
		public BinProt(IUsbDeviceIf udi, int usbAddress)
		{
			mAddress = usbAddress;
			mDeviceIf = udi;
			mHead = 0;
			try
			{
				mDout = new System.IO.BinaryWriter(udi.OutputStream);
				mDin = new System.IO.BinaryReader(udi.InputStream);
				mDevent = new System.IO.BinaryReader(udi.EventStream);
				// The thread runs Run, which loops on mDevent until a read or parse throws.
				SupportClass.ThreadClass eventThread = new SupportClass.ThreadClass(new System.Threading.ThreadStart(Run), "JThr_Events" + usbAddress);
				eventThread.Priority = System.Threading.ThreadPriority.Highest;
				eventThread.Start();
			}
			catch (System.IO.IOException e)
			{
				SupportClass.WriteStackTrace(e, Console.Error);
			}
			// Synchronized because the event thread reads the list through FindEvent while
			// AddService adds to it.
			mEvents = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(5));
            mLock = new Lock(2);//the release pattern "usb.setHead(..);usb.setAction(..);.." will block all other commands
			
		}
		
		/// <summary>
		/// Takes the protocol lock and keeps it until Release; every request sent afterwards
		/// carries the header built here.
		/// </summary>
		public void SetHead(int pid, int sid)
		{
			mLock.Acquire();
			mProcessId = pid;
			mServiceId = sid;
			// Worked example: pid 3 and sid 5 give 0x03000000 + (252 << 16 = 0x00FC0000) + 5 =
			// 0x03FC0005, so the top byte holds pid and the next byte its complement; this layout
			// holds for pid 0–255 and sid below 65536.
			mHead = ((pid << 24) + ((255 - pid) << 16) + sid);
		}
		
		/// <summary>
		/// Drains whatever the reader still holds so the next request starts on a clean reply, then
		/// clears the header and unlocks; a failure while draining is only printed, so the unlock
		/// still happens.
		/// </summary>
		public void  Release()
		{
			try
			{
				long avail = mDin.BaseStream.Length - mDin.BaseStream.Position;
				if (avail > 0)
				{
					long count = mDin.BaseStream.Length - mDin.BaseStream.Position;
					long lpos = mDin.BaseStream.Position;
					// Seeking ahead by the remaining count lands at the end without reading the
					// bytes one by one.
					long newPosition = mDin.BaseStream.Seek(count, SeekOrigin.Current);
					long numSkipped = newPosition - lpos;
				}
			}
			catch (System.Exception e)
			{
                SupportClass.WriteStackTrace(e, Console.Error);
			}
			mHead = 0;
			mLock.Unlock();
		}
		
		/// <summary>
		/// Maps the byte to 0–255 through a signed byte; for example 0xE9 reads as -23 and becomes
		/// 256 - 23 = 233.
		/// </summary>
		public char ReadChar()
		{
			sbyte c = (sbyte) mDin.ReadByte();
			return (c < 0)?(char) (256 + c):(char) c;
		}
		
		/// <summary>
		/// Releases before throwing, so a failed request does not leave the lock held.
		/// </summary>
		private void  ThrowSE(int se)
		{
			Release();
			throw new ServiceException(se);
		}
		
		/// <summary>
		/// Read-failure handler: without debug flag 64 it releases and throws ServiceException 5;
		/// with the flag set it releases, logs and returns, so the caller goes on with whatever it
		/// had already read.
		/// </summary>
		private void ThrowSE()
		{
			if (!Debug.Test(64))
			{
				ThrowSE(5);
			}
			else
			{
				Release();
				Debug.Println("USB Read Timeout");
			}
		}
		
		/// <summary>
		/// Event-stream variant: it never calls Release, because the event thread does not take the
		/// lock; with debug flag 64 it logs and returns instead of throwing.
		/// </summary>
		private void ThrowEventSE()
		{
			if (!Debug.Test(64))
			{
				throw new ServiceException(5);
			}
			Debug.Println("USB Read Timeout");
		}
		
		
		/// <summary>
		/// Ends a write request: it drains stale input, sends the buffered request, reads the
		/// 32-bit status reply and releases; a negative status throws ServiceException 3 after
		/// releasing.
		/// </summary>
		internal int Flush()
		{
			int result = - 1;
			try
			{
				SkipAndFlush();
				result = mDin.ReadInt32();
				if (result < 0)
				{
					ThrowSE(3);
				}
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			Release();
			return result;
		}
		
		
		/// <summary>
		/// Ends a text request: it reads the zero-terminated ASCII reply and fails with code 6 when
		/// the character before the last one is '-'; otherwise it returns the text after the last
		/// '=', or null when there is no '=' beyond index 0.
		/// </summary>
		internal string FlushAscii()
		{
			StringBuilder sb = new StringBuilder();
			string result = null;
			int startString = - 1;
			try
			{
				SkipAndFlush();
				char c;
				// The terminating zero byte ends the loop and is not stored.
				do 
				{
					c = (char) mDin.ReadByte();
					if (c != 0)
					{
						sb.Append(c);
					}
					if (c == '=')
					{
						// Updated on every '=', so the last one wins; for example "3.5.12.-1=7.5"
						// sets it to 9, and the result is the 3 characters "7.5".
						startString = sb.Length - 1;
					}
				}
				while (c != 0);
				int length = sb.Length;
				if (length > 1)
				{
					// detect an error report
					if (sb[length - 2] == '-')
					{
						ThrowSE(6);
					}
					if (startString > 0)
					{
						// This takes all characters after the '=' up to the end.
						result = sb.ToString(startString + 1, length - startString - 1);
					}
				}
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			Release();
			return result;
		}
		
		
		/// <summary>
		/// Must run after the request is written and before its reply is read: it throws away bytes
		/// left from earlier exchanges, then flushes the writer so the request goes out.
		/// </summary>
		internal void SkipAndFlush()
		{
			try
			{
				long avail = mDin.BaseStream.Length - mDin.BaseStream.Position;
				if (avail > 0)
				{
					long lpos = mDin.BaseStream.Position;
					long newPosition = mDin.BaseStream.Seek(avail, SeekOrigin.Current);
					long numSkipped = newPosition - lpos;
					// not very pretty, but eats the stuff faster than a for loop
				}
				DataOutputStream.Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		/// <summary>
		/// 5376 + 4 is 0x1504. The low byte 4 matches the four-byte value written after SET_SELECT
		/// and SET_FLOAT (0x1604). The string commands (0x1700, 0x1800) keep a zero low byte, so a
		/// length can be added to it.
		/// </summary>
		private static readonly short SET_SELECT = unchecked((short) (((short) SupportClass.Identity(5376L)) + 4));
		private static readonly short SET_FLOAT = unchecked((short) (((short) SupportClass.Identity(5632L)) + 4));
		// INTEL float format is 4 Byte long, no padding
		private static readonly short SET_STRING = (short) SupportClass.Identity(5888L);
		private static readonly short SET_USTRING = (short) SupportClass.Identity(6144L);
		/// <summary>
		/// Reply words are 0x1F04, 0x2004, 0x2100, 0x2200 and 0x2400. GetItem(reader) matches the
		/// whole word for select and float, and only the high byte for the three counted formats,
		/// whose low byte is the element count.
		/// </summary>
		private static readonly short QUERY_SELECT_ANSWER = unchecked((short) (((short) SupportClass.Identity(7936L)) + 4));
		private static readonly short QUERY_FLOAT_ANSWER = unchecked((short) (((short) SupportClass.Identity(8192L)) + 4));
		// INTEL float format is 4 Byte long, no padding
		private static readonly short QUERY_STRING_ANSWER = (short) SupportClass.Identity(8448L);
		private static readonly short QUERY_USTRING_ANSWER = (short) SupportClass.Identity(8704L);
		private static readonly short QUERY_BIN_ANSWER = (short) SupportClass.Identity(9216L);
		
		
		private static readonly short SET_MEANING = 0x1400; // | meaning
		private static readonly short QUERY = 0x0B00;
		/// <summary>
		/// Replies whose high byte is 0x1E carry the meaning in their low byte.
		/// </summary>
		private static readonly short QUERY_MEANING = 0x1e00;
		/// <summary>
		/// 40958 is 0x9FFE, which wraps to a negative short; memory requests send it in place of
		/// the header word.
		/// </summary>
		private static readonly short MEMORY_SIGNATURE = unchecked((short) SupportClass.Identity(40958L));
		private static readonly short SET_MEMORY = 0x0001;
		private static readonly short GET_MEMORY = 0x0002;
		/// <summary>
		/// 49152 is 0xC000, or -16384 as a short. WriteIndex adds the index to it, so index 3 goes
		/// out as 0xC003. GetItem(reader) spots the top bits and keeps the low 14, which gives an
		/// index range of 0–16383.
		/// </summary>
		private static readonly short INDEX_1 = unchecked((short) SupportClass.Identity(49152L));
		/// <summary>Write a node operation with appended action </summary>
		/// <param name="nid">
		/// </param>
		/// <param name="action">
		/// </param>
		/// <returns>
		/// </returns>
		public int SetAction(int nid, int action)
		{
			// -1 means no index word is sent, because WriteIndex skips negative values.
			return SetAction(nid, - 1, action);
		}
		/// <summary>
		/// Needs SetHead first; returns the device status read by Flush, which also releases the
		/// lock.
		/// </summary>
		public int SetAction(int nid, int index, int action)
		{
			int result = - 1;
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write((short) action);
				result = Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return result;
		}
		
		/// <summary>Write a node operation with appended meaning </summary>
		/// <param name="nid">
		/// </param>
		/// <param name="meaning">
		/// </param>
		public void SetMeaning(int nid, int meaning)
		{
			SetMeaning(nid, - 1, meaning);
		}
		/// <summary>
		/// The meaning is added to 0x1400, so meaning 3 goes out as 0x1403; the status from Flush
		/// is dropped.
		/// </summary>
		public void SetMeaning(int nid, int index, int meaning)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write((short) (SET_MEANING + meaning));
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		
		/// <summary>
		/// Linear scan under this object's monitor; returns the first item matching both ids, or
		/// null.
		/// </summary>
		private ServiceItem FindEvent(int pid, int nid)
		{
			lock(this)
			{
				for (int i = 0; i < mEvents.Count; i++)
				{
					ServiceItem si = (ServiceItem) mEvents[i];
					if ((si.ProcessID == pid) && (si.ID == nid))
					{
						return si;
					}
				}
				return null;
			}
		}
		public ServiceItem GetItem(int nid)
		{
			return GetItem(nid, - 1);
		}
		/// <summary>
		/// Parses the reply with the shared item parser, then TestReturn reads the trailing status
		/// and releases the lock.
		/// </summary>
		public ServiceItem GetItem(int nid, int idx)
		{
			ServiceItem result = null;
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(idx);
				DataOutputStream.Write(QUERY);
				// query current value
				SkipAndFlush();
				result = GetItem(mDin);
				TestReturn();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return result;
		}
		
		/// <summary>
		/// A negative index writes nothing, so unindexed requests are one word shorter.
		/// </summary>
		internal void  WriteIndex(int idx)
		{
			if (!(idx < 0))
			{
				DataOutputStream.Write((short) (INDEX_1 + idx));
			}
		}
		
		/// <summary>
		/// Mirrors WriteIndex on the reply: when an index was sent, the echoed index word is
		/// consumed so the command word comes next; the raw word is returned, flag bits included.
		/// </summary>
		internal int ReadIndex(int idx)
		{
			if (!(idx < 0))
			{
				return mDin.ReadInt16();
			}
			return - 1;
		}
		
		/// <summary>
		/// Parses one item from the request reader or, on the event thread, from mDevent; only the
		/// event case reuses registered items and leaves the lock alone on errors.
		/// </summary>
		internal ServiceItem GetItem(System.IO.BinaryReader reader)
		{
            int idx = -1;
			ServiceItem result = null;
			bool isEvent = (reader == mDevent);
			try
			{
				int disID = reader.ReadInt16();
				// High byte of the first word, so 0x0305 gives 3; the mask also drops the sign
				// extension from ReadInt16.
				int ServiceId = (int) ((long) ((ulong) (disID & 65280)>>8));
				int ItemId = reader.ReadInt16();
				// An all-ones first word signals a busy device; on the event stream the exception
				// goes straight out without Release, because that thread never holds the lock.
				if (disID == - 1)
				{
					// DEVICE_BUSY
					if (isEvent) throw new ServiceException(3);
					ThrowSE(3);
				}
				int PID = reader.ReadInt32();
				short Command = reader.ReadInt16();
				// Set top bits mean this word is the index word, and the real command word follows
				// it.
				if ((Command & INDEX_1) != 0)
				{
					idx = Command & 16383;
					Command = reader.ReadInt16();
				}
				// For events, an item registered by AddService is reused so that its listeners
				// receive FireEvent in Run; a query reply always gets a fresh item.
				ServiceItem si = (isEvent)?FindEvent(ServiceId, PID):null;
				if (si == null)
				{
					si = new ServiceItem(ServiceId, ItemId, PID, 0, - 1);
				}
				result = si;
				result.M_DEVICE_ID = mDeviceId;
				if (!(idx < 0))
					result.SetIndex(idx);
				// Interpretation of incoming token
				if ((Command == QUERY_FLOAT_ANSWER))
				{
					result.SetFloat(reader.ReadSingle());
				}
				else
				{
					if ((Command == QUERY_SELECT_ANSWER))
					{
						result.SetInt(reader.ReadInt32());
					}
					else
					{
						if ((Command & 65280) == QUERY_MEANING)
						{
							result.SetMeaning(Command & 255);
						}
						else
						{
							if ((Command & 65280) == QUERY_STRING_ANSWER)
							{
								// Each byte becomes one character, so the count is characters and
								// bytes alike; for example 0x2103 reads three bytes.
								int len = Command & 255;
								StringBuilder sb = new StringBuilder(len);
								while (len-- > 0)
								{
									sb.Append((char) reader.ReadByte());
								}
								result.String = sb.ToString();
							}
							else
							{
								if ((Command & 65280) == QUERY_USTRING_ANSWER)
								{
									// Here the count is 16-bit code units, two bytes each.
									int len = Command & 255;
									StringBuilder sb = new StringBuilder(len);
									while (len-- > 0)
									{
										sb.Append((char) reader.ReadUInt16());
									}
									result.String = sb.ToString();
								}
								else
								{
									if ((Command & 65280) == QUERY_BIN_ANSWER)
									{
										int len = Command & 255;
										sbyte[] b = new sbyte[len];
										int i = 0;
										while (len-- > 0)
										{
											b[i++] = (sbyte) reader.ReadByte();
										}
										result.Bin = b;
									}
									else
									{
										// An unknown command word throws the read error. Only a
										// reply read frees the lock.
										if (isEvent) ThrowEventSE(); else ThrowSE();
									}
								}
							}
						}
					}
				}
			}
			catch (System.IO.IOException)
			{
				// An IOException from any read goes to the same handlers as an unknown command.
				if (isEvent) ThrowEventSE(); else ThrowSE();
			}
			return result;
		}
		
		/// <summary>Set value of an item, a node is assumed to be the target </summary>
		/// <param name="nid">
		/// Item-Id
		/// </param>
		/// <param name="value">
		/// value according to item type
		/// </param>
		/// 
		public void SetValue(int nid, float value)
		{
			SetValue(nid, - 1, value);
		}
		public void SetValue(int nid, int value)
		{
			SetValue(nid, - 1, value);
		}
		/// <summary>
		/// The float follows SET_FLOAT as four little-endian bytes, the form in which BinaryWriter
		/// writes a Single.
		/// </summary>
		public void SetValue(int nid, int index, float value)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(SET_FLOAT);
				DataOutputStream.Write(value);
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		/// <summary>
		/// The integer follows SET_SELECT as a 32-bit little-endian value.
		/// </summary>
		public void SetValue(int nid, int index, int value)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(SET_SELECT);
				DataOutputStream.Write(value);
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		/// <summary>
		/// Memory write: it opens with MEMORY_SIGNATURE instead of the header, then sends id, index
		/// and length as 32-bit values and the raw bytes; it still ends in Flush, so it releases
		/// the lock like the other writes.
		/// </summary>
		public void SetValue(int id, int index, sbyte[] data)
		{
			try
			{
				DataOutputStream.Write(MEMORY_SIGNATURE);
				DataOutputStream.Write(SET_MEMORY);
				DataOutputStream.Write(id);
				DataOutputStream.Write(index);
				int length = data.Length;
				DataOutputStream.Write(length);
				for (int j = 0; j < length; j++)
				{
					DataOutputStream.Write((byte) data[j]);
				}
				// An even length gets one zero byte appended: 4 data bytes go out as 5, while 3
				// stay 3.
				if ((length & 1) == 0)
				{
					DataOutputStream.Write((byte) 0);
				}
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		/// <summary>
		/// The fifth field is an offset, sent as 0. The reply is a 32-bit length, followed by that
		/// many bytes; a negative length fails with code 3.
		/// </summary>
		public sbyte[] GetMemory(int id, int index)
		{
			try
			{
				DataOutputStream.Write(MEMORY_SIGNATURE);
				DataOutputStream.Write(GET_MEMORY);
				DataOutputStream.Write(id);
				DataOutputStream.Write(index);
				// >0 = offset
				DataOutputStream.Write(0);
				SkipAndFlush();
				int length = mDin.ReadInt32();
				if (length < 0)
				{
					ThrowSE(3);
				}
				sbyte[] data = new sbyte[length];
				for (int j = 0; j < length; j++)
				{
					data[j] = (sbyte) mDin.ReadByte();
				}
				Release();
				return data;
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return null;
		}
		
		public void SetStringBin(int nid, int index, string s)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				// The length in the command word is the character count.
				// Each character is written as one byte, so the byte count equals the character count.
				DataOutputStream.Write((short) (SET_STRING + s.Length));
				// Code page 28591 is ISO-8859-1, one byte per character. The count shares its word
				// with SET_STRING, so it must stay within 0–255 to leave the command byte
				// unchanged.
				DataOutputStream.Write(Encoding.GetEncoding(28591).GetBytes(s));
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		public void SetStringBin(int nid, int index, sbyte[] b)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				// Same layout as the string overload, with the array length as the count.
				DataOutputStream.Write((short) (SET_STRING + b.Length));
				DataOutputStream.Write(SupportClass.ToByteArray(b));
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		public void SetUString(int nid, int index, string uniCode)
		{
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write((short) (SET_USTRING + uniCode.Length));
				// Each character is written as two bytes (UTF-16, low byte first), the unit the
				// length in the command word counts.
				DataOutputStream.Write(Encoding.Unicode.GetBytes(uniCode));
				Flush();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		/// <summary>
		/// Builds the text address from the ids saved by SetHead: pid 3, sid 5, item 12, index -1
		/// and "abc" give "3.5.12.-1=abc".
		/// </summary>
		private string GetPath(int itemId, int index, string s)
		{
			StringBuilder buff = new StringBuilder();
			buff.Append(mProcessId);
			buff.Append('.');
			buff.Append(mServiceId);
			buff.Append('.');
			buff.Append(itemId);
			buff.Append('.');
			buff.Append(index);
			buff.Append('=');
			buff.Append(s);
			return buff.ToString();
		}
		
		/// <summary>
		/// Text variant of a set: the address line goes out zero-terminated, and FlushAscii reads
		/// the reply, whose result is dropped.
		/// </summary>
		public void SetValue(int nid, int index, string s)
		{
			try
			{
				// use only ASCII for this operation
				DataOutputStream.Write(Encoding.ASCII.GetBytes(GetPath(nid, index, s)));
				DataOutputStream.Write((byte) '\0');
				FlushAscii();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
		}
		
		
		public string GetString(int nid, int index)
		{
			try
			{
				// Sends "$Q" as the value and returns whatever FlushAscii finds after the last '='
				// in the reply.
				DataOutputStream.Write(Encoding.ASCII.GetBytes(GetPath(nid, index, "$Q")));
				DataOutputStream.Write((byte) '\0');
				return FlushAscii(); // result
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return null;
		}
		
		/// <summary>
		/// Sends the unicode answer word itself as the command. The reply header and node id must
		/// echo the request (code 7), and the reply's high byte must be the unicode answer (code
		/// 6). Its low byte gives the number of UTF-16 units to read.
		/// </summary>
		public System.Text.StringBuilder GetUString(int nid, int index)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(QUERY_USTRING_ANSWER);
				// string query
				SkipAndFlush();
				int replyHead = mDin.ReadInt32();
				int replyNid = mDin.ReadInt32();
				ReadIndex(index);
				short cmd = mDin.ReadInt16();
				if (replyHead != mHead || replyNid != nid)
				{
					// calculate head address with only available parts
					ThrowSE(7);
				}
				if ((cmd & 0xFF00) != QUERY_USTRING_ANSWER)
				{
					ThrowSE(6);
				}
				int len = cmd & 0xFF;
				while (len-- > 0)
				{
					result.Append((char) mDin.ReadUInt16());
				}
				TestReturn();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return result;
		}
		
		/// <summary>
		/// Reads the 32-bit status that closes a query reply, then releases; unlike Flush, it does
		/// not reject a negative status.
		/// </summary>
		internal int TestReturn()
		{
			int result = - 1;
			try
			{
				result = mDin.ReadInt32();
				Release();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return result;
		}
		
		/// <summary>
		/// Same echo checks as GetUString, but the command word must equal QUERY_FLOAT_ANSWER
		/// exactly before the four-byte float is read.
		/// </summary>
		public float GetFloat(int nid, int index)
		{
			float a = 0f;
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(QUERY);
				// query current value
				SkipAndFlush();
				int replyHead = mDin.ReadInt32();
				int replyNid = mDin.ReadInt32();
				ReadIndex(index);
				short cmd = mDin.ReadInt16();
				if (replyHead != mHead || replyNid != nid)
				{
					// calculate head address with only available parts
					ThrowSE(7);
				}
				if (cmd != QUERY_FLOAT_ANSWER)
				{
					ThrowSE(6);
				}
				a = mDin.ReadSingle();
				TestReturn();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return a;
		}
		
		public float GetFloat(int nid)
		{
			return GetFloat(nid, - 1);
		}
		
		public int GetInt(int nid)
		{
			return GetInt(nid, - 1);
		}

		/// <summary>
		/// Like GetFloat, but expects QUERY_SELECT_ANSWER followed by a 32-bit value.
		/// </summary>
		public int GetInt(int nid, int index)
		{
			int result = 0;
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(QUERY);
				// query current value
				SkipAndFlush();
				int replyHead = mDin.ReadInt32();
				int replyNid = mDin.ReadInt32();
				ReadIndex(index);
				short cmd = mDin.ReadInt16();
				if (replyHead != mHead || replyNid != nid)
				{
					// calculate head address with only available parts
					ThrowSE(7);
				}
				if (cmd != QUERY_SELECT_ANSWER)
				{
					ThrowSE(6);
				}
				result = mDin.ReadInt32();
				TestReturn();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return result;
		}
		
		public bool GetFlag(int nid)
		{
			return GetFlag(nid, - 1);
		}
		
		/// <summary>
		/// Returns true when the low byte of the result is zero. For a select answer that byte
		/// comes from the value, so 256 gives true and 1 gives false; for any other answer it comes
		/// from the command word itself.
		/// </summary>
		public bool GetFlag(int nid, int index)
		{
			short result = 0;
			try
			{
				DataOutputStream.Write(mHead);
				DataOutputStream.Write(nid);
				WriteIndex(index);
				DataOutputStream.Write(QUERY);
				// query current value
				SkipAndFlush();
				int replyHead = mDin.ReadInt32();
				int replyNid = mDin.ReadInt32();
				ReadIndex(index);
				result = mDin.ReadInt16();
				if (replyHead != mHead || replyNid != nid)
				{
					// calculate head address with only available parts
					ThrowSE(7);
				}
				if (result == QUERY_SELECT_ANSWER)
				{
					result = (short) mDin.ReadInt32();
				}
				TestReturn();
			}
			catch (System.IO.IOException)
			{
				ThrowSE();
			}
			return (result & 0xff) == 0;
		}
		
		// event handling is done via asynchron blocking read without busy waiting
		public void  AddService(MService ms, int nodeId, IServiceListener sl)
		{
			// The first registration for a node creates its item and sends the event request,
			// taking and releasing the lock through SetHead and SetAction. A failed request is
			// only printed, so the item stays registered and the listener is still added.
			lock(this)
			{
				// FindEvent takes the same monitor again, which a C# lock allows on one thread.
				ServiceItem si = FindEvent(ms.PID, nodeId);
				if (si == null)
				{
					si = new ServiceItem(ms.PID, ms.SID, nodeId, 0, - 1);
					mEvents.Add(si);
					try
					{
						SetHead(ms.PID, ms.SID);
						SetAction(nodeId, 1792); // event request
					}
					catch (ServiceException e)
					{
						SupportClass.WriteStackTrace(e, Console.Error);
					}
				}
				si.AddListener(sl);
			}
		}
		
		public void  RemoveService(IServiceListener listener)
		{
		}
		
		/// <summary>
		/// Event thread body: it parses one event item at a time from mDevent and fires it; any
		/// exception, including the busy code or a read failure, ends the thread for good.
		/// </summary>
		public void  Run()
		{
            while (true)
            {
                try
                {
                    ServiceItem demand = GetItem(mDevent);
                    demand.FireEvent(); // basic event dispatching
                }
                catch (System.Exception)
                {
                    return;
                }
			}
		}
	}
}
