namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Current measuring range of the detector, an enumeration in the Java manner: the named
	/// instances below are the ranges; two ranges are equal when of the same kind. The id is the method's range code
	/// shifted onto one scale (DC code - 1, PAD code + 2, IPAD code + 4): 0 is auto, 1 is 2 nA up
	/// to 8 for 20 mA; 200 pA (9) and the default range (-1) are not chosen by a method.
	/// </summary>
	public sealed class Range
	{
		public enum InnerEnum
		{
			RANGE_AUTO,
			DEFAULTRANGE,
			RANGE_200pA,
			RANGE_2nA,
			RANGE_20nA,
			RANGE_200nA,
			RANGE_2uA,
			RANGE_20uA,
			RANGE_200uA,
			RANGE_2mA,
			RANGE_20mA
		}

		public static readonly Range RANGE_AUTO = new Range("RANGE_AUTO", InnerEnum.RANGE_AUTO, TID.getID("DGEN_P_AUTO"), 0);
		public static readonly Range RANGE_2nA = new Range("RANGE_2nA", InnerEnum.RANGE_2nA, TID.getID("2 nA"), 1);
		public static readonly Range RANGE_20nA = new Range("RANGE_20nA", InnerEnum.RANGE_20nA, TID.getID("20 nA"), 2);
		public static readonly Range RANGE_200nA = new Range("RANGE_200nA", InnerEnum.RANGE_200nA, TID.getID("200 nA"), 3);
		public static readonly Range RANGE_2uA = new Range("RANGE_2uA", InnerEnum.RANGE_2uA, TID.getID("2 µA"), 4);
		public static readonly Range RANGE_20uA = new Range("RANGE_20uA", InnerEnum.RANGE_20uA, TID.getID("20 µA"), 5);
		public static readonly Range RANGE_200uA = new Range("RANGE_200uA", InnerEnum.RANGE_200uA, TID.getID("200 µA"), 6);
		public static readonly Range RANGE_2mA = new Range("RANGE_2mA", InnerEnum.RANGE_2mA, TID.getID("2 mA"), 7);
		public static readonly Range RANGE_20mA = new Range("RANGE_20mA", InnerEnum.RANGE_20mA, TID.getID("20 mA"), 8);
		public static readonly Range RANGE_200pA = new Range("RANGE_200pA", InnerEnum.RANGE_200pA, TID.getID("200 pA"), 9);
		public static readonly Range DEFAULTRANGE = new Range("DEFAULTRANGE", InnerEnum.DEFAULTRANGE, TID.getID("DGEN_P_DEFAULT"), -1);

		private static readonly Range[] valueList =
		{
			RANGE_AUTO, DEFAULTRANGE, RANGE_200pA, RANGE_2nA, RANGE_20nA, RANGE_200nA, RANGE_2uA, RANGE_20uA, RANGE_200uA, RANGE_2mA, RANGE_20mA
		};

		private readonly string nameValue;
		private readonly InnerEnum innerEnumValue;
		private readonly TID textId;
		private readonly int id;

		public Range(string name, InnerEnum innerEnum, TID textId, int id)
		{
			nameValue = name;
			innerEnumValue = innerEnum;
			this.textId = textId;
			this.id = id;
		}

		public InnerEnum InnerEnumValue()
		{
			return innerEnumValue;
		}

		/// <summary>
		/// The range with the given id, or null if no range has it.
		/// </summary>
		public static Range getEnumFromID(int id)
		{
			foreach (Range range in valueList)
			{
				if (range.id == id)
				{
					return range;
				}
			}
			return null;
		}

		public override string ToString()
		{
			return nameValue;
		}

		/// <summary>
		/// Ranges made with the public constructor equal the named instance of their kind.
		/// </summary>
		public override bool Equals(object obj)
		{
			Range other = obj as Range;
			return other != null && other.innerEnumValue == innerEnumValue;
		}

		public override int GetHashCode()
		{
			return (int)innerEnumValue;
		}

		public static bool operator ==(Range a, Range b)
		{
			return Equals(a, b);
		}

		public static bool operator !=(Range a, Range b)
		{
			return !Equals(a, b);
		}
	}
}
