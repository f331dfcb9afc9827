/*
 * Validates PAD input by running six checks in a fixed order and returning the first error any of
 * them reports, or a new NO_ERROR result when all pass. The step, cycle-time and measurement-delay
 * limits come from ELCDInfoIF.getPAD(), read at the start of each call.
 */
using System;
using System.Collections.Generic;

namespace  Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Validator for PAD mode
    /// 
    /// </summary>
    public partial class PADValidator
    {
        public ValidationErrorIF validate(PADInputModelIF padInputModel)
        {
            PADMode padInfo = ELCDInfoIF.getPAD();

            var validationList = new List<Func<PADInputModelIF, ValidationErrorIF>>()
            {
                RangeCheck(),
                StepsBoundaryCheck(padInfo.getMaxSteps()),
                StepsCheck(),
                MaxCycleTimeCheck(padInfo.getMaxCycleTime()),
                MeasDurationCheck(),
                MeasStepCheck(padInfo.getMeasDelayTime()),
            };

            // Order matters: the loop stops at the first result that is not NO_ERROR, so a range
            // error hides any later step or timing error.
            foreach(Func<PADInputModelIF, ValidationErrorIF> check in validationList)
            {
                ValidationErrorIF error = check(padInputModel);

                if(error.getType() != ValidationErrorIF.Type.NO_ERROR)
                    return error;
            }

            return new ValidationError(ValidationErrorIF.Type.NO_ERROR);
        }

    }
}
