/*
 * An exception that carries the ValidationErrorIF describing a failed validation. Its toString
 * shows only that error's Type, so a null error makes toString throw.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{

	/// <summary>
	/// Commands wurden falsch definiert
	/// </summary>
	[Serializable]
	public class ValidationException : Exception
	{
		private readonly ValidationErrorIF error;

		public ValidationException(ValidationErrorIF error)
		{
			this.error = error;
		}

		public ValidationErrorIF getError()
		{
			return this.error;
		}

		public string toString()
		{
			return string.Format("ValidationException [error={0}]", this.error.getType());
		}

		private static long serialVersionUID = 7512155311021937195L;

	}

}
