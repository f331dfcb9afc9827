namespace Velvivel.IC.RCNet.PlugIn
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Basic state of a RapidControl device.
    /// </summary>
    public class BasicState :
      NotifyPropertyChangedBase,
      IRCBasicStates
    {
        #region Fields
        /// <summary>
        /// Connection state of the device.
        /// </summary>
        private EDeviceConnectionStates connectionState;

        /// <summary>
        /// Error state of the device.
        /// </summary>
        private EDeviceErrorStates deviceErrorState;

        /// <summary>
        /// Ready state of the device.
        /// </summary>
        private EDeviceReadyStates readyState;

        /// <summary>
        /// Run state of the device.
        /// </summary>
        private EDeviceRunStates runState;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the <see cref="BasicState"/> class.
        /// </summary>
        public BasicState ( ) : base()
        {
            // Setting the properties rather than the fields raises PropertyChanged only for values
            // differing from the enum default.
            ConnectionState = EDeviceConnectionStates.Unknown;
            ErrorState = EDeviceErrorStates.Unknown;
            ReadyState = EDeviceReadyStates.Unknown;
            RunState = EDeviceRunStates.Unknown;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BasicState"/> class.
        /// </summary>
        /// <param name="basicState">Current basic state of a RapidControl device.</param>
        public BasicState ( BasicState basicState )
        {
            // This constructor does not chain to this(), so properties the source equals in
            // default values raise no change notification.
            CopyFrom ( basicState  );
        }
        #endregion

        #region Properties
        /// <summary>
        /// Connection state of the device.
        /// </summary>
        public EDeviceConnectionStates ConnectionState
        {
            get { return this.connectionState; }

            set
            {
                // Assigning an equal value is ignored, so listeners are notified only on a real
                // transition.
                if ( this.connectionState == value )
                {
                    return;
                }

                this.connectionState = value;
                // The lambda lets the base class take the property name without a string literal,
                // so a rename keeps it in step.
                this.RaisePropertyChanged ( () => ConnectionState );
            }
        }

        /// <summary>
        /// Error state of the device.
        /// </summary>
        public EDeviceErrorStates ErrorState
        {
            get { return this.deviceErrorState; }

            set
            {
                // As with ConnectionState, an unchanged value raises no event.
                if ( this.deviceErrorState == value )
                {
                    return;
                }

                this.deviceErrorState = value;
                this.RaisePropertyChanged ( ( ) => ErrorState );
            }
        }

        /// <summary>
        /// Ready state of the device.
        /// </summary>
        public EDeviceReadyStates ReadyState
        {
            get { return this.readyState; }

            set
            {
                if ( this.readyState == value )
                {
                    return;
                }

                this.readyState = value;
                this.RaisePropertyChanged ( ( ) => ReadyState );
            }
        }

        /// <summary>
        /// Run state of the device.
        /// </summary>
        public EDeviceRunStates RunState
        {
            get { return this.runState; }

            set
            {
                if ( this.runState == value )
                {
                    return;
                }

                this.runState = value;
                this.RaisePropertyChanged ( ( ) => RunState );
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the values of another basic state object.
        /// </summary>
        /// <param name="basicState">Current basic state of a RapidControl device.</param>
        public void CopyFrom ( BasicState basicState )
        {
            // Each assignment goes through its setter, so one notification is raised per field
            // that actually changes, in this order.
            this.ConnectionState = basicState.ConnectionState;
            this.ErrorState = basicState.ErrorState;
            this.ReadyState = basicState.ReadyState;
            this.RunState = basicState.RunState;
        }
        #endregion
    }
}
