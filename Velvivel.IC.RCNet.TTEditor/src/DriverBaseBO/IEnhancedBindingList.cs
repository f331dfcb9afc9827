using System.ComponentModel;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
	/// <summary>
    /// This interface adds events not supported by the standard IBindingList interface
    /// </summary>
	public interface IEnhancedBindingList : IBindingList
    {
        /// <summary>
        /// This event will fire after all other events for IBindingList will fire and all validation has been completed (i.e. the end of the competition of the Add.Remove etc.
        /// </summary>
        event ListChangedEventHandler AfterListChanged;
    }
}
