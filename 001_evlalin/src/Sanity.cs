using System;
using System.Runtime.CompilerServices;

namespace evlalin
{
    /// <summary>
    /// Checks the invariants of a calculated object; the first one that does not hold throws.
    /// </summary>
    public class Sanity
    {
        private readonly object m_owner;

        public Sanity(object owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Throws when <paramref name="condition"/> is false; the message names the owner and the line of the check.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the condition is false.</exception>
        public void Check(Func<bool> condition, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
        {
            if (!condition())
                throw new InvalidOperationException($"Sanity check failed for {m_owner?.GetType().Name} at {System.IO.Path.GetFileName(file)}:{line}.");
        }

        /// <summary>
        /// Throws when an amount of money is not a whole number of cents.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the value has fractions of a cent.</exception>
        public void CheckMoney(decimal value, string name)
        {
            if (value != Math.Round(value, 2, MidpointRounding.AwayFromZero))
                throw new InvalidOperationException($"Sanity check failed for {m_owner?.GetType().Name}: {name} = {value} is not a whole number of cents.");
        }
    }
}
