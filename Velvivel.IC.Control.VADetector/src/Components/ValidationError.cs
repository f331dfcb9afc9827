using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class ValidationError : ValidationErrorIF
    {

        /// <summary>
        /// An error of the given type whose message is the validator's error id and parameter.
        /// </summary>
        public ValidationError(Type invalidPotential, Tuple<int, String> create) : this(invalidPotential)
        {
            mErrorMessage = new List<Tuple<TID, string[]>>
            {
                Tuple.Create(TID.getID(create.Item1.ToString(System.Globalization.CultureInfo.InvariantCulture)), new[] { create.Item2 })
            };
        }

        public ValidationError(Type invalidRange)
        {
            mType = invalidRange;
            mErrorMessage = new List<Tuple<TID, string[]>>();
            mStepNumber = new List<int>();
        }

        private List<System.Tuple<TID, String[]>> mErrorMessage;
        private Type mType;
        private List<int> mStepNumber;

        /// <summary>
        /// Die Methode getType() liefert den Fehlergrund.
	    /// Der Fehler wird in der Methode validateActPotential() gesetzt. Ungültig ist sowohl der Endwert (Stufe) als auch die erreichten Stufen bis zum Fehler.
        /// </summary>
        public Type Type
        {
            get { return mType; }
            
        }

        /// <summary>
        /// Die Methode getErrorMessage() liefert die Fehlermeldung.
	    /// Der Fehler wird im Konstruktor gesetzt.
        /// </summary>
        public List<Tuple<TID, string[]>> ErrorMessage
        {
            get { return mErrorMessage; }
        }

        /// <summary>
        /// Die Methode getStepNumber() liefert die letzte Schrittnummmer.
	    /// Der Fehler wird im Konstruktor gesetzt.
        /// </summary>
        public List<int> StepNumber
        {
            get { return mStepNumber; }
        }
        

        public override Type getType()
        {
            return mType;
        }

        public override List<Tuple<TID, string[]>> getErrorMessage()
        {
            return mErrorMessage;
        }

        public override List<int> getStepNumber()
        {
            return mStepNumber;
        }
    }
}
