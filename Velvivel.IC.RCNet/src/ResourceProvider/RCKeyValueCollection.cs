/*
 * Holds an ordered list of key-value entries and builds new typed entries by asking the provider
 * accessor which member an ID names. Only IDs that resolve to a property yield an entry, and
 * KeyValueFactory picks its kind from the property's type. The accessor passed to the constructor
 * is used only to create entries; the plain list operations never consult it.
 */
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;
using System.Reflection;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    internal class RCKeyValueCollection : IRCKeyValueCollection
    {
        #region Construction 

        /// <summary>
        /// Order matters here, because InsertAt, InsertNewEntry and RemoveAt all work by index into
        /// this list.
        /// </summary>
        private List<IRCKeyValue> internalList = new List<IRCKeyValue>();
        private ResourceProvider.IInternalProviderAccessor accessor;

        public RCKeyValueCollection(ResourceProvider.IInternalProviderAccessor accessor) {
            this.accessor = accessor;
        }

        #endregion

        #region IRCKeyValueCollection Members

        public void Add(IRCKeyValue entry) {
            internalList.Add(entry);
        }

        /// <summary>
        /// Returns null when the ID is unknown or names a method; nothing is added to the list then.
        /// </summary>
        public IRCKeyValue AddNewEntry(string ID) {
            IRCKeyValue retVal = null;
            retVal = CreateNewEntry(ID);
            if (retVal != null) {
                internalList.Add(retVal);
            }
            return retVal;
        }

        public void Clear() {
            internalList.Clear();
        }

        /// <summary>
        /// The getter returns a fresh array, so changing that array leaves the collection
        /// untouched; the setter likewise copies the given entries into a new list.
        /// </summary>
        public IRCKeyValue[] Entries {
            get {
                return internalList.ToArray();
            }
            set {
                internalList = new List<IRCKeyValue>(value);
            }
        }

        public void InsertAt(int entryIndex, IRCKeyValue entry) {
            internalList.Insert(entryIndex, entry);
        }

        public IRCKeyValue InsertNewEntry(int entryIndex, string ID) {
            IRCKeyValue retVal = null;
            retVal = CreateNewEntry(ID);
            internalList.Insert(entryIndex, retVal);
            return retVal;
        }

        /// <summary>
        /// A method ID, or an unknown one for which GetMemberInfo returns null, yields null; the
        /// provider object found by the lookup is not used here.
        /// </summary>
        private IRCKeyValue CreateNewEntry(string ID) {
            IRCKeyValue retVal = null;
            IResourceProviderBase parentObj;
            var memberInfo = accessor.GetMemberInfo(ID, out parentObj);
            
            if (memberInfo is PropertyInfo) {
                retVal = KeyValueFactory.CreateKeyValue((memberInfo as PropertyInfo).PropertyType);
            }            
            if (retVal != null) {
                retVal.ID = ID;    
            }
            return retVal;
        }

        public void RemoveAt(int entryIndex) {
            internalList.RemoveAt(entryIndex);
        }

        /// <summary>
        /// Removes only the first entry with a matching ID; later entries with the same ID stay,
        /// and an absent ID changes nothing.
        /// </summary>
        public void RemoveID(string ID) {
            for (int i = 0; i < internalList.Count; i++) {
                if (internalList[i].ID == ID) {
                    internalList.RemoveAt(i);
                    break;    
                }                
            }
        }

        #endregion

        #region IRCKeyValue Members

        /// <summary>
        /// Stands apart from the entries: no list operation reads or sets it.
        /// </summary>
        public string ID {
            get;
            set;
        }

        #endregion
    }
}
