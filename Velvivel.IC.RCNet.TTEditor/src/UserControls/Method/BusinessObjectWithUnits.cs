/*
 * Gives business objects display metadata for their numeric properties. For each int or double
 * property with unit parameters from the configuration's device capability, it fills the writable
 * companions Name_Unit, Name_FormatString, Name_InputMask and Name_FirmwareFormatString.
 * SetupUnits first sets up nested objects that support units, then the object itself, and then
 * sets a flag. After that flag is set, nested objects added later are set up automatically. A
 * companion without a setter must be backed by a Name_DisplayValue property, or setup throws
 * MissingMethodException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public abstract class BusinessObjectWithUnits : DriverBaseBO.BusinessObject, IBusinessObjectWithUnits
	{
		bool m_unitsInitialized = false;
		protected bool UnitsInitialized { get { return m_unitsInitialized; } }
		


		#region private Methods
		private void SetupOwnUnits()
		{
			Type t = GetType();
			
			foreach(var property in t.GetProperties())
			{
				if(property.PropertyType == typeof(int) || property.PropertyType == typeof(double))
				{
					// Companion properties can themselves be int or double, so they are excluded
					// by suffix and never treated as base values.
					if(property.Name.EndsWith("_Unit") == false &&
						property.Name.EndsWith("_DisplayValue") == false &&
						property.Name.EndsWith("_FormatString") == false &&
                        property.Name.EndsWith("_FirmwareFormatString") == false &&
                        property.Name.EndsWith("_InputMask") == false)
					{
						// GetConfiguration is called for each numeric property. A null result
						// means the property has no unit data, and all its companions are left
						// untouched.
						UnitParameter unitParams = GetConfiguration().DeviceCapability.GetUnitParams(this, property.Name);
						if(unitParams != null)
						{
							PropertyInfo frmProp = t.GetProperty(property.Name+"_Unit");
							if(frmProp != null)
							{
                                if (frmProp.CanWrite)
                                {
                                    frmProp.SetValue(this, unitParams.UnitString, null);
                                }
                                else
                                {
                                    CheckForDisplayValue(t, property.Name, frmProp.Name);
                                }
							}
                            
							frmProp = t.GetProperty(property.Name+"_FormatString");
							if(frmProp != null)
							{
                                if (frmProp.CanWrite)
                                {
									frmProp.SetValue(this, unitParams.FormatString, null);
                                }
                                else
                                {
                                    CheckForDisplayValue(t, property.Name, frmProp.Name);
                                }
							}

							frmProp = t.GetProperty(property.Name + "_InputMask");
							if(frmProp != null)
							{
                                if (frmProp.CanWrite)
                                {
                                    frmProp.SetValue(this, unitParams.InputMask, null);
                                }
                                else
                                {
                                    CheckForDisplayValue(t, property.Name, frmProp.Name);
                                }
							}

							frmProp = t.GetProperty(property.Name + "_FirmwareFormatString");
							if(frmProp != null)
							{
                                if (frmProp.CanWrite)
                                {
                                    // A firmware format string falls back to the ordinary format
                                    // string when the unit parameters do not specify one.
                                    frmProp.SetValue(this, unitParams.FirmwareFormatStringSpecified ? unitParams.FirmwareFormatString : unitParams.FormatString, null);
                                }
                                else
                                {
                                    CheckForDisplayValue(t, property.Name, frmProp.Name);
                                }
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Diese Funktion überprüft, ob für Property "suffixedPropertyName" eine korrektes gegenstück angeben ist (Property ohne suffix, aber mit _DisplayValue suffix)
		/// vorausgesetzt das die uspruengliche property kein setter besitzt.
		/// </summary>
		/// <param name="t">Typ der Businessobject-Klasse</param>
		/// <param name="basePropertyName">Name der basis Properyt</param>
		/// <param name="suffixedPropertyName">Name der ursprünglichen Property mit suffix, welche nicht gestzt werden kann</param>
        /// <exception cref="System.MissingMethodException">Die Methode wird geworfen, wenn die entsprechende Property mit _DisplayValue suffix ebenfalls fehlt</exception>
        
		private static void CheckForDisplayValue(Type t, string basePropertyName, string suffixedPropertyName)
		{
			// Example: base "Gain" with the read-only "Gain_Unit" requires a property named
			// "Gain_DisplayValue". Only its existence is checked.
			string displayPropertyName = basePropertyName + "_DisplayValue";

			if (t.GetProperty(displayPropertyName) == null)
			{
				throw new MissingMethodException(String.Format("Property {0} is required, since "  +
				                                                "the Property {1} does not has a setter. ",
				                                                displayPropertyName,
				                                                suffixedPropertyName));
			}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Nested objects are set up before this object. The initialized flag is set only after
		/// this object's own setup finishes, so an exception leaves it false.
		/// </summary>
		public void SetupUnits()
		{
			foreach (DriverBaseBO.IBusinessObject el in NestedObjects)
			{
				IBusinessObjectWithUnits boWithUnits = el as IBusinessObjectWithUnits;
				if (boWithUnits != null)
				{
					boWithUnits.SetupUnits();
				}
			}
			
			SetupOwnUnits();
			m_unitsInitialized = true;
		}
		
		protected override void OnNestedObjectListChanged(IEnumerable<DriverBaseBO.IBusinessObject> addedObjects, IEnumerable<DriverBaseBO.IBusinessObject> removedObjects)
		{
			base.OnNestedObjectListChanged(addedObjects, removedObjects);
			
			// Objects added before SetupUnits has run are not set up here. The first SetupUnits
			// call covers them by walking NestedObjects.
			if(m_unitsInitialized)
			{
				foreach(DriverBaseBO.IBusinessObject obj in addedObjects)
				{
					IBusinessObjectWithUnits boWithUnits = obj as IBusinessObjectWithUnits;
					if(boWithUnits != null)
					{
						boWithUnits.SetupUnits();
					}
				}
			}
		}
		
		#endregion
		
		protected BusinessObjectWithUnits() : base()
		{
		}
		protected abstract IConfiguration GetConfiguration();
		
	}
}
