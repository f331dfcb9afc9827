/*
 * Holds per-range values for resistor, sense and wait settings, plus a conversion factor and
 * offset, all exposed as read-only properties. The fields are protected internal so they can be
 * filled from outside these constructors. The constructors set only waitPar, packing two
 * RangefinderWait codes into one int, so resistorPar and sensePar stay -1 and factor and offset
 * stay 0.0 until assigned elsewhere. RangefinderWait is a class-based enum whose four instances
 * each carry a two-bit device code.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{

	/// <summary>
	/// Range &amp; Calculationparameters for CC-Chip
	/// </summary>
	[Serializable]
	public class UtilVaRange
	{
		protected internal int resistorPar = -1;
		protected internal int sensePar = -1;
		protected internal int waitPar = -1;
		protected internal double calcFactor = 0.0;
		protected internal double calcOffset = 0.0;


		public sealed class RangefinderWait
		{
			/// <summary>
			/// Each parameter lies between 0 and 3 and fits in two bits, which the packing in the
			/// constructor relies on.
			/// </summary>
			public static readonly RangefinderWait W_0us = new RangefinderWait("W_0us", InnerEnum.W_0us, 0);
			public static readonly RangefinderWait W_50us = new RangefinderWait("W_50us", InnerEnum.W_50us, 1);
			public static readonly RangefinderWait W_500us = new RangefinderWait("W_500us", InnerEnum.W_500us, 2);
			public static readonly RangefinderWait W_2560us = new RangefinderWait("W_2560us", InnerEnum.W_2560us, 3);

			private static readonly IList<RangefinderWait> valueList = new List<RangefinderWait>();

			static RangefinderWait()
			{
				valueList.Add(W_0us);
				valueList.Add(W_50us);
				valueList.Add(W_500us);
				valueList.Add(W_2560us);
			}

			public enum InnerEnum
			{
				W_0us,
				W_50us,
				W_500us,
				W_2560us
			}

			private readonly InnerEnum innerEnumValue;
			private readonly string nameValue;
			private readonly int ordinalValue;
			private static int nextOrdinal;
			internal int parameter;

			internal RangefinderWait(string name, InnerEnum innerEnum, int parameter)
			{
				this.parameter = parameter;

				nameValue = name;
				// Ordinals come from a shared counter in the order the four static fields
				// initialise, so W_0us gets 0 and W_2560us gets 3.
				ordinalValue = nextOrdinal++;
				innerEnumValue = innerEnum;
			}

			public int Parameter
			{
				get
				{
					return parameter;
				}
			}

			public static IList<RangefinderWait> values()
			{
				return valueList;
			}

			public InnerEnum InnerEnumValue()
			{
				return innerEnumValue;
			}

			public int ordinal()
			{
				return ordinalValue;
			}

			public override string ToString()
			{
				return nameValue;
			}

			/// <summary>
			/// Matches the exact, case-sensitive name returned by ToString, and any unknown name
			/// throws ArgumentException carrying that name.
			/// </summary>
			public static RangefinderWait valueOf(string name)
			{
				foreach (RangefinderWait enumInstance in RangefinderWait.values())
				{
					if (enumInstance.nameValue == name)
					{
						return enumInstance;
					}
				}
				throw new System.ArgumentException(name);
			}
		}

		/// <summary>
		/// Erzeugt eine neue <code>Range</code>. </summary>
		/// <param name="parUp"> der VA-Detektor-Wert der Warte-Zeit </param>
		/// <param name="parDown">       der VA-Detektor-Wert der Schalt-Verzoegerung fuer den
		///        Abwaerts-Pfad </param>
		public UtilVaRange(RangefinderWait parUp, RangefinderWait parDown)
		{
			// Parameter für Range.waitPar-Variable
			waitPar = parDown.Parameter;
			// The down code sits in bits 0 to 1 and the up code in bits 2 to 3. For example, up
			// W_500us (2) and down W_50us (1) give 1 | (2 << 2) = 9, and the default constructor
			// gives 3 | 12 = 15.
			waitPar |= parUp.Parameter << 2;
		}

		/// <summary>
		/// Erzeugt eine neue <code>Range</code> mit einer Warte-Zeit von 2560 us. </summary>
		public UtilVaRange() : this(RangefinderWait.W_2560us, RangefinderWait.W_2560us)
		{
		}

		public virtual int ResistorPar
		{
			get
			{
				return resistorPar;
			}
		}

		public virtual int SensePar
		{
			get
			{
				return sensePar;
			}
		}

		public virtual int WaitPar
		{
			get
			{
				return waitPar;
			}
		}

		/// <summary>
		/// Gibt den Umrechnungsfaktor zurück.
		/// </summary>
		public virtual double CalcFactor
		{
			get
			{
				return calcFactor;
			}
		}

		/// <summary>
		/// Gibt den Umrechnungsoffset zurück.
		/// </summary>
		public virtual double CalcOffset
		{
			get
			{
				return calcOffset;
			}
		}
	}
}
