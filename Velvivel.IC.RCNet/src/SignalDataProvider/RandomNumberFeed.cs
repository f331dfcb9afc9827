using System;
using System.Globalization;

namespace Velvivel.IC.RCNet.SignalDataProvider
{
    internal class RandomNumberFeed : ITextLineFeed
    {
        private readonly double minValue;
        private readonly double maxValue;
        private Random randomNumber;

        /// <summary>
        /// Creates a feed of random numbers within the given range
        /// of minValue and maxValue.
        /// </summary>
        /// <param name="minValue">Minimal number</param>
        /// <param name="maxValue">Maximal number</param>
        public RandomNumberFeed(double minValue, double maxValue)
        {
            this.maxValue = maxValue;
            this.minValue = minValue;
            this.randomNumber = new Random((int)DateTime.Now.Ticks);

        }

        public string NextLine()
        {
            // NextDouble lies in [0, 1), so results fall in [minValue, maxValue); e.g. 0.5 with 2
            // and 5 gives "3.5". The invariant culture always writes '.' as the decimal separator.
            return (this.randomNumber.NextDouble() * (this.maxValue - this.minValue) + this.minValue).ToString(CultureInfo.InvariantCulture);
        }

        public void Reset()
        {
            // A new generator is reseeded from the clock, so feeds created within the same tick
            // repeat the same sequence.
            this.randomNumber = new Random((int)DateTime.Now.Ticks);
        }
    }
}
