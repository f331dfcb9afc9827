/*
 * Full loop injection settings: rinsing volume, needle height, syringe speed and three on/off
 * options.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    internal interface ITTAliasFullLoopInjection
    {
        int RinsingVolume { get; set; }

        float NeedleHeight { get; set; }

        int SyringeSpeed { get; set; }

        bool HeadSpacePressure { get; set; }

        bool AirSegment { get; set; }

        bool WashAfterInjection { get; set; }
    }
}
