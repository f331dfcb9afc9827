/*
 * Holds a log line in localized and non-localized form, both starting as empty strings rather than
 * null.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
public class LogEntry
{
	public string LocalizedLogEntry { get; set; }
	public string NoneLocalizedLogEntry { get; set; }

	public LogEntry()
	{
		LocalizedLogEntry = string.Empty;
		NoneLocalizedLogEntry = string.Empty;
	}
}
}
