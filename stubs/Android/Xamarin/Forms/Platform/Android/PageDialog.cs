// Stands in for the dialogs that Xamarin.Forms.Platform.Android shows for a page's DisplayAlert,
// DisplayActionSheet and DisplayPromptAsync. There is no screen: each dialog is printed and stays
// open until Answer is called (by whoever plays the user), and the answer goes back to the page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// A dialog that a page shows: an alert, an action sheet or a prompt.
    /// </summary>
    public sealed class PageDialog
    {
        static readonly object s_lock = new object();
        static readonly object s_subscriber = new object();
        static readonly List<PageDialog> s_open = new List<PageDialog>();
        static bool s_subscribed;

        readonly Func<string, bool> m_answer;

        PageDialog(string title, string message, IEnumerable<string> buttons, bool isPrompt, Func<string, bool> answer)
        {
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => b != null).ToArray();
            IsPrompt = isPrompt;
            m_answer = answer;
        }

        /// <summary>
        /// Raised (on the main thread) when a dialog is shown.
        /// </summary>
        public static event Action<PageDialog> Shown;

        /// <summary>
        /// The dialog on top: the first of those shown that is not answered yet, or null.
        /// </summary>
        public static PageDialog Current
        {
            get
            {
                lock (s_lock)
                {
                    return s_open.FirstOrDefault();
                }
            }
        }

        public string Title { get; }

        public string Message { get; }

        /// <summary>
        /// The buttons, in the order they are shown.
        /// </summary>
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>
        /// True for a prompt, which is answered with the text typed.
        /// </summary>
        public bool IsPrompt { get; }

        /// <summary>
        /// Closes the dialog with the user's answer: the text of the button tapped, or for a prompt
        /// the text typed; null is the Back key (cancels). An answer that the dialog doesn't offer
        /// throws ArgumentException and leaves it open.
        /// </summary>
        public void Answer(string answer)
        {
            lock (s_lock)
            {
                if (!s_open.Contains(this))
                    throw new InvalidOperationException("The dialog is closed.");
                if (!m_answer(answer))
                    throw new ArgumentException($"\"{answer}\" is none of: {string.Join(", ", Buttons)}", nameof(answer));
                s_open.Remove(this);
            }
        }

        public override string ToString()
        {
            return $"[{(IsPrompt ? "prompt" : "dialog")}] {Title}{(string.IsNullOrEmpty(Message) ? "" : ": " + Message)} ({string.Join(" | ", Buttons)})";
        }

        /// <summary>
        /// Starts showing the dialogs that pages ask for (once for the process).
        /// </summary>
        internal static void Subscribe()
        {
            lock (s_lock)
            {
                if (s_subscribed)
                    return;
                s_subscribed = true;
            }
            MessagingCenter.Subscribe<Page, AlertArguments>(s_subscriber, Page.AlertSignalName, (page, args) =>
                Show(new PageDialog(args.Title, args.Message, new[] { args.Accept, args.Cancel }, false, answer =>
                {
                    if (answer != null && answer != args.Accept && answer != args.Cancel)
                        return false;
                    Post(() => args.SetResult(answer != null && answer == args.Accept));
                    return true;
                })));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_subscriber, Page.ActionSheetSignalName, (page, args) =>
                Show(new PageDialog(args.Title, null, new[] { args.Destruction }.Concat(args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Cancel }), false, answer =>
                {
                    if (answer != null && answer != args.Destruction && answer != args.Cancel && !(args.Buttons ?? Enumerable.Empty<string>()).Contains(answer))
                        return false;
                    Post(() => args.SetResult(answer ?? args.Cancel));
                    return true;
                })));
            MessagingCenter.Subscribe<Page, PromptArguments>(s_subscriber, Page.PromptSignalName, (page, args) =>
                Show(new PageDialog(args.Title, args.Message, new[] { args.Accept, args.Cancel }, true, answer =>
                {
                    if (answer != null && args.MaxLength > 0 && answer.Length > args.MaxLength)
                        answer = answer.Substring(0, args.MaxLength);
                    Post(() => args.SetResult(answer));
                    return true;
                })));
        }

        static void Show(PageDialog dialog)
        {
            lock (s_lock)
            {
                s_open.Add(dialog);
            }
            Console.WriteLine(dialog);
            Shown?.Invoke(dialog);
        }

        static void Post(Action action)
        {
            new Handler(Looper.MainLooper).Post(action);
        }
    }
}
