using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// Money calculations.
    /// </summary>
    public static class CurrencyTools
    {
        /// <summary>
        /// Splits <paramref name="total"/> across <paramref name="items"/> in proportion to their weights (evenly when
        /// the weights add up to zero or less). Every item except the last gets a share rounded down to the cent and
        /// capped by what is left, and the last item takes the remainder, so the shares always add up to exactly
        /// <paramref name="total"/>. Example: 10.00 over weights 30, 30 and 30 gives 3.33, 3.33 and then 3.34.
        /// </summary>
        public static void Distribute<T>(decimal total, IEnumerable<T> items, Func<T, decimal> weight, Action<T, decimal> assign)
        {
            var list = items.ToList();
            if (list.Count == 0) { return; }

            decimal moneyToDistribute = total;
            decimal weightTotal = list.Sum(weight);
            decimal multiplier;

            for (int i = 0; i < list.Count - 1; ++i) {
                if (weightTotal > 0m) {
                    multiplier = weight(list[i]) / weightTotal;
                } else {
                    multiplier = (1.0m / list.Count);
                }

                decimal share = Math.Min((multiplier * total).RoundDown(0.01m), moneyToDistribute);
                assign(list[i], share);
                moneyToDistribute -= share;
            }

            assign(list[list.Count - 1], moneyToDistribute);
        }
    }
}
