/*
 * Listener callback that takes the event data as an untyped object.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public delegate void EventDispatcherDelegate(object evtData);
}
