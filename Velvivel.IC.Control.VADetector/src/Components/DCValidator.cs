using Velvivel.IC.Control.VADetector.Utilities;
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
/// <summary>
/// <para>
/// DCValidator - validator for the DC input model of the detector.
/// </para>
/// </summary>
public class DCValidator
{
	/// <summary>
	/// <para>
	/// validate - validates the DC input model of the detector.
	/// </para>
	/// </summary>
	/// 
	/// <param name="dcInputModel">DC input model of the detector.</param>
	/// <returns>error object or ValidationErroIF.NO_ERROR.</returns>
	public ValidationErrorIF validate(DCInputModelIF dcInputModel)
	{
		// validator for the DC potential value
		VNumber dcPotentialValidator = new VNumber(VID.getID("HMO4"));

		// The voltage is formatted and its separator turned into a dot, so validation does not
		// depend on the system culture.
		string dcPotentialString = MFormatter.sysSepToDotSep(MFormatter.formatDouble(
				 dcInputModel.getVoltage(), 10, false));
		DBMValueIF dcPotentialDBOValue = DBMValueAbstract.createDBMValue(dcPotentialString, typeof(double));
		// The potential is checked first, so an invalid potential is reported even when the range
		// is also wrong.
		if (!dcPotentialValidator.valid(dcPotentialDBOValue))
		{
			return new ValidationError(ValidationErrorIF.Type.INVALID_POTENTIAL, Tuple.Create<int, string>(dcPotentialValidator.getErrorID(), dcPotentialValidator.getErrorParam()));
		}

		if (!ELCDInfoIF.getDC().getRanges().Contains(dcInputModel.getRange()))
		{
			return new ValidationError(ValidationErrorIF.Type.INVALID_RANGE);
		}
		else if (dcInputModel.getRange() == Range.RANGE_AUTO && dcInputModel.isDamping())
		{
			return new ValidationError(ValidationErrorIF.Type.INVALID_RANGE_DAMPING_COMBINATION);
		}
		// Success is reported as a ValidationError of type NO_ERROR and never as null.
		return new ValidationError(ValidationErrorIF.Type.NO_ERROR);
	}
}
}
