/*
 * Tests contracts and contract groups. SavedContractAsync builds the shared setup (store, tax,
 * product type, items, pricing scheme) on first use and saves a priced contract each time it is
 * called. The tests then duplicate, add to, merge, group or search contracts, and most reload them
 * to check what was stored. Locks are checked with a second login ("super").
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class ContractSetTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public ContractSetTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Start and End span one year; the renewal moves both by a year.
        /// </summary>
        static readonly DateTime Start = new DateTime(2025, 1, 1), End = new DateTime(2025, 12, 31);

        /// <summary>
        /// A priced and saved contract for store 40 (Ontario) with a terminal (active) and a scanner
        /// (discontinued), each 200.00 a year, taxed 5 %.
        /// </summary>
        async Task<Contract> SavedContractAsync(Access access)
        {
            // The setup rows are inserted only on the first call, so a test that builds two
            // contracts does not insert the same ids twice.
            if ((await access.ReadWhere<eStore>("StoreID = 40")).Count == 0)
            {
                // The store's tax code 7 differs from the scheme's 8, so the renewal test can tell
                // which one each row took.
                await access.Insert(new eStore { StoreID = 40, StoreName = "Acme West", Province = "ON", TaxCodeID = 7 });
                // HST at 5 % under tax code 8 gives the 40 of tax on 800 in the group totals.
                await access.Insert(new eTax { TaxID = 1, TaxName = "HST", TaxRate = 0.05 });
                await access.Insert(new eTaxCodeDetail { TaxCodeID = 8, TaxID = 1 });
                await access.Insert(new eProductType { ProductTypeID = 3, Code = "POS", Name = "Terminal", HardwareOrSoftware = "Hardware" });
                await access.Insert(new eItem { ItemID = 100, ItemName = "Terminal", Status = ItemStatus.Active.ToString() });
                // One active and one discontinued item: a renewal keeps the first and moves the
                // second to end of life.
                await access.Insert(new eItem { ItemID = 101, ItemName = "Scanner", Status = ItemStatus.Discontinued.ToString() });
                await access.Insert(new eItemToProductTypeMapping { ItemID = 100, ProductTypeID = 3 });
                await access.Insert(new eContractPricingScheme { ContractPricingSchemeID = 5, Name = "Standard" });
                // The scheme prices type 3 at 250 a year, above the 200 the items are saved with,
                // so repricing is visible.
                await access.Insert(new eContractPricingSchemeDetail { ContractPricingSchemeID = 5, ProductTypeID = 3, PricePerAnnum = 250m, TaxCodeID = 8 });
            }
            var contract = new Contract(access);
            contract.Create();
            contract.Header.StoreID = 40;
            // Create leaves exactly one revision.
            var revision = contract.Revisions.Single();
            revision.ContractPricingSchemeID = 5;
            revision.TaxCodeID = 8;
            revision.HWContractStartDate = Start;
            revision.HWContractEndDate = End;
            contract.Sections.Add(new eContractSection { SectionNumber = 1, SectionName = "Hardware", MetaTag = "Hardware", PricingType = ContractSectionPricingType.PerItem.ToString() });
            foreach (var (id, item) in new[] { (-1, 100), (-2, 101) })
                contract.Items.Add(new eContractItem { ContractItemID = id, SectionNumber = 1, ItemID = item, ProductTypeID = 3, Quantity = 1, PricePerAnnum = 200m, TaxCodeID = 8,
                    HardwareOrSoftware = "Hardware", ContractStartDate = Start, ContractEndDate = End });
            // Calculate runs before Save.
            await contract.Calculate();
            await contract.Save();
            return contract;
        }

        [Fact]
        public async Task ARenewalRepricesActiveItemsMovesEndOfLifeOnesAndTakesTheNewDates()
        {
            var access = await m_Server.LoginAsync();
            var original = await SavedContractAsync(access);

            var renewal = await new ContractDuplicator(original)
            {
                StoreID = 40,
                HWContractStartDate = Start.AddYears(1),
                HWContractEndDate = End.AddYears(1),
            }.DuplicateAsync();
            await renewal.Save();

            var loaded = new Contract(access);
            await loaded.Load(renewal.ContractId);
            // The renewal points back to its original, and its revision takes tax code 7 from
            // store 40.
            Assert.Equal((original.ContractId, 7), (loaded.Header.DuplicatedFromContractID, loaded.Revisions.Single().TaxCodeID));
            var item = loaded.Items.Single();
            // The active terminal is repriced from 200 to the scheme's 250, with tax code 8.
            Assert.Equal((100, 250m, 8), (item.ItemID, item.PricePerAnnum, item.TaxCodeID));
            Assert.Equal((Start.AddYears(1), End.AddYears(1)), (item.ContractStartDate, item.ContractEndDate));
            // The discontinued scanner is moved to a meta section tagged "EOL".
            Assert.Equal("EOL", loaded.MetaSections.Single().MetaTag);
            Assert.Equal(101, loaded.MetaItems.Single().ItemID);
        }

        [Fact]
        public async Task ARenewalMovesItemsWithoutAnItemRowToEndOfLife()
        {
            var original = await SavedContractAsync(await m_Server.LoginAsync());
            // Item 199 has no eItem row: once in the section and once in a meta section.
            original.Items.Add(new eContractItem { ContractItemID = -3, SectionNumber = 1, ItemID = 199, Quantity = 1, HardwareOrSoftware = "Hardware" });
            original.MetaSections.Add(new eContractMetaSection { MetaSectionNumber = 1, MetaSectionName = "Spares", MetaTag = "Spares" });
            original.MetaItems.Add(new eContractMetaItem { ContractItemID = -4, MetaSectionNumber = 1, ItemID = 199, Quantity = 1, HardwareOrSoftware = "Hardware" });

            var renewal = await new ContractDuplicator(original) { StoreID = 40 }.DuplicateAsync();
            // The ids are sorted so the check does not depend on the order in which items are
            // moved: 101 and both copies of 199 end up as meta items.
            Assert.Equal(new[] { 101, 199, 199 }, renewal.MetaItems.Select(i => i.ItemID).OrderBy(i => i));
            Assert.Equal(100, renewal.Items.Single().ItemID);
        }

        [Fact]
        public async Task ASectionTakesItemsPricedByTheSchemeAndGoesWithItsItems()
        {
            var access = await m_Server.LoginAsync();
            var contract = new Contract(access);
            await contract.Load((await SavedContractAsync(access)).ContractId);
            var revision = contract.GetCurrentRevision();
            // Adds a second terminal to the only section.
            await revision.Sections.Single().AddItemAsync(100, "Terminal", new eProductType { ProductTypeID = 3, HardwareOrSoftware = "Hardware" }, 0);
            // Repricing from the scheme gives all three items 250 and tax code 8, the scanner
            // included, since its product type is 3.
            await revision.UpdatePricesAsync();
            await contract.Save();

            var loaded = new Contract(access);
            await loaded.Load(contract.ContractId);
            Assert.Equal(new[] { (250m, 8), (250m, 8), (250m, 8) }, loaded.Items.Select(i => (i.PricePerAnnum, i.TaxCodeID)));
            // The added item takes quantity 1 and the revision's hardware dates.
            Assert.Equal((1, (DateTime?)Start, (DateTime?)End), (loaded.Items[2].Quantity, loaded.Items[2].ContractStartDate, loaded.Items[2].ContractEndDate));

            revision = loaded.GetCurrentRevision();
            // Deleting the section also removes its items once the contract is saved.
            revision.DeleteSection(revision.Sections.Single());
            await loaded.Save();
            Assert.Empty(await access.ReadWhere<eContractItem>("ContractID = {0}", loaded.ContractId));
            Assert.Empty(await access.ReadWhere<eContractSection>("ContractID = {0}", loaded.ContractId));
        }

        [Fact]
        public async Task AMergePoolsSectionsOfTheSameName()
        {
            var access = await m_Server.LoginAsync();
            var first = await SavedContractAsync(access);
            var second = await SavedContractAsync(access);

            // Both contracts have a section named "Hardware", so the merge holds one such section
            // with all four items.
            var merged = await new ContractMerger(new[] { first, second }) { StoreID = 40, TaxCodeID = 7, ContractPricingSchemeID = 5 }.MergeAsync();
            await merged.Save();

            var loaded = new Contract(access);
            await loaded.Load(merged.ContractId);
            Assert.Equal("Hardware", loaded.Sections.Single().SectionName);
            Assert.Equal(new[] { 100, 100, 101, 101 }, loaded.Items.Select(i => i.ItemID).OrderBy(i => i));
        }
    
        [Fact]
        public async Task AGroupLocksItsContractsAndTotalsThem()
        {
            var access = await m_Server.LoginAsync();
            // Each contract has two items at 200 a year, 400 each.
            var contracts = new[] { await SavedContractAsync(access), await SavedContractAsync(access) };
            var group = new ContractGroup(access);
            group.Create();
            foreach (var contract in contracts)
                group.Details.Add(new eContractGroupDetail { ContractID = contract.ContractId });
            await group.Save();

            var loaded = new ContractGroup(access);
            await loaded.Load(group.ContractGroupId);
            await loaded.LoadContracts();
            // Each contract of the group is locked, so the other user cannot lock contract 2.
            await loaded.LockContracts();
            var super = await m_Server.LoginAsync("super@example.com", "Secret#2");
            Assert.False((await super.LockResource(contracts[1].ResourceDescriptor)).Successful);

            var totals = loaded.GetTotals();
            // 4 items at 200 give 800 of hardware; 5 % tax adds 40, for 840, and the scheduled
            // payments also total 840.
            Assert.Equal((800m, 840m, 840m), (totals.HWSectionTotal, totals.Total, totals.TotalSchedulePayments));
            Assert.Equal((1, 40m), (totals.TaxTotals.Single().TaxID, totals.TaxTotals.Single().TaxAmount));
            // The provincial total comes from store 40, in Ontario.
            Assert.Equal(("ON", 800m), (totals.HWSectionProvTotals.Single().Province, totals.HWSectionProvTotals.Single().ProvTotal));
            Assert.False(loaded.UpdateContractGroupRenewedTime());

            await loaded.UnlockContracts();
            Assert.True((await super.LockResource(contracts[1].ResourceDescriptor)).Successful);
        }

        [Fact]
        public async Task GroupsAreFoundByTextIdAndDateAndRenewalConstraints()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eCustomer { CustomerID = 90, BizName = "Acme Foods", AccountNumber = "AF-90" });
            // 901 matches "acme" through its bill-to customer "Acme Foods", and 902 through its
            // own name; 901's creating user is user 1.
            await access.Insert(new eContractGroup { ContractGroupID = 901, ContractGroupName = "Pilot", BillToCustomerID = 90, CreatingUserID = 1,
                CreatedTime = new DateTime(2025, 3, 1), HWContractStartDate = Start, SWContractStartDate = Start });
            await access.Insert(new eContractGroup { ContractGroupID = 902, ContractGroupName = "Acme renewal", CreatedTime = new DateTime(2025, 6, 1), RenewedTime = new DateTime(2025, 7, 1) });

            var searcher = new ContractGroupSearcher(access) { GeneralSearchText = "acme" };
            var found = (await searcher.SearchContractGroupsAsync()).ToList();
            Assert.Equal(new[] { 901, 902 }, found.Select(g => g.ContractGroupID));
            Assert.Equal(("Acme Foods", "AF-90", "Tina Tech"), (found[0].BizName, found[0].AccountNumber, found[0].CreatingUserName));

            // A limit of 1 keeps only 901.
            searcher.ResultsCountLimit = 1;
            Assert.Equal(901, Assert.Single(await searcher.SearchContractGroupsAsync()).ContractGroupID);
            searcher.ResultsCountLimit = 100;
            // Renewed = true keeps only 902, the one with a renewed time.
            searcher.Constraints.Renewed = true;
            Assert.Equal(902, Assert.Single(await searcher.SearchContractGroupsAsync()).ContractGroupID);
            searcher.Constraints.Renewed = null;
            // A created maximum of April 1 leaves out 902, created in June.
            searcher.Constraints.CreatedTimeMax = new DateTime(2025, 4, 1);
            // A contract start range needs both ends; 902 has no contract dates.
            searcher.Constraints.ContractStartDateMin = Start.AddDays(-1);
            searcher.Constraints.ContractStartDateMax = Start.AddDays(1);
            Assert.Equal(901, Assert.Single(await searcher.SearchContractGroupsAsync()).ContractGroupID);
            // The search text also matches a group id.
            searcher.GeneralSearchText = "902";
            searcher.Constraints.CreatedTimeMax = null;
            // Only the start maximum is left set, so the start range no longer applies and 902,
            // which has no contract dates, is found.
            searcher.Constraints.ContractStartDateMin = null;
            Assert.Equal(902, Assert.Single(await searcher.SearchContractGroupsAsync()).ContractGroupID);
            // 903 starts a year before the range for software and a year after it for hardware.
            await access.Insert(new eContractGroup { ContractGroupID = 903, ContractGroupName = "Split", CreatedTime = new DateTime(2025, 3, 1),
                SWContractStartDate = Start.AddYears(-1), HWContractStartDate = Start.AddYears(1) });
            // The range is Start ± 1 day, and neither of 903's start dates falls inside it.
            searcher.GeneralSearchText = "903";
            searcher.Constraints.ContractStartDateMin = Start.AddDays(-1);
            Assert.Empty(await searcher.SearchContractGroupsAsync());
        }
    }
}
