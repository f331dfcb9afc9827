/*
 * Contract a device control implements so the host can switch off components, drive the time
 * program state, list MSB devices and detectors, and query component counts, vial limit and name.
 */
using System.Collections.Generic;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    public interface ICustomControl
    {
        void TurnOffComponents(bool abortRun, DirectCommand directCommand);
        void SetTimeProgramEngineState(TimeProgramEngineState state);
        List<TTEditor.InstrumentMsbDevice> GetMsbDevices();
        List<TTEditor.InstrumentDetector> GetDetectors();
        int MaxVial { get; }
        int InjectorsCount();
        int MSMCount();
        int PeristalticPumpsCount();
        int PumpsCount();
        int GradientPumpsCount();
        int ConductivityDetectorsCount();
        bool HasStirrer();
        bool HasPeristalticPump();
        string DeviceName { get; }
        /// <summary>
        /// Declared on the interface so code holding only an ICustomControl can release the device
        /// without knowing its concrete type.
        /// </summary>
        void Dispose();
    }
}
