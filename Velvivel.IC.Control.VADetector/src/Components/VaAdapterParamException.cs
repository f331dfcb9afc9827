/*
 * Carries a command type, a Reason code and a debug text, all fixed at construction and read
 * through getters. The parameterless constructor uses NONE for both codes, and only the
 * three-argument constructor can set a debug text other than empty.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	public class VaAdapterParamException : AdapterException
	{

	  /// <summary>
	  /// In this class, NONE is set only by the parameterless constructor.
	  /// </summary>
	  public enum Reason
	  {
		NONE,
		INVALID_ELECTRODENTYPE,
		ELECTRODE_NOT_VALID,
		INVALID_MODE,
		INVALID_PARAMETER,
		SEQUENCEBUFFER_FULL,
		TIMEOUT_SEND_GO,
		INVALID_ADJUST_DATA,
		INVALID_STATE_DATA,
		INVALID_ADJUST_TEMP_DATA
	  }
		private readonly CommandType commandTyp;

	  private readonly Reason reason;

	  private readonly string debugText;

	  public VaAdapterParamException()
	  {
		this.commandTyp = CommandType.NONE;
		this.reason = Reason.NONE;
		this.debugText = "";
	  }

	  public VaAdapterParamException(CommandType commandTyp, Reason reason, string debugText)
	  {
		this.commandTyp = commandTyp;
		this.reason = reason;
		this.debugText = debugText;
	  }

	  public VaAdapterParamException(CommandType commandTyp, Reason reason)
	  {
		this.commandTyp = commandTyp;
		this.reason = reason;
		this.debugText = "";
	  }

	  public CommandType getCommandTyp()
	  {
		return commandTyp;
	  }

	  public Reason getReason()
	  {
		return reason;
	  }

	  public string getDebugText()
	  {
		return debugText;
	  }

	  private static long serialVersionUID = 8773428449451900551L;
	}
}
