namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    public enum TTAliasSyringeVolumeInput { FromMethod, FromSampleData, FromSampleDataNextLine,
        // the names the helper lists and the aspirate text use for the same three inputs
        InjectionVolume = FromSampleData, InjectionVolumeNextSample = FromSampleDataNextLine,
        Volume = FromMethod, FromSampleTable = FromSampleData, FromCommandInput = FromSampleDataNextLine }

    /// <summary>
    /// The shared names get different numbers than in TTPositionType. NextVialFromSequence is 5
    /// here but 3 there, so the two enums cannot be cast into each other.
    /// </summary>
    public enum TTAliasPositionType { VialFromSequence, Rack, Waste, Wash, VialFromSequencePlusOne, NextVialFromSequence,
        // the names the helper lists use
        RackPosition = Rack, WastePosition = Waste, WashPosition = Wash }

    public enum TTRackPosition { Left, Right }

    public enum TTNeedlePosition { Home, Work }

    /// <summary>
    /// Numbering starts at 1, so an int of 0 matches no named speed.
    /// </summary>
    public enum TTAliasSyringeSpeed { Slow = 1, Normal = 2, Fast = 3 }

    public enum TTAliasInjectionVolumeInput { FromSampleData, InjectionVolume,
        // the name the helper list uses for the volume set in the method
        FromMethod = InjectionVolume }
}
