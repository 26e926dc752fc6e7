/*
 * Adapts an IComputus to the Date interface by recomputing the feast's calendar date for whatever
 * year is asked.
 */
using System.Date.Computes;

namespace System.Date
{
    public class ComputusDate : Date
    {
        public IComputus Computus { get; private set; }

        public ComputusDate(IComputus computus)
        {
            this.Computus = computus ?? throw new ArgumentNullException("computus");
        }

        public override Boolean Exists(UInt32 year)
        {
            return true;
        }

        public override Boolean Matches(DateTime dateTime)
        {
            // Computes the date for dateTime's own year, then lets that Date compare it.
            return Computus.GetDate((UInt32)dateTime.Year).Matches(dateTime);
        }

        public override string ToString() { return Computus.Name; }

        protected override DateTime InstantiateImpl(UInt32 year, DateTimeKind dateTimeKind)
        {
            // Instantiate on the computed date runs its own existence check for the year.
            return Computus.GetDate(year).Instantiate(year, dateTimeKind);
        }
    }
}
