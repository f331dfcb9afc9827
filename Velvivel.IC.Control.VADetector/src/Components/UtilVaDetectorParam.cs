/*
 * Fills a detector mode parameter object with values held as defaults in the application settings,
 * in a fixed order. param writes the temperatures to the adapter, reads the mode key, asks the
 * adapter for a Flex or Scan2 parameter object, then fills the mode's own values, the shared
 * options and the general values. Every value passes through getProperty as a string and is turned
 * into a number with Convert or into an enum by name. Flex mode builds its steps from indexed keys
 * such as "setStepTime.3", and the options add ranges from indexed keys in the same way.
 * seriaClone is a separate helper that round-trips an object through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Configuration;

using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class UtilVaDetectorParam
    {
        #region PARAM
                
        /// <summary>
        /// Declaration order fixes the values 0 to 9, so Enum.TryParse in setFlexPar also accepts a
        /// numeric setting: "4" selects RAMP.
        /// </summary>
        public enum FlexStepType
        {
            MEAS_ADD,
            MEAS_SUB,
            POT_FIX,
            POT_FIX_OV,
            RAMP,
            RAMP_0V,
            SHIFT,
            SHIFT_0V,
            NO_SHIFT,
            NO_SHIFT_0V
        };

        /// <summary>
        /// write m method in device manager
        /// </summary>
        public static VaDetectorParamIF param(DevAdapterVaDetectorIF adapter)
        {

            // Temperature settings go to the adapter before the mode is checked, even if null is
            // returned.
            setTestPar(adapter);

            // The comparison is ordinal and case-sensitive, so "flex", an empty string or a
            // missing key all lead to the null return, after setTestPar has already written the
            // temperatures.
            String method = getProperty("setVaMode");
            if (String.Compare(method, "Flex", StringComparison.Ordinal) == 0)
            {
                // An explicit interface cast throws InvalidCastException if getModeParameter
                // returns an object that does not implement the requested interface.
                VaDetectorParamFlexOptionsIF par = (VaDetectorParamFlexOptionsIF)adapter.getModeParameter(typeof(VaDetectorParamFlexOptionsIF));
                // Steps first, then options, then general; setGeneralPar must come after the step
                // setup.
                setFlexPar(par);
                setOptionPar(par);
                setGeneralPar(par);
                return par;
            }
            else if (String.Compare(method, "Scan2", StringComparison.Ordinal) == 0)
            {
                // Scan2 has no step list; its single sweep is described by unindexed keys.
                VaDetectorParamScan2OptionsIF parScan2 = (VaDetectorParamScan2OptionsIF)adapter.getModeParameter(typeof(VaDetectorParamScan2OptionsIF));
                setScan2Par(parScan2);
                setOptionPar(parScan2);
                setGeneralPar(parScan2);
                return parScan2;
            }
            else return null;
        }

        private static void setTestPar(DevAdapterVaDetectorIF adapter)
        {

            String temp=getProperty("setTempKr");
            adapter.TempKr = Convert.ToDouble(temp);

            temp = getProperty("setTempKr");
            adapter.TempKr = Convert.ToDouble(temp);

            temp = getProperty("setTempTn");
            adapter.TempTn = Convert.ToDouble(temp);

            temp = getProperty("setTempTv");
            adapter.TempTv = Convert.ToDouble(temp);
        }

        private static void setFlexPar(VaDetectorParamFlexOptionsIF par)
        {

            String temp;

            // Up to 15 step slots; each slot is skipped when the step time read is zero or
            // negative.
            for (int i = 0; i < 15; i++)
            {

                // Reads the indexed keys of slot i, as paramStep does.
                temp = getProperty("setStepTime." + i);
                if (Convert.ToDouble(temp) <= 0) continue;

                temp = getProperty("setStepType." + i);
                FlexStepType type;
                // A failed parse leaves type at MEAS_ADD, the enum's first value, so an unknown
                // name becomes an additive measuring step.
                Enum.TryParse(temp, out type);
                // Enum.TryParse also accepts numbers that match no name, so "42" yields
                // (FlexStepType)42, which falls to paramStep's default case and adds no step.
                paramStep(par, i, type);
            }

            // Cycles are set once for the whole step sequence; Convert.ToInt32 rejects a value
            // such as "2.5" with FormatException.
            temp = getProperty("setCycles");
            par.setCycles(Convert.ToInt32(temp));
        }



        /// <summary>
        /// Maps the setting type to a step class, its 0V switch and measuring mode; the _0V
        /// variants differ only by setSwitch0V(true).
        /// </summary>
        private static void paramStep(VaDetectorParamFlexOptionsIF par, int i, FlexStepType stepType)
        {
            // Every case creates the step through the cast to VaDetectorParamFlexIF and adds it
            // through par, so par must implement both interfaces. Each step gets its 0V switch and
            // measuring mode before its values are loaded and before it is added.
            switch (stepType)
            {
                case FlexStepType.MEAS_ADD:
                    VaDetectorParamFlexStepMeasIF stepM = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepM.setSwitch0V(false);
                    stepM.setStepMeasMode(StepMeasMode.MEAS_ADD);
                    setFlexStepFG(stepM, i);
                    // Steps are added in slot order, so the device order follows the index i.
                    par.addNewStep(stepM);
                    break;

                case FlexStepType.MEAS_SUB:
                    VaDetectorParamFlexStepMeasIF stepM1 = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepM1.setSwitch0V(false);
                    stepM1.setStepMeasMode(StepMeasMode.MEAS_SUB);
                    setFlexStepFG(stepM1, i);
                    par.addNewStep(stepM1);
                    break;

                // Potential steps get only a time and a start voltage; no end voltage or measuring
                // mode is set.
                case FlexStepType.POT_FIX:
                    VaDetectorParamFlexStepPotIF stepPot = (VaDetectorParamFlexStepPotIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepPotIF));
                    stepPot.setSwitch0V(false);
                    setFlexStepPot(stepPot, i);
                    par.addNewStep(stepPot);
                    break;

                // Behaves like the other _0V variants: the same potential step with the switch set
                // to true.
                case FlexStepType.POT_FIX_OV:
                    VaDetectorParamFlexStepPotIF stepPotOv = (VaDetectorParamFlexStepPotIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepPotIF));
                    stepPotOv.setSwitch0V(true);
                    setFlexStepPot(stepPotOv, i);
                    par.addNewStep(stepPotOv);
                    break;

                case FlexStepType.RAMP:
                    VaDetectorParamFlexStepRampIF stepR = (VaDetectorParamFlexStepRampIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepRampIF));
                    stepR.setSwitch0V(false);
                    setFlexStepRamp(stepR, i);
                    par.addNewStep(stepR);
                    break;

                case FlexStepType.RAMP_0V:
                    VaDetectorParamFlexStepRampIF stepR0 = (VaDetectorParamFlexStepRampIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepRampIF));
                    stepR0.setSwitch0V(true);
                    setFlexStepRamp(stepR0, i);
                    par.addNewStep(stepR0); 
                    break;

                // SHIFT and NO_SHIFT reuse the measuring step type; only the mode differs,
                // PREPARE_SHIFT or PREPARE_NO_SHIFT instead of MEAS_ADD or MEAS_SUB.
                case FlexStepType.SHIFT:
                    VaDetectorParamFlexStepMeasIF stepShi = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepShi.setSwitch0V(false);
                    stepShi.setStepMeasMode(StepMeasMode.PREPARE_SHIFT);
                    setFlexStepFG(stepShi, i);
                    par.addNewStep(stepShi);
                    break;

                case FlexStepType.SHIFT_0V:
                    VaDetectorParamFlexStepMeasIF stepSh0 = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepSh0.setSwitch0V(true);
                    stepSh0.setStepMeasMode(StepMeasMode.PREPARE_SHIFT);
                    setFlexStepFG(stepSh0, i);
                    par.addNewStep(stepSh0);
                    break;

                case FlexStepType.NO_SHIFT:
                    VaDetectorParamFlexStepMeasIF stepNoShi = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepNoShi.setSwitch0V(false);
                    stepNoShi.setStepMeasMode(StepMeasMode.PREPARE_NO_SHIFT);
                    setFlexStepFG(stepNoShi, i);
                    par.addNewStep(stepNoShi);
                   break;

                case FlexStepType.NO_SHIFT_0V:
                    VaDetectorParamFlexStepMeasIF stepNoSh0 = (VaDetectorParamFlexStepMeasIF)((VaDetectorParamFlexIF)par).createNewStep(typeof(VaDetectorParamFlexStepMeasIF));
                    stepNoSh0.setSwitch0V(true);
                    stepNoSh0.setStepMeasMode(StepMeasMode.PREPARE_NO_SHIFT);
                    setFlexStepFG(stepNoSh0, i);
                    par.addNewStep(stepNoSh0);
                    break;

                // Reached only by numeric values outside 0 to 9; such a slot is dropped without
                // any error.
                default:
                    break;

            }
        }


        /// <summary>
        /// Reads the per-slot keys "name.index", for example "setStepTime.3" for slot 3.
        /// </summary>
        private static void setFlexStepPot(VaDetectorParamFlexStepPotIF par, int index)
        {

            String temp;

            temp = getProperty("setStepTime." + index);
            par.setStepTime(Convert.ToDouble(temp));

            temp = getProperty("setStepStartVoltage." + index);
            par.setStepStartVoltage(Convert.ToDouble(temp));
        }

        /// <summary>
        /// Reads the same three keys as setFlexStepFG; the two differ only in the step interface
        /// they fill.
        /// </summary>
        private static void setFlexStepRamp(VaDetectorParamFlexStepRampIF par, int index)
        {

            String temp;

            temp = getProperty("setStepTime."+index);
            par.setStepTime(Convert.ToDouble(temp));

            temp = getProperty("setStepStartVoltage." + index);
            par.setStepStartVoltage(Convert.ToDouble(temp));

            temp = getProperty("setStepEndVoltage." + index);
            par.setStepEndVoltage(Convert.ToDouble(temp));
        }


        /// <summary>
        /// Used for the measuring, shift and no-shift steps, which all take a start and an end
        /// voltage.
        /// </summary>
        private static void setFlexStepFG(VaDetectorParamFlexStepMeasIF par, int index)
        {

            String temp;

            temp = getProperty("setStepTime." + index);
            par.setStepTime(Convert.ToDouble(temp));

            temp = getProperty("setStepStartVoltage." + index);
            par.setStepStartVoltage(Convert.ToDouble(temp));

            temp = getProperty("setStepEndVoltage." + index);
            par.setStepEndVoltage(Convert.ToDouble(temp));
        }

        /// <summary>
        /// Uses the unindexed "setStepTime", which is a different key from the flex slots'
        /// "setStepTime.i"; "setCycles" is the same key both modes read.
        /// </summary>
        private static void setScan2Par(VaDetectorParamScan2OptionsIF par)
        {

            String temp;

            temp = getProperty("setStartVoltage");
            par.setStartVoltage(Convert.ToDouble(temp));

            temp = getProperty("setFirstZenithVoltage");
            par.setFirstZenithVoltage(Convert.ToDouble(temp));

            temp = getProperty("setSecondZenithVoltage");
            par.setSecondZenithVoltage(Convert.ToDouble(temp));

            temp = getProperty("setStepVoltage");
            par.setStepVoltage(Convert.ToDouble(temp));

            temp = getProperty("setStepTime");
            par.setStepTime(Convert.ToDouble(temp));

            temp = getProperty("setStepShiftEndTime");
            par.setStepShiftEndTime(Convert.ToDouble(temp));

            temp = getProperty("setStepMeasStartTime");
            par.setStepMeasStartTime(Convert.ToDouble(temp));

            temp = getProperty("setStepMeasEndTime");
            par.setStepMeasEndTime(Convert.ToDouble(temp));

            temp = getProperty("setCycles");
            par.setCycles(Convert.ToInt32(temp));
        }
 


        /// <summary>
        /// Called for both modes through their common options interface. Enum values parsed with
        /// Enum.Parse and integers converted with Convert.ToInt32 both throw on a missing key, so
        /// one absent option stops the whole setup.
        /// </summary>
        private static void setOptionPar(VaDetectorParamOptionsIF par)
        {

            String temp;

            temp = getProperty("setChanel");
            // Enum.Parse is case-sensitive here and throws on an unknown or empty name, unlike the
            // TryParse calls elsewhere.
            object chanel = Enum.Parse(typeof(MeasChanel), temp);
            par.setChanel((MeasChanel)chanel);

            temp = getProperty("setOperationMode");
            object operationMode = Enum.Parse(typeof(OperationMode), temp);
            par.setOperationMode((OperationMode)operationMode);

            temp = getProperty("setFeedbackMode");
            object feedBackMode = Enum.Parse(typeof(FeedbackMode), temp);
            par.setFeedbackMode((FeedbackMode)feedBackMode);

            temp = getProperty("setTestElectrode");
            object testEl = Enum.Parse(typeof(TestElectrode), temp);
            par.setTestElectrode((TestElectrode)testEl);

            temp = getProperty("setTestMeas");
            object testMeas = Enum.Parse(typeof(TestMeas), temp);
            par.setTestMeas((TestMeas)testMeas);

            temp = getProperty("setKonfigMode");
            object konfigMode = Enum.Parse(typeof(ELCDOutputParamOptionsIF.KonfigMode), temp);
            par.setKonfigMode((ELCDOutputParamOptionsIF.KonfigMode)konfigMode);

            temp = getProperty("setNumInterpolValuesDeformation");
            par.setNumInterpolValuesDeformation(Convert.ToInt32(temp));

            temp = getProperty("setNumInterpolValuesRangeChanged");
            par.setNumInterpolValuesRangeChanged(Convert.ToInt32(temp));

            temp = getProperty("setMinLimitRange");
            par.setMinLimitRange(Convert.ToInt32(temp));

            temp = getProperty("setMaxLimitRange");
            par.setMaxLimitRange(Convert.ToInt32(temp));

            temp = getProperty("setStartRange");
            par.setStartRange(Convert.ToInt32(temp));

            temp = getProperty("setPotRange");
            par.setPotRange(Convert.ToInt32(temp));

            // The three filter settings share the FilterState enum, and the state variable is
            // reused for each of them.
            temp = getProperty("setFilter2UA");
            object state = Enum.Parse(typeof(ELCDOutputParamOptionsIF.FilterState), temp);
            par.setFilter2UA((ELCDOutputParamOptionsIF.FilterState)state);

            temp = getProperty("setFilter200NA");
            state = Enum.Parse(typeof(ELCDOutputParamOptionsIF.FilterState), temp);
            par.setFilter200NA((ELCDOutputParamOptionsIF.FilterState)state);

            temp = getProperty("setFilter200NASpez");
            state = Enum.Parse(typeof(ELCDOutputParamOptionsIF.FilterState), temp);
            par.setFilter200NASpez((ELCDOutputParamOptionsIF.FilterState)state);

            temp = getProperty("setRangefinderWait");
            object wait = Enum.Parse(typeof(ELCDOutputParamOptionsIF.RangeWait), temp);
            par.setRangefinderWait((ELCDOutputParamOptionsIF.RangeWait)wait);

            // ranges, each read from its own keys "name.index", as the flex steps are
            for (int i = 0; i < 20; i++)
            {
                // These four keys go to TryParse rather than Convert, so a missing or unknown
                // entry does not throw; it yields the enum's zero value.
                String resistor = getProperty("setMeasResistor." + i);
                String sense = getProperty("setMeasSense." + i);
                String waitUp = getProperty("setWaitUp." + i);
                String waitDown = getProperty("setWaitDown." + i);

                ELCDOutputParamOptionsIF.RangeResistor resistorEnum;
                Enum.TryParse(resistor, out resistorEnum);
                ELCDOutputParamOptionsIF.RangeSense senseEnum;
                Enum.TryParse(sense, out senseEnum);
                ELCDOutputParamOptionsIF.RangeWaitTime waitUpEnum;
                Enum.TryParse(waitUp, out waitUpEnum);
                ELCDOutputParamOptionsIF.RangeWaitTime waitDownEnum;
                Enum.TryParse(waitDown, out waitDownEnum);



                // Unlike the flex steps, no slot is skipped: addRange runs 20 times in index
                // order, and slots without keys add ranges made of zero values.
                par.addRange(resistorEnum, senseEnum, waitUpEnum, waitDownEnum);
            }

            // The Ufi and Mux settings are integers parsed by Convert.ToInt32, each read from its
            // own unindexed key.
            temp = getProperty("setUfiA");
            par.setUfiA(Convert.ToInt32(temp));

            temp = getProperty("setUfiB");
            par.setUfiB(Convert.ToInt32(temp));

            temp = getProperty("setUfiC");
            par.setUfiC(Convert.ToInt32(temp));

            temp = getProperty("setUfiD");
            par.setUfiD(Convert.ToInt32(temp));

            temp = getProperty("setMuxA");
            par.setMuxA(Convert.ToInt32(temp));

            temp = getProperty("setMuxB");
            par.setMuxB(Convert.ToInt32(temp));

            temp = getProperty("setMuxC");
            par.setMuxC(Convert.ToInt32(temp));

            temp = getProperty("setMuxD");
            par.setMuxD(Convert.ToInt32(temp));

        }


        /// <summary>
        /// Must run after setFlexPar; a failed MeasMode parse yields the enum's zero value.
        /// </summary>
        private static void setGeneralPar(VaDetectorParamIF par)// muss hinter setFlexpar aufgerufen werden
        {
            ELCDOutputParamOptionsIF.MeasMode dummy;

            String temp;
            temp = getProperty("setMeasMode");
            Enum.TryParse(temp, out dummy);
            par.setMeasMode(dummy);

            // The end voltage is set through the base interface, so it applies to Flex and Scan2
            // alike.
            temp = getProperty("setEndVoltage");
            par.setEndVoltage(Convert.ToDouble(temp));
        }


        #endregion



        private const string path = "d:\\temp\\VaDetector.par";

        /// <summary>
        /// Returns the setting's default value from the settings schema, not the user value; an
        /// unknown key gives "".
        /// </summary>
        private static string getProperty(string key)
        {
            string result = String.Empty;

            // The collection indexer returns null for an unknown key, which is why the null check
            // precedes the read.
            SettingsProperty set = global::Velvivel.IC.Control.VADetector.Properties.Settings.Default.Properties[key];
            if (set != null)
            {
                // Throws NullReferenceException if the property exists but has no default value.
                result = set.DefaultValue.ToString();
            }

         return result;
        }

        /// <summary>
        /// Round-trips orig through XML, which needs a public parameterless constructor, but
        /// returns orig and discards the copy.
        /// </summary>
        public static Object seriaClone(Object orig)
        {
            object result = orig; // very simple clone skiped in testfunction
            Type origType = orig.GetType();
            // The second argument is the default XML namespace, here the type's full name.
            XmlSerializer newXMLParameter = new XmlSerializer(origType, result.GetType().ToString());
            using  (MemoryStream ms = new MemoryStream())
	        {
                newXMLParameter.Serialize(ms, result);
                ms.Position = 0;
		        // Deserialization builds a new object, but only orig is returned; the round trip
		        // still throws InvalidOperationException if the type cannot be serialized.
		        result = newXMLParameter.Deserialize(ms);
            }

            return orig;
        }
    }
}
