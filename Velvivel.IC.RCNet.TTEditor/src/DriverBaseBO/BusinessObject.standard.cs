using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    public abstract partial class BusinessObject
    {
        #region ISerializableBusinessObject Members

        /// <summary>
        /// Method that is implemented by each business object wrapper. 
        /// Use this method to create an instance of the XmlSerializer specific object 
        /// that the business object gets de/serialized to.
        /// </summary>
        /// <returns>Returns serializer specific instance of the serializer object</returns>
        protected abstract object CreateSerializerObject();
        #endregion

        /// <summary>
        /// Use this method to access or traverse nested BusinessObjects as second level member only.
        /// e.g. properties or lists, but accessing one member of the list.
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<IBusinessObject> NestedObjects
        {
            // An iterator, so it is evaluated on every enumeration and reflects the lists at that
            // moment. Changing them while enumerating throws.
            get
            {
                foreach (IBusinessObject ibo in NestedObjectsList)		//simple nested bos
                {
                    if (ibo != null)    // if element in nested list is null the next must be done too
                    {
                        yield return ibo;
                    }
                }

                // List items come from the snapshot last taken by RefreshHooks, not from the live
                // lists.
                foreach (List<IBusinessObject> nar in HookedObjectsDict.Values)	//nested lists of bos
                {
                    foreach (IBusinessObject ibo in nar)
                    {
                        if (ibo != null)    // if element in nested array is null the next must be done too
                        {
                            yield return ibo;
                        }
                    }
                }
            }
        }
    }
}
