namespace System
{
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Text;

    public static class ExceptionExtensions
    {
        /// <summary>
        /// Each inner exception is indented one more tab than its outer one, so nesting shows in
        /// the trace output.
        /// </summary>
        public static void Log(this Exception ex)
        {
            var sb = new StringBuilder();
            var indent = "";
            while (ex != null)
            {
                sb.AppendLine(indent + ex.Message);
                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    // Splitting on both newline characters with RemoveEmptyEntries drops the blank
                    // pieces that "\r\n" would leave.
                    var items = ex.StackTrace.Split(System.Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in items)
                    {
                        sb.AppendLine(indent + item);
                    }
                }
                indent += "\t";
                ex = ex.InnerException;
            }
            Trace.WriteLine(sb.ToString());
        }


        /// <summary>
        /// Returns the deepest exception in the call chain. This item is most 
        /// likely the most informative message/root cause.
        /// Note: Don't use if you are looking for innermost execption for 
        /// compilation errors which dont have message.
        /// </summary>
        public static Exception GetInnerException(this Exception ex)
        {
            // A null ex throws NullReferenceException here; an exception with no inner one returns
            // itself.
            var innerException = ex;
            while (innerException.InnerException != null)
            {
                innerException = innerException.InnerException;
            }
            return innerException;
        }

        public static string GetDescription(this Exception ex)
        {
            return ex.GetInnerException().Message;
        }


        /// <summary>
        /// Retrieves the full text of the passed in exception, includig all inner-exceptions.
        /// </summary>
        /// <param name="exception">Exception for which the full message will be returned.</param>
        /// <returns>String containing the full text of the exception and its nested inner-exceptions.</returns>
        public static string GetFullText(this Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));

            var messages = new List<string>();
            var inner = exception;

            // Lists the outermost exception first, then each inner one, separated by
            // blank-line-free CRLF joins.
            do
            {
                messages.Add(string.Format("{0}: {1}\r\n{2}", inner.GetType().FullName, inner.Message, inner.StackTrace));
                inner = inner.InnerException;
            }
            while (inner != null);

            return string.Join("\r\n", messages);
        }

    }
}
