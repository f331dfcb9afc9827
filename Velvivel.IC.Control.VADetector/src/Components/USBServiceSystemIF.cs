using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Spezielle Systeminterne Funktionen, wie USBServiceIF, aber fuer
    /// systeminterne, bzw. besondere Faelle.
    /// </summary>
    public abstract class USBServiceSystemIF : USBServiceIF
    {
        /// <summary>
        /// Konstante um die ServiceID fuer System-Services zu definieren.
        /// </summary>
        public static int SYSTEM_SERVICE_PID = 0;

        /// <summary>
        /// Shared inert instance for when no real service is attached. Queries and commands throw
        /// ServiceException(10) or NotSupportedException, while getHtml, the PID/SID/timeout
        /// getters and the cleanup calls quietly return empty or zero.
        /// </summary>
        public static USBServiceSystemIF NULL = new NullUSBServiceSystem();

        /// <summary>
        /// All overrides are stateless, so one shared instance is enough and callers can compare
        /// against NULL by reference.
        /// </summary>
        private class NullUSBServiceSystem : USBServiceSystemIF
        {
            public NullUSBServiceSystem()
            {
            }

            public override void addServiceListener(ServiceListener listener, int nodeId)
            {
                throw new ServiceException(10);
            }

            public USBServiceIF create(int sid)
            {
                throw new ServiceException(10);
            }

            public override USBServiceIF createDefaultService(Enum type, int index)
            {
                throw new ServiceException(10);
            }

            public void destroy(MServiceIF service)
            {
                throw new ServiceException(10);
            }

            /// <summary>
            /// Returns an empty string instead of throwing, so header building can continue with no
            /// device attached.
            /// </summary>
            public override string getHtml(string s)
            {
                return "";
            }

            public override int getInt(int nodeId)
            {
                throw new ServiceException(10);
            }

            public override void setValue(int nodeId, string value)
            {
                throw new NotSupportedException();
            }

            public override int getInt(int nodeId, int index)
            {
                throw new ServiceException(10);
            }

            public override USBServiceItem getItem(int nodeId)
            {
                throw new ServiceException(10);
            }


            public override USBServiceItem getItem(int nodeId, int idx)
            {
                throw new ServiceException(10);
            }

            public override byte[] getMemory(int nodeId, int index)
            {
                throw new ServiceException(10);
            }

            public override void killAll()
            {
                throw new ServiceException(10);
            }

            public override void removeAllServiceListener()
            {
            }

            public void release()
            {
            }

            public override void removeServiceListener(ServiceListener listener)
            {
                throw new ServiceException(10);
            }

            public override void removeServiceListener(ServiceListener listener, int nodeId)
            {
                throw new ServiceException(10);
            }

            public override string setAscii(string s)
            {
                throw new ServiceException(10);
            }

            public override void setFlag(int nodeId, bool flag)
            {
                throw new ServiceException(10);
            }

            public override void setMeaning(int nodeId, int meaning)
            {
                throw new ServiceException(10);
            }

            public override void setMemory(int nodeId, int index, byte[] data)
            {
                throw new ServiceException(10);
            }

            public override string getValue(string nodeId)
            {
                throw new NotSupportedException();
            }

            public override void setValue(string nodeId, string value)
            {
                throw new NotSupportedException();
            }

            public override int setAction(string nodeId, string action)
            {
                throw new NotSupportedException();
            }

            public override decimal getAddress()
            {
                throw new NotSupportedException();
            }

            public override void setValue(int nodeId, int i)
            {
                throw new ServiceException(10);
            }

            public override void setValue(int nodeId, int index, double d)
            {
                throw new ServiceException(10);
            }

            public override void removeServiceListener(object sender, int node)
            {
                throw new NotSupportedException();
            }

            public override void setValue(int nodeId, int index, int i)
            {
                throw new ServiceException(10);
            }

            public override void setValue(int itemId, float f)
            {
                throw new ServiceException(10);
            }

            public override int getPID()
            {
                return 0;
            }

            public override int getSID()
            {
                return 0;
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

            public override string getValue(int nodeId, int index)
            {
                throw new ServiceException(10);
            }

            public override void resetService()
            {
            }

            public override int setAction(int nodeId, int action)
            {
                throw new ServiceException(10);
            }

            public override int setAction(int nodeId, int index, int action)
            {
                throw new ServiceException(10);
            }

            public override void setValue(int nodeId, int index, string value)
            {
                throw new ServiceException(10);
            }

            /// <summary>
            /// Written bytes are dropped without any error.
            /// </summary>
            public override void writeByte(byte[] data)
            {
            }

            public override int readInt()
            {
                throw new ServiceException(10);
            }

            public override int getReadTimeout()
            {
                return 0;
            }
        }

        /// <summary>
        /// Kapselt eine übergebene Command- oder Script-String in eine HTML-Kopfzeile
        /// Beispiel (command='&lt;HTML command&gt;') korrekte html-structuren lesen commands über
        /// das STV-Service-Interface aus. Folgende commands sollten benutzt werden:
        /// 
        /// "?ListChange":     lese Änderungsstatus von Datenmanagmenet
        /// "?ListPoint":      lese neue Messpunkte
        /// "?ListPointCount": lese Anzahl von Messpunkten
        /// "?ListRead":       lese Messpunkte oder Daten
        /// "?ListInvalid":    lese ihalt des ungültigen Puffers (löscht Puffer im VA-Detektor!)
        /// </summary>
        /// <param name="s"> behinhaltet einen command oder script </param>
        /// <returns> korrekt kopfzeile </returns>
        public abstract string getHtml(string s);

        /// <summary>
        /// selde vom stv die ascii-daten values im stv-gerät
        /// </summary>
        /// <param name="s"> </param>
        public abstract string setAscii(string s);

        /// <summary>
        /// speziele funktion zum direkten result schreiben, zur zeit in der
        /// lage bis zu 6 (+ 4 bytes breite - anzahl byte feld)
        /// zukünftig soll generig sein, d.h. in der lage bis zu 250 (+ 2 byte header/breiten feld) datenbytes
        /// an den stv zurück zu schicken, zur zeit braucht die applikation-seite das system aber nicht,
        /// da die finale fertigung per usb-kabel vordefiniert ist und keine änderungen mehr vorgenommen werden.
        /// </summary>
        /// <param name="data"> daten an den stv </param>
        public abstract void writeByte(byte[] data);

        /// <summary>
        /// Liefert das Lese-Timeout.
        /// </summary>
        public abstract int getReadTimeout();

        /// <summary>
        /// liest Integer aus dem Stream. 
        /// </summary>
        /// <returns> data aus dem puffer des seriellen ports, vom stv gesendet </returns>
        public abstract int readInt();

        /// <summary>
        /// speziell verfügbar für die VA-Detektor-Equipments
        /// beendet alle Services
        /// </summary>
        public abstract void killAll();

        /// <summary>
        /// Löscht Intraeln Speicher der Klasse aus der zuletzt scripte gehalten
        /// werden. Um den eintrag zu löschen, wenn das system anhält oder bei
        /// Start der jeweiligen Messung. 
        /// 
        ///  Methode auf System ebene und nicht generisch, da sonst alle Treiber mit
        /// Programmänderungen konfrontiert würden.
        /// </summary>
        public abstract void removeAllServiceListener();

        /// <summary>
        /// Each concrete subclass decides how to map a type and index to a service.
        /// </summary>
        public abstract USBServiceIF createDefaultService(Enum type, int index);

    }

}
