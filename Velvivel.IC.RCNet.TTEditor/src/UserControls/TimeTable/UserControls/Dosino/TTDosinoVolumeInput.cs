namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    /// <summary>
    /// Implicit values 0, 1 and 2. Reordering the members changes the stored numbers.
    /// </summary>
    public enum TTDosinoVolumeInput { FromMethod, InjectionVolume, InjectionVolumeNextSample,
        // the volume inputs the dosino editors and step texts test for
        Volume, Manual, Fill, MaxVolume, MaxPercent, FillingStop, DosingStop }
}
