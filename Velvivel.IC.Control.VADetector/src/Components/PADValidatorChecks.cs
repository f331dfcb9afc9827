/*
 * Builds each PAD check as a closure that takes an input model and returns one ValidationError,
 * holding either NO_ERROR or a single error type; step-related errors carry the 1-based step
 * number from stepError. Unlike IPAD, a step has a single voltage, and the measurement is a
 * duration placed in the first step, so MeasStepCheck ties the measurement to that step's length
 * and the measuring delay.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// The single checks of the PAD validation. The limits of a profile step (-5..5 V, 1..2000 ms)
    /// and of the measurement (1..2000 ms, ending at least the measuring delay before the end of
    /// the first step) are those of the method's PAD settings.
    /// </summary>
    public partial class PADValidator
    {
        private const double MIN_POTENTIAL = -5;
        private const double MAX_POTENTIAL = 5;
        private const int MIN_DURATION = 1;
        private const int MAX_DURATION = 2000;

        private static Func<PADInputModelIF, ValidationErrorIF> RangeCheck()
        {
            return model => ELCDInfoIF.getPAD().getRanges().Contains(model.getRange())
                ? new ValidationError(ValidationErrorIF.Type.NO_ERROR)
                : new ValidationError(ValidationErrorIF.Type.INVALID_RANGE);
        }

        private static Func<PADInputModelIF, ValidationErrorIF> StepsBoundaryCheck(int maxSteps)
        {
            return model =>
            {
                int count = model.getSteps().Count;
                if (count == 0)
                {
                    return new ValidationError(ValidationErrorIF.Type.TOO_FEW_STEPS);
                }
                // An empty list reports TOO_FEW_STEPS first. The upper limit is inclusive, so
                // exactly maxSteps steps pass.
                return new ValidationError(count > maxSteps ? ValidationErrorIF.Type.TOO_MUCH_STEPS : ValidationErrorIF.Type.NO_ERROR);
            };
        }

        private static Func<PADInputModelIF, ValidationErrorIF> StepsCheck()
        {
            return model =>
            {
                List<PADInputStepModelIF> steps = model.getSteps();
                for (int i = 0; i < steps.Count; i++)
                {
                    // The first step outside -5..5 V ends the scan, and a potential error in a
                    // step is reported before its duration error.
                    if (steps[i].getStepVoltage() < MIN_POTENTIAL || steps[i].getStepVoltage() > MAX_POTENTIAL)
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

        private static Func<PADInputModelIF, ValidationErrorIF> MaxCycleTimeCheck(int maxCycleTime)
        {
            return model =>
            {
                // Sums every step duration; a total equal to maxCycleTime still passes.
                int cycleTime = 0;
                foreach (PADInputStepModelIF step in model.getSteps())
                {
                    cycleTime += step.getStepDuration();
                }
                return new ValidationError(cycleTime > maxCycleTime ? ValidationErrorIF.Type.CYCLE_TIME_TOO_LONG : ValidationErrorIF.Type.NO_ERROR);
            };
        }

        private static Func<PADInputModelIF, ValidationErrorIF> MeasDurationCheck()
        {
            // Both bounds are inclusive: 1 and 2000 ms pass, while 0 and 2001 fail.
            return model => new ValidationError(model.getMeasureDuration() < MIN_DURATION || model.getMeasureDuration() > MAX_DURATION
                ? ValidationErrorIF.Type.MEAS_DURATION_OUTSIDE_LIMITS
                : ValidationErrorIF.Type.NO_ERROR);
        }

        /// <summary>
        /// The measurement lies in the first step after the measuring delay, so it must end
        /// before that step does.
        /// </summary>
        private static Func<PADInputModelIF, ValidationErrorIF> MeasStepCheck(int measDelayTime)
        {
            // Indexes the first step, so the model needs at least one step. With a first step of
            // 400 ms and a delay of 50 ms, 350 ms of measurement passes and 351 ms fails, reported
            // against step 1.
            return model => model.getMeasureDuration() > model.getSteps()[0].getStepDuration() - measDelayTime
                ? stepError(ValidationErrorIF.Type.MEAS_DURATION_OUTSIDE_LIMITS, 1)
                : new ValidationError(ValidationErrorIF.Type.NO_ERROR);
        }

        private static ValidationErrorIF stepError(ValidationErrorIF.Type type, int stepNumber)
        {
            // Builds the error and appends the step number to its list, so the caller sees which
            // step failed.
            ValidationError error = new ValidationError(type);
            error.getStepNumber().Add(stepNumber);
            return error;
        }
    }
}
