/*
 * Exception type carrying a message, optionally wrapping the exception that caused it.
 */
using System;

namespace evlalin
{
    public class HttpAccessException : Exception
    {
        public HttpAccessException(string message) : base(message)
        {

        }
        /// <summary>
        /// Passing the cause to the base constructor exposes it as InnerException.
        /// </summary>
        public HttpAccessException(string message, Exception exception) : base(message, exception)
        {

        }
    }
}
