using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// A ContractGroup effectively is a bundle of contracts sharing the same business (and therefore the same address, etc.). This is generally what corresponds to a typical
    /// lease agreement, with both hardware and software aspects, etc.
    /// CG consists of a header (eContractGroup), detail (eContractGroupDetail), and an optionally loaded list of contract objects (Contract).
    /// </summary>
    public class ContractGroup : AccessObject<eContractGroup>
    {
        public const string ContractGroupDescriptorPrefix = "CONTRACT-GROUP";

        private ObservableCollection<Contract> _Contracts;

        //
        // Properties
        //

        /// <summary>
        /// Displays the internal ID for this Contract Group.
        /// This ID is generally the ContractGroupID stored in the database.
        /// New objects are assigned a temporary negative ContractGroupId (ID) value.
        /// </summary>
        public int ContractGroupId { get; private set; }

        /// <summary>
        /// List of detail rows for this Contract Group,
        /// which identify the contracts included in the group.
        /// This property will be loaded with the group.
        /// </summary>
        public DbList<eContractGroupDetail> Details { get; private set; }
        
        /// <summary>
        /// List of Contracts that belong to this Contract Group via the Contract Group Details.
        /// This property isn't automatically instantiated when this object is loaded.
        /// For efficiency, it must be directly instantiated by calling LoadContracts. LoadContracts
        /// can be called again to refresh this Contract Group's Contract list.
        /// </summary>
        public ReadOnlyObservableCollection<Contract> Contracts
        {
            // Returns a new read-only wrapper on each call, over the live collection, so later
            // loads and removals show through an earlier wrapper; null means LoadContracts has not
            // run.
            get { return _Contracts != null ? new ReadOnlyObservableCollection<Contract>(_Contracts) : null; }
        }

        //
        // Constructors
        //

        public ContractGroup(Access access)
            : base(access)
        {
            // A negative ID marks a group that has not been saved yet; UnloadImpl puts it back to
            // -1.
            ContractGroupId = -1;
        }


        //
        // AccessObject Properties
        //
        
        public override int Id
        {
            get { return ContractGroupId; }
            protected set { ContractGroupId = value; }
        }

        public override string IdName
        {
            get { return "ContractGroupID"; }
        }

        public override string ResourceDescriptorPrefix
        {
            get { return ContractGroupDescriptorPrefix; }
        }

        protected override string ObjectName
        {
            get { return "Contract Group"; }
        }

        //
        // AccessObject Methods
        //

        protected override void CreateImpl()
        {
            // The header is stamped with the temporary negative ID here; SaveHeader and
            // SaveDetailsImpl copy the current ID onto the header and details again before saving.
            Header.ContractGroupID = ContractGroupId;
            Header.ContractGroupName = "New Contract Group";
            Header.ContractGroupDisplayNumber = null;
            Header.CreatedTime = DateTime.UtcNow;
            Header.CreatingUserID = Access.UserId;
            // A new group starts with an empty detail list rather than null, so the contract
            // methods that need Details work on it straight away.
            Details = new DbList<eContractGroupDetail>();
        }

        protected override void UnloadImpl()
        {
            // _Contracts is left as it is; call UnloadContracts to drop the loaded contracts as
            // well.
            ContractGroupId = -1;
            Details = null;
        }

        protected override Query[][] GetLoadQueries(int id)
        {
            // One multi-query fetches the header and its detail rows together, so LoadImpl can
            // take both from the same list group.
            return new[]
            {
                Query.NewMulti<eContractGroup, eContractGroupDetail>
                (
                    "WHERE [ContractGroupID] = {0}", id
                ),
            };
        }

        protected override Task LoadImpl(int id, DbListGroup listGroup)
        {
            ContractGroupId = id;

            // The header must come first: it throws if no header row exists, before any details
            // are taken.
            LoadHeaderImpl(listGroup);
            LoadDetailsImpl(listGroup);

            return Task.CompletedTask;
        }

        protected override Task SaveImpl(DbListGroup listGroup)
        {
            SaveDetailsImpl(listGroup);

            return Task.CompletedTask;
        }

        protected override void BindToChangeGroupImpl()
        {
            // Only Details is attached here; loaded contracts are not part of the change group and
            // must be saved through SaveContracts.
            AttachToChangeGroup(Details);
        }

        //
        // Public Methods
        //

        /// <summary>
        /// Loads the list of Contracts associated with this Contract Group (via Contract Group Details).
        /// Requires a valid Contract Group ID (so the Header and Details should be loaded too).
        /// Populates the Contract Group's Contracts list.
        /// </summary>
        public async Task LoadContracts()
        {
            AssertLoaded();

            if (Details == null) throw new InvalidOperationException("Details not loaded.");

            // Every contract is reloaded from the database, so unsaved changes on contracts
            // already in the list are lost. Sorting by ContractId keeps the order stable.
            var contracts = await Contract.LoadMultipleContractsFromContractGroupID(Access, ContractGroupId);
            _Contracts = new ObservableCollection<Contract>();
            foreach (var c in contracts.OrderBy(cvr => cvr.ContractId)) _Contracts.Add(c);
        }

        /// <summary>
        /// Loads the list of NEW Contracts associated with this Contract Group (via Contract Group Details).
        /// That is, it loads any Contracts listed in the Details which aren't in the Contract Group's Contracts list yet.
        /// Requires a valid Contract Group ID (so the Header and Details should be loaded too).
        /// If the Contracts list hasn't been populated yet, all Contracts are loaded.
        /// Populates Contract Group's Contracts list with any NEW.
        /// </summary>
        public async Task LoadNewContracts()
        {
            AssertLoaded();

            if (Details == null) throw new InvalidOperationException("Details not loaded.");

            if (_Contracts == null)
            {
                await LoadContracts();
                return;
            }

            // Distinct keeps a contract listed twice in Details from being loaded twice. Contracts
            // already in the list are not refreshed.
            var contractIDs = Details.Select(dtl => dtl.ContractID).Distinct().Except(_Contracts.Select(c => c.ContractId));
            if (contractIDs.Any())
            {
                var newContracts = await Contract.LoadMultipleContracts(Access, contractIDs);
                // New contracts are sorted among themselves and added at the end, so after
                // repeated calls the whole list may not be in ID order.
                foreach (var c in newContracts.OrderBy(cvr => cvr.ContractId)) _Contracts.Add(c);
            }
        }


        /// <summary>
        /// Unloads the Contracts associated with this Contract Group that aren't still associated any longer.
        /// That is, it unloads only the *old* Contracts that are no longer listed in the Details, removing them from the Contract Group's Contracts list.
        /// Requires a valid Contract Group ID (so the Header and Details should be loaded too).
        /// If the Contracts list is empty or not loaded, it is unloaded entirely.
        /// Unloads any old Contracts from the Contract Group's Contracts list.
        /// </summary>
        public void UnloadOldContracts()
        {
            AssertLoaded();

            if (Details == null) throw new InvalidOperationException("Details not loaded.");

            // An empty list is set to null here, so afterwards Contracts reads as not loaded.
            if ((_Contracts?.Count ?? 0) == 0)
            {
                UnloadContracts();
                return;
            }

            // toRemove is a lazy query. It is evaluated again for each contract that RemoveIf
            // tests.
            var toRemove = _Contracts.Select(c => c.ContractId).Except(Details.Select(dtl => dtl.ContractID));
            if (toRemove.Any())
            {
                _Contracts.RemoveIf(c => toRemove.Any(contractId => c.ContractId == contractId));
            }
        }

        /// <summary>
        /// Saves _Contracts (list of Contracts).
        /// Requires a valid Contract Group ID (so the Header and Details should be loaded too).
        /// Requires the Contracts list to be loaded.
        /// </summary>
        public async Task SaveContracts()
        {
            AssertLoaded();

            if (Details == null) throw new InvalidOperationException("Details not loaded.");
            if (Contracts == null) throw new InvalidOperationException("Contracts not loaded.");

            await Contract.SaveMultipleContracts(Contracts);
        }

        /// <summary>
        /// Updates this Contract Group's RenewedTime, but only if it hasn't been renewed yet and all of its contracts are renewed.
        /// </summary>
        /// <returns>true if the group's renewed time was actually changed; otherwise false.</returns>
        public bool UpdateContractGroupRenewedTime()
        {
            // Null and DateTime.MinValue both mean not renewed; once a time is set it is never
            // overwritten.
            if (Header.RenewedTime != null && Header.RenewedTime != DateTime.MinValue) return false;

            // if any contracts within this contract group still aren't indicated as renewed, the contract group isn't renewed.
            if (Contracts.Where(m => m.Header.ContractRenewedTime == null || m.Header.ContractRenewedTime == DateTime.MinValue).Count() > 0) return false;

            Header.RenewedTime = DateTime.UtcNow;

            return true;
        }

        public void UnloadContracts()
        {
            _Contracts = null;
        }

        /// <summary>
        /// Locks the resources in _Contracts (_Contracts must be loaded).
        /// </summary>
        public async Task LockContracts()
        {
            AssertLoaded();
            if (_Contracts == null) throw new InvalidOperationException("Contracts not loaded.");
            // An empty list returns without calling the lock service.
            if (_Contracts.Count == 0) return;

            LockResult result = await Access.LockMultipleResources(_Contracts.Select(c => c.ResourceDescriptor));

            // The failure exception looks up each lock holder's user name so it can show who holds
            // the lock; the lookup gives null for an unknown user.
            if (!result.Successful)
                throw await LockAcquisitionFailureException.CreateAsync(
                    result, async userId => (await Access.Read<eUser>("*", "[UserID] = {0}", "", userId))?.FirstOrDefault()?.UserName);
        }

        /// <summary>
        /// Unlocks the resources in _Contracts (_Contracts must be loaded).
        /// </summary>
        public async Task UnlockContracts()
        {
            AssertLoaded();
            if (_Contracts == null) throw new InvalidOperationException("Contracts not loaded.");
            if (_Contracts.Count == 0) return;

            await Access.ReleaseMultipleResourceLocks(_Contracts.Select(c => c.ResourceDescriptor));
        }

        /// <summary>
        /// Returns a collection of the latest Contract Revisions of this Contract Group's Contracts.
        /// </summary>
        public IEnumerable<ContractRevision> CurrentRevisions
        {
            get
            {
                AssertLoaded();
                if (_Contracts == null) throw new InvalidOperationException("Contracts not loaded.");
                // ToArray takes a snapshot, so later changes to the list do not change a result
                // already returned.
                return _Contracts.Select(c => c.GetCurrentRevision()).ToArray();
            }
        }

        public ContractGroupTotals GetTotals()
        {
            AssertLoaded();
            if (_Contracts == null) throw new InvalidOperationException("Contracts not loaded.");
            
            ContractGroupTotals ret = new ContractGroupTotals();

            // Cross Contract
            foreach (Contract c in _Contracts)
            {
                ContractRevision currentRevision = c.GetCurrentRevision();

                ret.Total += currentRevision.Revision.Total;
                ret.TotalBeforeDiscount += currentRevision.Revision.TotalBeforeDiscount;
                ret.TotalBeforeTax += currentRevision.Revision.TotalBeforeTax;
                ret.TotalDiscount += currentRevision.Revision.TotalDiscount;
                // Adds the largest scheduled payment of each contract, not the sum of its
                // payments.
                ret.TotalSchedulePayments += currentRevision.ScheduledPayments.Maximum(sp => sp.Amount);
                ret.TotalSchedulePaymentsBeforeTax += getTotalSchedulePaymentBeforeTax(currentRevision);
                
                // Per Contract
                foreach(ContractSection cs in currentRevision.Sections)
                {
                    // Sections with any tag other than exactly "Software" or "Hardware" add
                    // nothing to the section or province totals; they still count in the revision
                    // totals above.
                    switch(cs.Section.MetaTag)
                    {
                        case "Software":
                            ret.AddSectionTotal(HardwareOrSoftware.Software, cs.Section.Total);
                            addProvinceSectionTotal(ret, HardwareOrSoftware.Software, cs);
                            break;

                        case "Hardware":
                            ret.AddSectionTotal(HardwareOrSoftware.Hardware, cs.Section.Total);
                            addProvinceSectionTotal(ret, HardwareOrSoftware.Hardware, cs);
                            break;
                    }
                }

                foreach (eContractTax t in currentRevision.Taxes)
                {
                    // Taxes with the same TaxID from different contracts are merged into one
                    // entry.
                    ret.AddTaxTotal(t.TaxID, t.TaxAmount, t.TaxRate);
                }
            }

            return ret;
        }

        private void addProvinceSectionTotal (ContractGroupTotals ret, HardwareOrSoftware hardwareOrSoftware, ContractSection contractSection)
        {
            // for every section add the amount total to a total for that Province.
            string province = contractSection.ContractRevision.Contract.Store.Province;
            decimal amount = contractSection.Section.Total;

            if (hardwareOrSoftware == HardwareOrSoftware.Hardware)
            {
                var hwProv = ret.HWSectionProvTotals.Where(m => m.Province == province).FirstOrDefault();
                if (hwProv == null)
                {
                    ret.HWSectionProvTotals.Add(new ContractGroupSectionProvTotal() { Province = province, ProvTotal = amount });
                }
                else
                {
                    hwProv.ProvTotal += amount;
                }
            }
            else
            {
                var swProv = ret.SWSectionProvTotals.Where(m => m.Province == province).FirstOrDefault();
                if (swProv == null)
                {
                    ret.SWSectionProvTotals.Add(new ContractGroupSectionProvTotal() { Province = province, ProvTotal = amount });
                }
                else
                {
                    swProv.ProvTotal += amount;
                }
            }
        }

        private decimal getTotalSchedulePaymentBeforeTax(ContractRevision revision)
        {
            // Uses the earlier of the hardware and software start dates. If the software date is
            // null, the hardware date is used. If both are null, DateTime.MinValue is used. The
            // end date takes the later of the two ends in the same way.
            DateTime contractStartDate = (revision.Revision.HWContractStartDate < revision.Revision.SWContractStartDate || revision.Revision.SWContractStartDate == null) ? revision.Revision.HWContractStartDate.GetValueOrDefault() : revision.Revision.SWContractStartDate.GetValueOrDefault();
            DateTime contractEndDate = (revision.Revision.HWContractEndDate > revision.Revision.SWContractEndDate || revision.Revision.SWContractEndDate == null) ? revision.Revision.HWContractEndDate.GetValueOrDefault() : revision.Revision.SWContractEndDate.GetValueOrDefault();
            IEnumerable<DateTime> scheduledPaymentDates = ContractTools.GetScheduledPaymentDates(revision.BillingSchedule, contractStartDate, contractEndDate, revision.Contract.ContractId);            
            // Rounds each payment up to the next cent. For example, 1000.00 over 3 dates is
            // 333.333..., which gives 333.34. If no payment dates are returned, this divides by
            // zero.
            return Math.Ceiling(new decimal(100) * (revision.Revision.TotalBeforeTax / scheduledPaymentDates.Count() )) / new decimal(100);
        }

        //
        // Private Methods
        //

        private void LoadHeaderImpl(DbListGroup listGroup)
        {
            ReleaseFromChangeGroup(Header);
            // Fails with a clear message when no row matches the ID.
            var hdr = listGroup.Get<eContractGroup>().FirstOrFail(new InvalidOperationException($"No such Contract Group `{ContractGroupId}'."));
            InstantiateHeaderObjectIfNull();
            // Values are copied into the existing header object, so references already held to
            // Header stay valid.
            Copy.CopyMembers(hdr, Header);
        }

        private void LoadDetailsImpl(DbListGroup listGroup)
        {
            ReleaseFromChangeGroup(Details);
            Details = listGroup.Get<eContractGroupDetail>();
        }

        protected override void SaveHeader(DbListGroup listGroup)
        {
            if (Header == null)
            {
                return;   // If the header isn't set, just skip saving it. 
            }
            // Once the group has been saved, the header gets the real ID in place of the temporary
            // negative one.
            if (Header.ContractGroupID != ContractGroupId) Header.ContractGroupID = ContractGroupId;
            base.SaveHeader(listGroup);
        }

        private void SaveDetailsImpl(DbListGroup listGroup)
        {
            if (Details == null) return;
            // Every detail row is pointed at the group's current ID before saving, so that new
            // rows made with the temporary ID still link to the group.
            foreach (eContractGroupDetail exCGD in Details) if (exCGD.ContractGroupID != ContractGroupId) exCGD.ContractGroupID = ContractGroupId;
            listGroup.Add(Details);
        }
    }
}
