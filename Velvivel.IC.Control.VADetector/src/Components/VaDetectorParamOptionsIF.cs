/*
 * Write side of the detector options. It sets the channel, operation, feedback and test modes,
 * range table rows and range limits, filters, the range finder wait, and four Ufi and four Mux
 * integers. The range and filter setters take the same ELCDOutputParamOptionsIF types that
 * RangeSettingsIF and RangeTableItemIF return.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamOptionsIF
    {

        void setChanel(MeasChanel chanel);

        void setOperationMode(OperationMode operationMode);

        void setFeedbackMode(FeedbackMode feedbackMode);

        void setTestElectrode(TestElectrode testElectrode);

        void setTestMeas(TestMeas testMeas);

        void setKonfigMode(ELCDOutputParamOptionsIF.KonfigMode konfigMode);

        void setNumInterpolValuesDeformation(int numInterpolValuesDeformation);

        void setNumInterpolValuesRangeChanged(int numInterpolValuesRangeChanged);

        /// <summary>
        /// Takes the same four fields that a RangeTableItemIF returns.
        /// </summary>
        void addRange(ELCDOutputParamOptionsIF.RangeResistor rangeResistor,
                                  ELCDOutputParamOptionsIF.RangeSense rangeSense,
                                  ELCDOutputParamOptionsIF.RangeWaitTime waitUp,
                                  ELCDOutputParamOptionsIF.RangeWaitTime waitDown);

        void setMinLimitRange(int minLimitRange);

        void setMaxLimitRange(int maxLimitRange);

        void setStartRange(int startRange);

        void setPotRange(int potRange);

        void setFilter2UA(ELCDOutputParamOptionsIF.FilterState state);

        void setFilter200NA(ELCDOutputParamOptionsIF.FilterState state);

        void setFilter200NASpez(ELCDOutputParamOptionsIF.FilterState state);

        void setRangefinderWait(ELCDOutputParamOptionsIF.RangeWait rangeWait);

        /// <summary>
        /// The Ufi and Mux setters each take a single int for A through D, while
        /// RangeFinderSettingsIF reads each group back as one four-int tuple.
        /// </summary>
        void setUfiA(int pegelUfiA);

        void setUfiB(int pegelUfiB);

        void setUfiC(int pegelUfiC);

        void setUfiD(int pegelUfiD);

        void setMuxA(int pegelMuxA);

        void setMuxB(int pegelMuxB);

        void setMuxC(int pegelMuxC);

        void setMuxD(int pegelMuxD);
    }
}
