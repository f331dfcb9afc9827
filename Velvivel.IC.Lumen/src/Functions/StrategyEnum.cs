/*
 * Base for enum-like classes whose values are public static fields of the subclass's own type,
 * each with an integer prefix and an IModeBehaviour decoder. Values are looked up by prefix
 * through reflection, and equality, hashing and ordering all use the prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    abstract class StrategyEnum : IComparable
    {
        #region Members
        int Prefix { get; }

        internal IModeBehaviour DataFormat { get; }
        #endregion
        #region Constructor

        internal StrategyEnum()
        { }

        internal StrategyEnum(int prefix, IModeBehaviour dataFormat)
        {
            this.Prefix = prefix;
            this.DataFormat = dataFormat;
        }

        #endregion
        #region Methods for Collection
        /// <summary>
        /// Reads every public static field declared directly on T, not inherited ones, and yields
        /// those whose value is a T. The new T() only serves as the GetValue target, which static
        /// fields ignore, but it does require a parameterless constructor.
        /// </summary>
        private static IEnumerable<T> GetAll<T>() where T : StrategyEnum, new()
        {
            var type = typeof(T);
            var fields = type.GetFields(BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.Public);

            foreach (var info in fields)
            {
                var instance = new T();
                if (info.GetValue(instance) is T locatedValue)
                    yield return locatedValue;
            }
        }
        #endregion
        #region Public overrides
        public override bool Equals(object obj)
        {
            if (!(obj is StrategyEnum item))
                return false;

            // Two different subclasses with the same prefix are not equal, and null gives false.
            bool typeMatches = this.GetType().Equals(obj.GetType());
            bool prefixMatches = this.Prefix.Equals(item.Prefix);

            return typeMatches && prefixMatches;
        }

        public override int GetHashCode()
        {
            // The prefix alone is enough because equal objects always share a prefix.
            return this.Prefix.GetHashCode();
        }
        #endregion

        #region Methods

        internal static int AbsoluteDifference(StrategyEnum firstValue, StrategyEnum secondValue)
        {
            // For example, prefixes 3 and 7 give 4 in either order.
            return Math.Abs(firstValue.Prefix - secondValue.Prefix);
        }

        internal static T FromPrefix<T>(int prefix) where T : StrategyEnum, new()
        {
            return parse<T, int>(prefix, "prefix", item => item.Prefix == prefix);
        }

        private static T parse<T, TK>(TK value, string description, Func<T, bool> predicate) where T : StrategyEnum, new()
        {
            var allcollections = GetAll<T>();
            // When several fields share a prefix, the first one returned by reflection wins.
            var matchingItem = allcollections.FirstOrDefault(predicate);

            if (matchingItem is null)
            {
                var message = string.Format("'{0}' is not a valid {1} in {2}", value, description, typeof(T));
                throw new ApplicationException(message);
            }

            return matchingItem;
        }
 
        public int CompareTo(object other)
        {
            // A null or non-StrategyEnum argument throws instead of returning a value.
            return Prefix.CompareTo(((StrategyEnum) other).Prefix);
        }
        #endregion
    }
}
