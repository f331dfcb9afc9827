/*
 * Attribute that stores a read-only Enabled flag, set once in its constructor.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public class CollectionValidationAttribute : System.Attribute
	{
		protected bool m_enabled;
		public CollectionValidationAttribute(bool enabled)
		{
			this.m_enabled=enabled;
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
		}



	}

}
