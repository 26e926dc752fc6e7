/*
 * Keeps a contract revision's software and hardware warranty and contract date ranges consistent
 * and pushes edits down to the revision's items. At construction the manager copies the eight
 * dates from Revision.Revision into its own properties. PropagateChanges then repairs the live
 * revision dates by comparing them with that copy. It gives the new values to each item whose date
 * still equals the copied value, and finally copies the dates again. That copy is the shared state
 * that shows which side was edited and which items still follow the revision, so it must only be
 * refreshed after the items are updated.
 */
using System;

namespace evlalin
{
    public class ContractDateRangeManager
    {
        public ContractRevision Revision { get; }
        
        /// <summary>
        /// These eight properties hold the dates as last loaded, not the live ones, so comparing
        /// them with Revision.Revision shows what changed since the last load.
        /// </summary>
        public DateTime? SWWarrantyStartDate { get; private set; }
        public DateTime? SWWarrantyEndDate { get; private set; }
        public DateTime? HWWarrantyStartDate { get; private set; }
        public DateTime? HWWarrantyEndDate { get; private set; }
        public DateTime? SWContractStartDate { get; private set; }
        public DateTime? SWContractEndDate { get; private set; }
        public DateTime? HWContractStartDate { get; private set; }
        public DateTime? HWContractEndDate { get; private set; }

        /// <summary>
        /// Monitor locks are reentrant, so a nested PropagateChanges on the same thread during a
        /// fix pass gets past the lock; these flags make that nested call only request another pass
        /// instead of recursing.
        /// </summary>
        private bool AdjustingIncongruencies = false;
        private bool ReadjustIncongruencies = false;
        
        public ContractDateRangeManager(ContractRevision revision)
        {
            Revision = revision
                ?? throw new ArgumentNullException(nameof(revision));
            // Loading here gives the first PropagateChanges a baseline to compare the edited
            // revision against.
            LoadPropertiesFromRevision();
        }
        
        /// <summary>
        /// Called at construction and at the end of each propagation to refresh the baseline.
        /// </summary>
        private void LoadPropertiesFromRevision()
        {
            //Load the items from the revisions.
            SWWarrantyStartDate = Revision.Revision.SWWarrantyStartDate;
            SWWarrantyEndDate = Revision.Revision.SWWarrantyEndDate;
            HWWarrantyStartDate = Revision.Revision.HWWarrantyStartDate;
            HWWarrantyEndDate = Revision.Revision.HWWarrantyEndDate;
            SWContractStartDate = Revision.Revision.SWContractStartDate;
            SWContractEndDate = Revision.Revision.SWContractEndDate;
            HWContractStartDate = Revision.Revision.HWContractStartDate;
            HWContractEndDate = Revision.Revision.HWContractEndDate;
        }

        public void PropagateChanges()
        {
            // Serializes propagation across threads, because the fix and item passes both read and
            // write the shared baseline.
            lock (this)
            {
                if (AdjustingIncongruencies)
                {
                    ReadjustIncongruencies = true;
                    return;
                }
                else
                {
                    // Repeats the fix pass until one finishes without a nested call having asked
                    // for a readjustment.
                    do
                    {
                        ReadjustIncongruencies = false;
                        AdjustingIncongruencies = true;
                        FixIncongruencies();
                        AdjustingIncongruencies = false;
                    }
                    while (ReadjustIncongruencies);
                }
                
                //Update items.
                foreach (eContractItem item in Revision.ItemEntities)
                {
                    // Must run before LoadPropertiesFromRevision, since items are matched against
                    // the old baseline values.
                    PropagateChangesToItem(item);
                }

                //Lastly, update our copies. This shouldn't be necessary,
                //But doesn't hurt to ensure it's up-to-date.
                LoadPropertiesFromRevision();
            }
        }

