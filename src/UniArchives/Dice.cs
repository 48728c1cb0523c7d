/*
 * Builds dice that map a number in [0, 1) to a result: from a function, from weighted sides with a
 * fallback, or as a boolean that is true with probability p. Roll feeds a dice
 * UnityEngine.Random.value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UniArchives
{
    public static class Dice
    {
        class FuncDice<T> : IDice<T>
        {
            public Func<double, T> roll;

            public T Roll(double random)
            {
                return roll(random);
            }
        }

        public static IDice<T> Create<T>(Func<double, T> roll)
        {
            return new FuncDice<T> { roll = roll };
        }

        /// <summary>
        /// Sides take consecutive slices of [0, 1) by weight; a roll past their total gives the
        /// fallback value.
        /// </summary>
        public static IDice<T> Create<T>(IEnumerable<IDiceSide<T>> sides, T fallback)
        {
            // The sides are copied into a list once, so the given sequence is not enumerated again
            // on every roll.
            var list = sides.ToList();
            return Create<T>(random => {
                foreach (var side in list) {
                    // With weights 0.5 and 0.3, a random of 0.6 misses the first side, drops to
                    // 0.1 and hits the second; 0.85 drops to 0.35 and reaches the fallback.
                    if (random < side.weight)
                        return side.value;
                    random -= side.weight;
                }
                return fallback;
            });
        }

        /// <summary>
        /// True with probability p.
        /// </summary>
        public static IDice<bool> Boolean(double p)
        {
            return Create<bool>(random => random < p);
        }

        public static T Roll<T>(IDice<T> dice)
        {
            // Random.value can be exactly 1, which misses every side when the weights total 1 and
            // so gives the fallback.
            return dice.Roll(UnityEngine.Random.value);
        }
    }
}
