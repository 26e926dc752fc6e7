/*
 * The exception FirstOrFail throws for an empty sequence. The static FormatMessage builds the text
 * before the base constructor runs, treating a null member or file and a line of -1 as unknown.
 * The raw caller values are also kept in read-only properties.
 */
namespace System
{
    public class FirstOrFailException : Exception
    {
        private static string FormatMessage(int callerLineNumber, string callerMemberName, string callerFilePath)
        {
            string invokerMessage;
            if (callerMemberName != null)
                invokerMessage = $"invoked by `{callerMemberName}'";
            else
                invokerMessage = "(invoking method unknown)";

            string locationMessage;
            if (callerLineNumber != -1 && callerFilePath != null)
                locationMessage = $"@ {callerFilePath}:{callerLineNumber}";
            else if (callerLineNumber != -1)
                locationMessage = $"@ <unknown-file>:{callerLineNumber}";
            else if (callerFilePath != null)
                locationMessage = $"in {callerFilePath} (line number unknown)";
            else
                locationMessage = $"(exact location unknown)";

            return $"no first element in enumerable: {invokerMessage} {locationMessage}";
        }

        public int CallerLineNumber { get; private set; }
        public string CallerMemberName { get; private set; }
        public string CallerFilePath { get; private set; }

        public FirstOrFailException(int callerLineNumber, string callerMemberName, string callerFilePath)
            : base(FormatMessage(callerLineNumber, callerMemberName, callerFilePath))
        {
            CallerLineNumber = callerLineNumber;
            CallerMemberName = callerMemberName;
            CallerFilePath = callerFilePath;
        }
    }
}
