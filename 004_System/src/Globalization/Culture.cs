/*
 * Keeps a static registry of per-culture message sets, keyed by culture name, and translates
 * messages through the current culture's set. The static constructor starts with an empty registry
 * and "en-US" as the current name. Load fills the registry, and GetCulture falls back to an
 * "en-US" entry, creating an empty one if none exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace System.Globalization
{
    public static class Culture
    {
        public static Dictionary<string, CultureMessages> Cultures { get; private set; }

        public static bool IsModified { get; set; }

        static Culture()
        {
            Cultures = new Dictionary<string, CultureMessages>();
            SetCulture("en-US");
        }

        public static void Load(string name, string[] messages)
        {
            var cm = new CultureMessages(new CultureInfo(name));
            cm.Load(messages);
            // Dictionary.Add throws if a culture with that name has already been loaded.
            Cultures.Add(name, cm);
        }

        public static string Translate(string msg, params object[] parameters)
        {
            // With nothing loaded, the message is only formatted. Once GetCulture's fallback has
            // added "en-US", this branch is no longer taken.
            if (Cultures.Count == 0)
            {
                return String.Format(msg, parameters);
            }
            else
            {
                return GetCulture(CurrentCultureName).Translate(msg, parameters);
            }
        }

        public static CultureMessages GetCulture(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                name = CultureInfo.CurrentUICulture.Name;
            }

            if (Cultures.ContainsKey(name))
            {
                return Cultures[name];
            }
            else
            {
                if (!Cultures.ContainsKey("en-US"))
                {
                    var ci = new CultureInfo("en-US");
                    Cultures.Add(ci.Name, new CultureMessages(ci));
                }
                return Cultures["en-US"];
            }
        }

        public static string CurrentCultureName { get; private set; }

        public static void SetCulture(string name)
        {
            CurrentCultureName = name;
        }
    }
}
