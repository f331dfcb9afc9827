namespace  Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Both members return an empty string here; callers that test for null paths never see null
    /// from this class.
    /// </summary>
    public class RSServiceAbs
    {

		/// <summary>
		/// Returns the status of RS communication.
		/// </summary>
		/// <returns> returns the status of RS communication.</returns>
		public string getStatus() {
			string status = "";
			return status;
		}

		/// <summary>
		/// Converts a node into its corresponding path.
		/// </summary>
		/// <param name="i">Node that has to be converted</param>
		/// <returns> Returns the path which is represented by a node</returns>
		public string nodeToPathMap(int? i) {
			return "";
		}
    }
}
