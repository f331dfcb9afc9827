/*
 * Statement controller that parameterises the amperometric detector. startStmt passes the method
 * parameters through the statement model, which builds a mode-specific input model, and then
 * through the model transformer, which produces an output model. createParams turns that output
 * model into a flex parameter set carrying its steps, general settings and range settings. That
 * set is then sent to the device adapter, stopping the potentiostat first if it is running and
 * starting it afterwards. The legacy constructors and the public cell, LED and voltage helpers
 * allow the controller to be driven directly without a subroutine.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Control;
    using global::Velvivel.IC.Control.VADetector;
    using global::Velvivel.IC.Control.VADetector.Components;
    using global::Velvivel.IC.Control.VADetector.Utilities;
    using global::Velvivel.IC.Method;
    using global::Velvivel.IC.Method.Instruments.Modules;
    using System;

    /// <summary>
    /// Impl auch direkt ansprechbar 4 Testprogramme.
    /// </summary>
    public class ELCDetectorModeParamsStmtCtrl : ELCDetectorStmtCtrlAbs
    {
        /// <summary>
        /// Set by the legacy constructors or by parametrizeDetector. It stays null after the
        /// default, statement and CMainControl-only constructors until parametrizeDetector is
        /// called.
        /// </summary>
        private AmperometricDetector myMethodParameters;
        /// <summary>
        /// Stays null for the default and statement constructors. Every adapter lookup passes it
        /// along with the method parameters.
        /// </summary>
        public readonly CMainControl myDeviceControl;
        /// <summary>
        /// Reset to false at the start of startStmt and set to true only after the adapter has been
        /// started. Because every failure propagates as an exception, parametrizeDetector returns
        /// true whenever it returns normally.
        /// </summary>
        private bool parametrizationSucceeded;

        // -------------------- ca 2.8 ---------------
        public ELCDetectorModeParamsStmtCtrl() : base(null, null, false)
        {
        }

        public ELCDetectorModeParamsStmtCtrl(SubroutineCtrlIF subroutineCtrl, BaseStmtModelIF stmtModel, bool recalc) : base(subroutineCtrl, (ELCDModeParamsStmtModelIF)stmtModel, recalc)
        {
        }

        // ------------------------------------- alt -----------------------------
        public ELCDetectorModeParamsStmtCtrl(CMainControl deviceControl, int deviceId, int index)
            : base(null, null, false)
        {
            myDeviceControl = deviceControl;
            // Creates a parameter object if none exists yet, so the device ID and index can be
            // stored on it.
            if (myMethodParameters == null)
            {
                myMethodParameters = new AmperometricDetector();
            }
            myMethodParameters.DeviceID = deviceId;
            myMethodParameters.Index = index;
        }

        public ELCDetectorModeParamsStmtCtrl(CMainControl deviceControl)
            : base(null, null, false)
        {
            myDeviceControl = deviceControl;
        }

        public ELCDetectorModeParamsStmtCtrl(AmperometricDetector methodParameters)
            : base(null, null, false)
        {
            myMethodParameters = methodParameters;
        }

        #region "methods"

        protected override void subscribeEvents()
        {
            /* nothing to do */
        }

        /// <summary>
        /// Replaces the stored method parameters, then runs startStmt synchronously with them.
        /// </summary>
        public bool parametrizeDetector(AmperometricDetector methodParameters)
        {
            // Methodenaufrufteil
            myMethodParameters = methodParameters;

            startStmt();
            return parametrizationSucceeded;
        }

        protected override void startStmt()
        {
            parametrizationSucceeded = false;
            try
            {
                // Chain: statement model to input model (chosen by mode), then the transformer
                // turns it into an output model. For an unknown mode, getInputModel returns null,
                // and that null is passed on to the transformer.
                ModelTransformerIF modelTransformer = ELCDetectorStmtDependencies.getInstance().getModelTransformer();
                OutputModelIF outputModel = modelTransformer.transform(getStmtModel().getInputModel(myMethodParameters));

                // The potentiostat state is read with null method parameters. The adapter is
                // stopped only if it was active, so new parameters are never sent to a running
                // potentiostat.
                bool wasActive = getDevAdapter(myDeviceControl, null).isPotentiostatActive;
                if (wasActive)
                {
                    getDevAdapter(myDeviceControl, myMethodParameters).stop();
                }
                // Parameters are sent before start, so the restarted potentiostat runs with the
                // new set.
                getDevAdapter(myDeviceControl, myMethodParameters).sendParameter(createParams(outputModel));
                this.getDevAdapter(myDeviceControl, myMethodParameters).start();

                parametrizationSucceeded = true;
            }
            catch (ValidationException e)
            {
                // Validation and parameter exceptions propagate to the caller as they are. Only
                // AdapterException is wrapped into a statement-control exception.
                throw e;
            }
            catch (VaDetectorParamException e)
            {
                throw e;
            }
            catch (AdapterException ae)
            {
                throw createStmtCtrlException(getDevStmtHelper().handleAdapterException(ae));
            }
        }

        /// <summary>
        /// The cast requires the adapter to be a DevAdapterVaDetector; any other adapter type
        /// throws InvalidCastException. The same applies to isCellOn and setInitialCellState.
        /// </summary>
        public double getVoltage()
        {
            return ((DevAdapterVaDetector)getDevAdapter(myDeviceControl, myMethodParameters)).getVoltage();
        }

        public void SetCellOn()
        {
            getDevAdapter(myDeviceControl, myMethodParameters).switchCellOn();
        }

        public void SetCellOff()
        {
            getDevAdapter(myDeviceControl, myMethodParameters).switchCellOff();
        }

        public void SetLedOn()
        {
            getDevAdapter(myDeviceControl, myMethodParameters).paramLedOn();
        }

        public void SetLedFlashing()
        {
            getDevAdapter(myDeviceControl, myMethodParameters).paramLedFlashing();
        }

        /// <summary>
        /// Only flex output models are supported. Any other model is logged and yields null, which
        /// startStmt then passes to sendParameter.
        /// </summary>
        private VaDetectorParamIF createParams(OutputModelIF outputModel)
        {
            // dispatching
            if (isFlexModel(outputModel))
            {
                VaDetectorParamFlexOptionsIF flexParams = createFlexParams((OutputFlexModelIF)outputModel);
                // General and range settings are written into the same object that already holds
                // the steps.
                this.setGeneralSettings(flexParams, outputModel);
                this.setRangeSettings(flexParams, outputModel.getRangeSettings());
                return flexParams;
            }
            else
            {
                Debug.GetInstance().LogError(1, "OutputModel ist nicht definiert!");
                return null;
            }
        }

        private bool isFlexModel(OutputModelIF outputModel)
        {
            return outputModel is OutputFlexModelIF;
        }

        private bool isCVModel(OutputModelIF outputModel)
        {
            return outputModel is OutputCVModelIF;
        }

        /// <summary>
        /// The parameter object comes from the adapter by interface type, and its steps are
        /// appended in the order of the output model.
        /// </summary>
        private VaDetectorParamFlexOptionsIF createFlexParams(OutputFlexModelIF outputFlexModel)
        {
            VaDetectorParamFlexOptionsIF flexParams = (VaDetectorParamFlexOptionsIF)this.getDevAdapter(myDeviceControl, null).getModeParameter(typeof(VaDetectorParamFlexOptionsIF));
            foreach (OutputStepModelIF step in outputFlexModel.getSteps())
            {
                flexParams.addNewStep(createStep(step, flexParams));
            }
            return flexParams;
        }

        /// <summary>
        /// Copies each CV model value one to one into a scan parameter object supplied by the
        /// adapter. The model's total cycle count becomes the cycles value.
        /// </summary>
        private VaDetectorParamScan2OptionsIF createScanParams(OutputCVModelIF outputCVModel)
        {
            VaDetectorParamScan2OptionsIF cvParams = (VaDetectorParamScan2OptionsIF)this.getDevAdapter(myDeviceControl, null).getModeParameter(typeof(VaDetectorParamScan2OptionsIF));
            cvParams.setStartVoltage(outputCVModel.getStartVoltage());
            cvParams.setFirstZenithVoltage(outputCVModel.getFirstZenithVoltage());
            cvParams.setSecondZenithVoltage(outputCVModel.getSecondZenithVoltage());
            cvParams.setStepVoltage(outputCVModel.getStepVoltage());
            cvParams.setStepTime(outputCVModel.getStepTime());
            cvParams.setStepShiftEndTime(outputCVModel.getStepShiftEndTime());
            cvParams.setStepMeasStartTime(outputCVModel.getStepMeasStartTime());
            cvParams.setStepMeasEndTime(outputCVModel.getStepMeasEndTime());
            cvParams.setCycles(outputCVModel.getTotalNumberOfCycles());
            return cvParams;
        }

        /// <summary>
        /// Copies the range indices, interpolation counts, filter states and range-finder
        /// configuration into the detector options. It then adds one range per table entry, in
        /// table order, each with its resistor, sense and up and down wait times.
        /// </summary>
        private void setRangeSettings(VaDetectorParamOptionsIF detectorParamOptions, RangeSettingsIF rangeSettings)
        {
            detectorParamOptions.setMinLimitRange(rangeSettings.getMinLimitRangeIndex());
            detectorParamOptions.setMaxLimitRange(rangeSettings.getMaxLimitRangeIndex());
            detectorParamOptions.setStartRange(rangeSettings.getStartRangeIndex());
            detectorParamOptions.setPotRange(rangeSettings.getPotRangeIndex());
            detectorParamOptions.setNumInterpolValuesDeformation(rangeSettings.getNumInterpolValuesDeformation());
            detectorParamOptions.setNumInterpolValuesRangeChanged(rangeSettings.getNumInterpolValuesRangeChanged());

            detectorParamOptions.setFilter2UA(rangeSettings.getFilter2uA());
            detectorParamOptions.setFilter200NA(rangeSettings.getFilter200nA());
            detectorParamOptions.setFilter200NASpez(rangeSettings.getFilter200nASpezial());

            RangeFinderSettingsIF rangeFinderSetting = rangeSettings.getRangeFinderSettings();
            detectorParamOptions.setKonfigMode(rangeFinderSetting.getKonfigMode());
            detectorParamOptions.setRangefinderWait(rangeFinderSetting.getRangeWait());
            // Items 1 to 4 of the tuple map to channels A to D. getUfi, and later getMux, is
            // called again for each item.
            detectorParamOptions.setUfiA(rangeFinderSetting.getUfi().Item1);
            detectorParamOptions.setUfiB(rangeFinderSetting.getUfi().Item2);
            detectorParamOptions.setUfiC(rangeFinderSetting.getUfi().Item3);
            detectorParamOptions.setUfiD(rangeFinderSetting.getUfi().Item4);
            detectorParamOptions.setMuxA(rangeFinderSetting.getMux().Item1);
            detectorParamOptions.setMuxB(rangeFinderSetting.getMux().Item2);
            detectorParamOptions.setMuxC(rangeFinderSetting.getMux().Item3);
            detectorParamOptions.setMuxD(rangeFinderSetting.getMux().Item4);

            foreach (RangeTableItemIF rangeTableItem in rangeSettings.getMeasRanges())
            {
                detectorParamOptions.addRange(rangeTableItem.getResistor(), rangeTableItem.getSense(), rangeTableItem.getWaitUpTime(), rangeTableItem.getWaitDownTime());
            }
        }

        /// <summary>
        /// Sets the measuring mode and the cell voltage to apply after stop.
        /// </summary>
        private void setGeneralSettings(VaDetectorParamIF detectorParams, OutputModelIF outputModel)
        {
            detectorParams.setMeasMode(outputModel.getMeasMode());
            detectorParams.setEndVoltage(outputModel.getCellVoltageAfterStop());
        }

        /// <summary>
        /// POT_FIX produces a potential step with only a start voltage and a time. Every other step
        /// mode produces a measuring step with start and end voltages.
        /// </summary>
        private VaDetectorParamFlexStepIF createStep(OutputStepModelIF outputModelStep, VaDetectorParamFlexIF flexParams)
        {
            switch (outputModelStep.getStepMode())
            {
                case OutputStepModelIF.StepMode.POT_FIX:
                    VaDetectorParamFlexStepPotIF potStep = (VaDetectorParamFlexStepPotIF)flexParams.createNewStep<Type>(typeof(VaDetectorParamFlexStepPotIF));
                    potStep.setStepStartVoltage(outputModelStep.getStepStartVoltage());
                    // The duration is scaled by 0.001, so a duration of 500 becomes a step time of
                    // 0.5.
                    potStep.setStepTime(outputModelStep.getStepDuration() * 0.001);
                    return potStep;
                default:
                    VaDetectorParamFlexStepMeasIF measStep = (VaDetectorParamFlexStepMeasIF)flexParams.createNewStep<Type>(typeof(VaDetectorParamFlexStepMeasIF));
                    measStep.setStepStartVoltage(outputModelStep.getStepStartVoltage());
                    measStep.setStepEndVoltage(outputModelStep.getStepEndVoltage());
                    measStep.setStepTime(outputModelStep.getStepDuration() * 0.001);
                    // This cast carries over the numeric value of the step mode, so StepMeasMode
                    // must use the same values as the non-POT_FIX StepMode members.
                    measStep.setStepMeasMode((StepMeasMode)outputModelStep.getStepMode());
                    return measStep;
            }
        }

        /// <summary>
        /// Stopping only reports completion; the adapter is not touched.
        /// </summary>
        protected override void stopStmt()
        {
            // Methodenaufrufteil

            sendWorkDone();
        }

        protected override void setLivePanel()
        {
        }

        public void getCellEvent()
        {
            // Asks the adapter for a cell event.
            getDevAdapter(myDeviceControl, myMethodParameters).getCellEvent();
        }

        /// <summary>
        /// Calls isCellOnX on the adapter, which must be a DevAdapterVaDetector; nothing is
        /// returned to the caller.
        /// </summary>
        public void setInitialCellState()
        {
            ((DevAdapterVaDetector)this.getDevAdapter(myDeviceControl, myMethodParameters)).isCellOnX();
        }

        /// <summary>
        /// Reads the adapter's current cell state on every access; the value is not cached.
        /// </summary>
        public bool isCellOn
        {
            get
            {
                return ((DevAdapterVaDetector)getDevAdapter(myDeviceControl, myMethodParameters)).isCellOn;
            }
        }
        #endregion
    }
}
