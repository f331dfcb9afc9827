/*
 * Checks numeric int and double properties of a business object tree against two limit objects of
 * the same shape, one holding lower and one holding upper bounds, and collects a BOValidationError
 * for each value outside its range. The public DoValidation creates the error list and starts the
 * private recursive DoValidation, with the object as both error owner and root and an empty path.
 * The recursion walks public properties by reflection and sends numbers to ValidateValueType.
 * Lists are walked item by item, with limits matched by index or by runtime type through
 * ValidateCollectionItem. Nested business objects recurse with their own limit objects. Paths are
 * built with AppendNameToPath.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public static class BOValidation
	{
		/// <summary>
		/// Both bounds are inclusive, because the test uses strict less-than and greater-than.
		/// Example: with lower 0 and upper 10, a value of 10 passes and 12 adds an error. Unit and
		/// format string come from the optional Name_Unit and Name_FormatString properties of
		/// errObj and stay "" when those are missing. If errObj and both limit objects all have
		/// Name_DisplayValue, the error is filed under that name with the display values. The range
		/// test itself always uses the raw values.
		/// </summary>
		private static void ValidateValueType(System.Collections.Generic.List<BOValidationError> errors, object value, object lower, object upper, object errObj, object LowerObj, object UpperObj, object rootObj, string name, string path)
		{
			if (System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) < System.Convert.ToDouble(lower, System.Globalization.CultureInfo.InvariantCulture) || System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) > System.Convert.ToDouble(upper, System.Globalization.CultureInfo.InvariantCulture))
			{
				string unit = "";
				System.Reflection.PropertyInfo unitProperty = errObj.GetType().GetProperty(name + "_Unit");
				if (unitProperty != null)
				{
					unit = (string)unitProperty.GetValue(errObj, null);
				}

				string formatString = "";
				System.Reflection.PropertyInfo formatStringProperty = errObj.GetType().GetProperty(name + "_FormatString");
				if (formatStringProperty != null)
				{
					formatString = (string)formatStringProperty.GetValue(errObj, null);
				}

				System.Reflection.PropertyInfo displayValueProperty = errObj.GetType().GetProperty(name + "_DisplayValue");
				System.Reflection.PropertyInfo lowerDisplayValueProperty = LowerObj.GetType().GetProperty(name + "_DisplayValue");
				System.Reflection.PropertyInfo upperDisplayValueProperty = UpperObj.GetType().GetProperty(name + "_DisplayValue");
				if (displayValueProperty != null && lowerDisplayValueProperty != null && upperDisplayValueProperty != null)
				{
					errors.Add(new BOValidationError(name + "_DisplayValue", path, new double[]
					{
						System.Convert.ToDouble(displayValueProperty.GetValue(errObj, null), System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(lowerDisplayValueProperty.GetValue(LowerObj, null), System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(upperDisplayValueProperty.GetValue(UpperObj, null), System.Globalization.CultureInfo.InvariantCulture)
					}, unit, formatString, "", errObj, rootObj));
				}
				else
				{
					errors.Add(new BOValidationError(name, path, new double[]
					{
						System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(lower, System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(upper, System.Globalization.CultureInfo.InvariantCulture)
					}, unit, formatString, "", errObj, rootObj));
				}
			}
		}

		/// <summary>
		/// Joins with an underscore. Example: path "Channels" and name "Gain" give "Channels_Gain".
		/// A null or empty path gives just "Gain".
		/// </summary>
		private static string AppendNameToPath(string name, string path)
		{
			string result;
			if (path != null && path != "")
			{
				result = path + "_" + name;
			}
			else
			{
				result = name;
			}
			return result;
		}

		/// <summary>
		/// Returns an empty list when every checked value is in range. lower and upper must mirror
		/// obj's structure, because their properties are read with obj's PropertyInfo objects.
		/// </summary>
		public static System.Collections.Generic.List<BOValidationError> DoValidation(IValidationContext context, DriverBaseBO.IBusinessObject obj, DriverBaseBO.IBusinessObject lower, DriverBaseBO.IBusinessObject upper)
		{
			System.Collections.Generic.List<BOValidationError> list = new System.Collections.Generic.List<BOValidationError>();
			BOValidation.DoValidation(context, list, obj, lower, upper, obj, obj, string.Empty);
			return list;
		}

		/// <summary>
		/// errObj is the object whose properties are being checked and is stored in each error.
		/// rootObj stays the top-level object through the whole recursion. path is the underscore
		/// chain of property names leading here.
		/// </summary>
		private static void DoValidation(IValidationContext context, System.Collections.Generic.List<BOValidationError> errors, DriverBaseBO.IBusinessObject obj, DriverBaseBO.IBusinessObject lower, DriverBaseBO.IBusinessObject upper, DriverBaseBO.IBusinessObject errObj, DriverBaseBO.IBusinessObject rootObj, string path)
		{
			if (obj == null)
			{
				throw new System.NullReferenceException();
			}

			if (!context.IsMarkedForExclusion(obj))
			{
				System.Type type = obj.GetType();
				// A null lower or upper limit object throws NullReferenceException here, so every
				// validated node needs both limit counterparts.
				System.Type lowerType = lower.GetType();
				System.Type upperType = upper.GetType();
				System.Reflection.PropertyInfo[] properties = type.GetProperties();
				for (int i = 0; i < properties.Length; i++)
				{
					System.Reflection.PropertyInfo propertyInfo = properties[i];
					// Properties with the no-limit-check attribute, strings, bools and enums are
					// skipped. Only int and double are range-checked, so other numeric types such
					// as float are ignored.
					if (!AttributeHelper.HasNoLimitCheckAttribute(propertyInfo))
					{
						if (propertyInfo.PropertyType != typeof(string))
						{
							if (propertyInfo.PropertyType != typeof(bool))
							{
								if (!(propertyInfo.PropertyType.BaseType == typeof(System.Enum)))
								{
									if (propertyInfo.PropertyType == typeof(int) || propertyInfo.PropertyType == typeof(double))
									{
										// An XML-style NameSpecified flag, when present and false,
										// means the value is absent and is not checked.
										System.Reflection.PropertyInfo specifiedProperty = type.GetProperty(propertyInfo.Name + "Specified");
										bool isSpecified = true;
										if (specifiedProperty != null)
										{
											isSpecified = (bool)specifiedProperty.GetValue(obj, null);
										}
										// _DisplayValue properties are skipped because
										// ValidateValueType already reports them through their
										// base property.
										if (isSpecified && !propertyInfo.Name.EndsWith("_DisplayValue"))
										{
											object value = propertyInfo.GetValue(obj, null);
											object lowerValue = propertyInfo.GetValue(lower, null);
											object upperValue = propertyInfo.GetValue(upper, null);
											BOValidation.ValidateValueType(errors, value, lowerValue, upperValue, errObj, lower, upper, rootObj, propertyInfo.Name, BOValidation.AppendNameToPath(propertyInfo.Name, path));
										}
									}
									else
									{
										if (typeof(System.Collections.IList).IsAssignableFrom(propertyInfo.PropertyType))
										{
											System.Collections.IList list = (System.Collections.IList)propertyInfo.GetValue(obj, null);
											if (list != null)
											{
												System.Collections.IList lowerList = (System.Collections.IList)propertyInfo.GetValue(lower, null);
												System.Collections.IList upperList = (System.Collections.IList)propertyInfo.GetValue(upper, null);
												// The path gets the list property's name but no item
												// index, so errors from different items share the
												// same path.
												for (int j = 0; j < list.Count; j++)
												{
													if (list[j] is DriverBaseBO.IBusinessObject)
													{
														if (AttributeHelper.HasCollectionValidationAttribute(list[j]) || AttributeHelper.HasSortedCollectionValidationAttribute(list[j]))
														{
															BOValidation.ValidateCollectionItem(context, errors, (DriverBaseBO.IBusinessObject)list[j], lowerList, upperList, (DriverBaseBO.IBusinessObject)list[j], rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
														}
														else
														{
															// Limits are taken by position here, so lowerList
															// and upperList must have at least as many entries
															// as list, in the same order.
															BOValidation.DoValidation(context, errors, (DriverBaseBO.IBusinessObject)list[j], (DriverBaseBO.IBusinessObject)lowerList[j], (DriverBaseBO.IBusinessObject)upperList[j], (DriverBaseBO.IBusinessObject)list[j], rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
														}
													}
												}
											}
										}
										else
										{
											if (typeof(DriverBaseBO.IBusinessObject).IsAssignableFrom(propertyInfo.PropertyType))
											{
												DriverBaseBO.IBusinessObject businessObject = (DriverBaseBO.IBusinessObject)propertyInfo.GetValue(obj, null);
												// The nested object's own Specified flag, when
												// present and false, skips the whole subtree. In the
												// recursive call the nested object becomes the new
												// error owner.
												System.Reflection.PropertyInfo specifiedProperty = type.GetProperty(propertyInfo.Name + "Specified");
												bool isSpecified = true;
												if (specifiedProperty != null)
												{
													isSpecified = (bool)specifiedProperty.GetValue(obj, null);
												}
												if (isSpecified)
												{
													object lowerValue = propertyInfo.GetValue(lower, null);
													object upperValue = propertyInfo.GetValue(upper, null);
													BOValidation.DoValidation(context, errors, businessObject, (DriverBaseBO.IBusinessObject)lowerValue, (DriverBaseBO.IBusinessObject)upperValue, businessObject, rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Used for items whose lists may hold objects of several types. The limit entries are
		/// chosen by exact runtime type instead of by position.
		/// </summary>
		private static void ValidateCollectionItem(IValidationContext context, System.Collections.Generic.List<BOValidationError> errors, DriverBaseBO.IBusinessObject value, System.Collections.IList lower, System.Collections.IList upper, DriverBaseBO.IBusinessObject errObj, DriverBaseBO.IBusinessObject rootObj, string path)
		{
			if (value == null || lower == null || upper == null)
			{
				throw new System.ArgumentNullException();
			}

			if (!context.IsMarkedForExclusion(value))
			{
				System.Type type = value.GetType();
				DriverBaseBO.IBusinessObject lowerLimit = null;
				DriverBaseBO.IBusinessObject upperLimit = null;
				// The scan stops as soon as a lower and an upper entry of the item's type have
				// both been seen. If either is never found, the item is silently left unchecked.
				for (int i = 0; i < lower.Count; i++)
				{
					if (type == lower[i].GetType())
					{
						lowerLimit = (DriverBaseBO.IBusinessObject)lower[i];
					}
					if (type == upper[i].GetType())
					{
						upperLimit = (DriverBaseBO.IBusinessObject)upper[i];
					}
					if (lowerLimit != null && upperLimit != null)
					{
						break;
					}
				}
				if (!(lowerLimit == null || upperLimit == null))
				{
					BOValidation.DoValidation(context, errors, value, lowerLimit, upperLimit, errObj, rootObj, path);
				}
			}
		}
	}
}
