namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	/// <summary>
	/// Checks every numeric property of a business object tree against the same-named properties of
	/// parallel lower and upper limit trees and collects each violation.
	/// </summary>
	public static class BOValidation
	{
		private static void ValidateValueType(System.Collections.Generic.List<BOValidationError> errors, object value, object lower, object upper, object errObj, object LowerObj, object UpperObj, object rootObj, string name, string path)
		{
			// Both bounds are inclusive: a value equal to lower or upper passes. Example: value
			// 10, lower 0, upper 10 gives no error, value 10.5 does.
			bool flag = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) < System.Convert.ToDouble(lower, System.Globalization.CultureInfo.InvariantCulture) || System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) > System.Convert.ToDouble(upper, System.Globalization.CultureInfo.InvariantCulture);
			if (flag)
			{
				string unit = "";
				// Unit and format are read from the object holding the property, by the suffixes
				// "_Unit" and "_FormatString"; when absent they stay empty.
				System.Reflection.PropertyInfo property = errObj.GetType().GetProperty(name + "_Unit");
				bool flag2 = property != null;
				if (flag2)
				{
					unit = (string)property.GetValue(errObj, null);
				}

				string formatString = "";
				System.Reflection.PropertyInfo property2 = errObj.GetType().GetProperty(name + "_FormatString");
				bool flag3 = property2 != null;
				if (flag3)
				{
					formatString = (string)property2.GetValue(errObj, null);
				}

				System.Reflection.PropertyInfo property3 = errObj.GetType().GetProperty(name + "_DisplayValue");
				System.Reflection.PropertyInfo property4 = LowerObj.GetType().GetProperty(name + "_DisplayValue");
				System.Reflection.PropertyInfo property5 = UpperObj.GetType().GetProperty(name + "_DisplayValue");
				// When value, lower and upper all offer a "_DisplayValue" twin, the error reports
				// the display values and that name instead of the raw numbers, so the list matches
				// what the user sees.
				bool flag4 = property3 != null && property4 != null && property5 != null;
				if (flag4)
				{
					errors.Add(new BOValidationError(name + "_DisplayValue", path, new double[]
					{
						System.Convert.ToDouble(property3.GetValue(errObj, null), System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(property4.GetValue(LowerObj, null), System.Globalization.CultureInfo.InvariantCulture),
						System.Convert.ToDouble(property5.GetValue(UpperObj, null), System.Globalization.CultureInfo.InvariantCulture)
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
		/// Builds an underscore-joined path, for example "Channel" under "Method" gives
		/// "Method_Channel"; a null or empty path yields the name alone.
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
		/// Entry point. The root object is its own error owner and root, and the path starts empty.
		/// Lower and upper must have the same shape as obj, or the reflection reads below fail.
		/// </summary>
		public static System.Collections.Generic.List<BOValidationError> DoValidation(IValidationContext context, DriverBaseBO.IBusinessObject obj, DriverBaseBO.IBusinessObject lower, DriverBaseBO.IBusinessObject upper)
		{
			System.Collections.Generic.List<BOValidationError> list = new System.Collections.Generic.List<BOValidationError>();
			BOValidation.DoValidation(context, list, obj, lower, upper, obj, obj, string.Empty);
			return list;
		}

		private static void DoValidation(IValidationContext context, System.Collections.Generic.List<BOValidationError> errors, DriverBaseBO.IBusinessObject obj, DriverBaseBO.IBusinessObject lower, DriverBaseBO.IBusinessObject upper, DriverBaseBO.IBusinessObject errObj, DriverBaseBO.IBusinessObject rootObj, string path)
		{
			bool flag = obj == null;
			if (flag)
			{
				throw new System.NullReferenceException();
			}

			// Excluded objects are skipped together with their whole subtree.
			bool flag2 = context.IsMarkedForExclusion(obj);
			if (!flag2)
			{
				System.Type type = obj.GetType();
				// Lower and upper are dereferenced here without a null check, so a null limit
				// object throws.
				System.Type type2 = lower.GetType();
				System.Type type3 = upper.GetType();
				System.Reflection.PropertyInfo[] properties = type.GetProperties();
				for (int i = 0; i < properties.Length; i++)
				{
					System.Reflection.PropertyInfo propertyInfo = properties[i];
					bool flag3 = AttributeHelper.HasNoLimitCheckAttribute(propertyInfo);
					if (!flag3)
					{
						// Strings, bools and enums are never range-checked or descended into.
						bool flag4 = propertyInfo.PropertyType != typeof(string);
						if (flag4)
						{
							bool flag5 = propertyInfo.PropertyType != typeof(bool);
							if (flag5)
							{
								bool flag6 = !(propertyInfo.PropertyType.BaseType == typeof(System.Enum));
								if (flag6)
								{
									bool flag7 = propertyInfo.PropertyType == typeof(int) || propertyInfo.PropertyType == typeof(double);
									if (flag7)
									{
										// An "xxxSpecified" property set to false means the value
										// is absent and is not checked.
										System.Reflection.PropertyInfo property = type.GetProperty(propertyInfo.Name + "Specified");
										bool flag8 = true;
										bool flag9 = property != null;
										if (flag9)
										{
											flag8 = (bool)property.GetValue(obj, null);
										}
										// "_DisplayValue" properties are skipped here because they
										// are reported through their base property.
										bool flag10 = flag8 && !propertyInfo.Name.EndsWith("_DisplayValue");
										if (flag10)
										{
											object value = propertyInfo.GetValue(obj, null);
											object lower2 = propertyInfo.GetValue(lower, null);
											object upper2 = propertyInfo.GetValue(upper, null);
											BOValidation.ValidateValueType(errors, value, lower2, upper2, errObj, lower, upper, rootObj, propertyInfo.Name, BOValidation.AppendNameToPath(propertyInfo.Name, path));
										}
									}
									else
									{
										bool flag11 = typeof(System.Collections.IList).IsAssignableFrom(propertyInfo.PropertyType);
										if (flag11)
										{
											System.Collections.IList list = (System.Collections.IList)propertyInfo.GetValue(obj, null);
											bool flag12 = list != null;
											if (flag12)
											{
												// Without collection attributes, items are matched
												// to limits by index, so the limit lists must be at
												// least as long as the value list.
												System.Collections.IList list2 = (System.Collections.IList)propertyInfo.GetValue(lower, null);
												System.Collections.IList list3 = (System.Collections.IList)propertyInfo.GetValue(upper, null);
												for (int j = 0; j < list.Count; j++)
												{
													bool flag13 = list[j] is DriverBaseBO.IBusinessObject;
													if (flag13)
													{
														// Items carrying a collection validation attribute
														// take their limits from the first limit entry of
														// the same runtime type rather than by index.
														bool flag14 = AttributeHelper.HasCollectionValidationAttribute(list[j]) || AttributeHelper.HasSortedCollectionValidationAttribute(list[j]);
														if (flag14)
														{
															BOValidation.ValidateCollectionItem(context, errors, (DriverBaseBO.IBusinessObject)list[j], list2, list3, (DriverBaseBO.IBusinessObject)list[j], rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
														}
														else
														{
															BOValidation.DoValidation(context, errors, (DriverBaseBO.IBusinessObject)list[j], (DriverBaseBO.IBusinessObject)list2[j], (DriverBaseBO.IBusinessObject)list3[j], (DriverBaseBO.IBusinessObject)list[j], rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
														}
													}
												}
											}
										}
										else
										{
											bool flag15 = typeof(DriverBaseBO.IBusinessObject).IsAssignableFrom(propertyInfo.PropertyType);
											if (flag15)
											{
												DriverBaseBO.IBusinessObject businessObject = (DriverBaseBO.IBusinessObject)propertyInfo.GetValue(obj, null);
												System.Reflection.PropertyInfo property2 = type.GetProperty(propertyInfo.Name + "Specified");
												bool flag16 = true;
												bool flag17 = property2 != null;
												if (flag17)
												{
													flag16 = (bool)property2.GetValue(obj, null);
												}
												bool flag18 = flag16;
												if (flag18)
												{
													object value = propertyInfo.GetValue(lower, null);
													object value2 = propertyInfo.GetValue(upper, null);
													BOValidation.DoValidation(context, errors, businessObject, (DriverBaseBO.IBusinessObject)value, (DriverBaseBO.IBusinessObject)value2, businessObject, rootObj, BOValidation.AppendNameToPath(propertyInfo.Name, path));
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
		/// Picks the limit pair whose runtime type equals the item's type. If no pair is found the
		/// item is silently not checked.
		/// </summary>
		private static void ValidateCollectionItem(IValidationContext context, System.Collections.Generic.List<BOValidationError> errors, DriverBaseBO.IBusinessObject value, System.Collections.IList lower, System.Collections.IList upper, DriverBaseBO.IBusinessObject errObj, DriverBaseBO.IBusinessObject rootObj, string path)
		{
			bool flag = value == null || lower == null || upper == null;
			if (flag)
			{
				throw new System.ArgumentNullException();
			}

			bool flag2 = context.IsMarkedForExclusion(value);
			if (!flag2)
			{
				System.Type type = value.GetType();
				DriverBaseBO.IBusinessObject businessObject = null;
				DriverBaseBO.IBusinessObject businessObject2 = null;
				// The loop counts over lower but also indexes upper, so upper must have at least
				// as many entries as lower.
				for (int i = 0; i < lower.Count; i++)
				{
					// A null entry in either limit list throws here.
					bool flag3 = type == lower[i].GetType();
					if (flag3)
					{
						businessObject = (DriverBaseBO.IBusinessObject)lower[i];
					}
					bool flag4 = type == upper[i].GetType();
					if (flag4)
					{
						businessObject2 = (DriverBaseBO.IBusinessObject)upper[i];
					}
					bool flag5 = businessObject != null && businessObject2 != null;
					if (flag5)
					{
						break;
					}
				}
				bool flag6 = businessObject == null || businessObject2 == null;
				if (!flag6)
				{
					BOValidation.DoValidation(context, errors, value, businessObject, businessObject2, errObj, rootObj, path);
				}
			}
		}
	}
}
