// Stands in for Xamarin.Essentials.PhoneDialer: each number put in the dialer is recorded in
// PhoneDialer.Dialed and printed.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static List<string> Dialed { get; } = new List<string>();

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            lock (Dialed)
            {
                Dialed.Add(number);
            }
            Console.WriteLine("[PhoneDialer] dial " + number);
        }
    }
}
