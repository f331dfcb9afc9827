namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Factory for device skills held by the statement dependencies; no member of it is called.
	/// </summary>
	public interface DevSkillsFactoryIF
	{
	}
}
