/*
 * Turns a ContractBillingSchedule value into display text, with Adverb giving the "how often" form
 * ("Semi-Annually") and Adjective the descriptive form ("Semi-annual"). Both use the same switch
 * over the five named members and differ only in the strings for Annually and SemiAnnually.
 */
using System;

namespace evlalin
{
    public static class ContractBillingScheduleExtensions
    {
        public static String Adverb(this ContractBillingSchedule billingSchedule)
        {
            switch (billingSchedule)
            {
                case ContractBillingSchedule.None:
                    return "None";
                case ContractBillingSchedule.Annually:
                    return "Annually";
                case ContractBillingSchedule.SemiAnnually:
                    return "Semi-Annually";
                case ContractBillingSchedule.Quarterly:
                    return "Quarterly";
                case ContractBillingSchedule.Monthly:
                    return "Monthly";
                default:
                    // An enum variable can hold any integer through a cast, so a value outside the
                    // five named members lands here and raises ArgumentException instead of
                    // returning text.
                    throw new ArgumentException(String.Format("Unknown contract billing schedule type: {0}.", billingSchedule));
            }
        }

        public static String Adjective(this ContractBillingSchedule billingSchedule)
        {
            switch (billingSchedule)
            {
                case ContractBillingSchedule.None:
                    return "None";
                case ContractBillingSchedule.Annually:
                    return "Annual";
                case ContractBillingSchedule.SemiAnnually:
                    return "Semi-annual";
                case ContractBillingSchedule.Quarterly:
                    return "Quarterly";
                case ContractBillingSchedule.Monthly:
                    return "Monthly";
                default:
                    // Kept in step with Adverb, so a new enum member needs a case in both methods.
                    throw new ArgumentException(String.Format("Unknown contract billing schedule type: {0}.", billingSchedule));
            }
        }
    }
}
