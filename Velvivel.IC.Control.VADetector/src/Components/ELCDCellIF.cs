/*
 * Read-only cell view with its own MonitoringAction enum. Here lastSaveDate is an int, and
 * update() returns an ELCDCellBuilderIF.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	public enum ELCDCellIF_MonitoringAction {
		STOP = 0,
		REPORT = 1,
		DISPLAY = 2,
	}

	public interface ELCDCellIF {
		ELCDCellBuilderIF update();

		GLP glp();

		string name();

		Spacer spacer();

		int lastSaveDate();

		ELCDCellIF_Electrode workingElectrode();

		ELCDCellIF_Electrode referenceElectrode();
	}
}
