/*
 * An exception for a session token that is not accepted.
 */
using System;

namespace evlalin
{
    public class BadSessionTokenException : Exception
    {
        public BadSessionTokenException() : this("Bad session token.")
        {
        }

        public BadSessionTokenException(string message) : base(message)
        {
        }
    }
}
