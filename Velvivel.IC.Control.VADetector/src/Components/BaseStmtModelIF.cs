/*
 * Read-only statement data: ID, type, time, MAC, type name and an acknowledge flag.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public interface BaseStmtModelIF {
		bool isWithAcknowledge();

		double getTime();

		StmtTypeIF getStmtType();

		string getStmtID();

		string getTypenametid();

		string getMac();
	}
}
