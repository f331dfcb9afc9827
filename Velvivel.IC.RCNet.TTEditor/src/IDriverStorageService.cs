using System.Runtime.InteropServices;
using System;

namespace Velvivel.IC.RCNet.TTEditor
{
    #region Enums
    /// <summary>
    /// Retrieval options used when getting the data.
    /// </summary>
    public enum DriverDataMode
    {
        /// <summary>
        /// The data is request without the intention to be changed.
        /// </summary>
        Read,

        /// <summary>
        /// The data is requested with the intention to be changed.
        /// </summary>
        ReadWrite,
    }
    

    /// <summary>
    /// Storage location options.
    /// </summary>
    public enum DriverDataScope
    {
        /// <summary>
        /// The data relates globally to any instrument and any user context.
        /// </summary>
        Global,

        /// <summary>
        /// The data relates to an instrument.
        /// </summary>
        InstrumentLocal,

        /// <summary>
        /// The data relates to a user in an instrument context.
        /// </summary>
        UserLocal,
    }

    /// <summary>
    /// Represents a method for requesting driver data from the driver.
    /// </summary>
    /// <param name="ID">Identifier of the data</param>
    /// <param name="options">COM Interface used to access options used when requesting the data.</param>
    /// <param name="data">Data reference variable to receive the data storage.</param>
    /// <param name="cookie">Cookie value to be set by the driver.</param>
    [ComVisible(false)]
    public delegate void RequestDriverDataEventHandler(string ID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie);
    
    /// <summary>
    /// Represents a method for storing driver data in the driver.
    /// </summary>
    /// <param name="ID">Identifier of the data</param>
    /// <param name="options">Storage options used when requesting the data.</param>
    /// <param name="data">Data storage.</param>
    /// <param name="cookie">Cookie value that must be sent back to the driver.</param>
    [ComVisible(false)]
    public delegate void StoreDriverDataEventHandler(string ID, IRCDriverDataOptions options, IRCDriverData data, int cookie);

    /// <summary>
    /// Represents a method for unlocking driver storage in the driver.
    /// </summary>
    /// <param name="ID">Identifier of the data</param>
    /// <param name="options">Storage options used when requesting the data.</param>
    /// <param name="cookie">Cookie value that must be sent back to the driver.</param>
    [ComVisible(false)]
    public delegate void UnlockDriverDataEventHandler(string ID, IRCDriverDataOptions options, int cookie);
    #endregion

    #region COM enums
    /// <summary>
    /// COM-visible twin of DriverDataScope for the request options interface. Its members must keep
    /// the same order as DriverDataScope, since values are matched by position between the two.
    /// </summary>
    [ComVisible(true)]
    [Guid("6C328AD0-B7F0-452c-90F2-72220AEF2975")]
    public enum EDriverDataScope
    {
        /// <summary>
        /// The data relates globally to any instrument and any user context.
        /// </summary>
        Global,

        /// <summary>
        /// The data relates to an instrument.
        /// </summary>
        InstrumentLocal,

        /// <summary>
        /// The data relates to a user in an instrument context.
        /// </summary>
        UserLocal,
    }
    
    /// <summary>
    /// COM-visible twin of DriverDataMode. Keep member order identical to DriverDataMode so that
    /// Read and ReadWrite map to the same underlying values across the interop boundary.
    /// </summary>
    [ComVisible(true)]
    [Guid("A9FD3FC2-56E4-48fb-A37D-D24FB7386900")]
    public enum EDriverDataMode
    {
        /// <summary>
        /// The data is request without the intention to be changed.
        /// </summary>
        Read,

        /// <summary>
        /// The data is requested with the intention to be changed.
        /// </summary>
        ReadWrite,
    }
    #endregion
    #region COMInteropInterfaces
    /// <summary>
    /// COM interface representing access to driver data.
    /// </summary>
    [ComVisible(true)]
    [Guid("EBB0DB23-0852-4638-A041-71A1BA625EEC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCDriverData
    {
        /// <summary>
        /// The driver data travels as a single string property, since the event receiving this
        /// object only gets IDispatch types and no references. Any structure in the data has to be
        /// encoded inside this string by both sides.
        /// </summary>
        string DriverData { get; set; }
        // Cannot provide COM visible interface within interface because 
        // COMRecieveDataEvent only recieves IDispatch types and no references.
        // Furthermore Methods are not supported and thus not able to access public functions within class files.
    }  

    /// <summary>
    /// COM interface used when requesting driver data.
    /// </summary>
    [ComVisible(true)]
    [Guid("0A55D42F-EB47-4185-AA3B-686767F37E9D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCDriverDataOptions
    {
        /// <summary>
        /// Defines the operation mode of the operation.
        /// </summary>
        EDriverDataMode Mode { get; } // Enum 

        /// <summary>
        /// Defines the scope of the storage.
        /// </summary>
        EDriverDataScope Scope { get; } // Enum 
    }
    #endregion
    #region IStorageServiceinterfaces
    /// <summary>
    /// Defines methods a service class may implement to receive driver data storage requests.
    /// </summary>
    public interface IDriverStorageService
    {
        /// <summary>
        /// Request data for a given named identifier for use by the driver.
        /// </summary>
        /// <param name="id">Identifier of the data</param>
        /// <param name="mode">Requets mode</param>
        /// <param name="scope">Requested scope.</param>
        /// <param name="cookie">Cookie that is delivered to the caller of the driver and may be used internally by the driver to handle the request.</param>
        /// <param name="data">Returns the requested data.</param>
        void Request(string id, DriverDataMode mode, DriverDataScope scope, out int cookie, out string data);

        /// <summary>
        /// Store data for a given named identifier for use by the driver.
        /// </summary>
        /// <param name="id">Identifier of the data</param>
        /// <param name="data">Block of data to be stored.</param>
        /// <param name="cookie">Cookie used by the driver to manage the task.</param>
        /// <param name="mode">The mode in which the storage task was requested (see <see cref="IDriverStorageService.Request"/>).</param>
        /// <param name="scope">Scope for which the data is to be stored.</param>
        void Store(string id, string data, int cookie, DriverDataMode mode, DriverDataScope scope);

        /// <summary>
        /// Release the driver storage lock for the given data ID.
        /// </summary>
        /// <param name="id">Identifier of the data</param>
        /// <param name="cookie">Cookie used by the driver to manage the task.</param>
        /// <param name="mode">The mode in which the storage task was requested (see <see cref="IDriverStorageService.Request"/>).</param>
        /// <param name="scope">Scope for which the data is to be stored.</param>
        void Unlock(string id, int cookie, DriverDataMode mode, DriverDataScope scope);
    }
    #endregion
    #region COMInterface Service Extensions
    /// <summary>
    /// Provides access to service objects.
    /// </summary>
    public interface IServiceProvider
    {
        /// <summary>
        /// Retrieve a service object.
        /// </summary>
        /// <param name="serviceType">Type of the requested service.</param>
        /// <returns>Object implementing the service or <c>Null</c>.</returns>
        object GetService(Type serviceType);
    }
    #endregion
}
