/*
 * Holds one named parameter for a time program entry, with a name, a display unit and an
 * object-typed value, all starting as empty strings.
 */
namespace Velvivel.IC.RCNet
{
    public class TimeProgramEntryParameter
    {
        public TimeProgramEntryParameter()
        {
            Name = string.Empty;
            Value = string.Empty;
            DisplayUnit = string.Empty;
        }
        public string DisplayUnit
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public object Value
        {
            get;
            set;
        }
    }
}
