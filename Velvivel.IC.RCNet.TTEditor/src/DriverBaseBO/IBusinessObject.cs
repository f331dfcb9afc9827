using System;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Provides all necessary base methods and properties to use data binding to
    /// a Business Object entity.
    /// </summary>
    public interface IBusinessObject : INotifyPropertyChanged, IDataErrorInfo, ISerializableBusinessObject, IDisposable
    {
        /// <summary>
        /// This event fires every time the object or any of its child objects
        /// undergoes a state that needs external processing during input validation.
        /// </summary>
        event EventHandler ObjectChanged;

        /// <summary>
        /// Copies the values from the specified object to this one.
        /// </summary>
        /// <param name="src">The business object that should be copied.</param>
        void CopyFrom(IBusinessObject src);

        /// <summary>
        /// Suspend events ObjectChanged.
        /// </summary>
        void SuspendObjectChangedEvents();

        /// <summary>
        /// Resume events ObjectChanged.
        /// </summary>
        void ResumeObjectChangedEvents();

        /// <summary>
        /// Clear Errors.
        /// </summary>
        void ClearErrors();
    }
}
