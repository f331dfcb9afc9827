namespace Velvivel.IC.Control.VADetector.Components {
	/// <summary>
	/// T is the type returned by the parameterless read; the other read and the write take an
	/// untyped object.
	/// </summary>
	public interface DevAdapterChipIF<T> {
		T readDataFromChip();

		void readDataFromChip(object p0);

		void writeDataToChip(object p0);
	}
}
