namespace Velvivel.IC.Control.VADetector.Components {
	/// <summary>
	/// T is the chip content: the parameterless read returns a new T, the other read fills a
	/// given T and the write stores one.
	/// </summary>
	public interface DevAdapterChipIF<T> {
		T readDataFromChip();

		void readDataFromChip(T p0);

		void writeDataToChip(T p0);
	}
}
