using System;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Interfaces;
using Velvivel.IC.Configuration.Utilities;

namespace Velvivel.IC.Configuration
{
    /// <summary>
    /// Facade over ObjectWrapper: every conversion catches any exception, logs it at level 1 and
    /// returns a fallback value, so callers never see a throw and must check the result.
    /// </summary>
    public class MConfiguration : ISystem
    {
        private readonly ObjectWrapper mObjectWrapper;

        /// <summary>
        /// This is the default constructor, it instantiates an internal reference to the wrapper class.
        /// </summary>
        public MConfiguration()
        {
            mObjectWrapper = new ObjectWrapper();
        }

        /// <summary>
        /// Converts an XML string to its equivalent business object conifuguration
        /// </summary>
        /// <param name="configuration">XML string</param>
        /// <returns>A reference to an object</returns>
        public object ToObject(string configuration)
        {
            object obj = null;
            try
            {
                // The field is readonly and set in the constructor, so this check never fails
                // here.
                if (mObjectWrapper != null)
                {
                    obj = mObjectWrapper.ToObject(configuration);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogFormat(1, @"{0}", e);
            }
            // Null when the wrapper throws; callers cannot tell a failure from a null conversion
            // result.
            return obj;
        }

        /// <summary>
        /// Given a configuration reference (which may be null) this will return a new reference or the supplied reference containing
        /// all configurations, and instruments.
        /// </summary>
        /// <param name="parent">Configurations parent reference (can be null)</param>
        /// <param name="connectionType">Connection type</param>
        /// <param name="instrumentID">Any instrument Id</param>
        /// <param name="sysConfiguration">Full path to the system level configuration</param>
        /// <param name="icConfiguration">Full path to the IC level configuration</param>
        /// <returns>A configuration which will be populated by any exisiting configurations</returns>
        public Instruments GetConfiguration(Instruments parent, ConnectionType connectionType, int instrumentID, string sysConfiguration, string icConfiguration)
        {
            // Created first so a failure returns an empty Instruments rather than null, unlike the
            // other conversions.
            var instruments = new Instruments();

            try
            {
                if (mObjectWrapper != null)
                {
                    instruments = mObjectWrapper.GetConfiguration(parent, connectionType, instrumentID, sysConfiguration,
                        icConfiguration);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogFormat(1, @"{0}", e);
            }

            // On a failure the supplied parent is not returned; the caller gets the fresh empty
            // instance instead.
            return instruments;
        }

        /// <summary>
        /// LoadFromXml generates a configuration from XML.
        /// </summary>
        /// <param name="xml">Xml to be converted into a configuration object</param>
        /// <returns>Returns the configuration object</returns>
        public static Instruments LoadFromXml(string xml)
        {
            // Stays null if ToConfiguration throws, so callers must handle null.
            Instruments instruments = null;

            try
            {
                //wrap xml paylod into a object configuration
                var objectWrapper = new ObjectWrapper();
                // Builds its own wrapper because a static method has no instance field to use.
                instruments = objectWrapper.ToConfiguration(xml);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogFormat(1, @"{0}", e);
            }

            return instruments;
        }

        /// <summary>
        /// Converts an XML string into an Velvivel.IC.Configuration.Dictionary.Configuration.Instruments object
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <returns>Returns an object of type Velvivel.IC.Configuration.Dictionary.Configuration.Instruments</returns>
        public Instruments ToConfiguration(string xml)
        {
            Instruments instruments = null;

            try
            {
                if (mObjectWrapper != null)
                {
                    instruments = mObjectWrapper.ToConfiguration(xml);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogFormat(1, @"{0}", e);
            }
            return instruments;
        }

        /// <summary>
        /// Converts a configuration to its equivalent XML string
        /// </summary>
        /// <param name="configuration">Configuration string</param>
        /// <returns>Converts a supplied configuration to an xml representation</returns>
        public string ToXml(string configuration)
        {
            // A failed conversion returns this empty string, not null.
            var xml = string.Empty;

            try
            {
                if (mObjectWrapper != null)
                {
                    xml = mObjectWrapper.ToXml(configuration);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogFormat(1, @"{0}", e);
            }
            return xml;
        }
    }
}
