namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Group of resources a subroutine holds, named by the group.
	/// </summary>
	public class GroupObject
	{
		private readonly string name;

		public GroupObject(string name)
		{
			this.name = name;
		}
	}
}
