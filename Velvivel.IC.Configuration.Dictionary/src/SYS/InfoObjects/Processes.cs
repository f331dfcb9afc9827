/*
 * Holds two fixed-size arrays filled in the constructor, six Available entries and ten List
 * entries. Each array is written as repeated sibling elements, with the Available elements first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.ProcessesObjetcs;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Processes
    {
        public Processes()
        {
            Available = new Available[6];
            for (var i = 0; i < 6; i++)
                Available[i] = new Available();

            // List here is the non-generic class from ProcessesObjetcs.
            // System.Collections.Generic.List<T> takes a type argument, so the two names do not
            // collide.
            List = new List[10];
            for (var i = 0; i < 10; i++)
                List[i] = new List();
        }

        #region Members
        [XmlElement("Available", Order = 1)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Available[] Available { get; set; }

        [XmlElement("List", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public List[] List { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
