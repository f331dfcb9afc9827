/*
 * Runs one device's time program as a queue of entries handed out one at a time, gated by a pause
 * flag and by named events. Initialize marks the head ready. GetTimeProgramEntry dequeues the head
 * only when the program is not paused, the head is ReadyToSend and, for an EventWait entry, its
 * named event is signaled. It then sets the next head to None, so a caller must mark it
 * ReadyToSend again through SetTimeProgramRunningState. SetTimeProgramEntryState sets or resets
 * named events, and Pause and Resume drive a timer that clears the pause flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    internal class TimeProgram : IDisposable
    {
        /// <summary>
        /// Guards the queue and the head entry's RunningState. GetTimeProgramEntry takes this lock
        /// before eventTableLock, and keeping that order everywhere avoids deadlock.
        /// </summary>
        private readonly object lockTimeProgramQueue = new object();
        private readonly object eventTableLock = new object();
        /// <summary>
        /// Signaled means paused: Pause sets it, while Resume, the timer and Initialize reset it.
        /// </summary>
        private readonly ManualResetEvent waitingEvent = new ManualResetEvent(false);
        /// <summary>
        /// Named events for EventWait entries. Each event stays signaled until it is reset, so one
        /// EventSet releases every later wait on that name in the meantime.
        /// </summary>
        private readonly Dictionary<string, ManualResetEvent> eventTable = new Dictionary<string, ManualResetEvent>();

        /// <summary>
        /// Initialize swaps in a rebuilt queue and Dispose sets this to null.
        /// </summary>
        private ConcurrentQueue<TimeProgramEntry> timeProgramQueue;

        private Timer waitTimer;

        public TimeProgramEngineState TimeProgramEngineState { get; set; }

        public int DeviceNumber { get; set; }

        public bool IsPaused => waitingEvent.WaitOne(0);

        public TimeProgram(int deviceNum)
        {
            DeviceNumber = deviceNum;
            timeProgramQueue = new ConcurrentQueue<TimeProgramEntry>();
        }

        public void Initialize()
        {
            // Copying through a Queue keeps every pending entry in order, including one that was
            // in progress, and replaces the shared queue with a fresh instance.
            Queue<TimeProgramEntry> saveSinceTcError = new Queue<TimeProgramEntry>(timeProgramQueue);
            timeProgramQueue = new ConcurrentQueue<TimeProgramEntry>(saveSinceTcError);

            TimeProgramEngineState = TimeProgramEngineState.Processing;

            lock (eventTableLock)
            {
                // Clearing drops all event states, so EventSet calls made before a restart no
                // longer release waits.
                eventTable.Clear();
            }

            waitingEvent.Reset();

            // prepare first in list to start running (also picks up on active item when resuming after error)
            lock (lockTimeProgramQueue)
            {
                TimeProgramEntry entry;
                if (timeProgramQueue.TryPeek(out entry))
                {
                    // Only the head is marked; the other entries are handed out only after they
                    // reach the head.
                    entry.RunningState = TimeProgramEntry.ExecutionState.ReadyToSend;
                }
            }
        }

        /// <summary>
        /// Exceptions are logged rather than thrown, so the caller cannot tell whether the entry
        /// was queued.
        /// </summary>
        public void AddTimeProgramEntry(TimeProgramEntry timeProgramEntry)
        {
            try
            {
                lock (lockTimeProgramQueue)
                {
                    timeProgramQueue.Enqueue(timeProgramEntry);
                }
            }
            catch (Exception error)
            {
                Debug.LogWarning(DebugLevel.Info, error.Message);
            }
        }

         public bool IsEmpty()
        {
            lock (lockTimeProgramQueue)
            {
                return timeProgramQueue.IsEmpty;
            }
        }
        
         public void Dispose()
         {
             Dispose(true);
             GC.SuppressFinalize(this);
         }

         /// <summary>
         /// Returns null when paused, when the queue is empty, when the head is not ReadyToSend, or
         /// when an EventWait head's event is not signaled. Caught errors are logged and also give
         /// null.
         /// </summary>
         public TimeProgramEntry GetTimeProgramEntry()
         {
             Debug.Log(DebugLevel.Info, $"TimeProgram[{DeviceNumber}]");

             TimeProgramEntry entry = null;

             try
             {
                 if (!IsPaused)
                 {
                     lock (lockTimeProgramQueue)
                     {
                         TimeProgramEntry head;

                        //check if head of the queue is ready to run
                        if (timeProgramQueue.TryPeek(out head) && head.RunningState == TimeProgramEntry.ExecutionState.ReadyToSend)
                         {
                             bool ready = true;
                             
                             //check if the command is event wait, then check if the event is set
                             if (head.Function == TimeProgramEntry.TimeProgramFunction.EventWait)
                             {
                                 lock (eventTableLock)
                                 {
                                     if (eventTable.ContainsKey(head.Name))
                                     {
                                         //query event mutex for signaled state
                                         ready = eventTable[head.Name].WaitOne(0);
                                     }
                                     else
                                     {
                                         // The first look at an unknown name creates an unsignaled
                                         // event, so a later EventSet with that name can release
                                         // this wait.
                                         eventTable.Add(head.Name, new ManualResetEvent(false));
                                         ready = false;
                                         Debug.Log(DebugLevel.Info, $"TimeProgram[{DeviceNumber}]: EventWait: '{head.Name}' created table entry");
                                     }
                                 }

                                 Debug.Log(DebugLevel.Info, !ready ? $"TimeProgram[{DeviceNumber}]: Waiting for EventSet of '{head.Name}'" : $"TimeProgram[{DeviceNumber}]: Ready Waiting for EventSet of '{head.Name}'");
                             }

                            //check ready bit after processing
                             if (ready)
                             {
                                 // TryDequeue removes the same head that was just peeked, because
                                 // the held lock keeps other callers of these methods from
                                 // changing the queue between the two calls.
                                 timeProgramQueue.TryDequeue(out head);
                                 entry = head;
                                 // Marks the new head, not the returned entry, as None, so that
                                 // head is held back until SetTimeProgramRunningState is called
                                 // with ReadyToSend. The nested lock on the same object is allowed
                                 // because Monitor locks are reentrant.
                                 SetTimeProgramRunningState(TimeProgramEntry.ExecutionState.None);
                             }
                         }
                     }
                 }
                 else
                 {
                     Debug.Log(DebugLevel.Info, "Time Program is paused");
                 }
             }
             catch (Exception error)
             {
                 Debug.LogWarning(DebugLevel.Info, error.Message);
             }

             return entry;
         }

         /// <summary>
         /// Records the state, creating the named event on first use; the result is false only when
         /// an exception is caught.
         /// </summary>
         public bool SetTimeProgramEntryState(TimeProgramEntry.EventState state, string name)
         {
             bool success = false;
             try
             {
                 lock (eventTableLock)
                 {
                     // Example: an EventSet on "A" before any EventWait on "A" creates a signaled
                     // event, and the later wait passes at once.
                     if (eventTable.ContainsKey(name))
                     {
                         //event set/reset
                         if (state == TimeProgramEntry.EventState.Set)
                         {
                             eventTable[name].Set();
                         }
                         else
                         {
                             eventTable[name].Reset();
                         }

                         Debug.Log(DebugLevel.Info, state == TimeProgramEntry.EventState.Set ? $"TimeProgram[{DeviceNumber}]: EventSet '{name}' modified existing table entry" : $"TimeProgram[{DeviceNumber}]: EventReset '{name}' modified existing table entry");
                     }
                     else
                     {
                         //waiting for next event, proactive event
                         eventTable.Add(name, new ManualResetEvent(state == TimeProgramEntry.EventState.Set));
                         Debug.Log(DebugLevel.Info, state == TimeProgramEntry.EventState.Set ? $"TimeProgram[{DeviceNumber}]: EventSet '{name}' created table entry" : $"TimeProgram[{DeviceNumber}]: EventReset '{name}' created table entry");
                     }

                     success = true;
                 }
             }
             catch (Exception error)
             {
                 Debug.LogWarning(DebugLevel.Info, error.Message);
             }

             return success;
         }

         /// <summary>
         /// Changes only the current head; with an empty queue nothing happens and no error is
         /// reported.
         /// </summary>
         public void SetTimeProgramRunningState(TimeProgramEntry.ExecutionState runningState)
         {
             try
             {
                 lock (lockTimeProgramQueue)
                 {
                     TimeProgramEntry head;
                     bool isQueueHeadAvailable = timeProgramQueue.TryPeek(out head);

                     if (isQueueHeadAvailable)
                     {
                         head.RunningState = runningState;
                     }
                 }
             }
             catch (Exception error)
             {
                 Debug.LogWarning(DebugLevel.Info, error.Message);
             }
         }

         /// <summary>
        /// Pause the time program for the time period passed in.
        /// </summary>
        /// <param name="waitPeriod"></param>
        public void Pause(TimeSpan waitPeriod)
        {
            waitingEvent.Set();
            // The timer fires once after waitPeriod, because a period of -1 ms turns off repeats,
            // and TimerExpired then clears the pause.
            waitTimer = new Timer(TimerExpired, null, waitPeriod, TimeSpan.FromMilliseconds(-1));
        }

        public void Resume()
        {
            waitingEvent.Reset();
            // Change(-1, -1) stops a pending timer so it cannot fire later; without an earlier
            // Pause there is no timer to stop.
            waitTimer?.Change(-1, -1);
        }

        private void TimerExpired(object stateInfo)
        {
            Debug.Log(DebugLevel.Info, string.Empty);
            waitingEvent.Reset();
        }

        /// <summary>
        /// After disposal the queue is null, so the other members that touch it can no longer be
        /// used.
        /// </summary>
        private void Dispose(bool disposeAll)
        {
            if (disposeAll)
            {
                waitingEvent.Reset();
                waitingEvent.Dispose();

                waitTimer?.Dispose();

                lock (lockTimeProgramQueue)
                {
                    timeProgramQueue = null;
                }
            }
        }
    }
}
