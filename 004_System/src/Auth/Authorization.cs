/*
 * Abstract base for one payment authorization. It carries the request, the response and the
 * printing flags, and leaves setup, processing and receipt printing to subclasses.
 */
using System;

namespace Auth
{
    public abstract class Authorization : IDisposable
    {
        /// <summary>
        /// Public delegate field that nothing in this class invokes.
        /// </summary>
        public ShowProgressDelegate ShowProgress;

        public bool SuppressMerchantCopy { get; set; }

        public bool IsReprint { get; set; }

        public AuthRequest Request { get; set; }

        public AuthResponse Response { get; set; }


        public abstract void Setup(string pinpadProfile, int posTerminalID = 0);

        public abstract void Process();

        public abstract void Print();
        public abstract void Print(bool customerCopy, bool printStoreInfo);
        public abstract void PrintCustomerCopy(System.Printing.PrintJob job);

        public Authorization()
        {
        }

        public void Dispose()
        { /* not needed */ }
    }
}
