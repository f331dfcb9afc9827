/*
 * Opens and closes a numbered device and reads its live instrument configuration by serial number.
 */
namespace Velvivel.IC.RCNet
{
    internal interface IDevice
    {
        bool Open(int deviceNumber);
        void Close(bool unbindPipes);
        Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumber);
    }
}
