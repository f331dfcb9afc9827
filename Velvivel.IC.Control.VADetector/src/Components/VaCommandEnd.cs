/*
 * Ends a sequence: accept switches the mode with the value 0x3F and then asks the visitor to apply
 * a fixed potential, whose DAC value comes from the shared EndVoltageDac. The measurement getters
 * are not meant for this command. Each of them logs a warning and returns a placeholder value
 * instead of throwing.
 */
using System.Collections.Generic;
using Velvivel.IC.Control.VADetector.Utilities;
using static Velvivel.IC.Control.VADetector.Components.ELCDOutputParamOptionsIF;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Implements VaSequencePotentialIF instead of the sweep interfaces, so after visitPot the
    /// visitor can query the getPot methods and getSwitchSet0V.
    /// </summary>
    public class VaCommandEnd : VaCommandAbs, VaCommandIF, VaSequencePotentialIF
    {

        /// <summary>
        /// Methode fuer Visitor-Pattern
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="commonData"></param>
        public void accept(VisitorVaIF visitor, VaCommonDataDetector commonData)
        {

            // Uebernahme der Daten
            this.commonData = commonData;

            // Ausgabe
            Utilities.Debug.GetInstance().Log(3, "Parametriert ENDE legt definiertes Potential an");

            // Modus: Aus
            paramMode(visitor, 0x3F);

            // definiertes Potential
            visitor.visitPot(this);
        }

        public double getTimeValue(int index)
        {
            Utilities.Debug.GetInstance().LogWarning(1, "VaCommandEnd.getTimeValue() Funktion nicht zulässig");

            // -1 marks a time value that does not exist for this command; getVoltageValue and
            // getCycleNumber use the same placeholder.
            return -1;
        }

        public double getVoltageValue(int index)
        {
            Utilities.Debug.GetInstance().LogWarning(1, "VaCommandEnd.getVoltageValue() Funktion nicht zulässig");

            return -1;
        }

        public List<UtilVaRange> getRanges()
        {
            Utilities.Debug.GetInstance().LogWarning(1, "VaCommandEnd.getRanges() Funktion nicht zulässig");

            // Returns a one-element list holding a default detector range, not an empty list.
            List<UtilVaRange> ranges = new List<UtilVaRange>();
            ranges.Add(new UtilVaRangeDetector());

            return ranges;
        }

        double VaCommandIF.getNumMeasAdcValues()
        {
            return getNumMeasAdcValues();
        }

        public int getNumMeasAdcValues()
        {
            Utilities.Debug.GetInstance().LogWarning(1, "VaCommandEnd.getNumMeasAdcValues() Funktion nicht zulässig");

            // Zero measured ADC values, which the explicit VaCommandIF member also reports,
            // widened to double.
            return 0;
        }

        public int getCycleNumber(int index)
        {
            Utilities.Debug.GetInstance().LogWarning(1, "VaCommandEnd.getCycleNumber() Funktion nicht zulässig");

            return -1;
        }

        public int getPotRepeatState()
        {
            // wegen nachfolgendem Potential    
            return 0;
        }

        public int getPotPotential()
        {
            // Reads commonData, which only accept sets, so a call before accept fails; the shared
            // default end value is 32768.
            return this.commonData.EndVoltageDac;
        }

        public int getPotTimeBase()
        {
            return 0;
        }

        public int getPotTimeInc()
        {
            // Fixed time increment paired with a time base of 0 in the getter above.
            return 32;
        }

        public int getSwitchSet0V()
        {
            return 0;
        }
    }
}
