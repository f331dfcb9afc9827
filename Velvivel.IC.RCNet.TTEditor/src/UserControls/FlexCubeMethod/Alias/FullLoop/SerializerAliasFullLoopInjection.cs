/*
 * Serializable carrier for the full-loop injection entry's six settings, filled by
 * OnCopyToSerializer and read back by OnCopyFromSerializer of AliasFullLoopInjection. Its setters
 * only store values and raise no notifications.
 */
using System;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.FullLoop
{
	[Serializable]
	public class SerializerAliasFullLoopInjection : SerializerTimeTableEntryBaseType
	{
		// Private Attribute:
		private bool airSegment;
		private bool headSpacePressure;
		private float needleHeight;
		private int rinsingVolume;
		/// <summary>
		/// Kept as an int, matching the time table entry's field rather than the enum.
		/// </summary>
		private int syringeSpeed;
		private bool washAfterInjection;

		// Ctor:
		public SerializerAliasFullLoopInjection() { }

		// Public Data:
		public bool AirSegment { get { return airSegment; } set { airSegment = value; } }
		public bool HeadSpacePressure { get { return headSpacePressure; } set { headSpacePressure = value; } }
		public float NeedleHeight { get { return needleHeight; } set { needleHeight = value; } }
		public int RinsingVolume { get { return rinsingVolume; } set { rinsingVolume = value; } }
		public int SyringeSpeed { get { return syringeSpeed; } set { syringeSpeed = value; } }
		public bool WashAfterInjection { get { return washAfterInjection; } set { washAfterInjection = value; } }
	}
}
