/*
 * Serializable carrier of the injector start position as a plain int, filled and read by
 * AliasInjectorSwitchPosition.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector
{
	[Serializable]
	public class SerializerAliasInjectorSwitchPosition : SerializerTimeTableEntryBaseType
	{
		// Ctor:
		public SerializerAliasInjectorSwitchPosition() {}

		// Public Data:
		public int StartPosition { get; set; }
	}
}
