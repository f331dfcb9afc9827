/*
 * Runs nine IPAD checks in list order and returns the first error, or a NO_ERROR result if none
 * fails. The step limit (40) and maximum cycle time (2000) come from ELCDInfoIF.getIPAD().
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	public partial class IPADValidator
	{

		public ValidationErrorIF validate(IPADInputModelIF ipadInputModel)
		{
			var ipelcdInfo = ELCDInfoIF.getIPAD();
			List<Func<IPADInputModelIF, ValidationErrorIF>> validations = new List<Func<IPADInputModelIF, ValidationErrorIF>>() { 
				RangeCheck(), 
				StepsBoundaryCheck(ipelcdInfo.getMaxSteps()), 
				StepsCheck(), 
				MaxCycleTimeCheck(ipelcdInfo.getMaxCycleTime()),
				MeasStartTimeCheck(),
				MeasEndTimeCheck(),
				MeasStartGreaterThanCycleCheck(),
				MeasEndGreaterThanCycleCheck(),
				RampOutsideMeasurementCheck()
				};
			foreach (var validation in validations)
			{
				ValidationErrorIF error = validation(ipadInputModel);
				// Only the first failure is returned, so reordering the list changes which error
				// is reported when several checks fail.
				if (error.getType() != ValidationErrorIF.Type.NO_ERROR) return error;
				
			}
			
			return new ValidationError(ValidationErrorIF.Type.NO_ERROR);
		}
	}
}
