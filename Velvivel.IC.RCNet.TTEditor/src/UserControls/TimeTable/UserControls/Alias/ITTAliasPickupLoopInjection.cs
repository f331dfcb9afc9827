/*
 * Pickup loop injection settings: the partial loop set, but with a transport volume in place of
 * the rinsing volume.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    internal interface ITTAliasPickupLoopInjection
    {
        int InjectionVolume { get; set; }

        int TransportVolume { get; set; }

        float NeedleHeight { get; set; }

        int SyringeSpeed { get; set; }

        bool HeadSpacePressure { get; set; }

        bool AirSegment { get; set; }

        bool WashAfterInjection { get; set; }

        int VolumeInput { get; set; }
    }
}
