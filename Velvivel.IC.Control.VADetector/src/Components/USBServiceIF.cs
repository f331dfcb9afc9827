/*
 * Abstract USB service contract built on MServiceIF. It declares node-addressed setters and
 * getters for ints, doubles, floats, flags, meanings and raw memory, access to USBServiceItem
 * objects, and ServiceListener registration with or without a node.
 */
using System;
using System.Messaging;
using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
using Object = System.Object;
using Debug = Velvivel.IC.Control.VADetector.Utilities.Debug;
using StrUtil = Velvivel.IC.Control.VADetector.StrUtil;



namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class USBServiceIF : MServiceIF
    {
		public abstract void setValue(int nodeId, int i);

		/// <summary>
		/// MServiceIF members are redeclared abstract here, so every concrete USB service has to
		/// implement them itself.
		/// </summary>
		public abstract override void setValue(int nodeId, int index, double d);

		public abstract void setMeaning(int nodeId, int meaning);

		public abstract void setFlag(int nodeId, bool flag);

		public abstract override void setValue(int nodeId, int index, int i);

		public abstract int getInt(int nodeId);

		public abstract override int getInt(int nodeId, int index);

		public abstract override byte[] getMemory(int nodeId, int index);

		public abstract override void setMemory(int nodeId, int index, byte[] data);

		public abstract USBServiceItem getItem(int nodeId, int idx);

		public abstract USBServiceItem getItem(int nodeId);

		public abstract void addServiceListener(ServiceListener listener, int nodeId);

		public abstract void removeServiceListener(ServiceListener listener, int nodeId);

		public abstract void removeServiceListener(ServiceListener listener);

		/// <summary>
		/// This float setter takes an item id and no index.
		/// </summary>
		public abstract void setValue(int itemId, float f);
	}
}
