using System;
using System.Globalization;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
    /// DataValidity a data type that is used as input to the callback of a VString/VNumber object.
    /// </summary>
    public class DataValidity
    {
        ///Selcted item value, often a numeric value or string.
        public Object value { get; set; }
    }

    public class VCallBack
    {
        private readonly DBELCDetectorModel detectorModel;

        public VCallBack(DBELCDetectorModel detectorModel)
        {
            this.detectorModel = detectorModel;            
        }

        /// <summary>
        /// Intermediate callback for connection between VNumber/VString. It saves the value in attribute adressed by idGo in case model remain unchanged,
        /// with saving is not really done until the model is saved by framework.
        /// </summary>
        /// <param name="data">Data</param>
        public void saveValue(DataValidity data)
        {                        
            // A numeric or string value is passed on as a VString of its invariant text.
            detectorModel.getvMode().save(data.value as VString ?? new VString(Convert.ToString(data.value, CultureInfo.InvariantCulture)));
        }
    }

   /// <summary>
  /// Set and validate a string type value showing in text field of type editable combobox.
  /// </summary>
    public class VString
    {
        private VCallBack vCallBack;

        /// <summary>
        /// The mode argument is not stored.
        /// </summary>
        public VString(String mode){
        }

        public void setTidValue(ELCDMode mode)
        {             
        }

        /// <summary>
        /// Sets the call back method for DTM framework to save the value being set.
        /// Default call back if not set will errors. 
        /// </summary>
        /// <param name="callback">VCallBack</param>
        public VCallBack setCallback
        {
            // Write-only property; the stored callback is never called in this class.
            set { vCallBack = value; }
        }

    }

    /// <summary>
  /// ClassCastException
  /// </summary>
    public class ClassCastException : CommunicationException {
	   
	/// <summary>
    /// Constructs a ClassCastException.
    /// </summary>
    public ClassCastException() : base(){
    }
    }
}
