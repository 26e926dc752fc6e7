/*
 * Exception that carries only a message, with no inner exception or extra data.
 */
namespace evlalin
{
    using System;

    public class SearchException
        : Exception
    {
        public SearchException(string message)
            :base(message)
        {
        }
    }
}
