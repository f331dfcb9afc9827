using System;
using System.Threading;

namespace Velvivel.IC.Control.VADetector.mireria.util
{

	using ThreadClass = mireria.device.mdevices.SupportClass.ThreadClass;
	
	/// <summary> Klasse zur Gewährleistung der gegenseitigen Ausgrenzung.
	/// (Gedacht für Synchonisation im Programmteil Service Mode, regelt Konkurrenz zwischen Read-Write-Access)
	/// vgl. Ullenboom Java ist auch eine Insel Kap 15.3.5 S. 108 ff
	/// durch die wachsende Anzahl von Aufrufen, muss der Thread-Wechsel verfolgt werden
	/// falls der Lock nicht sofort erfolgen kann, wird in der Lock-Methode auf
	/// den Rueckkehr der anderen Methode gewartet.(Monitor-Pattern, vgl. Lea Kap1.3)
	/// In der jeweiligen Schnittstelle sollte der try-finally-Block verwendet werden,
	/// vgl. Ullenboom Java ist auch eine Insel Kap 15.3.2 S. 101 "(3) Sperren muessen freigegeben werden."
	/// </summary>
	public class Lock
	{
		/// <summary> 
		/// Erhoehe die Zaehler nicht staendig ,sondern einmalig sodass nicht dauerhaft hochgezaehlt wird.
		/// 
		/// </summary>
		private void  UpdateCounter()
		{
			// The first caller becomes the owner, and a re-entrant call from the owner raises the
			// count. A call from any other thread changes nothing, so this must only run after
			// Waiting has let the caller through.
			if (mCount == 0)
			{
				mThread = ThreadClass.Current();
				Increment();
			}
			else if (mThread == ThreadClass.Current())
			{
				Increment();
			}
		}
		
		/// <summary>
		/// Unlock resets the limit to this value when the last hold is released. That replaces any
		/// value given to the constructor or set through MaxCount.
		/// </summary>
		private const short MAX_COUNT = 20;
		
		public virtual short MaxCount
		{
			set
			{
				mMaxCount = value;
			}
			
		}
		/// <summary> Constructor for class Lock
		///
		/// </summary>
		/// <param name="maxCount">-- specify the maximum number of queued lock requests.
		/// 0 ==> disable count checking
		/// </param>
		public Lock(int maxCount)
		{
			// maxCount only decides when Increment prints a warning. Exceeding it never blocks a
			// further lock.
			Init(maxCount);
		}
		
		// ==> use default of 20 successive lock calls
		public Lock() : this(20)
		{
		}
		
		// Hier wird der Monitor verwendet

		private int mCount;
		private int mMaxCount;
		private ThreadClass mThread;
		
		private void  Init(int maxCount)
		{
			mCount = 0;
			mThread = null;
			mMaxCount = maxCount;
		}
				
		/// <summary> Warten auf die Freigabe der Source durch einen anderen Thread mit Timeout.
		/// 
		/// </summary>
		/// <returns> true
		/// </returns>
		private bool Waiting(long timeout)
		{
			// This loops because Wait can return on timeout or on a pulse while another thread
			// still owns the lock. The timeout bounds each single wait, not the total. The result
			// is false only when the thread is interrupted.
			while (mCount != 0 && mThread != ThreadClass.Current())
			{
				try
				{
					// Wait releases the monitor taken in Acquire, so the owner can enter
					// Unlock and pulse. With timeout 0 each Wait returns at once, and the loop
					// re-checks until the lock is free.
					System.Threading.Monitor.Wait(this, TimeSpan.FromMilliseconds(timeout));
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					return false;
				}
			}

		    return true;
		}

		/// <summary>	Locks an object for an exclusive use.
		/// </summary>
		/// <Param 		name="timeout">Time to wait in milliseconds for the lock. </Param>
		/// <returns>true, the lock was successful.</returns>
		public virtual bool Acquire(long timeout)
		{
			lock (this)
			{
				// Also true when the caller already owns the lock, which is what makes the lock
				// re-entrant.
				if (Waiting(timeout))
				{
					UpdateCounter();
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Locks an object for an exclusive use.
		/// </summary>
		public virtual void Acquire()
		{
			lock (this)
			{
				if (!Waiting(0L))
				{
					throw new System.Threading.ThreadInterruptedException();
				}
				UpdateCounter();
			}
		}
		
		/// <summary> Freigabe der Source durch den Besitzendenden Thread.
		/// 
		/// </summary>
		public virtual void  Unlock() 
        { 
            lock(this)
            {
                // Only the owning thread may release. Any other thread, or an owner holding no
                // count, gets UnlockException.
                if(mThread == ThreadClass.Current())
                {
                    if(mCount > 1)
                    {
                        Decrement();
                    }
                    else if(mCount == 1)
                    {
                        // Releasing the last hold clears the owner and wakes one waiting thread.
                        // Others notice the free lock when their own Wait times out.
                        Init(MAX_COUNT);
                        System.Threading.Monitor.Pulse(this);
                    }
                    else
                    {
                        throw new UnlockException("es existiert kein Lock"); 
                    }
                }
                else
                {
                    String nameOfThread = "unknown";
                    if(mThread != null)
                    {
                        nameOfThread = mThread.Name;  
                    }
                    
                    throw new UnlockException(
                        "Locked by Thread: " + nameOfThread + 
                        " count: " + mCount);
                }
            }
        }
        
        private void Increment()
        {
            mCount++;
            if(mCount > mMaxCount)
            {
                Console.Out.WriteLine("Max. count locks");
            }	
        }
        
        private void Decrement()
        {
            // The count never drops below 1 here. Going to zero happens only through Init in
            // Unlock.
            mCount = mCount < 1 ? 1 : --mCount;
        }
	}
}
