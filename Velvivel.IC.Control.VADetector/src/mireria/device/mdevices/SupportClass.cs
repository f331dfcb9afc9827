using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	/// <summary>
	/// Helpers the Java port of the device layer relies on: Java-style threads, literal identity,
	/// signed-byte conversion, stack traces and collection removal.
	/// </summary>
	public class SupportClass
	{
		/// <summary>
		/// A thread in the Java manner: either runs the given delegate or, without one, its own Run.
		/// Current() hands back the same object for the same thread, so owners can be compared by
		/// reference (see Lock).
		/// </summary>
		public class ThreadClass : IThreadRunnable
		{
			[ThreadStatic]
			private static ThreadClass current;

			private readonly Thread threadField;
			private readonly ThreadStart start;

			private ThreadClass(Thread thread)
			{
				threadField = thread;
			}

			public ThreadClass(ThreadStart start, string name)
			{
				this.start = start;
				threadField = new Thread(Body);
				threadField.Name = name;
			}

			public ThreadClass(string name) : this(null, name)
			{
			}

			private void Body()
			{
				current = this;
				if (start != null)
				{
					start();
				}
				else
				{
					Run();
				}
			}

			/// <summary>Thread body when no delegate was given.</summary>
			public virtual void Run()
			{
			}

			public virtual void Start()
			{
				threadField.Start();
			}

			public string Name
			{
				get { return threadField.Name; }
			}

			public ThreadPriority Priority
			{
				get { return threadField.Priority; }
				set { threadField.Priority = value; }
			}

			/// <summary>The ThreadClass of the calling thread; the same object on every call from it.</summary>
			public static ThreadClass Current()
			{
				if (current == null)
				{
					current = new ThreadClass(Thread.CurrentThread);
				}
				return current;
			}
		}

		/// <summary>Returns the literal unchanged; the callers narrow it with unchecked casts.</summary>
		public static long Identity(long literal)
		{
			return literal;
		}

		/// <summary>Java's signed bytes as .NET bytes, bit for bit.</summary>
		public static byte[] ToByteArray(sbyte[] sbyteArray)
		{
			if (sbyteArray == null)
			{
				return null;
			}
			byte[] byteArray = new byte[sbyteArray.Length];
			Buffer.BlockCopy(sbyteArray, 0, byteArray, 0, sbyteArray.Length);
			return byteArray;
		}

		public static void WriteStackTrace(Exception throwable, TextWriter stream)
		{
			stream.WriteLine(throwable.ToString());
			stream.Flush();
		}

		public class CollectionSupport
		{
			/// <summary>Removes the first occurrence of element; true if the list held it.</summary>
			public static bool Remove(IList list, object element)
			{
				bool contained = list.Contains(element);
				list.Remove(element);
				return contained;
			}
		}
	}
}
