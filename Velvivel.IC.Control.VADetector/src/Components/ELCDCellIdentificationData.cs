/*
 * Holds three small types: an immutable error record with a message text id, its parameters and
 * two flags; a parameter description whose members return fixed defaults; and a cell builder base
 * that hands out part builders.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class DevErrorInfo
    {
        private readonly TID messageTID;
        private readonly string[] tidParameter;
        private readonly bool runMsgListOnly;
        private readonly bool calcMsgListOnly;

        /// <summary>
        /// The parameter array is stored as given and getTidParameter returns that same array, so
        /// changes to its contents show through this object.
        /// </summary>
        public DevErrorInfo(TID messageTID, string[] tidParameter, bool runMsgListOnly, bool calcMsgListOnly)
        {
            this.calcMsgListOnly = calcMsgListOnly;
            this.messageTID = messageTID;
            this.runMsgListOnly = runMsgListOnly;
            this.tidParameter = tidParameter;
        }

        public TID getMessageTID()
        {
            return messageTID;
        }

        public bool isRunMsgListOnly()
        {
            return runMsgListOnly;
        }

        public bool isCalcMsgListOnly()
        {
            return calcMsgListOnly;
        }

        public string[] getTidParameter()
        {
            return tidParameter;
        }

    }

    /// <summary>
    /// Every member returns a fixed value: empty text, false or 0.0.
    /// </summary>
    public class DoubleParam 
    {
        public String value()
        {
            return String.Empty;
        }

        public String description()
        {
            return String.Empty;
        }

        public bool optional() 
        {
            return false;
        }

        public double defaultValue() 
        {
            return 0.0;
        }

        public String defaultValueSupplier() 
        {
            return String.Empty;
        }

    }

    /// <summary>
    /// Each update call returns a new part builder, so repeated calls never share one;
    /// cellIsIntelligent and name return empty text.
    /// </summary>
    public abstract class ELCDCellBuilderIF
    {
        public String cellIsIntelligent()
        {
            return String.Empty;
        }

        public ElectrodeBuilder updateWorkingElectrode()
        {
            return new ElectrodeBuilder();
        }

        public String name(string name)
        {
            return String.Empty;
        }

        public ElectrodeBuilder updateReferenceElectrode()
        {
            return new ElectrodeBuilder();
        }

        public SpacerBuilder updateSpacer()
        {
            return new SpacerBuilder();
        }

        public GLPBuilder updateGLP()
        {
            return new GLPBuilder();
        }

        public class SpacerBuilder 
	    {
	        /// <summary>
	        /// Returns GetType() of this builder instance, that is SpacerBuilder or a derived
	        /// class.
	        /// </summary>
	        public Type type()
	        {
	            return GetType();
    	    }

	    }

        public class ElectrodeBuilder { }
        public class GLPBuilder { }
    }
}
