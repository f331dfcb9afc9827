/*
 * Builds the Pfc command objects sent to the sampler module, and every one of them is created with
 * origin IndustrialPc and module Sampler, differing only in their two integer values. Fixed
 * commands are properties that create a new Pfc on each read. Parameterized commands are methods
 * that check their argument and throw ArgumentOutOfRangeException or ArgumentException before any
 * Pfc is created. Positions are packed into single integers by decimal arithmetic: a plate base of
 * 10000, 20000, 30100 or 30200 plus an offset. The class keeps no state, so members can be called
 * in any order; SetFirstSamplePosition and SetLastSamplePosition share the private
 * SetPositionToPfcData for validation and encoding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;

namespace IC.SampleCenter.SparkClasses
{
	/// <summary>
	/// Most read-back members pass 1000 or 1001 as the first number and a setter's code as the
	/// second; for example, QueryFlushVolume sends 111, the code SetFlushVolume uses, and
	/// ActualInjectorValvePosition sends 5105, the code SetInjectorValve uses.
	/// </summary>
	internal static class PfcFactory
	{
		/// <summary>
		/// Each getter in this class runs a new constructor call, so two reads never return the
		/// same instance.
		/// </summary>
		public static Pfc ActualCoolingTemperature
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 151); }
		}

		public static Pfc ActualDoorStatus
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 5300); }
		}

		public static Pfc ActualErrorCode
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 155); }
		}

		public static Pfc ActualInjectorValvePosition
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 5105); }
		}

		public static Pfc ActualSamplePosition
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 150); }
		}

		public static Pfc ActualStatus
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 152); }
		}

		public static Pfc AnalysisTimeZero
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 100, 0); }
		}

		public static Pfc Config158
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 158); }
		}

		/// <summary>
		/// CoolingOff and CoolingOn share the code 122 and differ only in 0 versus 1;
		/// QueryTemperatureControlOn reads that same code back.
		/// </summary>
		public static Pfc CoolingOff
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 122, 0); }
		}

		public static Pfc CoolingOn
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 122, 1); }
		}

		public static Pfc DoNotSkipMissingVials
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 193, 0); }
		}

		public static Pfc FirmwareVersion
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 154); }
		}

		public static Pfc FirmwareVersionXl
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 185); }
		}

		public static Pfc InjectMarkerOneSecond
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 187, 10); }
		}

		/// <summary>
		/// Shares code 5135 with MoveNeedleDown; 0 here is the one value MoveNeedleDown never
		/// produces.
		/// </summary>
		public static Pfc MoveNeedleUp
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5135, 0); }
		}

		public static Pfc OneSamplePerInjection
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 112, 1); }
		}

		public static Pfc PcbPartNumber
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 179); }
		}

		public static Pfc PcbRevisionNumber
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 181); }
		}

		/// <summary>
		/// Reads back the code 134 that SetBufferVolume writes.
		/// </summary>
		public static Pfc QueryBufferVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 134); }
		}

		public static Pfc QueryCompressor
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 5134); }
		}

		public static Pfc QueryCoolingSetpoint
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 151); }
		}

		public static Pfc QueryFirstDestinationPosition
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 400); }
		}

		public static Pfc QueryFlushVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 111); }
		}

		public static Pfc QueryWashVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 507); }
		}

		public static Pfc QueryInjectionMode
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 124); }
		}

		public static Pfc QueryNeedleHeight
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 130); }
		}

		public static Pfc QuerySampleLoopVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 107); }
		}

		public static Pfc QuerySyringeSpeed
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 131); }
		}

		public static Pfc QuerySyringeValvePosition
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 5137); }
		}

		public static Pfc QuerySyringeVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 125); }
		}

		public static Pfc QueryTemperatureControlOn
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 122); }
		}

		public static Pfc QueryTray
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 200); }
		}

		public static Pfc QueryTubingNeedleValveVolume
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1000, 126); }
		}

		public static Pfc ResetError
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 156, 1); }
		}

		public static Pfc SoftwarePartNumber
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 183); }
		}

		/// <summary>
		/// Start and StopOrInitialize share the code 5100, with 1 and 0 as the argument.
		/// </summary>
		public static Pfc Start
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5100, 1); }
		}

		/// <summary>
		/// StartCompressor and StopCompressor share the code 5134, which QueryCompressor reads back
		/// under 1001.
		/// </summary>
		public static Pfc StartCompressor
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5134, 1); }
		}

		public static Pfc StartInitialWash
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5130, 1); }
		}

		public static Pfc StopCompressor
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5134, 0); }
		}

		public static Pfc StopInitialWash
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5130, 0); }
		}

		public static Pfc StopOrInitialize
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5100, 0); }
		}

		public static Pfc SystemBootIdPartNumber
		{
			get { return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 1001, 182); }
		}

		/// <summary>
		/// The accepted range is 0 through 999 inclusive; 1000 or any negative value throws before
		/// a Pfc is built. Dispense applies the same range.
		/// </summary>
		public static Pfc Aspirate(int volume)
		{
			if (volume < 0 || volume > 999)
			{
				throw new ArgumentOutOfRangeException("volume", "volume out of range");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5138, volume);
		}

		public static Pfc Dispense(int volume)
		{
			if (volume < 0 || volume > 999)
			{
				throw new ArgumentOutOfRangeException("volume", "volume out of range");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5139, volume);
		}

		/// <summary>
		/// True maps to 1 and false maps to 2.
		/// </summary>
		public static Pfc MoveNeedleDown(bool detectPlateOrVial)
		{
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5135, detectPlateOrVial ? 1 : 2);
		}

		public static Pfc MoveNeedleHorizontalPosition(PlatePosition plate, char position)
		{
			// Left (the back plate) selects the 30100 base; every other plate value falls through to 30200.
			int needlePosition = plate == PlatePosition.Left ? 30100 : 30200;
			// Uppercasing lets 'b' and 'B' produce the same position code.
			position = char.ToUpper(position);
			// The uppercased letter becomes a 1-based offset. For example 'b' on any plate other
			// than Left gives 30200 + 1 + 1 = 30202. The letter is not range-checked here.
			needlePosition += 1 + position - 'A';
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5136, needlePosition);
		}

		/// <summary>
		/// The enum's underlying value is scaled by 10000, so a value of 2 gives 20000. This shares
		/// code 5136 with MoveNeedleHorizontalPosition.
		/// </summary>
		public static Pfc MoveNeedleHorizontalSpecialPosition(NeedlePosition position)
		{
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5136, 10000 * (int)position);
		}

		/// <summary>
		/// Left adds the position to 10000, and every other plate adds it to 20000. For example,
		/// Right with position 5 gives 20005. The position itself is not range-checked.
		/// </summary>
		public static Pfc MovePlateToPosition(PlatePosition plate, int position)
		{
			int positionCode = plate == PlatePosition.Left ? 10000 : 20000;
			positionCode += position;
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5111, positionCode);
		}

		public static Pfc MoveSyringe(SyringePosition position)
		{
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5140, (int)position);
		}

		public static Pfc MoveTrayToSpecialPosition(TraySpecialPosition position)
		{
			// The check relies on the enum order: every value from Home through ExchangeTrayFront is
			// accepted and sent unchanged as the command argument.
			if (position < TraySpecialPosition.Home || position > TraySpecialPosition.ExchangeTrayFront)
			{
				throw new ArgumentException("Illegal position");
			}

			// This shares code 5111 with MovePlateToPosition, whose arguments start at 10000 or
			// 20000.
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5111, (int)position);
		}

		public static Pfc SetAirSegment(bool useAirSegment)
		{
			// The flag is sent as 1 or 0.
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 192, useAirSegment ? 1 : 0);
		}

		public static Pfc SetBufferVolume(int bufferVolume)
		{
			// Both bounds are inclusive, so 0 and 9999 pass.
			if (bufferVolume < 0 || bufferVolume > 9999)
			{
				throw new ArgumentOutOfRangeException("bufferVolume", "bufferVolume invalid");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 134, bufferVolume);
		}

		public static Pfc SetCoolingSetpoint(int coolingSetpoint)
		{
			// The setpoint must be between 4 and 40 inclusive; 3 or 41 throws.
			// ActualCoolingTemperature reads the same code 151 under 1001.
			if (coolingSetpoint < 4 || coolingSetpoint > 40)
			{
				throw new ArgumentOutOfRangeException("coolingSetpoint", "Invalid coolingSetpoint");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 151, coolingSetpoint);
		}

		public static Pfc SetExecuteWash(bool useWash)
		{
			// True is sent as 2, not 1, and false is sent as 0.
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 500, useWash ? 2 : 0);
		}

		public static Pfc SetFirstSamplePosition(RackType tray, PlatePosition platePosition, char column, int row)
		{
			// SetPositionToPfcData performs all validation and encoding. The first sample position
			// uses code 108, and SetLastSamplePosition uses 109 with the same encoding.
			column = char.ToUpper(column);
			int throughPutPosition = SetPositionToPfcData(tray, platePosition, column, row);
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 108, throughPutPosition);
		}

		public static Pfc SetFlushVolume(int flushVolume)
		{
			// The two bounds are checked separately so each one gets its own message; the valid
			// range is 0 through 9999.
			if (flushVolume < 0)
			{
				throw new ArgumentOutOfRangeException("flushVolume", "flushVolume too small (must be 0 or larger)");
			}

			if (flushVolume > 9999)
			{
				throw new ArgumentOutOfRangeException("flushVolume", "flushVolume too large (must be 9999 or smaller)");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 111, flushVolume);
		}

		public static Pfc SetHeadspacePressure(bool useHeadspacePressure)
		{
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 194, useHeadspacePressure ? 1 : 0);
		}

		public static Pfc SetInjectionMode(InjectionMode injectionMode)
		{
			// The enum value is cast and sent without a range check. QueryInjectionMode reads code
			// 124 back.
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 124, (int)injectionMode);
		}

		public static Pfc SetInjectionVolume(int volume)
		{
			// The upper bound is tested first, so 20000 reports "too high"; the valid range is 0
			// through 19999.
			if (volume > 19999)
			{
				throw new ArgumentOutOfRangeException("volume", "Injection volume too high");
			}

			if (volume < 0)
			{
				throw new ArgumentOutOfRangeException("volume", "Injection volume too low");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 210, volume);
		}

		public static Pfc SetInjectorValve(InjectorStartPosition newPosition)
		{
			// Only the underlying values 0 and 1 are accepted. Any other cast value throws.
			int pfcPosition = (int)newPosition;
			if (pfcPosition < 0 || pfcPosition > 1)
			{
				throw new ArgumentException("Illegal valve position");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5105, pfcPosition);
		}

		/// <summary>
		/// This uses the same validation and encoding as SetFirstSamplePosition, but sends the
		/// result with code 108 replaced by 109.
		/// </summary>
		public static Pfc SetLastSamplePosition(RackType tray, PlatePosition platePosition, char column, int row)
		{
			column = char.ToUpper(column);
			int throughPutPosition = SetPositionToPfcData(tray, platePosition, column, row);
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 109, throughPutPosition);
		}

		public static Pfc SetNeedleHeight(double needleHeight)
		{
			// Both bounds are inclusive: 2.0 and 6.0 are accepted, while 1.99 and 6.01 throw.
			if (needleHeight < 2.0)
			{
				throw new ArgumentOutOfRangeException("needleHeight", "needleHeight too small (must be 2.0 or larger)");
			}

			if (needleHeight > 6.0)
			{
				throw new ArgumentOutOfRangeException("needleHeight", "needleHeight too large (must be 6.0 or smaller)");
			}

			// Doubling and rounding away from zero snaps the height to the nearest 0.5, and
			// multiplying by 5 expresses it in tenths. For example, 2.5 gives 5 and then 25. The
			// value 2.25 gives 4.5, which rounds to 5 and then 25. The value 2.3 also ends as 25.
			// The range ends give 20 and 60.
			var pfcHeight = (int)Math.Round(needleHeight * 2.0, MidpointRounding.AwayFromZero);
			pfcHeight *= 5;
			if (pfcHeight % 5 != 0)
			{
				throw new ArgumentException("needleHeight must be a multiple of 0.5 (2.0, 2.5, ..., 6.0)");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 130, pfcHeight);
		}

		public static Pfc SetNeedleVolume(int needleVolume)
		{
			// The valid range is 0 through 999. QueryTubingNeedleValveVolume reads the same code
			// 126 back.
			if (needleVolume < 0 || needleVolume > 999)
			{
				throw new ArgumentOutOfRangeException("needleVolume", "needleVolume out of range");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 126, needleVolume);
		}

		public static Pfc SetSampleLoopVolume(int loopVolume)
		{
			// The upper limit of 5000 is inclusive.
			if (loopVolume < 0 || loopVolume > 5000)
			{
				throw new ArgumentOutOfRangeException("loopVolume", "loopVolume out of range");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 107, loopVolume);
		}

		public static Pfc SetSyringeSpeed(int speedMode)
		{
			// Only modes 1, 2 and 3 are accepted. QuerySyringeSpeed reads code 131 back.
			if (speedMode < 1 || speedMode > 3)
			{
				throw new ArgumentOutOfRangeException("speedMode", "Invalid Syringe Speed");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 131, speedMode);
		}

		public static Pfc SetSyringeValve(SyringeValvePosition position)
		{
			// The enum value is sent unchecked. QuerySyringeValvePosition reads code 5137 back
			// under 1001.
			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 5137, (int)position);
		}

		public static Pfc SetSyringeVolume(int syringeVolume)
		{
			// Only these three exact sizes pass. Any other value, including 750, throws
			// ArgumentException rather than ArgumentOutOfRangeException.
			switch (syringeVolume)
			{
				case 250:
				case 500:
				case 1000:
					break;
				default:
					throw new ArgumentException("syringeVolume invalid", "syringeVolume");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 125, syringeVolume);
		}

		public static Pfc SetTransportVolume(int transportVolume)
		{
			// Only a single digit, 0 through 9, is accepted.
			if (transportVolume < 0 || transportVolume > 9)
			{
				throw new ArgumentOutOfRangeException("transportVolume", "transportVolume out of range");
			}

			return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 505, transportVolume);
		}

		public static Pfc SetTray(RackType tray, PlatePosition trayPosition, RackType otherTray)
		{
			// Two rack types are packed into one number. The tens digit holds the rack on the Left
			// plate and the units digit holds the one on the Right. For example, tray value 2 and
			// otherTray value 3 give 23 when tray is on the Left, and 32 when it is on the Right.
			// The packing stays unambiguous only while both underlying values are below 10.
			if (trayPosition == PlatePosition.Left)
			{
				return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 200, 10 * (int)tray + (int)otherTray);
			}
			
			if (trayPosition == PlatePosition.Right)
			{
				return new Pfc(PfcOrigin.IndustrialPc, HardwareModule.Sampler, 200, 10 * (int)otherTray + (int)tray);
			}
			
			// Reached only for plate positions other than Left and Right.
			throw new ArgumentOutOfRangeException("tray", "tray type is not accepted");
		}

		/// <summary>
		/// This returns the plate base plus (column index × 100 + row). For example, Well96Low on
		/// Right at 'c', 5 gives column 'C', so 2 × 100 + 5 = 205, and 20000 + 205 = 20205. Invalid
		/// letters, rows or rack types throw instead.
		/// </summary>
		private static int SetPositionToPfcData(RackType tray, PlatePosition platePosition, char column, int row)
		{
			// Left (back) plate positions start at 10000; every other plate value uses 20000.
			int throughPutPosition = platePosition == PlatePosition.Left ? 10000 : 20000;
			column = char.ToUpper(column);
			// Letters below 'A' and rows below 1 are rejected for every rack type before the
			// per-rack upper limits are checked.
			if (column < 'A')
			{
				throw new ArgumentOutOfRangeException("column", "column invalid");
			}

			if (row < 1)
			{
				throw new ArgumentOutOfRangeException("row", "row invalid");
			}

			// The per-rack limits are: Vials12 A–C by 1–4, both 96-well racks A–H by 1–12,
			// Well384Low A–P by 1–24, and Vials48 A–F by 1–8. Any other rack type throws.
			switch (tray)
			{
				case RackType.Vials12:
					if (column > 'C')
					{
						throw new ArgumentOutOfRangeException("column", "column invalid");
					}

					if (row > 4)
					{
						throw new ArgumentOutOfRangeException("row", "row invalid");
					}

					break;
				case RackType.Well96Low:
				case RackType.Well96High:
					if (column > 'H')
					{
						throw new ArgumentOutOfRangeException("column", "column invalid");
					}

					if (row > 12)
					{
						throw new ArgumentOutOfRangeException("row", "row invalid");
					}

					break;
				case RackType.Well384Low:
					if (column > 'P')
					{
						throw new ArgumentOutOfRangeException("column", "column invalid");
					}

					if (row > 24)
					{
						throw new ArgumentOutOfRangeException("row", "row invalid");
					}

					break;
				case RackType.Vials48:
					if (column > 'F')
					{
						throw new ArgumentOutOfRangeException("column", "column invalid");
					}

					if (row > 8)
					{
						throw new ArgumentOutOfRangeException("row", "row invalid");
					}

					break;
				default:
					throw new ArgumentException("Invalid trayType");
			}

			// The column index takes the hundreds place and the row takes the units, so 'F', 8
			// gives 5 × 100 + 8 = 508.
			int pfcColumn = (column - 'A') * 100 + row;
			// The map is rebuilt on every call. The listed A–F by 1–8 entries hold the same values
			// that the formula above produces.
			var columnMap = new Dictionary<string, int>
				{
					{ "A1", 1 }, { "B1", 101 }, { "C1", 201 }, { "D1", 301 }, { "E1", 401 }, { "F1", 501 }, /* 1 */
					{ "A2", 2 }, { "B2", 102 }, { "C2", 202 }, { "D2", 302 }, { "E2", 402 }, { "F2", 502 }, /* 2 */
					{ "A3", 3 }, { "B3", 103 }, { "C3", 203 }, { "D3", 303 }, { "E3", 403 }, { "F3", 503 }, /* 3 */
					{ "A4", 4 }, { "B4", 104 }, { "C4", 204 }, { "D4", 304 }, { "E4", 404 }, { "F4", 504 }, /* 4 */
					{ "A5", 5 }, { "B5", 105 }, { "C5", 205 }, { "D5", 305 }, { "E5", 405 }, { "F5", 505 }, /* 5 */
					{ "A6", 6 }, { "B6", 106 }, { "C6", 206 }, { "D6", 306 }, { "E6", 406 }, { "F6", 506 }, /* 6 */
					{ "A7", 7 }, { "B7", 107 }, { "C7", 207 }, { "D7", 307 }, { "E7", 407 }, { "F7", 507 }, /* 7 */
					{ "A8", 8 }, { "B8", 108 }, { "C8", 208 }, { "D8", 308 }, { "E8", 408 }, { "F8", 508 }  /* 8 */
				};
			// This fills every remaining key from A through P and 1 through 24 with the same
			// formula, covering the largest rack. The ContainsKey test prevents Add from throwing
			// on the keys already listed.
			for (char c = 'A'; c <= 'P'; c++)
			{
				for (int r = 1; r <= 24; r++)
				{
					// Adding a char to a string gives the letter followed by the digits, so 'C'
					// with 3 gives "C3". The invariant culture keeps the digit form fixed.
					string key = c + r.ToString(CultureInfo.InvariantCulture);
					if (!columnMap.ContainsKey(key))
					{
						columnMap.Add(key, (c - 'A') * 100 + r);
					}
				}
			}

			// The key is the uppercase letter followed by the invariant-culture row digits, for
			// example "C3". A pair with no entry in the map throws here.
			if (!columnMap.ContainsKey(column + row.ToString(CultureInfo.InvariantCulture)))
			{
				throw new ArgumentException("not found column: " + column + ", row: " + row.ToString(CultureInfo.InvariantCulture));
			}

			// This reads the entry for the same key and compares it with the value computed from
			// the formula; any difference throws.
			int verification = columnMap[column + row.ToString(CultureInfo.InvariantCulture)];
			if (verification != pfcColumn)
			{
				throw new ArgumentException("Invalid row and/or column");
			}

			// The plate base is added last, so Left positions fall at 10001 and above, and all
			// other plates fall at 20001 and above.
			return throughPutPosition + pfcColumn;
		}
	}
}
