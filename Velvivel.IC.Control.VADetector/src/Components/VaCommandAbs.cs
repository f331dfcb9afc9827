/*
 * Base for commands that hand their mode settings to a visitor. paramMode records the info number
 * and then calls visitor.visitMode(this), and the getters translate the current settings in
 * commonData into register values through VaCommandMapping tables. commonData starts null and must
 * be assigned before any getModeRv or getModeMux getter is called.
 */
namespace Velvivel.IC.Control.VADetector.Components
{

	public abstract class VaCommandAbs : VaSequenceModeIF
	{

	  private int modeInfoNumber;

	  public VaCommonDataDetector commonData = null;

	  private int mModeInfoNumber;
	  private int mModeRvMode;
	  private int mModeRvGain;
	  private int mModeMuxChanel;
	  private int mModeMuxTestElectrode;
	  private int mModeMuxTestDummy;
	  private int mModeMuxKonfigMode;


	  protected void paramMode(VisitorVaIF visitor, int infoNumber)
	  {
		// The number is stored before the visit so that the visitor can read it back through
		// getModeInfoNumber inside visitMode.
		modeInfoNumber = infoNumber;
		visitor.visitMode(this);
	  }

	  public int getModeInfoNumber()
	  {
		return modeInfoNumber;
	  }


	  public int getModeRvMode()
	  {
		int value;
		// A setting that is missing from the mapping table yields 0.
		return VaCommandMapping.OPERATIONMODE.TryGetValue(commonData.OperationMode, out value) ? value : 0;
	  }

	  public int getModeRvGain()
	  {
	    int value;
		return VaCommandMapping.FEEDBACKMODE.TryGetValue(commonData.FeedbackMode, out value) ? value : 0;
	  }

	  public int getModeMuxChanel()
	  {
			int value;
			return VaCommandMapping.MEASCHANEL.TryGetValue(commonData.MeasChanel, out value) ? value : 0;
	  }

	  public int getModeMuxTestElectrode()
	  {
			int value;
			return VaCommandMapping.TESTELECTRODE.TryGetValue(commonData.TestElectrode, out value) ? value : 0;
	  }

	  public int getModeMuxTestDummy()
	  {
			int value;
			return VaCommandMapping.TESTMEAS.TryGetValue(commonData.TestMeas, out value) ? value : 0;
	  }

	  public int getModeMuxKonfigMode()
	  {
			int value;
			return VaCommandMapping.KONFIGMODE.TryGetValue(commonData.KonfigMode, out value) ? value : 0;
	  }
	}

}
