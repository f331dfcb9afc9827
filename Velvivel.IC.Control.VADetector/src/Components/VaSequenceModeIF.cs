/*
 * Integer mode data: an info number, Rv mode and gain, and four Mux settings.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaSequenceModeIF
    {
        int getModeInfoNumber();
        int getModeRvMode();
        int getModeRvGain();
        int getModeMuxChanel();
        int getModeMuxTestElectrode();
        int getModeMuxTestDummy();
        int getModeMuxKonfigMode();
    }
}
