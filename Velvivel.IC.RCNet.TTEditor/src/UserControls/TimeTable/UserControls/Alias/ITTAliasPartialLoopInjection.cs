/*
 * Partial loop injection settings: the full loop set, plus an injection volume and a VolumeInput
 * selector stored as an int.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    internal interface ITTAliasPartialLoopInjection
    {
        int RinsingVolume { get; set; }

        int InjectionVolume { get; set; }

        float NeedleHeight { get; set; }

        int SyringeSpeed { get; set; }

        bool HeadSpacePressure { get; set; }

        bool AirSegment { get; set; }

        bool WashAfterInjection { get; set; }

        int VolumeInput { get; set; }
    }
}
