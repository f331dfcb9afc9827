using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Exception that can be thrown if an error occurs when accessing an Instrument or Barcode reader.
    /// <para> This exception encompasses all errors, that make it impossible to talk to one or more hardware devices.</para>
    /// <para>Another cause for this exception to occur during connection attempt is return code from device other than OK</para>
    /// </summary>
    [Serializable]
    public abstract class AdapterException : Exception
    {
        private static long serialVersionUID = -7187003322618620515L;

        /// <summary>
        /// The class is abstract and its constructors are protected, so code throws a derived type
        /// and catches this one to handle every hardware-access failure at once.
        /// </summary>
        protected AdapterException()
            : base()
        {
        }

        protected AdapterException(string message, Exception cause)
            : base(message, cause)
        {
        }

        protected AdapterException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes an empty message rather than the cause's message, so the details of the failure
        /// must be read from InnerException.
        /// </summary>
        protected AdapterException(Exception cause)
            : base(String.Empty, cause)
        {
        }
    }


    /// <summary>
    /// <list type="bullet"><item>Exception that can be thrown if an error occurs when sending a command to or receiving a response from a hardware device.</item>
    /// <item>Not to be confused with errors during connection attempts.</item></list>
    /// </summary>
    public abstract class CommunicationException : AdapterException
    {
        private static long serialVersionUID = -4529369567881529383L;


        /// <summary>
        /// Though these constructors are public, they run only from a derived type, since this
        /// class is abstract.
        /// </summary>
        public CommunicationException()
            : base()
        {
        }


        public CommunicationException(string message, Exception cause)
            : base(message, cause)
        {
        }


        public CommunicationException(string message)
            : base(message)
        {
        }


        /// <summary>
        /// As in AdapterException, the message is empty and the details stay in InnerException.
        /// </summary>
        public CommunicationException(Exception cause)
            : base(String.Empty, cause)
        {
        }
    }


    /// <summary>
    /// an answer but command had an error.
    /// </summary>
    public class CommunicationErrorException : CommunicationException
    {
        private static long serialVersionUID = -6528302380063897428L;


        public CommunicationErrorException()
            : base()
        {
        }


        public CommunicationErrorException(string message, Exception cause)
            : base(message, cause)
        {
        }


        public CommunicationErrorException(string message)
            : base(message)
        {
        }


        public CommunicationErrorException(Exception cause)
            : base(String.Empty, cause)
        {
        }
    }
}
