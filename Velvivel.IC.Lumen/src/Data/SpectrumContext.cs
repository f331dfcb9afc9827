/*
 * Parses a received list of ints into a spectrum. getSpectrum checks a fixed lead value in the
 * first element, then uses the second element as a prefix to pick a data format from the nested
 * Strategy table. It passes the whole list, lead values included, to that format. Each rejection
 * is logged and returns null.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Utility;


namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Abstract spectrum context class (used in some static methods)
    /// </summary>
    public abstract class SpectrumContext
    {
        internal static ISpectrum getSpectrum(List<Int32> bytes)
        {
            // Both checks guard the indexing that follows, so a one-element list or a wrong first
            // value returns null. A null list throws NullReferenceException here.
            if (bytes.Count < 2 || bytes[0] != 0x20)
            {
                if (bytes.Count < 2)
                {
                    Debug.GetInstance().LogError(Debug.LogLevel.Info, "bytes.Count < 2");
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.LogLevel.Info, String.Format( "bytes[0]={0:X2}", bytes[0]));
                }
                return null;
            }
            // A null format, such as the one the None entry holds, also ends the parse with null.
            IModeBehaviour dataFormat = Strategy.getStrategy(bytes[1]);
            if (dataFormat == null)
            {
                Debug.GetInstance().LogError(Debug.LogLevel.Info, String.Format( "bytes[1]={0:X2}", bytes[1]));
                return null;
            }
            return dataFormat.getSpectrum(bytes);
        }

        // List of mutually exclusive strategies
        private class Strategy : StrategyEnum
        {
            /// <summary>
            /// Each entry pairs a prefix value with one shared format instance; None has the Int32
            /// maximum as its prefix and no format.
            /// </summary>
            public static readonly Strategy E = new Strategy(0x45, new DataFormatE());
            public static readonly Strategy G = new Strategy(0x47, new DataFormatG());
            public static readonly Strategy H = new Strategy(0x48, new DataFormatH());
            public static readonly Strategy None = new Strategy(int.MaxValue, null);

            private Strategy(int prefix, IModeBehaviour dataFormat)
                : base(prefix, dataFormat)
            {
            }

            public Strategy()
            {
            }

            public static IModeBehaviour getStrategy(int prefix)
            {
                return FromPrefix<Strategy>(prefix).DataFormat;
            }
        }
    }
}
