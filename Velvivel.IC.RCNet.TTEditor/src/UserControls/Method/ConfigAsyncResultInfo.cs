/*
 * Sealed concrete form of ConfigAsyncResultInfoBase that only passes both constructors through to
 * it.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
	public sealed class ConfigAsyncResultInfo : ConfigAsyncResultInfoBase
	{
		public ConfigAsyncResultInfo(ConfigBaseType root)
			: base(root)
		{

		}

		public ConfigAsyncResultInfo(bool isInfrastructure, ConfigBaseType root, ConfigAsyncResultInfo defaultData)
			: base(isInfrastructure, root, defaultData)
		{
		}
	}
}
