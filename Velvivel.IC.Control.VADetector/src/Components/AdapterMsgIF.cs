/*
 * Subscription key built on MsgKeyIF: a node number, its device events, and a flag telling whether
 * the key is a device event.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface AdapterMsgIF : MsgKeyIF {
		int getNode();

		IEnumerable<DevEventIF> getInfoClass();

		bool isDevEvent();
	}
}
