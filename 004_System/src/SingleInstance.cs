/*
 * Reports whether another process already holds a mutex named after the entry assembly's full
 * name, which the static constructor creates and tries to own.
 */
using System;
using System.Reflection;
using System.Threading;

namespace System
{
    public static class SingleInstance
    {
        private static Mutex Mutex { get; set; }
        static SingleInstance()
        {
            Mutex = new Mutex(true, Assembly.GetEntryAssembly().GetName().FullName);
        }

        public static bool IsRunning()
        {
            if (Mutex.WaitOne(TimeSpan.Zero, true) == false)
            {
                return true;
            }
            else return false;
        }
    }
}
