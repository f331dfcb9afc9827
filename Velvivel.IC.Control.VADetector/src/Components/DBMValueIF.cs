namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// A method value as stored in the method data base, checked by the V* validators.
	/// </summary>
	public interface DBMValueIF
	{
	}
}
