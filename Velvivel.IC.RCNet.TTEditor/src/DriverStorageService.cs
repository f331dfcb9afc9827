/*
 * Routes IDriverStorageService calls to handlers subscribed through three events. Request, Store
 * and Unlock each wrap the mode and scope in a DriverDataOptionsHelper and invoke the matching
 * handler delegate. Request and Store also pass the data string inside a DriverDataHelper holder.
 * With no subscriber, each call does nothing except that Request still sets its out values.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public class DriverStorageService : IDriverStorageService
    {
        /// <summary>
        /// These fields back the custom event accessors below. Adding or removing a handler
        /// combines it into or removes it from one of these fields, and each service method invokes
        /// the field directly.
        /// </summary>
        private RequestDriverDataEventHandler m_requestDriverDataHandler = null;
        private StoreDriverDataEventHandler m_storeDriverDataHandler = null;
        private UnlockDriverDataEventHandler m_unlockDriverDataHandler = null;

        public event RequestDriverDataEventHandler RequestDriverData
        {
            add { m_requestDriverDataHandler += value; }
            remove { m_requestDriverDataHandler -= value; }
        }

        public event StoreDriverDataEventHandler StoreDriverData
        {
            add { m_storeDriverDataHandler += value; }
            remove { m_storeDriverDataHandler -= value; }
        }

        public event UnlockDriverDataEventHandler UnlockDriverData
        {
            add { m_unlockDriverDataHandler += value; }
            remove { m_unlockDriverDataHandler -= value; }
        }

        /// <summary>
        /// Out parameters must be assigned, so the defaults come first; with no handler, cookie
        /// stays -1 and data stays null.
        /// </summary>
        void IDriverStorageService.Request(string id, DriverDataMode mode, DriverDataScope scope, out int cookie, out string data)
        {
            cookie = -1;
            data = null;

            if (m_requestDriverDataHandler != null)
            {
                DriverDataOptionsHelper opts = new DriverDataOptionsHelper(mode, scope);
                IRCDriverData driverData = new DriverDataHelper();
                // The handler gets driverData and cookie by ref, so it may set the cookie or swap
                // the holder. Data is read from whichever holder remains. With several
                // subscribers, each sees the previous one's ref changes.
                m_requestDriverDataHandler(id, opts, ref driverData, ref cookie);
                data = driverData.DriverData;
            }
        }

        void IDriverStorageService.Store(string id, string data, int cookie, DriverDataMode mode, DriverDataScope scope)
        {
            if (m_storeDriverDataHandler != null)
            {
                DriverDataOptionsHelper opts = new DriverDataOptionsHelper(mode, scope);
                IRCDriverData driverData = new DriverDataHelper();
                // The handler takes an IRCDriverData rather than a string, so the string is
                // carried in a fresh holder.
                driverData.DriverData = data;
                m_storeDriverDataHandler(id, opts, driverData, cookie);
            }
        }

        void IDriverStorageService.Unlock(string id, int cookie, DriverDataMode mode, DriverDataScope scope)
        {
            if (m_unlockDriverDataHandler != null)
            {
                DriverDataOptionsHelper opts = new DriverDataOptionsHelper(mode, scope);
                m_unlockDriverDataHandler(id, opts, cookie);
            }
        }

    }

    /// <summary>
    /// A minimal mutable IRCDriverData that carries one string between the service and its
    /// handlers.
    /// </summary>
    public class DriverDataHelper : IRCDriverData
    {
        private string mData;

        public string DriverData
        {
            get { return mData; }
            set { mData = value; }
        }
    }

    public class DriverDataOptionsHelper : IRCDriverDataOptions
    {
        private EDriverDataMode mMode;
        private EDriverDataScope mScope;

        public EDriverDataMode Mode {
            get { return mMode; }
            set { mMode = value; }
        }
        public EDriverDataScope Scope {
            get { return mScope; }
            set { mScope = value; }
        }

        /// <summary>
        /// Maps each listed mode and scope onto the matching E-prefixed value. An unlisted value
        /// leaves that field at the zero value of its enum.
        /// </summary>
        public DriverDataOptionsHelper(DriverDataMode mode, DriverDataScope scope)
        {
            switch ( mode)
            {
                case DriverDataMode.Read :
                    mMode = EDriverDataMode.Read;
                    break;
                case DriverDataMode.ReadWrite :
                    mMode = EDriverDataMode.ReadWrite;
                    break;
            }
            switch (scope)
            {
                case DriverDataScope.Global :
                    mScope = EDriverDataScope.Global;
                    break;
                case DriverDataScope.InstrumentLocal:
                    mScope = EDriverDataScope.InstrumentLocal;
                    break;
                case DriverDataScope.UserLocal :
                    mScope = EDriverDataScope.UserLocal;
                    break;
            }
        }
    }
}
