using System;
using System.Globalization;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// <para>
	/// DBElcModeParamStmt holds the detector mode parameters of a statement.
	/// </para>
	/// </summary>
	[Serializable]
	public class DBElcdModeParamStmt : DBDeviceStmtModel, System.ICloneable
	{
		/// <summary>
		/// <para>
		/// Dieses Feld enthält das Detektormodell.
		/// </para>
		/// </summary>
		private DBELCDetectorModel detectorModel;

		/// <summary>
		/// <para>
		/// Klassenkonstruktor.
		/// </para>
		/// </summary>
		public DBElcdModeParamStmt() : base()
		{
			// The detector model is keyed by this statement's alias name and module index 2.
			this.detectorModel = new DBELCDetectorModel(getDevAliasName(), getModuleIndex());
		}

		/// <returns>the device alias name</returns>
		private string getDevAliasName()
		{
			return this.ToString();
		}

		/// <returns>the index</returns>
		private int getModuleIndex()
		{
			// This is a fixed module index. testParameters uses the same value to look up the
			// hardware module, so both must agree.
			return 2;
		}

		/// <summary>
		/// <para>
		/// gets the detector model.
		/// </para>
		/// </summary>		
		/// <returns>the detector model.</returns>
		public DBELCDetectorModel getDetectorModel()
		{
			return this.detectorModel;
		}

		public void setDetectorModel(DBELCDetectorModel detectorModel)
		{
			this.detectorModel = detectorModel;
		}

		/// <summary>
		/// <para>
		/// fill StmtDescrIF with device-defined parameters
		/// </para>
		/// </summary>
		/// <param name="devModel">the device model.</param>
		public void setDevParam(DevModelIF devModel)
		{
			base.setDevParam(devModel);
			// A clone is stored so that later edits to this statement do not reach the model it
			// was taken from.
			this.detectorModel = (DBELCDetectorModel)getHWModuleModel(devModel).Clone();
		}

		/// <summary>
		/// <para>
		/// Liefert das Detektormodell.
		/// </para>
		/// </summary>
		/// <param name="devModel">Modell des Geräts.</param>
		/// <returns>das Detektormodell.</returns>
		private DBELCDetectorModel getHWModuleModel(DevModelIF devModel)
		{
			return this.detectorModel;
		}

		/// <summary>
		/// <para>
		/// Returns the para from the section for this stmt as string.
		/// </para>
		/// </summary>
		/// 
		/// <returns>this stmt parameter as string.</returns>
		public string getStmtPara()
		{

			string modeStr = this.getElcdMode().ToString();
			// Only in DC mode is the DC potential appended, followed by the volt unit text, after
			// a comma.
			if (this.detectorModel.getCreateSelectedELCDModeParams().getElcdMode() == ELCDMode.DC)
			{
				modeStr = modeStr + ", " + ((ELCDDCModeParamsIF) this.detectorModel.getCreateSelectedELCDModeParams()).getvDcPotential().ToString() + " " + TextPool.getDialogText(TID.getID("DGEN_P_VOLT"), true);
			}
			return modeStr;
		}

		public VString getvMode()
		{
			VString modeAutoExp = new VString(VID.getID("XLS2"));
			ELCDMode modeVal = this.detectorModel.getCreateSelectedELCDModeParams().getElcdMode();
			// CV is reported as DC, and the current mode is saved before the value is replaced.
			if (modeVal == ELCDMode.CV)
			{
				modeVal = ELCDMode.DC;
				this.detectorModel.getvMode().save(modeAutoExp);
			}
			modeAutoExp.setTidValue(modeVal);
			modeAutoExp.setCallback = new VCallBack(this.detectorModel);
			return modeAutoExp;
		}

		public ELCDMode getElcdMode()
		{
			DBELCDModeParamsIF modeParams = this.detectorModel.getCreateSelectedELCDModeParams();
			return modeParams.getElcdMode();
		}

		/// <summary>
		/// <para>
		/// tests the given parameters of the detector
		/// </para>
		/// </summary>
		/// <param name="methodModel">the methodmodel of the stmt parameter.</param>
		/// <param name="isManualCheck">if true it is triggered manually.</param>
		/// <param name="vars">the vars to retrieve the values from.</param>
		/// <exception cref="MethodTestException"></exception>
		public void testParameters(MethodModelIF methodModel, bool isManualCheck, VarsIF vars)
		{
			base.testParameters(methodModel, isManualCheck, vars);
			// Checks run only for statement numbers above 0; getStmtNr returns 1, so here they
			// always run.
			if (getStmtNr() > 0)
			{
				HardwareModelIF hwModel = methodModel.getHardwareModel();
				ELCDetectorModelIF detectorModel = hwModel.getModuleByDescr(new ModuleDescr(this.getDevAliasName(),
						 ModuleEnum.ELC_DETECTOR, this.getModuleIndex()));
				ElcdMeasParamTest.testParameters(methodModel, this);
				// The cycle time must equal that of the module in the hardware model. A difference
				// raises MethodTestException with the statement number, the new value and the
				// original value.
				int origCycleTime = detectorModel.getCreateSelectedELCDModeParams().getCycleTime();
				int changedCycleTime = this.detectorModel.getCreateSelectedELCDModeParams().getCycleTime();
				if (!(origCycleTime == changedCycleTime))
				{
					throw new MethodTestException(TID.getID("M_ELCD_TP_MODECHANGE_CYCLETIME_CHECK"),
						 getStmtNr().ToString(CultureInfo.InvariantCulture), changedCycleTime, origCycleTime);
				}
			}
		}

		/// <summary>
		/// Returns the current stmt nr.
		/// </summary>
		/// <returns>the currents stmt nr or 0 if none.</returns>
		private int getStmtNr()
		{
			return 1;
		}

		/// <summary>
		/// deep clone.
		/// </summary>
		/// <returns>a deep clone</returns>
		public object Clone()
		{
			// MemberwiseClone copies references only. The detector model is cloned separately so
			// the copy does not share it.
			DBElcdModeParamStmt clone = (DBElcdModeParamStmt) this.MemberwiseClone();
			clone.detectorModel = (DBELCDetectorModel) this.detectorModel.Clone();
			return clone;
		}

		private static long serialVersionUID = 3532555539690204254L;
	}
}
