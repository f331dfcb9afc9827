/*
 * Groups the device adapter steps of a statement: acquiring and releasing an adapter do nothing,
 * the device name is always empty, and every adapter exception maps to INVALIDPARAMETER, whatever
 * its content.
 */
using System;
using System.Messaging;
using Velvivel.IC.Control.VADetector.Components;
using Velvivel.IC.Method;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class DevStmtHelper
    {
        public void aquireDeviceAdapter()
        {
        }

        public String getDeviceName()
        {
            return string.Empty;
        }

        public void releaseDeviceAdapter(DevAdapterVaDetectorIF devAdapterElcDetector)
        {

        }

        public StmtCtrlException.Type handleAdapterException(AdapterException adapterException)
        {
            return StmtCtrlException.Type.INVALIDPARAMETER;
        }
    }
}
