namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Expected data type.
    /// </summary>
    public enum SpectrumFormat { None = 0, E = 1, G = 2, H = 3 }
}
