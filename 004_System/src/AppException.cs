using System.Globalization;

namespace System
{
    /// <summary>
    /// An error meant for the user: Message is the text formatted with its parameters, and the
    /// parameters travel with it (XElementExtensions.SetError/CheckError).
    /// </summary>
    public class AppException : Exception
    {
        public object[] Parameters { get; private set; }

        public AppException(string message, params object[] parameters)
            : base(Culture.Translate(message, parameters))
        {
            Parameters = parameters;
        }
    }
}
