// Stands in for Acr.UserDialogs.UserDialogs: the dialogs of the running app. Each dialog is
// printed and recorded in Shown; a dialog waits for its answer, as for a user's tap, until the
// host (from its standard input) or a test gives one with Answer.
using System;
using System.Collections.Generic;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        private static IUserDialogs m_instance;
        private static readonly Channel<string> m_answers = Channel.CreateUnbounded<string>();

        public static IUserDialogs Instance
        {
            get { return m_instance ?? (m_instance = new UserDialogsImpl()); }
            set { m_instance = value; }
        }

        /// <summary>
        /// Called by the Android head with its activity (an Android type, so taken as object).
        /// The console dialogs need no window, so the activity is only checked to be there.
        /// </summary>
        public static void Init(object activity)
        {
            if (activity == null)
                throw new ArgumentNullException(nameof(activity));
            Instance = new UserDialogsImpl();
        }

        /// <summary>
        /// Every dialog shown, as "Kind: title: message", in order.
        /// </summary>
        public static List<string> Shown { get; } = new List<string>();

        /// <summary>
        /// Whether the loading indicator is up.
        /// </summary>
        public static bool IsLoading { get; internal set; }

        /// <summary>
        /// Queues the answer to the next dialog that waits for one: any text acknowledges an
        /// alert; a confirm is answered yes by its OK text, "yes", "y", "ok" or "true", and no by
        /// anything else.
        /// </summary>
        public static void Answer(string answer)
        {
            m_answers.Writer.TryWrite(answer ?? string.Empty);
        }

        internal static async Task<string> NextAnswer()
        {
            return await m_answers.Reader.ReadAsync();
        }

        internal static void Record(string kind, string title, string message)
        {
            var text = kind + ": " + (title ?? string.Empty) + ": " + message;
            lock (Shown)
            {
                Shown.Add(text);
            }
            Console.WriteLine("[Dialog] " + text);
        }
    }
}
