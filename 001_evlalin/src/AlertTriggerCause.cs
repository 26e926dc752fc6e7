/*
 * Provides a closed set of named alert trigger causes. The constructor is private, so only Updated
 * and Expired exist, and Parse/TryParse map a name back to one of them.
 */
using System.Collections.Generic;

namespace evlalin
{
    public class AlertTriggerCause
    {
        public static bool TryParse(string str, out AlertTriggerCause outAlertTriggerCause)
        {
            // The match ignores case and uses ordinal rules, so "expired" yields Expired. A null
            // or unknown string gives false and null.
            foreach (var ActionType in Values)
            {
                if (ActionType.Name.Equals(str, System.StringComparison.OrdinalIgnoreCase))
                {
                    outAlertTriggerCause = ActionType;
                    return true;
                }
            }
            outAlertTriggerCause = null;
            return false;
        }

        public static AlertTriggerCause Parse(string str)
        {
            if (TryParse(str, out var outAlertTriggerCause))
            {
                return outAlertTriggerCause;
            }
            throw new System.ArgumentException("Cannot parse the input string as an AlertTriggerCause.", nameof(str));
        }

        /// <summary>
        /// A null cause converts to a null string rather than throwing.
        /// </summary>
        public static implicit operator string(AlertTriggerCause cause) => cause?.ToString();
        
        public string Name { get; }

        public static AlertTriggerCause Updated { get; } = new AlertTriggerCause("Updated");
        public static AlertTriggerCause Expired { get; } = new AlertTriggerCause("Expired");

        private AlertTriggerCause(string name)
        {
            Name = name ?? throw new System.ArgumentNullException(nameof(name));
        }

        /// <summary>
        /// Static initializers run in textual order, so Updated and Expired are already set here.
        /// Moving this above them would fill Values with nulls.
        /// </summary>
        public static IEnumerable<AlertTriggerCause> Values = new[]
        {
            Updated,
            Expired,
        };

        public override string ToString()
        {
            return Name;
        }
    }
}
