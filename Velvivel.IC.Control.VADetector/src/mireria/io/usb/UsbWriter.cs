/*
 * Streams bytes to one USB pipe through a helper thread inherited from UsbIoWriter. The
 * constructor finds the pipe for the endpoint, binds it, allocates buffers, starts the thread and
 * waits until it runs. The helper thread hands each free buffer to ProcessBuffer, which publishes
 * it as CURRENT_BUFFER and blocks. Write fills that buffer, and a full buffer or Flush clears
 * CURRENT_BUFFER and pulses so ProcessBuffer can return it. Every handshake uses the writer's own
 * monitor, and mTerminated, set by ShutdownThread, lets each wait loop give up.
 */
namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
   using usbio;
   using usbio.structs;
   using System;
    
    // * * * * * * * * * * * * * * * * * * * * * * * * * *
    public class UsbWriter :UsbIoWriter
    {

       /// <summary>
       /// Set once by ShutdownThread; each wait loop checks it so blocked writers and ProcessBuffer
       /// stop waiting.
       /// </summary>
       bool mTerminated=false;

        /// <summary>
        /// Sets the static TIMEOUT, which defaults to 1000 and is shared by all writers, as the
        /// milliseconds a Write waits for a buffer.
        /// </summary>
        public static int WriteTimeout
        {
            set
            {
              TIMEOUT=value;
            }
        }

       /// <summary>
       /// Buffer currently open for filling, or null while the helper thread has none to offer; it
       /// is touched only under lock(this).
       /// </summary>
       protected internal UsbIoBuf CURRENT_BUFFER=null;
       protected internal UsbDevice DEVICE=null;
       protected internal IOStructs.USBIOPipeConfigurationInfo PIPE_INFO;

       protected internal int BUFFER_INDEX=0;
        


       // device must be in CONFIGURED state !
       public UsbWriter(UsbDevice device,sbyte endpointNumber)
       {
          
          // before stating the helper thread:
          // we establish access to the device by 
          // binding the writer to the device via endpointNumber

          // get configuration info from device
          int sts;
          IOStructs.USBIOConfigurationInfo CONFIG_INFO=new IOStructs.USBIOConfigurationInfo();
          DEVICE=device;
          device.GetConfigurationInfo(ref CONFIG_INFO);

          // select pipe info 
          PIPE_INFO=new IOStructs.USBIOPipeConfigurationInfo(); 

          // The break leaves PIPE_INFO on the matching pipe; with no match it keeps the last pipe
          // scanned, or the empty struct when there are no pipes.
          for (int i=0;i<CONFIG_INFO.NB_OF_PIPES ; i++)
          {
             PIPE_INFO=CONFIG_INFO.PIPE_INFO[i];
             if (PIPE_INFO.ENDPOINT_ADDRESS==endpointNumber) break;
          }


          // This recheck is needed because the loop ends on an unrelated pipe when nothing
          // matches.
          if (PIPE_INFO.ENDPOINT_ADDRESS != endpointNumber)
          {
             // device type tried to connect
             String text="Cannot connect device type "+
                System.Convert.ToString(device.PRODUCT_ID)+" : "+
                device.Serial+" : endpoint "+
                System.Convert.ToString(PIPE_INFO.ENDPOINT_ADDRESS &0xff, 16);
             throw new System.IO.IOException(text);
          }
          

          // be sure pipe can be accessed i.e. has been set in CONFIGURED state
          sts=this.Bind(device.InstanceNumber,PIPE_INFO.ENDPOINT_ADDRESS,(long)UsbDefs.DEVICE_LIST_HANDLE,"{1041A00E-934D-47b2-8886-DAFF452BD30C}");
          // A nonzero status from Bind means the pipe could not be opened.
          if (sts != 0)
          {
             // device type tried to connect
             String text="Cannot connect device type "+
                System.Convert.ToString(device.PRODUCT_ID)+" : "+
                device.Serial+" : endpoint "+
                System.Convert.ToString(PIPE_INFO.ENDPOINT_ADDRESS &0xff,16);
             throw new System.IO.IOException(text);
          }

          // after Bind() is ok
          device.AddWriter(this);

          short PACKET_SIZE=PIPE_INFO.MAXIMUM_PACKET_SIZE;
          // Example: packet size 64 and transfer size 4096 give 64, capped to 8; a transfer size
          // of 32 gives 0, also replaced by 8.
          int NR_OF_BUFS=PIPE_INFO.MAXIMUM_TRANSFER_SIZE/PACKET_SIZE;
          // should be at most 8 not to exceed USB 1.1 frame  time !
          if (NR_OF_BUFS==0 || 8 < NR_OF_BUFS)
              NR_OF_BUFS=8;
          this.AllocateBuffers(PACKET_SIZE,NR_OF_BUFS);


          // after obtaining instance and pipe info 
          // start the helper thread    
          StartThread(0);


       
             // thread name
          String DEVICE_NAME="UsbWriter Dev Type:"+device.PRODUCT_ID+
                ", S/N:"+device.Serial+", EP "+System.Convert.ToString(endpointNumber&0xff,16);
          // The name is set after StartThread, since USB_IO_THREAD is used only after the thread
          // has been started.
          USB_IO_THREAD.Name=DEVICE_NAME;
          lock (this)
          {
            // prevent being disturbed by the worker thread
            while (!USB_IO_THREAD.IsAlive && !mTerminated)
            {
                try
                {
                   // Thread start sends no pulse, so this polls every 10 ms; Wait releases the
                   // lock, so ProcessBuffer can run meanwhile.
                   System.Threading.Monitor.Wait(this,System.TimeSpan.FromMilliseconds(10));
                }
                catch (System.Threading.ThreadInterruptedException e)
                {
                }
            }
          }
       }

       // Specific buffer handlers overridden 

       // called from reader after cancel or time out
       public override void BufErrorHandler(UsbIoBuf buf)
       {
          // simple abort !
          this.AbortPipe();
       }

       // can be used to use buffers after releasing them by the reader thread
       public override void OnThreadExit()
       {
          // Buffers are freed only once the helper thread has finished with them.
          FreeBuffers();
       }

       public override void ProcessBuffer(UsbIoBuf buf)
       {
          lock (this)
          {
                buf.OPERATION_FINISHED=false;
                // Zeroing the count keeps the wait below blocked until a writer has stored bytes.
                buf.NUMBER_OF_BYTES_TO_TRANSFER=0;// nothing to send yet

                this.CURRENT_BUFFER=buf;
                // Wakes a writer that is waiting for a buffer.
                System.Threading.Monitor.Pulse(this);

                try
                {
                  // Waits only for pulses, so bytes stored without a Flush or a full buffer stay
                  // pending. A Flush on an empty buffer pulses but leaves the count at 0, so the
                  // loop waits again.
                  while ((buf.NUMBER_OF_BYTES_TO_TRANSFER<=0)  && !mTerminated)
                  {
                     System.Threading.Monitor.Wait(this);
                  }
                }
                catch (System.Threading.ThreadInterruptedException e)
                {
                   // On interrupt the pipe is aborted and the helper thread is interrupted too.
                   this.AbortPipe();
                   // interrupt the helper thread
                   USB_IO_THREAD.Interrupt();
                }
                // Clearing it makes writers wait for the next buffer, also after termination.
                this.CURRENT_BUFFER=null;
          } 
       }


       public virtual void Write(sbyte c) 
       {
           lock (this)
           {
              try
              {
                 if (this.CURRENT_BUFFER==null || 
                       this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER >= this.CURRENT_BUFFER.SIZE)
                 {
                     if (!this.mTerminated)
                     {
                         // Only one wait of TIMEOUT ms; Wait releases the lock so ProcessBuffer
                         // can publish a buffer.
                         System.Threading.Monitor.Wait(this,System.TimeSpan.FromMilliseconds(TIMEOUT));
                     }
                     else
                     {
                        // After shutdown the byte is dropped without error.
                        return;
                     }                   
                 }

                 // The wait may end on timeout with no buffer; in that case an IOException is
                 // raised, as in the array overload.
                 if (this.CURRENT_BUFFER==null && !this.mTerminated)
                 {
                    throw new System.IO.IOException("write timed out");
                 }
                 if (this.CURRENT_BUFFER!=null && !this.mTerminated)
                 {	

                    // The cast keeps the bit pattern in the default unchecked context, so -1 is
                    // stored as 0xFF.
                    this.CURRENT_BUFFER.BUFFER_MEM[this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER++]=(byte)c;
                    if (this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER>=this.CURRENT_BUFFER.SIZE)
                    {
                       // A full buffer is handed on at once.
                       this.Flush();
                    }
                 }
              }
              catch (System.Threading.ThreadInterruptedException e)
              {
                 // Write timeout or abort application
                 throw new System.IO.IOException();
              }
           }
       }
   
       public virtual void Write(byte [] b)
       {
           this.Write(b,0,b.Length);
       }
    
       /// <summary>
       /// offset counts bytes of this call copied so far; the source index is off+offset.
       /// </summary>
       public virtual void Write(byte [] b,int off, int len)
       {
           int offset=0;
           lock (this)
           {
              try
              {
                 // If shutdown happens mid-call, the rest is left unwritten and no error is
                 // raised.
                 while (offset < len && !this.mTerminated)
                 {
                    if (this.CURRENT_BUFFER==null || 
                       this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER >= this.CURRENT_BUFFER.SIZE)
                    {
                        // wait for buffer becoming available
                        if (!this.mTerminated)
                        {
                            System.Threading.Monitor.Wait(this,System.TimeSpan.FromMilliseconds(TIMEOUT));
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (this.CURRENT_BUFFER!=null)
                    {
                       int bufferFreeSpace=this.CURRENT_BUFFER.SIZE-this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER;
                       // Copies the smaller of remaining bytes and free space. Example: len 100
                       // into an empty 64-byte buffer copies 64 and flushes, then 36 go into the
                       // next buffer and wait for Flush.
                       int numberOfBytes=((len-offset) < bufferFreeSpace)?(len-offset):bufferFreeSpace;

                       System.Array.Copy(b,offset+off,this.CURRENT_BUFFER.BUFFER_MEM,
                           this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER,numberOfBytes);
                       this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER+=numberOfBytes;
                       offset+=numberOfBytes;

                       if (this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER>=this.CURRENT_BUFFER.SIZE)
                       {
                         this.Flush();
                       }
                    }
                    else
                    {
                       // No buffer arrived within one TIMEOUT wait; bytes already copied stay in
                       // earlier buffers.
                       throw new System.IO.IOException("write timed out");
                    }
                 }
              }
              catch (System.Threading.ThreadInterruptedException e)
              {
                 // Write timeout 
                 throw new System.IO.IOException("write interrupted");
              }
           }
       }

       public virtual void Flush()
       {
           lock (this)
           {
              if (this.CURRENT_BUFFER!=null && this.CURRENT_BUFFER.NUMBER_OF_BYTES_TO_TRANSFER>0)
              {
                 // Clearing it hands the buffer back: ProcessBuffer sees a count above zero and
                 // returns.
                 this.CURRENT_BUFFER=null;
              }
              // Pulses even when nothing was written; Pulse wakes just one waiter.
              System.Threading.Monitor.Pulse(this);
           } 
       }


    public void ShutdownThread() 
    {
        // Stops recursion, because Close calls back into this method.
        if (this.mTerminated)
            return;
        this.mTerminated=true;
        // notify threads waiting (write timeout does the same) 
        // to check for termination flag
        lock (this)
        {
            // Wakes every waiter so each sees the flag.
            System.Threading.Monitor.PulseAll(this);
        }

        // The helper thread is stopped before the pipe is unbound.
        base.ShutdownThread();

        this.Unbind();
        
        this.Close();
    }

    /// <summary>
    /// Same as ShutdownThread; the flag makes any further call a no-op.
    /// </summary>
    public void Close() 
    {
        ShutdownThread();
    }

    //===========================================

    public static int TIMEOUT=1000;
    }
}
