/*
 * Generic class with no members; T is not used anywhere.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	public class Iterator<T>
	{
	}
}
