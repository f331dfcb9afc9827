using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{
    /// <summary>
    /// Simple service provider implementation supporting IServiceProvider interface.
    /// </summary>
    public class ServiceProvider : IServiceProvider
    {
        /// <summary>Dictionary that maps service types to service instances</summary>
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        /// <summary>
        /// Create empty instance of service provider.
        /// </summary>
        public ServiceProvider()
        {
        }

        /// <summary>
        /// Create service provider and initialize it from supplied service provider - all services got
        /// added from supplied service provider.
        /// </summary>
        /// <param name="src">Source service provider from which its services will be copied to newly created instance</param>
        public ServiceProvider(ServiceProvider src)
        {
            // Copies the registrations, not the services: both providers then share the same
            // instances, but a later Add or Remove on either one leaves the other's map unchanged.
            foreach (var pair in src.m_services)
            {
                Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Add service to this service provider instance.
        /// </summary>
        /// <param name="serviceType">Type of service that will be registered</param>
        /// <param name="service">Instance of service that will be registered</param>
        public void Add(Type serviceType, object service)
        {
            // The indexer replaces any earlier registration of the same type instead of throwing,
            // so the last Add wins. A null service is stored as given.
            m_services[serviceType] = service;
        }

        /// <summary>
        /// Remove service with specified service from this service provider instance.
        /// </summary>
        /// <param name="serviceType">Type of service that will be removed</param>
        public void Remove(Type serviceType)
        {
            if (m_services.ContainsKey(serviceType))
            {
                m_services.Remove(serviceType);
            }
        }

        /// <summary>
        /// Provide instance of service that support service of specified type.
        /// </summary>
        /// <param name="serviceType">Type of service for which instance should be returned. GetService accepts any value of
        /// service type including interfaces.</param>
        /// <returns>Instance of service under specified service type or null if instance of service under that service type
        /// could not be found.</returns>
        public object GetService(Type serviceType)
        {
            object service;
            if (m_services.TryGetValue(serviceType, out service))
            {
                return service;
            }

            // Lookup matches the exact type only, so a service registered under a class is not
            // found when asked for by its interface or base type.
            return null;
        }
    }
}
