/*
 * Holds the method part's start position as the TTAliasInjectorStartPosition enum, written and
 * read by AliasInjectorSwitchPositionType's serializer overrides.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector
{
	[Serializable()]
	public class SerializerAliasInjectorSwitchPositionType
	{

		public TTAliasInjectorStartPosition StartPosition { get; set; }
    }
}
