/*
 * Turns requested modulation timings (pulse, AC sine, single step, four-segment step, square wave,
 * DC2 sampling) into a clock setting plus whole step counts. Each calc method derives a target
 * step time and gets a ClockPar from UtilVaParam.calcClockParFg. It then rounds every requested
 * time to whole multiples of clockPar.time and recomputes that time as steps × clockPar.time, so
 * each returned time is an exact multiple of the chosen step. The results are packed into small
 * holder classes whose toString gives a debug dump. All methods are static and share no state, and
 * calcModParSqw uses getMeasTime for its measurement window.
 */
using Velvivel.IC.Control.VADetector.Utilities;
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class UtilVaModulation
    {
        #region Public Fields

        /// <summary>
        /// getMeasTime gives FREQ_UNDEF the same result as FREQ_60Hz, because any value other than
        /// FREQ_50Hz takes the 16.67 ms branch once the step time is over 80 ms.
        /// </summary>
        public enum SupplyFrequency
        {
            FREQ_UNDEF,
            FREQ_50Hz,
            FREQ_60Hz
        };

        /// <summary>
        /// AC1 needs sinSteps divisible by 2 and allows a phase of up to ±half a period. AC2 needs
        /// sinSteps divisible by 4 and allows up to ±a quarter period.
        /// </summary>
        public enum AcEvalMode { AC1, AC2 }

        public class ModParPuls
        {
            public UtilVaParam.ClockPar clockPar;
            public int modSteps;
            public double modTime;
            public int pulsSteps;
            public double pulsTime;
            public int measSteps;
            public double measTime;

            public ModParPuls(UtilVaParam.ClockPar clockPar,
                       int modSteps, double modTime,
                       int pulsSteps, double pulsTime,
                       int measSteps, double measTime)
            {
                // With a null clockPar the object keeps its default values (null clock, zero steps
                // and times) and no exception is thrown. The other holder constructors in this
                // class follow the same pattern.
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.modSteps = modSteps;
                    this.modTime = modTime;
                    this.pulsSteps = pulsSteps;
                    this.pulsTime = pulsTime;
                    this.measSteps = measSteps;
                    this.measTime = measTime;
                }
            }

            public string toString()
            {
                return "ModParPuls  tMod = " + String.Format("{0:F4}", modTime) + "sec, modSteps = " + modSteps +
                                   ", tPuls = " + String.Format("{0:F4}", pulsTime) + "sec, pulsSteps = " + pulsSteps +
                                   ", tMess = " + String.Format("{0:F4}", measTime) + "sec, messSteps = " + measSteps;
            }
        }

        /// <summary>
        /// Result of calcModParAc. sinTime is the quantized sine period and phase is given in
        /// degrees, computed back from phaseSteps.
        /// </summary>
        public class ModParAc
        {
            public UtilVaParam.ClockPar clockPar;
            public int sinSteps;
            public double sinTime;
            public double sinFrequency;
            public int phaseSteps;
            public double phase;

            public ModParAc(UtilVaParam.ClockPar clockPar,
                     int sinSteps, double sinTime, double sinFrequency,
                     int phaseSteps, double phase)
            {
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.sinSteps = sinSteps;
                    this.sinTime = sinTime;
                    this.sinFrequency = sinFrequency;
                    this.phaseSteps = phaseSteps;
                    this.phase = phase;
                }
            }

            /// <summary>
            /// Dump-Funktion für Debugging
            /// </summary>
            public string toString()
            {
                return "ModParAc  tSin = " + String.Format("{0:F4}", sinTime) + "sec, sinSteps = " + sinSteps +
                       ", phase = " + String.Format("{0:F4}", phase) + "sec, phaseSteps = " + phaseSteps;
            }
        }

        public class ModPar1
        {
            public UtilVaParam.ClockPar clockPar;
            public int modSteps;
            public double modTime;
            public int measSteps;
            public double measTime;

            public ModPar1(UtilVaParam.ClockPar clockPar, int modSteps, double modTime, int measSteps, double measTime)
            {
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.modSteps = modSteps;
                    this.modTime = modTime;
                    this.measSteps = measSteps;
                    this.measTime = measTime;
                }
            }

            public string toString()
            {
                return "ModPar1  tMod = " + String.Format("{0:F4}", modTime) + "sec, modSteps = " + modSteps +
                                   ", tMess = " + String.Format("{0:F4}", measTime) + "sec, messSteps = " + measSteps;
            }
        }

        /// <summary>
        /// Only this holder is marked Serializable. Formatter-based serialization also needs the
        /// ClockPar type of clockPar to be serializable to succeed.
        /// </summary>
        [Serializable()]
        public class ModPar4
        {
            public UtilVaParam.ClockPar clockPar;
            public int modSteps;
            public double modTime;
            public int stepsA;
            public double timeA;
            public int stepsB;
            public double timeB;
            public int stepsC;
            public double timeC;
            public int stepsD;
            public double timeD;

            public ModPar4(UtilVaParam.ClockPar clockPar,
                    int modSteps, double modTime,
                    int stepsA, double timeA,
                    int stepsB, double timeB,
                    int stepsC, double timeC,
                    int stepsD, double timeD)
            {
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.modSteps = modSteps;
                    this.modTime = modTime;
                    this.stepsA = stepsA;
                    this.timeA = timeA;
                    this.stepsB = stepsB;
                    this.timeB = timeB;
                    this.stepsC = stepsC;
                    this.timeC = timeC;
                    this.stepsD = stepsD;
                    this.timeD = timeD;
                }
            }

            public string toString()
            {
                return "ModPar4  tMod = " + String.Format("{0:F4}", this.modTime) + "sec, modSteps = " + modSteps +
                                 ", Time = (" + String.Format("{0:F4}", timeA) + " / " + String.Format("{0:F4}", timeB) + " / " +
                                                String.Format("{0:F4}", timeC) + " / " + String.Format("{0:F4}", timeD) + ") sec" +
                                 ", Steps = (" + stepsA + " / " + stepsB + " / " + stepsC + " / " + stepsD + ")";
            }
        }

        public class ModParSqw
        {
            public UtilVaParam.ClockPar clockPar;
            public int modSteps;
            public double modTime;
            public double frequency;
            public int measSteps;
            public double measTime;

            public ModParSqw(UtilVaParam.ClockPar clockPar, int modSteps, double modTime,
                      double frequency, int measSteps, double measTime)
            {
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.modSteps = modSteps;
                    this.modTime = modTime;
                    this.frequency = frequency;
                    this.measSteps = measSteps;
                    this.measTime = measTime;
                }
            }

            public string toString()
            {
                return "ModParSqw  tStep = " + String.Format("{0:F4}", modTime) + "sec, Steps = " + modSteps +
                                  ", tMess = " + String.Format("{0:F4}", measTime) + "sec, messSteps = " + measSteps;
            }
        }

        /// <summary>
        /// As built by calcParDc2, numValues is numFgValues × numCycles, which can be fewer than
        /// the number of steps that fit into the requested measTime.
        /// </summary>
        public class ParDc2
        {
            public UtilVaParam.ClockPar clockPar;
            public int numValues;
            public int numFgValues;
            public int numCycles;
            public double measTime;

            public ParDc2(UtilVaParam.ClockPar clockPar,
                   int numValues, int numFgValues, int numCycles,
                   double measTime)
            {
                if (clockPar != null)
                {
                    this.clockPar = clockPar;
                    this.numValues = numValues;
                    this.numFgValues = numFgValues;
                    this.numCycles = numCycles;
                    this.measTime = measTime;
                }
            }

            public string toString()
            {
                return "ParDc2  numValues = " + numValues + ", numFgValues = " + numFgValues +
                               ", numCycles = " + numCycles + ", measTime = " + measTime + "sec";
            }
        }

        #endregion

        /// <summary>
        /// Picks the clock for a target step of modTime/1024, then rounds modTime, pulsTime and
        /// measTime each on its own to whole clock steps. Example: modTime 0.1 s with a returned
        /// step of 100 µs gives modSteps 1000 and modTime 0.1 s. pulsTime 0.00123 s gives
        /// round(12.3) = 12 steps, so 0.0012 s.
        /// </summary>
        public static ModParPuls calcModParPuls(double modTime, double pulsTime, double measTime)
        {
            // Matrix-Blocktakt ermitteln
            double stepTime = modTime / 1024.0;   //! Maximalwert: 1024 Schritte
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(stepTime);
            double timeStep = clockPar.time;

            // Modulationsschritte berechnen
            int modSteps = (int) Math.Round(modTime / timeStep);
            modTime = modSteps * timeStep;

            // Pulszeitschritte berechnen
            int pulsSteps = (int) Math.Round(pulsTime / timeStep);
            pulsTime = pulsSteps * timeStep;

            // Messschritte berechnen
            int measSteps = (int) Math.Round(measTime / timeStep);
            measTime = measSteps * timeStep;

            // Parameter zurückgeben
            return new ModParPuls(clockPar, modSteps, modTime, pulsSteps, pulsTime, measSteps, measTime);
        }

        /// <summary>
        /// sinSteps müssen gerade sein (durch 4 teilbar bei evalMode AC2).
        /// </summary>
        public static ModParAc calcModParAc(double frequency, double phase, AcEvalMode evalMode)
        {
            // Matrix-Blocktakt und Schrittzeit ermitteln
            double bedSine = 1.0 / frequency;
            // One sine period divided by 1024 is the clock target. sinSteps is rounded to the
            // returned step, trimmed down to a multiple of 2 (AC1) or 4 (AC2), and must lie in
            // 4..1024, or else an error is logged and IllegalArgumentException is thrown. Period
            // and frequency are then recomputed from the trimmed count. Example: 50 Hz with a 20
            // µs step gives 1000 steps; a phase of 30° gives round(83.33) = 83 steps, within ±250
            // for AC2, and comes back as 360·83/1000 = 29.88°.
            double stepTime = bedSine / 1024.0;   //! Maximalwert: 1024 Schritte
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(stepTime);
            double timeStep = clockPar.time;

            // Schritte pro Sinus berechnen
            int sinSteps = (int) Math.Round(bedSine / timeStep);

            // sinSteps muss gerade sein bzw. bei evalMode AC2 durch 4 teilbar
            int harmonics = ((int) evalMode == (int) AcEvalMode.AC1) ? 2 : 4;
            // Subtracting the remainder always lowers the count, e.g. 1002 becomes 1000 in AC2.
            // The recomputed period can therefore only be shorter than the rounded one, and the
            // frequency higher.
            sinSteps -= sinSteps % harmonics;

            // sinSteps muss im Intervall [4..1024] liegen, d.h. mindestens 4 und maximal 1024 Schritte
            if (sinSteps < 4 || sinSteps > 1024)
            {
                // This is reached when fewer than 4 steps fit into a period (too high a
                // frequency), or when the returned clock step is short enough to give more than
                // 1024 steps.
                Debug.GetInstance().LogError(1, 
                                "Frequenz ungültig: " + frequency + " (sinSteps = " + sinSteps + ")");
                throw new IllegalArgumentException("Frequenz ungültig: " + frequency + " (sinSteps = " + sinSteps + ")");
            }

            // Sinus-Schwingungsdauer in Sekunden berechnen
            bedSine = sinSteps * timeStep;

            // Sinus-Frequenz in Herz berechnen
            double sinFrequency = 1.0 / bedSine;

            // Anzahl Schritte für Phasenverschiebung berechnen
            int phaseSteps = (int) Math.Round(sinSteps * phase / 360.0);

            // Die erlaubten Grenzen für phaseSteps sind abhängig vom Auswertemodus
            int minimum = ((int) evalMode == (int) AcEvalMode.AC1) ? (sinSteps / 2) : (sinSteps / 4);

            // Prüfen
            if ((phaseSteps < -minimum) || (phaseSteps > minimum))
            {
                // sinSteps is even for AC1 and divisible by 4 for AC2, so the bounds sinSteps/2
                // and sinSteps/4 are exact whole values. A phase of exactly ±180° (AC1) or ±90°
                // (AC2) still passes.
                Debug.GetInstance().LogError(1, 
                                "Phase ungültig: " + phase + " (phaseSteps = " + phaseSteps + ")");
                throw new IllegalArgumentException("Phase ungültig: " + phase + " (phaseSteps = " + phaseSteps + ")");
            }

            // Phasenverschiebung in Sekunden oder Grad berechnen
            double resulPhase = 360.0 * phaseSteps / sinSteps;

            // Parameter zurückgeben
            return new ModParAc(clockPar, sinSteps, bedSine, sinFrequency, phaseSteps, resulPhase);
        }

        /// <summary>
        /// Quantizes in the same way as calcModParPuls: stepTime/1024 picks the clock, and stepTime
        /// and measTime are both rounded to whole clock steps. Example: stepTime 0.5 s with a
        /// returned step of 500 µs gives 1000 steps, and measTime 0.02 s gives 40 steps.
        /// </summary>
        public static ModPar1 calcModPar1(double stepTime, double measTime)
        {
            // Matrix-Blocktakt ermitteln
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(stepTime / 1024.0);
            double timeStep = clockPar.time;

            // Modulationsschritte berechnen und Schrittzeit entsprechend korrigieren
            int modSteps = (int) Math.Round(stepTime / timeStep);
            stepTime = modSteps * timeStep;
            
            // Messschritte berechnen und Messzeit entsprechend korrigieren
            int measSteps = (int) Math.Round(measTime / timeStep);
            measTime = measSteps * timeStep;
            
            // Parameter zurückgeben
            return new ModPar1(clockPar, modSteps, stepTime, measSteps, measTime);
        }

        /// <summary>
        /// Splits one step of stepTime into four segments in a row: A from 0 to startTimeB, B up to
        /// startTimeC, C up to startTimeD and D up to stepTime. Each segment is rounded on its own,
        /// so modSteps and modTime are sums of rounded parts and can differ from stepTime by up to
        /// two clock steps. Example with a 100 µs step: stepTime 0.1 and starts 0.02, 0.05, 0.08
        /// give 200/300/300/200 steps, so modSteps is 1000.
        /// </summary>
        public static ModPar4 calcModPar4(double stepTime, double startTimeB, double startTimeC, double startTimeD)
        {
            // Stufenzeit muss grösser sein als die Startzeiten
            if ((startTimeB > stepTime) || (startTimeC > stepTime) || (startTimeD > stepTime))
            {
                // Only the upper bound is checked. A start equal to stepTime passes and gives a
                // following segment of zero length.
                String s = "Die Schrittzeit muss grösser sein als die Startzeiten der Bereiche";
                Debug.GetInstance().LogWarning(1, s);
                throw new IllegalArgumentException(s);
            }

            // für Kompatibilität
            // Matrix-Blocktakt ermitteln, mit näherungswert Schritte
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(stepTime / 1022.0);
            double timeStep = clockPar.time;

            // Ermittle Schritte A
            int stepsA = (int) Math.Round(startTimeB / timeStep);
            double timeA = stepsA * timeStep;

            // Ermittle Schritte B
            int stepsB = (int) Math.Round((startTimeC - startTimeB) / timeStep);
            double timeB = stepsB * timeStep;

            // Ermittle Schritte C
            int stepsC = (int) Math.Round((startTimeD - startTimeC) / timeStep);
            double timeC = stepsC * timeStep;

            //ermittle Schritte D
            int stepsD = (int) Math.Round((stepTime - startTimeD) / timeStep);
            double timeD = stepsD * timeStep;

            int modSteps = stepsA + stepsB + stepsC + stepsD;
            double modTime = timeA + timeB + timeC + timeD;
            
            // Parameter zurückgeben
            return new ModPar4(clockPar, modSteps, modTime, stepsA, timeA, stepsB, timeB, stepsC, timeC, stepsD, timeD);
        }

        /// <summary>
        /// One square-wave period is rounded to clock steps and made even by dropping one step from
        /// an odd count, and the frequency is recomputed from that period. The measurement window
        /// comes from getMeasTime for the corrected period and is then rounded to whole steps.
        /// Example: 10 Hz with a 100 µs step gives 1000 steps and a period of 0.1 s, which is over
        /// 80 ms, so a 50 Hz supply gives 20 ms = 200 steps.
        /// </summary>
        public static ModParSqw calcModParSqw(double sqwFrequency, SupplyFrequency supplyFrequency)
        {
            // Matrix-Blocktakt ermitteln, Stufenzeit max. 1024 Schritte
            double stepTime = 1.0 / sqwFrequency;
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(stepTime / 1024.0);
            double timeStep = clockPar.time;

            // Modulationsschritte berechnen
            int numCycles = (int) Math.Round(stepTime / timeStep);

            // numCycles muss gerade sein
            if ((numCycles % 2) == 1)
            {
                numCycles -= 1;
            }

            // Modulationszeit neu berechnen
            stepTime = (double) numCycles * timeStep;
            // When a step was dropped, the returned frequency is a little higher than requested.
            sqwFrequency = 1.0 / stepTime;

            // Messzeit berechnen
            double measTime = getMeasTime(stepTime, supplyFrequency);
            int measSteps = (int) Math.Round(measTime / timeStep);
            measTime = (double) measSteps * timeStep;

            // Parameter zurückgeben
            return new ModParSqw(clockPar, numCycles, stepTime, sqwFrequency, measSteps, measTime);
        }

        /// <summary>
        /// intervalTime is passed straight to calcClockParFg, with no 1024 divisor. The clock steps
        /// that fit into measTime are spread over numCycles = ceil(numValues/1024) cycles of
        /// numFgValues each. The integer division drops the remainder, so the returned count and
        /// time can be shorter than requested. Example: 2500 values give 3 cycles of 833, which is
        /// 2499 values.
        /// </summary>
        public static ParDc2 calcParDc2(double intervalTime, double measTime)
        {
            UtilVaParam.ClockPar clockPar = UtilVaParam.calcClockParFg(intervalTime);
            int numValues = (int) Math.Round(measTime / clockPar.time);
            // The cast to double makes the division keep its fraction for Math.Ceiling. Integer
            // division would floor first and give 2 instead of 3 for 2500 values.
            int numCycles = (int) Math.Ceiling((double) numValues / 1024);

            int numFgValues;
            // A measTime of at most half a clock step rounds numValues to 0, which gives numCycles
            // 0. This branch keeps the next division from dividing by zero.
            if (numCycles == 0)
            {
                numFgValues = 0;
            }
            else
            {
                numFgValues = numValues / numCycles;
            }

            if (numFgValues > 1024)
            {
                Debug.GetInstance().LogWarning(1, "Programierfehler: Anzahl FG Elemente ungültig " + numFgValues);
                numFgValues = 1024;
            }

            // The time is recomputed from the integer counts, so it matches the values actually
            // taken and not the requested measTime.
            double femMeasTime = numCycles * numFgValues * clockPar.time;

            // Parameter zurückgeben
            return new ParDc2(clockPar, (numFgValues * numCycles), numFgValues, numCycles, femMeasTime);
        }

        /// <summary>
        /// For steps up to 80 ms the window is a quarter of the step. Longer steps use a fixed 20
        /// ms for a 50 Hz supply and 16.6667 ms otherwise, i.e. 1/50 s and 1/60 s. Example: 0.04 s
        /// gives 0.01 s, and 0.1 s with FREQ_60Hz gives 0.0166667 s.
        /// </summary>
        public static double getMeasTime(double stepTime, SupplyFrequency supplyFrequency)
        {
            if (stepTime <= 0.08) // Schrittzeit <= 80 mSec
            {
                return stepTime / 4.0;
            }
            else if (supplyFrequency == SupplyFrequency.FREQ_50Hz)
            {
                return 20.0E-3;
            }
            else
            {
                return 0.0166667;
            }
        }
    }
}
