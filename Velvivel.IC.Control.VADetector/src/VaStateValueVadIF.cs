/*
 * Internal contract for parsing a raw state byte array, then reading its validity and the
 * individual settings from it.
 */
namespace Velvivel.IC.Control.VADetector
{
    internal interface VaStateValueVadIF
    {
        void processStateData(byte[] data);
        bool isValid();

        int getRvMode();
        int getRvGain();
        int getMuxChanel();
        int getVoltageDac();
        bool isCellOn();
    } // VaStateValueVadIF
} // VADetector
