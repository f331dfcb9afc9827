/*
 * Holds a connection's address as either a host name or an IPv4 address, with ConnectionType
 * selecting which of the two is active. Address reads the active value and, when written, sorts
 * the input with IsIPAddress, switches the type and stores the value. Each property change is
 * pushed through the OnPropertyChanged override, so dependent properties such as Address and the
 * Specified flags are announced as well. The copy methods move the type and both values to and
 * from the serializer object, another instance or an auto-config result, always setting the type
 * before the values.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    using DriverBaseBO;
    using Method;
    using System;

    /// <summary>
    /// Base class related to ConnectionInfoType.
    /// </summary>
    public abstract class ConnectionInfoBase : ConfigPart, IConfigConnectionInfo
    {
        #region ConnectionType

        /// <summary>
        /// A new instance starts in host-name mode, so HostnameSpecified is true and Address
        /// returns Hostname until the type changes.
        /// </summary>
        ConnectionTypeEnum m_connectionType = ConnectionTypeEnum.ConnectionType_Hostname;
        public ConnectionTypeEnum ConnectionType
        {
            get { return m_connectionType; }
            set
            {
                // Notification is raised only on a real change, so assigning the same value again
                // does not set off the cascade in OnPropertyChanged.
                if (m_connectionType != value)
                {
                    m_connectionType = value;
                    OnPropertyChanged("ConnectionType");
                }
            }
        }

        #endregion

        #region Hostname

        string m_hostname = string.Empty;
        public string Hostname
        {
            get { return m_hostname; }
            set
            {
                if (m_hostname != value)
                {
                    m_hostname = value;
                    OnPropertyChanged("Hostname");
                }
            }
        }

        /// <summary>
        /// Has no setter and no field of its own, so it changes only through ConnectionType;
        /// OnPropertyChanged announces it whenever ConnectionType changes.
        /// </summary>
        public bool HostnameSpecified
        {
            get { return ConnectionType == ConnectionTypeEnum.ConnectionType_Hostname; }
        }

        #endregion

        #region IPAddress

        string m_ipAddressField = string.Empty;
        public string IPAddress
        {
            get { return m_ipAddressField; }
            set
            {
                if (m_ipAddressField != value)
                {
                    m_ipAddressField = value;
                    OnPropertyChanged("IPAddress");
                }
            }
        }

        public bool IPAddressSpecified
        {
            get { return ConnectionType == ConnectionTypeEnum.ConnectionType_IPAddress; }
        }

        #endregion

        #region Address

        /// <summary>
        /// Gets or sets the address (IP address or the host name).
        /// Could be useful in case the derived class doesn't contain Remote data
        /// and the encapsulated <see cref="Hostname"/> and <see cref="IPAddress"/> are Remote dependent
        /// and cannot be exposed from this class
        /// </summary>
        /// <value>The address.</value>
        [NoLimitCheck(true)]
        public string Address
        {
            // Reads m_connectionType directly, so Address always reflects the active mode; any
            // enum value other than the two handled ones yields an empty string.
            get
            {
                switch (m_connectionType)
                {
                    case ConnectionTypeEnum.ConnectionType_Hostname:
                        return Hostname;
                    case ConnectionTypeEnum.ConnectionType_IPAddress:
                        return IPAddress;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                if (IsIPAddress(value))
                {
                    ConnectionType = ConnectionTypeEnum.ConnectionType_IPAddress;
                    IPAddress = value;
                }
                else
                {
                    ConnectionType = ConnectionTypeEnum.ConnectionType_Hostname;
                    Hostname = value;
                }
            }
        }

        #endregion

        #region Default

        /// <summary>
        /// Gets the default value.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new ConnectionInfoBase Default
        {
            // Hides the base Default with a typed view; the cast fails with an exception if the
            // base default object is not a ConnectionInfoBase.
            get { return (ConnectionInfoBase)base.Default; }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Scans the text one character at a time, collecting digits into an octet and closing the
        /// octet at each '.'. Only digits and dots are accepted, and there must be exactly four
        /// octets of 1 to 3 digits, each from 0 to 255. Null input is not accepted.
        /// </summary>
        private static bool IsIPAddress(string value)
        {
            value += '.';
            string number = string.Empty;
            int numCount = 0;

            for (int i = 0; i < value.Length; ++i)
            {
                switch (value[i])
                {
                    case '.':
                        // less than 1 or more than 3 digits in range are impossible
                        if (number.Length < 1 || number.Length > 3) return false;
                        // parse number from string
                        try
                        {
                            // The text holds one to three digits only, so the parsed value lies
                            // between 0 and 999; the range check turns away values such as "256".
                            int tempNum = int.Parse(number);
                            // octet has to be in a range from 0 to 255
                            if (tempNum < 0 || tempNum > 255) return false;
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                        // create new number for next octet
                        number = string.Empty;
                        ++numCount;

                        // four octet
                        if (numCount == 4 && i != value.Length - 1) return false;
                        break;

                    case '/':
                        // '/' can't be in an IP
                        return false;

                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        number += value[i].ToString();
                        break;

                    default:
                        return false;
                }
            }

            // Catches inputs that end with fewer than four octets, such as "1.2.3", which reaches
            // the end with numCount 3.
            if (numCount != 4)
                return false;

            return true;
        }

        #endregion

        #region Constructor

        protected ConnectionInfoBase(bool isInfrastructure, LCConfigBaseType root, ConnectionInfoBase defaultData)
            : base(isInfrastructure, root, defaultData)
        {
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Reduces any value to one of the two supported modes: IPAddress is kept, and every other
        /// value becomes Hostname.
        /// </summary>
        private static ConnectionTypeEnum MapConnectionType(ConnectionTypeEnum src)
        {
            return src == ConnectionTypeEnum.ConnectionType_IPAddress
                              ? ConnectionTypeEnum.ConnectionType_IPAddress
                              : ConnectionTypeEnum.ConnectionType_Hostname;
        }

        #endregion

        #region public overridden methods from ConfigBase

        //Allows change notification to be raised for one property when setter sets a different property 
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification runs first, then the dependent names are raised. The nested
            // calls come back into this override with names such as "Address" that match no case,
            // so the recursion stops after one level.
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case "ConnectionType":
                    OnPropertyChanged("Address");
                    OnPropertyChanged("IPAddressSpecified");
                    OnPropertyChanged("HostnameSpecified");
                    break;
                case "IPAddress":
                case "Hostname":
                    OnPropertyChanged("Address");
                    break;
            }
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // The type is applied first because the non-infrastructure branch reads
            // HostnameSpecified and IPAddressSpecified, and those depend on the type just read in.
            ConnectionType = MapConnectionType(((ConnectionInfoType)serObj).ConnectionType);

            // Which FromSerString overload is used depends on ContainsInfrastructureData; only the
            // second form receives the Default values and the Specified flags.
            if (ContainsInfrastructureData)
            {
                Hostname = FromSerString(((ConnectionInfoType)serObj).Hostname);
                IPAddress = FromSerString(((ConnectionInfoType)serObj).IPAddress); // will not have any impact, because only one of these 2 can be specified
            }
            else
            {
                Hostname = FromSerString(((ConnectionInfoType)serObj).Hostname, Default.Hostname, HostnameSpecified);
                IPAddress = FromSerString(((ConnectionInfoType)serObj).IPAddress, Default.IPAddress, IPAddressSpecified);
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            // Each address is written together with its Specified flag, so the serializer receives
            // both values along with information about which of them is active.
            base.OnCopyToSerializer(serObj);
            ((ConnectionInfoType)serObj).ConnectionType = MapConnectionType(ConnectionType);
            ((ConnectionInfoType)serObj).Hostname = ToSerString(Hostname, HostnameSpecified);
            ((ConnectionInfoType)serObj).IPAddress = ToSerString(IPAddress, IPAddressSpecified);
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            var connInfo = (ConnectionInfoBase)src;
            // The type is copied before the two values so that the Address notifications raised by
            // the value setters reflect the source's mode.
            ConnectionType = connInfo.ConnectionType; 
            Hostname = connInfo.Hostname;
            IPAddress = connInfo.IPAddress;
        }

        internal virtual void CopyFromAutoConfigResult(IAutoConfigAuxiliaryConnectionInfo autoConfigResult)
        {
            // Unlike OnCopyFromSerializer, the type is taken as given without MapConnectionType,
            // so an enum value other than the two modes would make Address return an empty string.
            ConnectionType = autoConfigResult.ConnectionType;
            Hostname = autoConfigResult.Hostname;
            IPAddress = autoConfigResult.IPAddress;
        }
        #endregion
    }
}
