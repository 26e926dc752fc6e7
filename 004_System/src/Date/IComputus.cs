/*
 * Contract for a named calculation that returns a Date for a given unsigned year.
 */
namespace System.Date
{
    //
    // Computus Interface
    //
    public interface IComputus
    {
        //
        // Abstraction
        //
        string Name { get; }

        Date GetDate(
            uint year
            );
    }
}
