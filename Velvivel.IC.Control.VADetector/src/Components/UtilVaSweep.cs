using System;
using System.Collections.Generic;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class UtilVaSweep
    {
      #region KLASSEN

      public class SweepPar
      {
        // Anzahl Schritte
        public int numSteps;
        // U-Anfang [V]
        public double startVoltage;
        // U-Ende [V]
        public double endVoltage;
        // U-Stepp [V]
        public double stepVoltage;
        // Rampe: 1 = aufwärts,  -1 = abwärts
        public int slope;
        // U-Anfang [Inc]
        public int startVoltageDac;
        // U-Ende [Inc] wenn DeltaV > 0 dann ist endVoltageDac > startVoltageDac
        public int endVoltageDac;
        // Schrittweite in Inkrementen
        public int stepVoltageDac;
        // Liste mit den U-Werten in V
        public List<double> voltageValues;

        public SweepPar(int numSteps, double startVoltage, double endVoltage, double stepVoltage, int slope, int startVoltageDac, int endVoltageDac, int stepVoltageDac, List<double> voltageValues)
        {
          this.numSteps = numSteps;
          this.startVoltage = startVoltage;
          this.endVoltage = endVoltage;
          this.stepVoltage = stepVoltage;
          this.slope = slope;
          this.startVoltageDac = startVoltageDac;
          this.endVoltageDac = endVoltageDac;
          this.stepVoltageDac = stepVoltageDac;
          this.voltageValues = voltageValues;
        }

        public string toString()
        {
          return "SweepPar  steps = " + numSteps + ", uStart = " + String.Format("{0:F4}", startVoltage) + "V, uEnd = " + String.Format("{0:F4}", endVoltage) +
                  "V, uStep = " + String.Format("{0:F4}", stepVoltage) + "V, DAC start/end/step (" +
                  String.Format("{0:X}", startVoltageDac) + "/" + String.Format("{0:X}", endVoltageDac) + "/" + String.Format("{0:X}", stepVoltageDac) + "), Slope " + slope;
        }
      }


      public class ParTriangle
      {
        // Anzahl Schritte
        public int numSteps;
        // Anzahl Sub-Rampen
        public int numSteps1;
        public int numSteps2;
        public int numSteps3;
        // U-Step [V]
        public double stepVoltage;
        // Anfang [V]
        public double startVoltage;
        // Umkehrphase 1 [V]
        public double firstZenithVoltage;
        // Umkehrphase 2 [V]
        public double secondZenithVoltage;
        // 1 = anfänglich aufwärts,  -1 = anfänglich abwärts 
        public int slope;
        // U-Anfang [Inc] dient auch für zyklisches Triangle als Anfangs und Endvoltage
        public int startDac;
        // U-Stepp in Inkrementen
        public int stepDac;
        // Liste mit den U-Werten in V
        public List<double> voltageValues;

        public ParTriangle(int numSteps, int numSteps1, int numSteps2, int numSteps3, double stepVoltage, double startVoltage, double firstZenithVoltage, double secondZenithVoltage, int slope, int startDac, int stepDac, List<double> voltageValues)
        {
          this.numSteps = numSteps;
          this.numSteps1 = numSteps1;
          this.numSteps2 = numSteps2;
          this.numSteps3 = numSteps3;
          this.stepVoltage = stepVoltage;
          this.startVoltage = startVoltage;
          this.firstZenithVoltage = firstZenithVoltage;
          this.secondZenithVoltage = secondZenithVoltage;
          this.slope = slope;
          this.startDac = startDac;
          this.stepDac = stepDac;
          this.voltageValues = voltageValues;
        }

        public string toString()
        {
          return "ParTriangle  Steps: " + numSteps + ", Ustart = " + String.Format("{0:F4}", startVoltage) + "V, U1 = " +
                  String.Format("{0:F4}", firstZenithVoltage) + "V, U2 = " + String.Format("{0:F4}", secondZenithVoltage) +
                  "V, Ustep = " + String.Format("{0:F4}", stepVoltage) +
                  "V, DAC start/step (" + String.Format("{0:X}", startDac) + "/" + String.Format("{0:X}", stepDac) + "), Slope " + slope;
        }
      }
      #endregion

      /**
       *  Liefert für die Slope das Kennzeichen für die interne Sweeprichtung im VA-Zähler 
       */

      public static int sweepSlope(int slope)
      {
        // Zero counts as downward.
        if (slope > 0)
        {
          return UtilVaParamConst.SWEEP_DIRECTION_UP();
        }
        else
        {
          return UtilVaParamConst.SWEEP_DIRECTION_DOWN();
        }
      }

      /**
       * Die 'Anzahl Wertepaare(Np)' beeinflusst, ob in der Transportaktion die V- oder die H-Sweeprampe abzuarbeiten ist!
       */

      public static int npSlope(int slope)
      {
        // Zero selects the negative array configuration, matching sweepSlope.
        if (slope > 0)
        {
          return UtilVaParamConst.ARRAY_CONFIG_SWEEP_NP_POS();
        }
        else
        {
          return UtilVaParamConst.ARRAY_CONFIG_SWEEP_NP_NEG();
        }

      }

      /**
       *  Mit Start, Ende, Step in V werden die internen DAC-Parameter zur Current Sweep Generation berechnet
       *  Der Sweep ist eine Liste von 'numSteps' diskreten Spannungswerten, welche abgefahren werden
       *  U_n = U_anfang + n * Step
       *
       *  Die Grenzen werden immer eingehalten, der Endpunkt wird ggf. justiert
       *  Step wird auf ein Vielfaches von Inc gerundet
       *
       *  Der Sweep wird nicht immer bis in die Endspannung hineinführen, es erfolgt ein Abbruch bei >= erstem Wert innerhalb Delta unter Ende
       *  zudem kann die 16E DAC-Auflösung von 1:65536 einen kleinen Sweep nicht über 2^16 hinaus hoch setzen (dann bricht der Sweep in der Mitte ab)
       */
      public static SweepPar calcSweepPar(double startVoltage, double endVoltage, double stepVoltage, double slopeDac)
      {
        // --- DAC-Parameterumrechnung
        int voltageStartDCorse = UtilVaParam.dacCoarseVoltage2Inc(startVoltage, slopeDac);
        // Start and end are converted with the same slope before any comparison, so two different
        // voltages that round to the same increment are treated as equal.
        int voltageEndeDCorse = UtilVaParam.dacCoarseVoltage2Inc(endVoltage, slopeDac);
        int stepVoltageDCoarse = UtilVaParam.dacCoarseStepVoltage2Inc(stepVoltage, slopeDac);

        // Gleiche Eingabewerte für Start- und Enspannung,  eigene Meldung
        if (voltageStartDCorse == voltageEndeDCorse)
        {
          Debug.GetInstance().LogError(1, "Rampberechnung: Gleiche Start- und Endspannung");
          throw new IllegalArgumentException("Rampberechnung: Gleiche Start- und Endspannung");
        }

        // --- Die theoretische Rampe ohne Randbedingungen 
        List<int> voltageValuesDCoarse = generateRampArray(voltageStartDCorse, voltageEndeDCorse, stepVoltageDCoarse);

        //--- Rollback zu V 
        List<double> voltageValues = new List<double>();
        foreach (int voltDCoarse in voltageValuesDCoarse)
        {
          voltageValues.Add(UtilVaParam.dacCoarseInc2Voltage(voltDCoarse, slopeDac));
        }

        // The direction comes from the rounded increments, not from the voltages. Values are
        // returned in order from start to the last ramp point, not the requested end.
        int slope = (voltageStartDCorse < voltageEndeDCorse) ? 1 : -1;
        // The reported start, end and step are converted back from increments, so they reflect
        // converter rounding and any early stop, not the caller's input.
        return new SweepPar(voltageValuesDCoarse.Count, voltageValues[0], voltageValues[voltageValues.Count - 1], UtilVaParam.dacCoarseStepInc2Voltage(stepVoltageDCoarse, slopeDac),
                          slope, voltageValuesDCoarse[0], voltageValuesDCoarse[voltageValuesDCoarse.Count - 1], stepVoltageDCoarse, voltageValues);

      }

      public static ParTriangle calcTrianglePar(double startVoltage, double firstZenithVoltage, double secondZenithVoltage, double stepVoltage, double slopeDac)
      {
        // The overload without offset uses offset 0 and the default coarse increment from
        // UtilVaParamConst.
        return calcTrianglePar(startVoltage, firstZenithVoltage, secondZenithVoltage, stepVoltage, slopeDac, 0d, UtilVaParamConst.DA_COARSE_INC());
      }

      /**
       *  Mit Start, 1.Umkehr, 2.Umkehr, Ende, Step in V werden die internen DAC-Parameter zur Triangle Sweep Generation berechnet
       *
       *  Die Grenzen werden immer eingehalten (ausser bei Cyclic),  der Endpunkt wird ggf. justiert
       *  Step wird auf ein Vielfaches von Inc gerundet
       *
       *  Der Sweep wird nicht immer bis in die Endspannung hineinführen, es erfolgt ein Abbruch bei > erstem Wert innerhalb Delta unter Ende
       *  zudem kann die 16E DAC-Auflösung von 1:65536 einen kleinen Sweep nicht über 2^16 hinaus hoch setzen (dann bricht der Sweep in der Mitte ab)
       *
       *  Cyclic Triangle (Start = Ende) wird nicht immer ganz zu den Ursprungswert führen
       */
      public static ParTriangle calcTrianglePar(double startVoltage, double firstZenithVoltage, double secondZenithVoltage, double stepVoltage, double slopeDac, double offsetDac, double incDac)
      {
        Boolean isRampe1 = false, isRampe2 = false, isRampe3 = false;
        List<int> voltageValuesDCoarse = new List<int>();

        // --- DAC-Parameterumrechnung
        int voltageStartDCoarse = UtilVaParam.dacCoarseVoltage2Inc(startVoltage, slopeDac, offsetDac, incDac);
        int voltageFirstDCoarse = UtilVaParam.dacCoarseVoltage2Inc(firstZenithVoltage, slopeDac, offsetDac, incDac);
        int voltageSecondDCoarse = UtilVaParam.dacCoarseVoltage2Inc(secondZenithVoltage, slopeDac, offsetDac, incDac);
        int stepVoltageDCoarse = UtilVaParam.dacCoarseStepVoltage2Inc(stepVoltage, slopeDac, incDac);
        // The initial direction is fixed by start against the first turning point. The later legs
        // take their direction from their own endpoints inside generateRampArray.
        int slope = (voltageStartDCoarse < voltageFirstDCoarse) ? 1 : -1;

        // Gleiche Eingabewerte für Start- und 1. Umkehrspannung,  eigene Meldung
        if (voltageStartDCoarse == voltageFirstDCoarse)
        {
          String msg = "Gleiche Start- und 1. Umkehrspannung";
          Debug.GetInstance().LogError(1, msg);
          throw new IllegalArgumentException(msg);
        }
        // --- Ermittlung der Sub-Rampenlängen und deren Anzahl                                                                             
        if (voltageFirstDCoarse == voltageSecondDCoarse)
        {
          isRampe1 = true;                                        // U2 = U1: nur 1 Rampe                 
        }
        else
        {
          if (voltageStartDCoarse == voltageSecondDCoarse)    // U1 != U2 
          {
            isRampe1 = true; isRampe2 = true;                   // U2 = Ustart: 2 Rampen, 3. Rampe = 0 
          }
          else
          {
            isRampe1 = true; isRampe2 = true; isRampe3 = true;  // U1 != U2 !=Ustart: 3 Rampen 
          }
        }
        // --- Berechnung der Rampen und der Rampenlänge                                                                                
        int numSteps1 = 0;
        if (isRampe1)
        {
          List<int> voltageValues1 = generateRampArray(voltageStartDCoarse, voltageFirstDCoarse, stepVoltageDCoarse);
          numSteps1 = voltageValues1.Count;
          voltageValuesDCoarse.AddRange(voltageValues1);
          // The next leg starts where this leg actually stopped, which may be short of or past the
          // requested turning point. The reported turning voltage is that reached value too.
          voltageFirstDCoarse = voltageValues1[numSteps1 - 1];                      // Letzter Wert der versetzten Rampe
        }

        int numSteps2 = 0;
        if (isRampe2)
        {
          List<int> voltageValues2 = generateRampArray(voltageFirstDCoarse, voltageSecondDCoarse, stepVoltageDCoarse);
          // The first point duplicates the last point of the previous leg, so it is dropped to
          // keep the joint from being output twice. The leg may be empty when the first leg
          // already reached the second turning point.
          if (voltageValues2.Count > 0) voltageValues2.RemoveAt(0);
          voltageValuesDCoarse.AddRange(voltageValues2);
          numSteps2 = voltageValues2.Count;
          // If the new ramp is empty, the reached first turning point also serves as the second.
          voltageSecondDCoarse = (voltageValues2.Count > 0) ? voltageValues2[voltageValues2.Count - 1] : voltageFirstDCoarse;      // Letzter Wert der versetzten Rampe
        }

        int numSteps3 = 0;
        if (isRampe3)
        {
          // The third leg returns to the start, so the cyclic triangle closes on the start
          // increment within the tolerance. It can only land exactly on the start if the step
          // divides the distance.
          List<int> voltageValues3 = generateRampArray(voltageSecondDCoarse, voltageStartDCoarse, stepVoltageDCoarse);
          if (voltageValues3.Count > 0) voltageValues3.RemoveAt(0);
          voltageValuesDCoarse.AddRange(voltageValues3);
          numSteps3 = voltageValues3.Count;
        }

        // --- Numerierungskorrektur auf Bekanntstände, wenn vorhanden                                      
        if (voltageValuesDCoarse.Count > 1)
        {
          if (numSteps3 > 0)
          {
            numSteps3--;
            voltageValuesDCoarse.RemoveAt(voltageValuesDCoarse.Count - 1);
          }
          else if (numSteps2 > 0)
          {
            numSteps2--;
            voltageValuesDCoarse.RemoveAt(voltageValuesDCoarse.Count - 1);
          }
          else
          {
            // Normalfall, keine Korrekturen
          }
        }

        List<double> voltageValues = new List<double>();
        foreach (int volt in voltageValuesDCoarse)
        {
          voltageValues.Add(UtilVaParam.dacCoarseInc2Voltage(volt, slopeDac, offsetDac, incDac));
        }

        // numSteps counts the list after the trailing point is removed. For three legs, numSteps1
        // + numSteps2 + numSteps3 equals numSteps.
        return new ParTriangle(voltageValuesDCoarse.Count, numSteps1, numSteps2, numSteps3, UtilVaParam.dacCoarseStepInc2Voltage(stepVoltageDCoarse, slopeDac, incDac),
          UtilVaParam.dacCoarseInc2Voltage(voltageStartDCoarse, slopeDac, offsetDac, incDac), UtilVaParam.dacCoarseInc2Voltage(voltageFirstDCoarse, slopeDac, offsetDac, incDac),
          UtilVaParam.dacCoarseInc2Voltage(voltageSecondDCoarse, slopeDac, offsetDac, incDac),
          slope, voltageStartDCoarse, stepVoltageDCoarse, voltageValues);
      }

      /**
       *  Hilfsfunktion zur Berechnung von Rampen
       *  theoretische Rampe ohne Stepsizerestriktion
       */
      static List<int> generateRampArray(int start, int ende, int step)
      {
        // Collects increments from start toward ende in fixed steps, start included. Returns an
        // empty list when start equals ende, and callers that index the first or last element must
        // rule that case out beforehand.
        List<int> rampenListe = new List<int>();
        int value = 0, i = 0;
        Boolean isWeiterAnhaengen = true;

        // aufwaerts
        int threshold = (int)(step * 0.1);
        if (start < ende)
        {
          while (isWeiterAnhaengen)
          {
            value = start + (i * step);
            rampenListe.Add(value);
            // The value that meets or passes the end is still added, so an upward ramp can stop up
            // to one step short of ende or overshoot it. Start 0, end 100, step 30 gives 0, 30,
            // 60, 90 and stops at 90 because 90 >= 100 - 3.
            if (value >= ende - threshold) { isWeiterAnhaengen = false; ; }
            // A value above the 16-bit converter range (0..65535) is removed again and the loop
            // ends, so the ramp ends early instead of carrying on to ende. Index i always equals
            // the position of the value just added.
            if (value > 65535)
            {
              rampenListe.RemoveAt(i);
              isWeiterAnhaengen = false;
            };
            i++;
          }
        }
        // abwaerts
        else if (start > ende)
        {
          while (isWeiterAnhaengen)
          {
            value = start - (i * step);
            rampenListe.Add(value);
            // Mirrors the upward case. The value within the tolerance above ende, or below it, is
            // kept, and negative values are dropped and end the ramp.
            if (value <= ende + threshold) { isWeiterAnhaengen = false; }
            if (value < 0)
            {
              rampenListe.RemoveAt(i);
              isWeiterAnhaengen = false;
            };
            i++;
          }
        }
        //equal
        else
        {

        }
        return rampenListe;
      }
    }
}
