using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// How an item value is read from its answer text (CommonDecl.GetItemValue): Integer and Enum
    /// as int, Float as double, the others as the text itself. Action marks items that are
    /// executed rather than read; Memory marks binary (memory protocol) items; Unknown is the type
    /// before a value has been read.
    /// </summary>
    [ComVisible(true)]
    public enum ItemValueType
    {
        Integer,
        Float,
        String,
        Enum,
        Action,
        Memory,
        Unknown
    }
}