        private void FixIncongruencies()
        {
            //First, switch any starts that occur after ends.
            if (Revision.Revision.SWWarrantyStartDate > Revision.Revision.SWWarrantyEndDate)
            {
                var temp = Revision.Revision.SWWarrantyStartDate;
                Revision.Revision.SWWarrantyStartDate = Revision.Revision.SWWarrantyEndDate;
                Revision.Revision.SWWarrantyEndDate = temp;
            }

            if (Revision.Revision.SWContractStartDate > Revision.Revision.SWContractEndDate)
            {
                var temp = Revision.Revision.SWContractStartDate;
                Revision.Revision.SWContractStartDate = Revision.Revision.SWContractEndDate;
                Revision.Revision.SWContractEndDate = temp;
            }

            if (Revision.Revision.HWWarrantyStartDate > Revision.Revision.HWWarrantyEndDate)
            {
                var temp = Revision.Revision.HWWarrantyStartDate;
                Revision.Revision.HWWarrantyStartDate = Revision.Revision.HWWarrantyEndDate;
                Revision.Revision.HWWarrantyEndDate = temp;
            }

            if (Revision.Revision.HWContractStartDate > Revision.Revision.HWContractEndDate)
            {
                var temp = Revision.Revision.HWContractStartDate;
                Revision.Revision.HWContractStartDate = Revision.Revision.HWContractEndDate;
                Revision.Revision.HWContractEndDate = temp;
            }

            //Now, ensure the contract immediately follows the end of a warranty.
            //For each of the cases below, keep the date the user has changed and adjust the other one.
            if (Revision.Revision.SWWarrantyEndDate != null
                && Revision.Revision.SWContractStartDate != null
                && Revision.Revision.SWWarrantyEndDate.Value.AddDays(1) != Revision.Revision.SWContractStartDate.Value)
            {
                // If the live warranty end still equals the baseline, the contract start must be
                // the edited date, so the warranty end moves to the day before it. Otherwise the
                // contract start moves to the day after the warranty end. For example, with a
                // baseline warranty end on the 30th and a contract start edited to the 5th, the
                // warranty end becomes the 4th. If both were edited, the warranty end wins.
                if (Revision.Revision.SWWarrantyEndDate == SWWarrantyEndDate)
                {
                    Revision.Revision.SWWarrantyEndDate = Revision.Revision.SWContractStartDate?.AddDays(-1);
                }
                else
                {
                    Revision.Revision.SWContractStartDate = Revision.Revision.SWWarrantyEndDate?.AddDays(1);
                }
            }

            if (Revision.Revision.HWWarrantyEndDate != null
                && Revision.Revision.HWContractStartDate != null
                && Revision.Revision.HWWarrantyEndDate.Value.AddDays(1) != Revision.Revision.HWContractStartDate.Value)
            {
                // Same rule as the software pair, applied to the hardware warranty end and
                // contract start.
                if (Revision.Revision.HWWarrantyEndDate == HWWarrantyEndDate)
                {
                    Revision.Revision.HWWarrantyEndDate = Revision.Revision.HWContractStartDate?.AddDays(-1);
                }
                else
                {
                    Revision.Revision.HWContractStartDate = Revision.Revision.HWWarrantyEndDate?.AddDays(1);
                }
            }
        }

        private void PropagateChangesToItem(eContractItem item)
        {
            // The type is kept as a string, so an item whose value does not parse, including null,
            // keeps its dates unchanged.
            if (!Enum.TryParse<HardwareOrSoftware>(item.HardwareOrSoftware, out var type))
            {
                //Don't error out here as this is just for propagating values,
                //And it's not crucial.
                return;
            }

            // Any parsed value other than these two also leaves the item untouched.
            if (type == HardwareOrSoftware.Software)
            {
                PropagateChangesToSoftwareItem(item);
            }
            else if (type == HardwareOrSoftware.Hardware)
            {
                PropagateChangesToHardwareItem(item);
            }
        }

        private void PropagateChangesToSoftwareItem(eContractItem item)
        {
            // Only dates still equal to the old revision value are overwritten, so a date set on
            // the item itself is kept; a null item date matches a null baseline and takes the new
            // revision value.
            if (item.WarrantyStartDate == SWWarrantyStartDate)
            {
                item.WarrantyStartDate = Revision.Revision.SWWarrantyStartDate;
            }
            if (item.WarrantyEndDate == SWWarrantyEndDate)
            {
                item.WarrantyEndDate = Revision.Revision.SWWarrantyEndDate;
            }
            if (item.ContractStartDate == SWContractStartDate)
            {
                item.ContractStartDate = Revision.Revision.SWContractStartDate;
            }
            if (item.ContractEndDate == SWContractEndDate)
            {
                item.ContractEndDate = Revision.Revision.SWContractEndDate;
            }
        }

        /// <summary>
        /// Mirrors the software method but matches and copies the hardware dates.
        /// </summary>
        private void PropagateChangesToHardwareItem(eContractItem item)
        {
            if (item.WarrantyStartDate == HWWarrantyStartDate)
            {
                item.WarrantyStartDate = Revision.Revision.HWWarrantyStartDate;
            }
            if (item.WarrantyEndDate == HWWarrantyEndDate)
            {
                item.WarrantyEndDate = Revision.Revision.HWWarrantyEndDate;
            }
            if (item.ContractStartDate == HWContractStartDate)
            {
                item.ContractStartDate = Revision.Revision.HWContractStartDate;
            }
            if (item.ContractEndDate == HWContractEndDate)
            {
                item.ContractEndDate = Revision.Revision.HWContractEndDate;
            }
        }
    }
}
