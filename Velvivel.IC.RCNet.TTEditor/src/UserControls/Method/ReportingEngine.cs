using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public static class ReportingEngine
	{
		#region Fields
		private const string OBJECT_ID = "ObjectID";
		private const string MODULETYPE = "ModuleType";
		private const string DISPLAYNAME = "DisplayName";
		private const string SPECIFIED = "Specified";
		#endregion
		#region Creation
		static string AppendNameToPath(string name, string path)
		{
			if (String.IsNullOrEmpty(path))
			{
				return name;
			}
			else
			{
				return path + "_" + name;
			}
		}
		static bool IsScalar(Type type)
		{
			return (type == typeof(int)) ||
				(type == typeof(double)) ||
				(type == typeof(string)) ||
				(type == typeof(bool)) ||
				(type.BaseType == typeof(Enum));
		}
		static bool ExcludeProperty(PropertyInfo propInfo)
		{
			// DisplayName, ModuleType, ObjectID shouldn't be printed
			return (propInfo.Name == OBJECT_ID) ||
					(propInfo.Name == MODULETYPE) ||
					(propInfo.Name == DISPLAYNAME) ||
					(propInfo.Name.EndsWith(SPECIFIED));
		}
		static void AddColumns(IReportResourceSupport bo, RowType parentRow, object obj, string path)
		{
			Type type = obj.GetType();
			PropertyInfo[] propInfos = type.GetProperties();

			foreach (PropertyInfo propInfo in propInfos)
			{
                if (AttributeHelper.HasNoLimitCheckAttribute(propInfo) && !AttributeHelper.HasIncludeIntoReportAttribute(propInfo))
                    continue;

				if (ExcludeProperty(propInfo))
				{
					continue;
				}
				if (IsScalar(propInfo.PropertyType))
				{
					PropertyInfo specifiedProp = type.GetProperty(propInfo.Name + SPECIFIED);
					bool specified = true;
					if (specifiedProp != null)
					{
						specified = (bool)specifiedProp.GetValue(obj, null);
					}

					if (specified)
					{
						PropertyInfo propInfoDisplayValue = type.GetProperty(propInfo.Name + "_DisplayValue");
						object paramValue;
						if (propInfoDisplayValue != null)
						{
							paramValue = propInfoDisplayValue.GetValue(obj, null);
						}
						else
						{
							paramValue = propInfo.GetValue(obj, null);
						}

						if (paramValue != null)  //Skip empty parameters
						{
							PropertyInfo propInfoUnit = type.GetProperty(propInfo.Name + "_Unit");
							PropertyInfo propInfoFormatString = type.GetProperty(propInfo.Name + "_FormatString");

							string id = AppendNameToPath(propInfo.Name, path);
							string name;
							bool skip;
							bo.GetReportPropertyName(id, out name, out skip);

							if (!skip)
							{
								string formatString = null;
								if (propInfoFormatString != null)
								{
									formatString = (string)propInfoFormatString.GetValue(obj, null);
								}

								string value;
								bo.GetReportPropertyAttributes(id, paramValue, formatString, out name, out value, out skip);

								if (!skip)
								{
									string unit = null;
									if (propInfoUnit != null)
									{
										unit = (string)propInfoUnit.GetValue(obj, null);
									}
									ParameterType param;
									param = new ParameterType(id, name, value, unit);
									parentRow.Parameters.Add(param);
								}
							}
						}
					}
				}
				else
				{
					if (propInfo.PropertyType.BaseType == typeof(Array) || propInfo.PropertyType.IsGenericType)
					{
						//sub table support not (yet?) provided
						throw new Exception("Array within array not supported");
					}
					PropertyInfo specifiedProp = type.GetProperty(propInfo.Name + SPECIFIED);
					bool specified = true;
					if (specifiedProp != null)
					{
						specified = (bool)specifiedProp.GetValue(obj, null);
					}
					
					if (specified)
					{
						object childObj = propInfo.GetValue(obj, null);
						AddColumns(bo, parentRow, childObj, AppendNameToPath(propInfo.Name, path));
					}
				}
			}
		}

		static void RecursiveCreateTableReport(IReportResourceSupport bo, TableType parentTable, IList list, string path)
		{
			foreach (object obj in list)
			{
				RowType parentRow = new RowType();
				parentTable.Rows.Add(parentRow);
                AddColumns(bo, parentRow, obj, path);
			}
		}
        
        static void RecursiveCreateSectionReport(IReportResourceSupport bo, SectionType parentSection, object obj, string path)
		{
			Type type = obj.GetType();
			PropertyInfo[] propInfos = type.GetProperties();

            foreach (PropertyInfo propInfo in propInfos)
			{
                if (AttributeHelper.HasNoLimitCheckAttribute(propInfo) && !AttributeHelper.HasIncludeIntoReportAttribute(propInfo))
                    continue;

                if (ExcludeProperty(propInfo))
                {
                    continue;
                }
                if (bo is IReportViewModelSupport)
                {
                    string currentPath = AppendNameToPath(propInfo.Name, path);
                    var br = bo as IReportViewModelSupport;
                    if (br.UseReportModel(currentPath))
					{
						using (IReportModelBase rm = br.GetReportModel(bo, currentPath))
						{
							var report = rm.GetReport();

							var t = rm as INFCTimeTableViewModel;
							//Beim Timetable füllt der ReportModel die BindingList befüllt.
							//Wir müssen die danach wieder zuruecksetzen
							if (t != null)
								t.NFCTimeTable.ClearBindingSource();
                            if (report.Parameters != null)
							parentSection.Parameters.AddRange(report.Parameters.Cast<ParameterType>());
						    if (report.Sections != null)
							parentSection.Sections.AddRange(report.Sections.Cast<SectionType>());

						    if (report.Tables != null)
							parentSection.Tables.AddRange(report.Tables.Cast<TableType>());
						}
					}
					else
					{
						NormalReport(bo, parentSection, obj, path, propInfo);
					}

				}
				else
				{
					NormalReport(bo, parentSection, obj, path, propInfo);
				}
			}
		}

		private static void NormalReport(IReportResourceSupport bo, SectionType parentSection, object obj, string path, PropertyInfo propInfo)
		{
			Type type = obj.GetType();
			if (IsScalar(propInfo.PropertyType))
			{
				PropertyInfo specifiedProp = type.GetProperty(propInfo.Name + SPECIFIED);
				bool specified = true;
				if (specifiedProp != null)
				{
					specified = (bool)specifiedProp.GetValue(obj, null);
				}

				if (specified)
				{
					PropertyInfo propInfoDisplayValue = type.GetProperty(propInfo.Name + "_DisplayValue");
					object paramValue;
					if (propInfoDisplayValue != null)
					{
						paramValue = propInfoDisplayValue.GetValue(obj, null);
					}
					else
					{
						paramValue = propInfo.GetValue(obj, null);
					}

					if (paramValue != null)  //Skip empty parameters
					{
						PropertyInfo propInfoUnit = type.GetProperty(propInfo.Name + "_Unit");
						PropertyInfo propInfoFormatString = type.GetProperty(propInfo.Name + "_FormatString");

						string id = AppendNameToPath(propInfo.Name, path);
						string name;
						bool skip;
						bo.GetReportPropertyName(id, out name, out skip);

						if (!skip)
						{
							string formatString = null;
							if (propInfoFormatString != null)
							{
								formatString = (string)propInfoFormatString.GetValue(obj, null);
							}

							string value;
							bo.GetReportPropertyAttributes(id, paramValue, formatString, out name, out value, out skip);

							if (!skip)
							{
								string unit = null;
								if (propInfoUnit != null)
								{
									unit = (string)propInfoUnit.GetValue(obj, null);
								}
								ParameterType param;
								param = new ParameterType(id, name, value, unit);
								parentSection.Parameters.Add(param);
							}
						}
					}
				}
			}
			else if (typeof(IList).IsAssignableFrom(propInfo.PropertyType))
			{
				PropertyInfo specifiedProp = type.GetProperty(propInfo.Name + SPECIFIED);
				bool specified = true;
				if (specifiedProp != null)
				{
					specified = (bool)specifiedProp.GetValue(obj, null);
				}

				if (specified)
				{
					string id = AppendNameToPath(propInfo.Name, path);
					string name;
					bool skip;
					bo.GetReportPropertyName(id, out name, out skip);

					if (!skip)
					{
                        TableType childTable;
					    if (id == "Timetable_TimetableEntry")
						{
				       		//special handling for the Timetable => visibility of the parameters
							childTable = new TimeTableType(id, name);
						}
						else if (id == "PretreatmentInstruction")
						{
							childTable = new ProgramTableType(id, name);
						}
						else if (id.EndsWith("_ProgramInstructions"))
						{
							childTable = new ProgramTableType(id, name);
						}
						else
						{
							childTable = new TableType(id, name);
						}
						parentSection.Tables.Add(childTable);
						IList list = (IList)propInfo.GetValue(obj, null);
						RecursiveCreateTableReport(bo, childTable, list, AppendNameToPath(propInfo.Name, path));
					}
				}
			}
			else if (typeof(IBusinessObject).IsAssignableFrom(propInfo.PropertyType))
			{
				PropertyInfo specifiedProp = type.GetProperty(propInfo.Name + SPECIFIED);
				bool specified = true;
				if (specifiedProp != null)
				{
					specified = (bool)specifiedProp.GetValue(obj, null);
				}

				if (specified)
				{
					string id = AppendNameToPath(propInfo.Name, path);
					string name;
					bool skip;
					bo.GetReportPropertyName(id, out name, out skip);

					if (!skip)
					{
						object childObj = propInfo.GetValue(obj, null);

						ITimetable ttChildObj = childObj as ITimetable;
						// Timetables without Mappings will not be reported
						if (ttChildObj == null || ttChildObj.GetFunctionMappings().Count > 0)
						{
							SectionType childSection = new SectionType(id, name);
							parentSection.Sections.Add(childSection);
							RecursiveCreateSectionReport(bo, childSection, childObj, AppendNameToPath(propInfo.Name, path));
						}
					}
				}
			}
		}

		public static IReport CreateReport(IReportResourceSupport bo, object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

            string moduleDisplayName = null, moduleType = null;
            bo.GetReportModuleAttributes(out moduleDisplayName, out moduleType);
			ReportType root = new ReportType(moduleType, moduleDisplayName);
			RecursiveCreateSectionReport(bo, root, obj, "");
			return root;
		}

		public static IReport CreateReport(IReportResourceSupport businessObject)
		{
			if (businessObject == null)
			{
				throw new ArgumentNullException("businessObject");
			}
			if (!(businessObject is IBusinessObject))
			{
				throw new ArgumentException(String.Format("The given IReportResourceSupport object is not an IBusinessObject! Use IReport CreateReport(IReportResourceSupport bo, object obj)"), "businessObject");
			}
			string moduleDisplayName, moduleType;
			businessObject.GetReportModuleAttributes(out moduleType, out moduleDisplayName);
			ReportType root = new ReportType(moduleDisplayName, moduleType);
			RecursiveCreateSectionReport(businessObject, root, businessObject, "");
			return root;
		}
		#endregion

		#region Classes

		#region Report Items

		public abstract class ReportItemType
		{
			protected const char TABULATOR = ' ';

			#region Formatting

            internal abstract void FormatToText(StringBuilder output, int indent);
            #endregion

			#region Helper
			protected static CultureInfo CurrentCulture
			{
				get
				{
					return Thread.CurrentThread.CurrentCulture;
				}
			}

			protected static CultureInfo InvariantCulture
			{
				get
				{
					return CultureInfo.InvariantCulture;
				}
			}

			protected static int CalculateWidth(string text)
			{
				var width = 0;

                if (String.IsNullOrEmpty(text))
                    return 0;

                for (var i = 0; i < text.Length; i++)
                {
                    var c = text[i];

                    // East Asian Language are displayed with double width
                    if ((c >= '\x1100' && c <= '\x115F') ||
                        (c >= '\x2F00' && c <= '\x33ff') ||
                        (c >= '\x4e00' && c <= '\x9FC3') ||
                        (c >= '\xa000' && c <= '\xA466') ||
                        (c >= '\xf900' && c <= '\xFAD9')
                       )
						width += 2;
					else
						width++;
				}
				return width;
			}

			protected static string FormatAlignedText(string text, int width, TextAlignment alignement)
			{
				int textLength = width - CalculateWidth(text);
				if (textLength < 0)
				{
					textLength = 0;
				}
				var s = new String(TABULATOR, textLength);
				if (alignement == TextAlignment.Right)
				{
					return $"{s}{text}";
				}
				return $"{text}{s}";
			}

			protected static string LeadingString(string text, int displayLength)
			{
				int i = 0;
				while (i <= text.Length && CalculateWidth(text.Substring(0, i)) <= displayLength)
				{
					i++;
				}
				return text.Substring(0, i-1);
			}
			protected static string CutLeadingString(string text, int displayLength)
			{
				int i = 0;
				while (i <= text.Length && CalculateWidth(text.Substring(0, i)) <= displayLength)
				{
					i++;
				}
				return text.Substring(i-1);
			}
			#endregion
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
		[global::System.ComponentModel.DesignerCategoryAttribute("code")]
		public class SerializerParameterType
		{
			private string nameField;

			private string idField;

			private string unitField;

			private string valueField;
			
			public string Name
			{
				get
				{
					return this.nameField;
				}
				set
				{
					this.nameField = value;
				}
			}

			public string ID
			{
				get
				{
					return this.idField;
				}
				set
				{
					this.idField = value;
				}
			}

			public string Unit
			{
				get
				{
					return this.unitField;
				}
				set
				{
					this.unitField = value;
				}
			}

			public string Value
			{
				get
				{
					return this.valueField;
				}
				set
				{
					this.valueField = value;
				}
			}
		}
		public class ParameterType : ReportItemType, IReportParameter
		{
			private string m_nameField;

			private string m_idField;

			private string m_unitField;

			private string m_valueField;
			private readonly TextAlignment m_textAlignment;
			public string Name
			{
				get
				{
					return this.m_nameField;
				}
			}

			public string ID
			{
				get
				{
					return this.m_idField;
				}
			}

			public string Unit
			{
				get
				{
					return this.m_unitField;
				}
			}

			public string Value
			{
				get
				{
					return this.m_valueField;
				}
			}
			public TextAlignment TextAlignment
			{
				get
				{
					return m_textAlignment;
				}
			}

			public ParameterType(string idField, string nameField, string valueField)
				: this(idField, nameField, valueField, null, TextAlignment.Right)
			{
			}

			public ParameterType(string idField, string nameField, string valueField, string unitField)
				: this(idField, nameField, valueField, unitField, TextAlignment.Right)
			{
			}

			public ParameterType(string idField, string nameField, string valueField, string unitField, TextAlignment textAlignment)
			{
				m_nameField = nameField;
				m_idField = idField;
				m_unitField = unitField;
				m_valueField = valueField;
				m_textAlignment = textAlignment;
			}

			#region Formatting
			internal override void FormatToText(StringBuilder output, int indent)
			{
				output.AppendLine();

				string unitVal = Value;
				if (!String.IsNullOrEmpty(Unit))
				{
					unitVal += " " + Unit;
				}

				int colVal = 30;
				int colName = 30;
				int labelWidth = CalculateWidth(Name + ":");
				if (labelWidth > 30)
				{
					colVal -= labelWidth - 30;
					colName = labelWidth;
				}
				int unitValWidth = CalculateWidth(unitVal);
				if (unitValWidth > 30)
				{
					colName -= unitValWidth - 30;
					colVal = unitValWidth;
				}

				output.AppendFormat(CurrentCulture, "{0}{1}",
					FormatAlignedText(Name + ":", colName, TextAlignment.Left),
					FormatAlignedText(unitVal, colVal, TextAlignment.Right)
				);
			}

			#endregion
			#region clone
			internal SerializerParameterType CloneSerializable()
			{
				return new SerializerParameterType
				       	{
							ID = ID,
				       		Name = Name,
				       		Unit = Unit,
				       		Value = Value,
				       	};
			}
			#endregion
		}
		public class RowType : ReportItemType, IReportRow
		{
			IEnumerable<IReportParameter> IReportRow.Parameters
			{
				get
				{
					foreach (ParameterType param in m_parameters)
					{
						yield return param;
					}
				}
			}
			public List<ParameterType> Parameters
			{
				get
				{
					return m_parameters;
				}
			}

			#region Formatting
			internal override void FormatToText(StringBuilder output, int indent)
			{
				throw new Exception("The method or operation is not implemented.");
			}

			protected ParameterType FindFunctionParam()
			{
				foreach (ParameterType p in Parameters)
				{
					if (p.ID.EndsWith("_Function"))
						return p;
				}
				return null;
			}
			protected ParameterType FindTimeParam()
			{
				foreach (ParameterType p in Parameters)
				{
					if (p.ID.EndsWith("_Time"))
						return p;
				}
				return null;
			}
			protected ParameterType FindParameterParam()
			{
				foreach (ParameterType p in Parameters)
				{
					if (p.ID.EndsWith("_Parameter"))
						return p;
				}
				return null;
			}
			#endregion
			#region clone
			internal SerializerRowType CloneSerializable(int rowIndex)
			{
				var res = new SerializerRowType();
				res.RowIndex = rowIndex;
				if (Parameters.Count > 0)
				{
                    res.Parameter = new List<SerializerParameterType>();
				}
				foreach (ParameterType param in Parameters)
				{
					res.Parameter.Add(param.CloneSerializable());
				}
				return res;
			}
			internal SerializerRowType CloneSerializableTimeTableRow(int rowIndex)
			{
				var res = new SerializerRowType();
				res.RowIndex = rowIndex;
				if (Parameters.Count > 0)
				{
					res.Parameter = new List<SerializerParameterType>();
				}
				var timeParam = FindTimeParam();
				var funcParam = FindFunctionParam();
				var paramParam = FindParameterParam();
				if ((timeParam != null) && (funcParam != null) && (paramParam != null))
				{
					res.Parameter.Add(timeParam.CloneSerializable());
					res.Parameter.Add(funcParam.CloneSerializable());
					res.Parameter.Add(paramParam.CloneSerializable());
				}
				return res;
			}
			internal SerializerRowType CloneSerializableProgrammTableTableRow(int rowIndex)
			{
				var res = new SerializerRowType();
				res.RowIndex = rowIndex;
				if (Parameters.Count > 0)
				{
					res.Parameter = new List<SerializerParameterType>();
				}
				var funcParam = FindFunctionParam();
				var paramParam = FindParameterParam();
				if ((funcParam != null) && (paramParam != null))
				{
					res.Parameter.Add(funcParam.CloneSerializable());
					res.Parameter.Add(paramParam.CloneSerializable());
				}
				return res;
			}
			#endregion
			private List<ParameterType> m_parameters = new List<ParameterType>();
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
		[global::System.ComponentModel.DesignerCategoryAttribute("code")]
		public class SerializerRowType
		{

			private int rowIndexField;

			private List<SerializerParameterType> parameterField;

			public int RowIndex
			{
				get
				{
					return this.rowIndexField;
				}
				set
				{
					this.rowIndexField = value;
				}
			}
			public List<SerializerParameterType> Parameter
			{
				get
				{
					return this.parameterField;
				}
				set
				{
					this.parameterField = value;
				}
			}
		}

		public class TableType : ReportItemType, IReportTable
		{
			private class ColumnDescriptor
			{
				private int m_colWidth = 0;
				private readonly string m_header;
				private readonly string m_unit;
				private readonly TextAlignment m_textAlignment;
				public int ColWidth
				{
					get { return m_colWidth; }
					set { m_colWidth = value; }
				}
				public string Header
				{
					get { return m_header; }
				}
				public string Unit
				{
					get { return m_unit; }
				}
				public TextAlignment TextAlignment
				{
					get { return (m_textAlignment); }
				}
				public ColumnDescriptor(int colWidth, string header, string unit, TextAlignment textAlignment)
				{
					this.m_colWidth = colWidth;
					this.m_header = header;
					this.m_unit = unit;
					this.m_textAlignment = textAlignment;
				}
			}

			private string m_nameField;

			private string m_idField;
			public string Name
			{
				get
				{
					return m_nameField;
				}
			}

			public string ID
			{
				get
				{
					return m_idField;
				}
			}

			private List<RowType> m_rows = new List<RowType>();
			public List<RowType> Rows
			{
				get
				{
					return m_rows;
				}
			}
			IEnumerable<IReportRow> IReportTable.Rows
			{
				get
				{
					foreach (RowType row in m_rows)
					{
						yield return row;
					}
				}
			}
			public TableType(string id, string name)
			{
				this.m_idField = id;
				this.m_nameField = name;
			}

			#region Formatting

			private Dictionary<string, ColumnDescriptor> CalculateColumnHeader()
			{
				Dictionary<string, ColumnDescriptor> headers = new Dictionary<string, ColumnDescriptor>();
				foreach (RowType row in this.Rows)
				{
					foreach (ParameterType param in row.Parameters)
					{
						string column = param.Name;
						if (!headers.ContainsKey(column))
						{
							headers.Add(column, new ColumnDescriptor(CalculateWidth(param.Name) + 3, param.Name, param.Unit, param.TextAlignment));
						}
						if ((param.Value != null) && (CalculateWidth(param.Value) + 1 > headers[column].ColWidth))
						{
							headers[column].ColWidth = CalculateWidth(param.Value) + 1;
						}
						if ((param.Unit != null) && (CalculateWidth(param.Unit) + 1 > headers[column].ColWidth))
						{
							headers[column].ColWidth = CalculateWidth(param.Unit) + 1;
						}
					}
				}
				return headers;
			}

			internal override void FormatToText(StringBuilder output, int indent)
			{
				if (Rows.Count > 0)
				{
					if (!String.IsNullOrEmpty(Name))
					{
						output.AppendLine();
						output.AppendFormat(CurrentCulture, "{0}", Name);
					}
					output.AppendLine();

					Dictionary<string, ColumnDescriptor> headers = CalculateColumnHeader();

					List<string> rowStrings = new List<string>();
					StringBuilder rowString = new StringBuilder();
					//header line
					int aktRowWidth = 0;
					int rowCounter = 0;
					foreach (ColumnDescriptor col in headers.Values)
					{
						if (col.ColWidth + aktRowWidth > 60)
						{
							rowString.AppendLine();
							rowStrings.Add(rowString.ToString());
							aktRowWidth = 0;
							rowCounter++;
							rowString.Length = 0;
						}
						rowString.Append(FormatAlignedText(col.Header, col.ColWidth, col.TextAlignment));
						aktRowWidth += col.ColWidth;
					}
					rowString.AppendLine();
					rowStrings.Add(rowString.ToString());

					//unit line
					aktRowWidth = 0;
					rowCounter = 0;
					rowString.Length = 0;
					foreach (ColumnDescriptor col in headers.Values)
					{
						if (col.ColWidth + aktRowWidth > 60)
						{
							rowString.AppendLine();
							rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;
							aktRowWidth = 0;
							rowCounter++;
							rowString.Length = 0;
						}
						rowString.Append(FormatAlignedText(col.Unit, col.ColWidth, col.TextAlignment));
						aktRowWidth += col.ColWidth;
					}
					rowString.AppendLine();
					rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;

					//separator line
					aktRowWidth = 0;
					rowCounter = 0;
					rowString.Length = 0;
					foreach (ColumnDescriptor col in headers.Values)
					{
						if (col.ColWidth + aktRowWidth > 60)
						{
							rowString.AppendLine(new String('-', aktRowWidth));
							rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;
							aktRowWidth = 0;
							rowCounter++;
							rowString.Length = 0;
						}
						aktRowWidth += col.ColWidth;
					}
					rowString.AppendLine(new String('-', aktRowWidth));
					rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;

					// data rows
					aktRowWidth = 0;
					rowCounter = 0;
					rowString.Length = 0;
					foreach (RowType row in Rows)
					{
						foreach (ColumnDescriptor col in headers.Values)
						{
							if (col.ColWidth + aktRowWidth > 60)
							{
								rowString.AppendLine();
								rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;
								aktRowWidth = 0;
								rowCounter++;
								rowString.Length = 0;
							}
							string val = "";
							foreach (ParameterType param in row.Parameters)
							{
								if (param.Name.Equals(col.Header))
								{
									val = param.Value;
									break;
								}
							}
							rowString.Append(FormatAlignedText(val, col.ColWidth, col.TextAlignment));
							aktRowWidth += col.ColWidth;
						}
						rowString.AppendLine();
						rowStrings[rowCounter] = rowStrings[rowCounter] + rowString;
						aktRowWidth = 0;
						rowCounter = 0;
						rowString.Length = 0;
					}

					foreach (string rowStr in rowStrings)
					{
						output.AppendLine(rowStr);
						output.AppendLine();
					}

				}
			}

			#endregion
			#region clone
			internal SerializerTableType CloneSerializable()
			{
				var res = new SerializerTableType();
				res.ID = ID;
				res.Name = Name;
				if (Rows.Count > 0)
				{
					res.Row = new List<SerializerRowType>();
				}
				for (int i = 0; i < Rows.Count; i++)
				{
                    res.Row.Add(Rows[i].CloneSerializable(i));
                }
				return res;
			}
			protected ParameterType FindFunctionParam(RowType row)
			{
				foreach (ParameterType p in row.Parameters)
				{
					if (p.ID.EndsWith("_Function"))
						return p;
				}
				return null;
			}
			protected ParameterType FindTimeParam(RowType row)
			{
				foreach (ParameterType p in row.Parameters)
				{
					if (p.ID.EndsWith("_Time"))
						return p;
				}
				return null;
			}
			protected ParameterType FindParameterParam(RowType row)
			{
				foreach (ParameterType p in row.Parameters)
				{
					if (p.ID.EndsWith("_Parameter"))
						return p;
				}
				return null;
			}
			#endregion
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
		[global::System.ComponentModel.DesignerCategoryAttribute("code")]
		public class SerializerTableType
		{

			private string nameField;

			private string idField;

			private List<SerializerRowType> rowField;
			public string Name
			{
				get
				{
					return this.nameField;
				}
				set
				{
					this.nameField = value;
				}
			}
			public string ID
			{
				get
				{
					return this.idField;
				}
				set
				{
					this.idField = value;
				}
			}
			public List<SerializerRowType> Row
			{
				get
				{
					return this.rowField;
				}
				set
				{
					this.rowField = value;
				}
			}
		}

		public class TimeTableType : TableType
		{
			public TimeTableType(string id, string name)
				: base(id, name)
			{
			}
			#region Formatting
			internal override void FormatToText(StringBuilder output, int indent)
			{
				if (Rows.Count > 0)
				{
					output.AppendLine();
					output.Append(FormatAlignedText(FindTimeParam(Rows[0])?.Name, 5, TextAlignment.Left));
					output.Append(FormatAlignedText(FindFunctionParam(Rows[0])?.Name, 20, TextAlignment.Left));
					output.Append(FormatAlignedText(FindParameterParam(Rows[0])?.Name, 40, TextAlignment.Left));
					output.AppendLine();
					output.AppendLine(new String('-', 65));
					foreach (RowType row in Rows)
					{
						output.Append(FormatAlignedText(FindTimeParam(row)?.Value, 5, TextAlignment.Left));
						ParameterType paramFunction = FindFunctionParam(row);
						if (CalculateWidth(paramFunction?.Value) > 18)
						{
							output.Append(FormatAlignedText(LeadingString(paramFunction.Value, 18) + ".", 20, TextAlignment.Left));
						}
						else
						{
							output.Append(FormatAlignedText(paramFunction?.Value, 20, TextAlignment.Left));
						}
						var parameter = FindParameterParam(row)?.Value;
						while (CalculateWidth(parameter) > 40)
						{
							output.Append(FormatAlignedText(LeadingString(parameter, 40), 40, TextAlignment.Left));
							parameter = CutLeadingString(parameter, 40);
							output.AppendLine();
							output.Append(FormatAlignedText(" ", 25, TextAlignment.Left));
						}
						output.Append(FormatAlignedText(parameter, 40, TextAlignment.Left));
						output.AppendLine();
					}
				}
				output.AppendLine();
			}
			#endregion
			#region clone
			internal SerializerTableType CloneSerializableTimeTableRow()
			{
				var res = new SerializerTableType();
				res.ID = ID;
				res.Name = Name;
				if (Rows.Count > 0)
				{
					res.Row = new List<SerializerRowType>();
				}
				for (int i = 0; i < Rows.Count; i++)
				{
					res.Row.Add(Rows[i].CloneSerializableTimeTableRow(i));
				}
				return res;
			}
			#endregion
		}
		public class ProgramTableType : TableType
		{
			public ProgramTableType(string id, string name)
				: base(id, name)
			{
			}
			#region Formatting
			internal override void FormatToText(StringBuilder output, int indent)
			{
				if (Rows.Count > 0)
				{
					output.AppendLine();
					output.Append(FormatAlignedText(FindFunctionParam(Rows[0])?.Name, 20, TextAlignment.Left));
					output.Append(FormatAlignedText(FindParameterParam(Rows[0])?.Name, 40, TextAlignment.Left));
					output.AppendLine();
					output.AppendLine(new String('-', 60));
					foreach (RowType row in Rows)
					{
						ParameterType paramFunction = FindFunctionParam(row);
						if (CalculateWidth(paramFunction?.Value) > 18)
						{
							output.Append(FormatAlignedText(LeadingString(paramFunction.Value, 18) + ".", 20, TextAlignment.Left));
						}
						else
						{
							output.Append(FormatAlignedText(paramFunction?.Value, 20, TextAlignment.Left));
						}
						var parameter = FindParameterParam(row)?.Value;
						while (CalculateWidth(parameter) > 40)
						{
							output.Append(FormatAlignedText(LeadingString(parameter, 40), 40, TextAlignment.Left));
							parameter = CutLeadingString(parameter, 40);
							output.AppendLine();
							output.Append(FormatAlignedText(" ", 20, TextAlignment.Left));
						}
						output.Append(FormatAlignedText(parameter, 40, TextAlignment.Left));
						output.AppendLine();
					}
				}
				output.AppendLine();
			}
			#endregion
			#region clone
			internal SerializerTableType CloneSerializableProgrammTableRow()
			{
				var res = new SerializerTableType();
				res.ID = ID;
				res.Name = Name;
				if (Rows.Count > 0)
				{
					res.Row = new List<SerializerRowType>();
				}
				for (int i = 0; i < Rows.Count; i++)
				{
					res.Row.Add(Rows[i].CloneSerializableProgrammTableTableRow(i));
				}
				return res;
			}
			#endregion
		}

		#endregion
		#region Section
		public class SectionType : ReportItemType, IReportSection
		{
			private readonly string m_nameField;
			private readonly string m_idField;
			public string Name
			{
				get
				{
					return this.m_nameField;
				}
			}

			public string ID
			{
				get
				{
					return this.m_idField;
				}
			}

			private List<SectionType> m_sections = new List<SectionType>();
			public List<SectionType> Sections
			{
				get
				{
					return m_sections;
				}
			}
			IEnumerable<IReportSection> IReportSection.Sections
			{
				get
				{
					foreach (SectionType section in m_sections)
					{
						yield return section;
					}
				}
			}
			
			private List<ParameterType> m_parameters = new List<ParameterType>();
			public List<ParameterType> Parameters
			{
				get
				{
					return m_parameters;
				}
			}
			IEnumerable<IReportParameter> IReportSection.Parameters
			{
				get
				{
					foreach (ParameterType param in m_parameters)
					{
						yield return param;
					}
				}
			}
			
			private List<TableType> m_tables = new List<TableType>();
			public List<TableType> Tables
			{
				get
				{
					return m_tables;
				}
			}
			IEnumerable<IReportTable> IReportSection.Tables
			{
				get
				{
					foreach (TableType table in m_tables)
					{
						yield return table;
					}
				}
			}
			
			public SectionType(string id, string name)
			{
				this.m_idField = id;
				this.m_nameField = name;
			}

            internal override void FormatToText(StringBuilder output, int indent)
			{
				if (!String.IsNullOrEmpty(Name))
				{
					output.AppendLine();
					output.AppendFormat(CurrentCulture, "{0,-30}", Name);
				}
				foreach (ParameterType param in this.Parameters)
				{
					param.FormatToText(output, indent+1);
				}
				foreach (SectionType section in this.Sections)
				{
					output.AppendLine();
					section.FormatToText(output, indent+1);
				}
				foreach (TableType table in this.Tables)
				{
					table.FormatToText(output, indent+1);
				}
			}
			
			#region clone
			protected void CopyTo(SerializerSectionType section)
			{
				section.ID = ID;
				section.Name = Name;
				if (Parameters.Count > 0)
				{
					section.Parameter = new List<SerializerParameterType>();
				}
				foreach (ParameterType param in this.Parameters)
				{
					section.Parameter.Add(param.CloneSerializable());
				}
				if (Sections.Count > 0)
				{
					section.Section = new List<SerializerSectionType>();
				}
				foreach (SectionType sect in this.Sections)
				{
					section.Section.Add(sect.CloneSerializable());
				}
				if (Tables.Count > 0)
				{
					section.Table = new List<SerializerTableType>();
				}
				foreach (TableType table in this.Tables)
				{
					if (table is TimeTableType)
					{
						section.Table.Add(((TimeTableType)table).CloneSerializableTimeTableRow());
					}
					else if (table is ProgramTableType)
					{
						section.Table.Add(((ProgramTableType)table).CloneSerializableProgrammTableRow());
					}
					else
					{
						section.Table.Add(table.CloneSerializable());
					}
				}
			}

			internal SerializerSectionType CloneSerializable()
			{
				var res = new SerializerSectionType();
				CopyTo(res);
				return res;
			}
			#endregion
		}

		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
		[global::System.ComponentModel.DesignerCategoryAttribute("code")]
		public class SerializerSectionType
		{

			private string nameField;

			private string idField;

			private List<SerializerSectionType> sectionField;

			private List<SerializerParameterType> parameterField;

			private List<SerializerTableType> tableField;
			public string Name
			{
				get
				{
					return this.nameField;
				}
				set
				{
					this.nameField = value;
				}
			}
			public string ID
			{
				get
				{
					return this.idField;
				}
				set
				{
					this.idField = value;
				}
			}
			public List<SerializerSectionType> Section
			{
				get
				{
					return this.sectionField;
				}
				set
				{
					this.sectionField = value;
				}
			}

			public List<SerializerParameterType> Parameter
			{
				get
				{
					return this.parameterField;
				}
				set
				{
					this.parameterField = value;
				}
			}

			public List<SerializerTableType> Table
			{
				get
				{
					return this.tableField;
				}
				set
				{
					this.tableField = value;
				}
			}
		}

		#endregion
		#region Report
		[Serializable()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
		[global::System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class SerializerReportType : SerializerSectionType
		{

			private string moduleDisplayNameField;

			private string moduleTypeField;

			private string schemaVersionField;

			private int schemaSIField;

			private bool schemaSIFieldSpecified;
			public string ModuleDisplayName
			{
				get
				{
					return this.moduleDisplayNameField;
				}
				set
				{
					this.moduleDisplayNameField = value;
				}
			}

			public string ModuleType
			{
				get
				{
					return this.moduleTypeField;
				}
				set
				{
					this.moduleTypeField = value;
				}
			}

			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string schemaVersion
			{
				get
				{
					return this.schemaVersionField;
				}
				set
				{
					this.schemaVersionField = value;
				}
			}

			[System.Xml.Serialization.XmlAttributeAttribute()]
			public int schemaSI
			{
				get
				{
					return this.schemaSIField;
				}
				set
				{
					this.schemaSIField = value;
				}
			}

			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool schemaSISpecified
			{
				get
				{
					return this.schemaSIFieldSpecified;
				}
				set
				{
					this.schemaSIFieldSpecified = value;
				}
			}

			public SerializerReportType()
			{
				this.schemaVersionField = "1.0.0.0";
			}
		}

		private class ReportType : SectionType, IReport, IReportSection
		{
			private readonly string m_moduleDisplayNameField;

			private readonly string m_moduleTypeField;

			public string ModuleDisplayName
			{
				get
				{
					return m_moduleDisplayNameField;
				}
			}

			public string ModuleType
			{
				get
				{
					return m_moduleTypeField;
				}
			}

			public ReportType(string moduleType, string moduleDisplayName)
				: base(null, null)
			{
				this.m_moduleTypeField = moduleType;
				this.m_moduleDisplayNameField = moduleDisplayName;
			}
			public string Format(ReportFormat format)
			{
				if (format == ReportFormat.Text)
				{
					return this.FormatToText();
				}
				else if (format == ReportFormat.XML)
				{
					return this.FormatToXml();
				}
				return String.Empty;
			}

			internal override void FormatToText(StringBuilder output, int indent)
			{
				String headline = ModuleDisplayName + " (" + ModuleType + ")";
				string subHeadline = new String('=', CalculateWidth(headline));
				output.AppendLine(headline);
				output.AppendLine(subHeadline);
				base.FormatToText(output, indent);
			}

			private string FormatToText()
			{
				StringBuilder output = new StringBuilder();
				FormatToText(output, 0);
				output.AppendLine();
				return (output.ToString());
			}
			private SerializerReportType CreateSerializableTree()
			{
				var report = new SerializerReportType();
				report.ModuleType = ModuleType;
				report.ModuleDisplayName = ModuleDisplayName;
				CopyTo(report);
				return report;
			}

			private string FormatToXml()
			{
				string sReturnValue;
				try
				{
					var report = CreateSerializableTree();
					using (var sw = new StringWriter())
					{
						using (var xtw = XmlWriter.Create(sw, new XmlWriterSettings { Encoding = Encoding.UTF8, CloseOutput = true, OmitXmlDeclaration = true }))
						{
							ReportSerializer.Create().Serialize(xtw, report);
							sReturnValue = sw.ToString();
						}
					}
				}
				catch (Exception)
				{
					sReturnValue = String.Empty;
				}
				return (sReturnValue);
			}
		}
		#endregion

		#endregion
	}
}
