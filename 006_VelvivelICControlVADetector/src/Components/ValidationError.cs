using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class ValidationError : ValidationErrorIF
    {

        /// <summary>
        /// Neither constructor stores its arguments, so Type, ErrorMessage and StepNumber stay null
        /// after construction.
        /// </summary>
        public ValidationError(Type invalidPotential, Tuple<int, String> create)
        {
        }

        public ValidationError(Type invalidRange)
        {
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
        
    }
}
