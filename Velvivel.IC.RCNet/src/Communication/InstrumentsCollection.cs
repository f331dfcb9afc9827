/*
 * Keeps one InstrumentControl per connection type, keyed by the type's integer value, and merges
 * their dictionaries into one Instruments object or its XML. Writers lock a private object, copy
 * the current dictionary, change the copy and swap the reference in, so the class itself never
 * mutates a dictionary after assigning it. GetInstrument reads without the lock and calls the
 * locked Fetch only on a miss. Fetch records the missing key with a null value, and a later
 * AddInstrument for that key fills it.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary;

namespace Velvivel.IC.RCNet.Communication
{
    public class InstrumentsCollection
    {
        /// <summary>
        /// Guards every write the class makes to InstrumentControlDictionary; reads in
        /// GetInstrument and InstrumentsDictionary do not take it.
        /// </summary>
        private readonly object lockInstrumentControlDictionary = new object();

        public InstrumentsCollection(string configurationName)
        {
            InstrumentControlDictionary = new Dictionary<int, InstrumentControl>();
            ConfigurationName = configurationName;
        }

        public string ConfigurationName { get; set; }

        public Dictionary<int, InstrumentControl> InstrumentControlDictionary { get; set; }

        public string InstrumentsConfiguration
        {
            get { return InstrumentsDictionary.Xml(); }
        }

        public Configuration.Dictionary.Configuration.Instruments InstrumentsDictionary
        {
            get
            {
                var instruments = new Configuration.Dictionary.Configuration.Instruments();
                foreach (var item in InstrumentControlDictionary)
                {
                    // Null values are the entries Fetch leaves for keys looked up but absent, so
                    // they are skipped along with instruments that have no dictionary.
                    if (item.Value?.InstrumentsDictionary == null)
                    {
                        continue;
                    }

                    instruments.Items.Add(item.Value.InstrumentsDictionary);
                }

                return instruments;
            }
        }

        public InstrumentControl AddInstrument(Configuration.Dictionary.Configuration.ConnectionType connectionType, string serial)
        {
            InstrumentControl instrumentControl = null;

            lock (lockInstrumentControlDictionary)
            {
                if (InstrumentControlDictionary != null)
                {
                    instrumentControl = new InstrumentControl
                        {
                            ConnectionType = connectionType,
                            InstrumentID = (int) connectionType,
                            Serial = serial,
                            ConfigurationName = ConfigurationName
                        };
                    var copy = new Dictionary<int, InstrumentControl>(InstrumentControlDictionary);
                    // A null value here is a Fetch entry and is replaced. A key already holding an
                    // instrument goes to Add, which throws ArgumentException, so each connection
                    // type can be added only once until Clear.
                    if (copy.TryGetValue((int) connectionType, out var existing) && existing == null)
                    {
                        copy[(int) connectionType] = instrumentControl;
                    }
                    else
                    {
                        copy.Add((int) connectionType, instrumentControl);
                    }

                    InstrumentControlDictionary = copy;
                }
            }

            return instrumentControl;
        }

        public void Clear()
        {
            lock (lockInstrumentControlDictionary)
            {
                if (InstrumentControlDictionary != null)
                {
                    InstrumentControlDictionary = new Dictionary<int, InstrumentControl>();
                }
            }
        }

        public InstrumentControl GetInstrument(int id)
        {
            InstrumentControl obj = null;

            try
            {
                if (InstrumentControlDictionary != null)
                {
                    // Example: a lookup of key 3 that misses runs Fetch, which returns null and
                    // stores 3 with a null value; the next lookup of 3 hits and also returns null.
                    // Any exception is caught and yields null.
                    obj = InstrumentControlDictionary.TryGetValue(id, out obj) ? obj : Fetch(id);
                }
            }
            catch (Exception)
            {
                obj = null;
            }

            return obj;
        }

        private InstrumentControl Fetch(int key)
        {
            lock (lockInstrumentControlDictionary)
            {
                // Checked again under the lock because an AddInstrument may have added the key
                // after the unlocked lookup missed.
                if (InstrumentControlDictionary.TryGetValue(key, out var obj))
                {
                    return obj;
                }

                InstrumentControlDictionary = new Dictionary<int, InstrumentControl>(InstrumentControlDictionary) {{key, null}};
            }

            return null;
        }
    }
}
