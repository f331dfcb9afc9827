/*
 * Listener registry keyed by event name: callbacks are added and dropped per name, and dispatch
 * sends an object to a name.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface IEventDispatcher {
		void addListener(string evtName, EventDispatcherDelegate callback);

		void dropListener(string evtName, EventDispatcherDelegate callback);

		void dispatch(string evtName, object evt);
	}
}
