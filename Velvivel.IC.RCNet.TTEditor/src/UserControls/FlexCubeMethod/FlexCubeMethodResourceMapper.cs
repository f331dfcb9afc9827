/*
 * Maps method properties to localized name and value strings by passing each call to the base
 * ResourceMapper built on the given ResourceManager. The override adds no logic of its own.
 */
using System.Resources;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
	public class FlexCubeMethodResourceMapper : ResourceMapper
	{
		private readonly FlexCubeConfig.FlexCubeConfig m_config;

		public FlexCubeMethodResourceMapper( ResourceManager resourceManager, FlexCubeConfig.FlexCubeConfig config ) : base( resourceManager )
		{
			m_config = config;
		}

		public override void GetPropertyStrings( string propertyName, object propertyValue, int rowIndex,
		                                         string formatString, out string localizedName,
		                                         out string localizedValue )
		{
			// Both outputs start empty, and the base call below then overwrites them.
			localizedValue = string.Empty;
			localizedName = string.Empty;

			base.GetPropertyStrings( propertyName, propertyValue, rowIndex, formatString, out localizedName,
			                         out localizedValue );
		}
	}
}
