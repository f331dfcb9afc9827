using System;
using System.IO.Ports;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Text protocol over a serial (RS) line: each command is one line, answered by one line.
    /// Commands are addressed by path (RSServiceSystem maps its nodes to paths), so the node-id
    /// members of MServiceIF are not served here.
    /// </summary>
    public class RSProt : MServiceIF
    {
        private const int READ_TIMEOUT = 2000;

        private readonly int baudrate;
        private int address;
        private SerialPort port;

        /// <param name="comPort">number of the COM port, e.g. 1 for COM1</param>
        public RSProt(int comPort, int baudrate)
        {
            this.baudrate = baudrate;
            open(comPort);
        }

        /// <summary>Opens COM&lt;address&gt;; an open port is closed first.</summary>
        public void open(int address)
        {
            release();
            this.address = address;
            port = new SerialPort("COM" + address, baudrate);
            port.NewLine = "\r\n";
            port.ReadTimeout = READ_TIMEOUT;
            try
            {
                port.Open();
            }
            catch (Exception e)
            {
                port = null;
                Utilities.Debug.GetInstance().LogWarning(1, "COM" + address + " kann nicht geöffnet werden: " + e.Message);
            }
        }

        public void release()
        {
            if (port != null)
            {
                port.Close();
                port = null;
            }
        }

        public override decimal getAddress()
        {
            return address;
        }

        /// <summary>Sends the path as a query and returns the answer line.</summary>
        /// <exception cref="ServiceException">10 if the line is closed or does not answer</exception>
        public override string getValue(string nodeId)
        {
            return transfer(nodeId);
        }

        /// <summary>Sends path and the value in quotes.</summary>
        public override void setValue(string nodeId, string value)
        {
            transfer(nodeId + "\"" + value + "\"");
        }

        /// <summary>Sends path and action; the answer is not evaluated.</summary>
        public override int setAction(string nodeId, string action)
        {
            transfer(nodeId + action);
            return 0;
        }

        private string transfer(string command)
        {
            lock (this)
            {
                if (port == null)
                {
                    throw new ServiceException(10);
                }
                try
                {
                    port.DiscardInBuffer();
                    port.WriteLine(command);
                    return port.ReadLine();
                }
                catch (Exception e) when (e is TimeoutException || e is InvalidOperationException || e is System.IO.IOException)
                {
                    throw new ServiceException(10);
                }
            }
        }

        public override void resetService()
        {
        }

        public override int getPID()
        {
            return 0;
        }

        public override int getSID()
        {
            return 0;
        }

        public override void setValue(int nodeId, int index, string value)
        {
            throw new NotSupportedException();
        }

        public override string getValue(int nodeId, int index)
        {
            throw new NotSupportedException();
        }

        public override int setAction(int nodeId, int action)
        {
            throw new NotSupportedException();
        }

        public override int setAction(int nodeId, int index, int action)
        {
            throw new NotSupportedException();
        }

        public override void addServiceListener(object sender, int node)
        {
            throw new NotSupportedException();
        }

        public override double getDouble(int nodeId, int index)
        {
            throw new NotSupportedException();
        }

        public override void removeServiceListener(object sender)
        {
            throw new NotSupportedException();
        }

        public override void removeServiceListener(object sender, int node)
        {
            throw new NotSupportedException();
        }

        public override void setValue(int nodeId, int index, int value)
        {
            throw new NotSupportedException();
        }

        public override void setValue(int nodeId, int index, double value)
        {
            throw new NotSupportedException();
        }

        public override void setValue(int nodeId, string value)
        {
            throw new NotSupportedException();
        }

        public override int getInt(int nodeId, int index)
        {
            throw new NotSupportedException();
        }

        public override byte[] getMemory(int nodeId, int index)
        {
            throw new NotSupportedException();
        }

        public override void setMemory(int nodeId, int index, byte[] data)
        {
            throw new NotSupportedException();
        }
    }
}
