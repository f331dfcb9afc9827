/*
 * Holds one validation result: the property name, its underscore path, the values, the unit and
 * format string used to show them, free text, the object owning the property and the root object.
 * From BOValidation the values array is always [value, lower, upper], and the text is "".
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public class BOValidationError
	{
		private string m_propertyName = "";
		private string m_propertyPath = "";
		private double[] m_values;
		private string m_text = "";
		private object m_obj;
		private object m_RootObj;
		private string m_Unit = "";
		private string m_FormatString = "";
		
		public BOValidationError(string propertyName, string propertyPath, double[] values, string unit, string formatString, string text, object obj, object rootObj)
		{
			this.m_propertyName = propertyName;
			this.m_propertyPath = propertyPath;
			this.m_values = values;
			this.m_text = text;
			this.m_obj = obj;
			this.m_RootObj = rootObj;
			this.m_Unit = unit;
			this.m_FormatString = formatString;
		}
		
		/// <summary>
		/// Unit and FormatString keep their "" defaults with this constructor.
		/// </summary>
		public BOValidationError(string propertyName, string propertyPath, double[] values, string text, object obj, object rootObj)
		{
			this.m_propertyName = propertyName;
			this.m_propertyPath = propertyPath;
			this.m_values = values;
			this.m_text = text;
			this.m_obj = obj;
			this.m_RootObj = rootObj;
		}
		
		/// <summary>
		/// Path stays "" and Values stays null with this constructor, so readers of Values must
		/// allow null.
		/// </summary>
		public BOValidationError(string propertyName, string text, object obj, object rootObj)
		{
			this.m_propertyName = propertyName;
			this.m_text = text;
			this.m_obj = obj;
			this.m_RootObj = rootObj;
		}
		
		public string Name
		{
			get
			{
				return this.m_propertyName;
			}
			set
			{
				this.m_propertyName = value;
			}
		}
		
		public string PropertyPath
		{
			get
			{
				return this.m_propertyPath;
			}
			set
			{
				this.m_propertyPath = value;
			}
		}
		
		public double[] Values
		{
			get
			{
				return this.m_values;
			}
			set
			{
				this.m_values = value;
			}
		}
		
		public string Text
		{
			get
			{
				return this.m_text;
			}
			set
			{
				this.m_text = value;
			}
		}
		
		public object Obj
		{
			get
			{
				return this.m_obj;
			}
			set
			{
				this.m_obj = value;
			}
		}
		
		public object RootObj
		{
			get
			{
				return this.m_RootObj;
			}
			set
			{
				this.m_RootObj = value;
			}
		}
		
		public string Unit
		{
			get
			{
				return this.m_Unit;
			}
			set
			{
				this.m_Unit = value;
			}
		}
		
		public string FormatString
		{
			get
			{
				return this.m_FormatString;
			}
			set
			{
				this.m_FormatString = value;
			}
		}
	}
}
