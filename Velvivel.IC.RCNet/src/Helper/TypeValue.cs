namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// How ValidateValueFromGUI/ValidateValue read the entered text: as an integer, a floating-point
    /// number or a plain string.
    /// </summary>
    public enum TypeValue
    {
        Integer,
        Float,
        String
    }
}
