/*
 * Builds each IPAD check as a closure that takes an input model and returns one ValidationError,
 * holding either NO_ERROR or a single error type. Checks about a step also record that step's
 * 1-based number through stepError. The potential and duration limits are fixed constants, while
 * the step count and cycle length are passed in when a check is built. cycleTime sums the step
 * durations and feeds the cycle-length check and both window checks, so a window is measured
 * against the same total that the cycle limit sees.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// The single checks of the IPAD validation. A step runs from its start to its end potential
    /// (a ramp when they differ); potentials lie in -5..5 V and durations in 1..2000 ms, as for
    /// PAD. The measurement window [start, end) lies within the cycle and holds no ramp.
    /// </summary>
    public partial class IPADValidator
    {
        private const double MIN_POTENTIAL = -5;
        private const double MAX_POTENTIAL = 5;
        private const int MIN_DURATION = 1;
        private const int MAX_DURATION = 2000;

        private static Func<IPADInputModelIF, ValidationErrorIF> RangeCheck()
        {
            return model => ELCDInfoIF.getIPAD().getRanges().Contains(model.getRange())
                ? new ValidationError(ValidationErrorIF.Type.NO_ERROR)
                : new ValidationError(ValidationErrorIF.Type.INVALID_RANGE);
        }

        /// <summary>
        /// An empty step list is reported as TOO_FEW_STEPS before the upper limit is looked at. The
        /// limit is inclusive, so with maxSteps 10, ten steps pass and eleven give TOO_MUCH_STEPS.
        /// </summary>
        private static Func<IPADInputModelIF, ValidationErrorIF> StepsBoundaryCheck(int maxSteps)
        {
            return model =>
            {
                int count = model.getSteps().Count;
                if (count == 0)
                {
                    return new ValidationError(ValidationErrorIF.Type.TOO_FEW_STEPS);
                }
                return new ValidationError(count > maxSteps ? ValidationErrorIF.Type.TOO_MUCH_STEPS : ValidationErrorIF.Type.NO_ERROR);
            };
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> StepsCheck()
        {
            return model =>
            {
                List<IPADInputStepModelIF> steps = model.getSteps();
                for (int i = 0; i < steps.Count; i++)
                {
                    // Stops at the first failing step, and within a step a bad potential is
                    // reported before a bad duration. For example, an end voltage of 5.5 V in the
                    // second step gives INVALID_POTENTIAL with step number 2.
                    if (!isValidPotential(steps[i].getStepStartVoltage()) || !isValidPotential(steps[i].getStepEndVoltage()))
                    {
                        return stepError(ValidationErrorIF.Type.INVALID_POTENTIAL, i + 1);
                    }
                    if (steps[i].getStepDuration() < MIN_DURATION || steps[i].getStepDuration() > MAX_DURATION)
                    {
                        return stepError(ValidationErrorIF.Type.STEP_DURATION_OUTSIDE_LIMITS, i + 1);
                    }
                }
                return new ValidationError(ValidationErrorIF.Type.NO_ERROR);
            };
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> MaxCycleTimeCheck(int maxCycleTime)
        {
            // The limit is inclusive: steps of 500 and 800 ms give 1300, which passes a limit of
            // 1300 and fails one of 1200.
            return model => new ValidationError(cycleTime(model) > maxCycleTime ? ValidationErrorIF.Type.CYCLE_TIME_TOO_LONG : ValidationErrorIF.Type.NO_ERROR);
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> MeasStartTimeCheck()
        {
            // Zero is a valid start; only a negative start time fails.
            return model => new ValidationError(model.getMeasureStartTime() < 0 ? ValidationErrorIF.Type.MEAS_START_OUTSIDE_LIMITS : ValidationErrorIF.Type.NO_ERROR);
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> MeasEndTimeCheck()
        {
            // The end must be strictly after the start, so a window whose two times are equal
            // fails.
            return model => new ValidationError(model.getMeasureEndTime() <= model.getMeasureStartTime()
                ? ValidationErrorIF.Type.MEAS_END_LESS_OR_EQUAL_THAN_START
                : ValidationErrorIF.Type.NO_ERROR);
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> MeasStartGreaterThanCycleCheck()
        {
            return model => new ValidationError(model.getMeasureStartTime() > cycleTime(model)
                ? ValidationErrorIF.Type.MEAS_START_GREATER_THAN_CYCLE_TIME
                : ValidationErrorIF.Type.NO_ERROR);
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> MeasEndGreaterThanCycleCheck()
        {
            // An end equal to the cycle time passes, matching the half-open window: with a 1300 ms
            // cycle, 1300 passes and 1301 fails.
            return model => new ValidationError(model.getMeasureEndTime() > cycleTime(model)
                ? ValidationErrorIF.Type.MEAS_END_GREATER_THAN_CYCLE_TIME
                : ValidationErrorIF.Type.NO_ERROR);
        }

        private static Func<IPADInputModelIF, ValidationErrorIF> RampOutsideMeasurementCheck()
        {
            return model =>
            {
                int stepStart = 0;
                List<IPADInputStepModelIF> steps = model.getSteps();
                for (int i = 0; i < steps.Count; i++)
                {
                    int stepEnd = stepStart + steps[i].getStepDuration();
                    // Exact double comparison, so any difference between the two voltages makes
                    // the step a ramp.
                    bool isRamp = steps[i].getStepStartVoltage() != steps[i].getStepEndVoltage();
                    // Half-open overlap test of [stepStart, stepEnd) against the window. With a
                    // 200 ms flat step followed by a 300 ms ramp, the ramp spans 200..500. A
                    // window of 100..250 overlaps it and names step 2, while 100..200 only touches
                    // it and passes.
                    if (isRamp && stepStart < model.getMeasureEndTime() && model.getMeasureStartTime() < stepEnd)
                    {
                        return stepError(ValidationErrorIF.Type.MEAS_NO_RAMP_ALLOWED, i + 1);
                    }
                    stepStart = stepEnd;
                }
                return new ValidationError(ValidationErrorIF.Type.NO_ERROR);
            };
        }

        private static bool isValidPotential(double potential)
        {
            return potential >= MIN_POTENTIAL && potential <= MAX_POTENTIAL;
        }

        private static int cycleTime(IPADInputModelIF model)
        {
            int time = 0;
            foreach (IPADInputStepModelIF step in model.getSteps())
            {
                time += step.getStepDuration();
            }
            return time;
        }

        private static ValidationErrorIF stepError(ValidationErrorIF.Type type, int stepNumber)
        {
            ValidationError error = new ValidationError(type);
            error.getStepNumber().Add(stepNumber);
            return error;
        }
    }
}
