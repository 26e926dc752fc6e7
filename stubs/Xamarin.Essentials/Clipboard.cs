// Stands in for Xamarin.Essentials.Clipboard: each text put on the clipboard is recorded in
// Clipboard.Texts (the last one is what the clipboard holds) and printed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        public static List<string> Texts { get; } = new List<string>();

        public static Task SetTextAsync(string text)
        {
            lock (Texts)
            {
                Texts.Add(text);
            }
            Console.WriteLine("[Clipboard] " + text);
            return Task.CompletedTask;
        }
    }
}
