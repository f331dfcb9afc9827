using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.EluentPM
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EluentPModules
    {
        private static System.Xml.Serialization.XmlSerializer serializer;

        #region Properties

        #pragma warning disable 1591
      
        [System.Xml.Serialization.XmlElementAttribute("EluentPModuleList")]
        public System.Collections.Generic.List<EluentPModule> EluentPModuleList
        {
            get;
            set;
        }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(EluentPModules));
                }
                return serializer;
            }
        }

        #pragma warning restore 1591

        #endregion

        #region Constructors

        /// <remarks/>
        public EluentPModules()
        {
            EluentPModuleList = new List<EluentPModule>();
        }

        #endregion

        #region Serialize/Deserialize

        /// <summary>
        /// Deserializes workflow markup into an EluentPModules object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output EluentPModules object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out EluentPModules obj, out System.Exception exception)
        {
            bool success = false;
            exception = default(System.Exception);
            obj = default(EluentPModules);
            try
            {
                obj = Deserialize(input);
                success = true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                success = false;
            }
            return success;
        }
        
        /// <summary>
        /// Deserializes workflow markup into an EluentPModules object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output EluentPModules object</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out EluentPModules obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an EluentPModules object
        /// </summary>
        ///	<param name="input">string workflow markup to deserialize</param>
        /// <returns>Output EluentPModules object</returns>
        public static EluentPModules Deserialize(string input)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(input);
                return ((EluentPModules)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes a stream into an EluentPModules object
        /// </summary>
        /// <param name="s">stream to deserialize</param>
        /// <returns>Output EluentPModules object</returns>
        public static EluentPModules Deserialize(System.IO.Stream s)
        {
            return ((EluentPModules)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an EluentPModules object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output EluentPModules object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out EluentPModules obj, out System.Exception exception)
        {
            exception = default(System.Exception);
            obj = default(EluentPModules);
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an EluentPModules object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output EluentPModules object</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out EluentPModules obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an EluentPModules object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <returns>Output EluentPModules object</returns>
        public static EluentPModules LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally
            {
                if ((file != null))
                {
                    file.Dispose();
                }
                if ((sr != null))
                {
                    sr.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates a shallow copy of the current EluentPModules object
        /// </summary>
        /// <returns>copied EluentPModules object</returns>
        public virtual EluentPModules Clone()
        {
            return ((EluentPModules)(this.MemberwiseClone()));
        }
        
        /// <summary>
        /// Serializes current EluentPModules object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if serialize failed</param>
        /// <returns>true if this XmlSerializer can serialize the object; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = default(System.Exception);
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        
        /// <summary>
        /// Serializes current EluentPModules object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        public virtual void SaveToFile(string fileName)
        {
            System.IO.StreamWriter sw = null;
            try
            {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                sw = xmlFile.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
            }
            finally
            {
                if ((sw != null))
                {
                    sw.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Serializes current EluentPModules object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        public string Xml()
        {
            return EluentPMSerializer.ToXml(this, GetType());
        }

        public static EluentPModules FromXml(string xml)
        {
            return (EluentPModules)EluentPMSerializer.FromXml(xml, typeof(EluentPModules));
        }
        #endregion
    }
}
