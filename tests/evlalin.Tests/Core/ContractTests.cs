/*
 * Exercises contract pricing from start to finish and the store-level contract queries, against
 * the test server shared through the class fixture. The first test seeds taxes and a pricing
 * scheme, then builds a contract in memory. It runs Calculate, checks each derived amount, and
 * saves and reloads the contract. The second test inserts contract rows directly and queries them
 * through ContractTools. The last two tests pin down the year-proportion and cent-distribution
 * helpers that the pricing relies on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class ContractTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// One server per test class, shared by its tests through xUnit's class fixture; each async
        /// test logs in for its own access.
        /// </summary>
        readonly ServerFixture m_Server;

        public ContractTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task CalculatePricesProratesDiscountsTaxesAndSchedulesARevision()
        {
            var access = await m_Server.LoginAsync();
            // Tax code 10 carries both GST and QST, and code 11 carries only GST. Each item below
            // chooses between them by its own TaxCodeID.
            await access.Insert(new eTax { TaxID = 1, TaxName = "GST", TaxRate = 0.05 });
            await access.Insert(new eTax { TaxID = 2, TaxName = "QST", TaxRate = 0.09975 });
            foreach (var (code, tax) in new[] { (10, 1), (10, 2), (11, 1) })
                await access.Insert(new eTaxCodeDetail { TaxCodeID = code, TaxID = tax });
            await access.Insert(new eContractPricingScheme { ContractPricingSchemeID = 5, Name = "Standard" });

            var contract = new Contract(access);
            // Create starts a new contract, and the test relies on it having exactly one revision,
            // which is then filled in.
            contract.Create();
            var revision = contract.Revisions.Single();
            revision.ContractPricingSchemeID = 5;
            revision.TaxCodeID = 10;
            revision.Discount = 10m;
            revision.BillingSchedule = ContractBillingSchedule.Quarterly.ToString();
            revision.HWContractStartDate = revision.SWContractStartDate = new DateTime(2025, 1, 1);
            revision.HWContractEndDate = revision.SWContractEndDate = new DateTime(2025, 12, 31);
            // Both items refer to this section by SectionNumber 1.
            contract.Sections.Add(new eContractSection { ContractID = contract.ContractId, SectionNumber = 1, SectionName = "POS", PricingType = ContractSectionPricingType.PerItem.ToString() });
            // Half a year (181 of 365 days) of 2 × 120.00, taxed GST only; a full year of 100.00, taxed GST and QST.
            contract.Items.Add(new eContractItem { ContractID = contract.ContractId, ContractItemID = -1, SectionNumber = 1, ProductTypeID = 3, PricePerAnnum = 120m, Quantity = 2, TaxCodeID = 11,
                ContractStartDate = new DateTime(2025, 1, 1), ContractEndDate = new DateTime(2025, 6, 30) });
            // The ContractItemIDs -1 and -2 keep the two unsaved items distinct.
            contract.Items.Add(new eContractItem { ContractID = contract.ContractId, ContractItemID = -2, SectionNumber = 1, ProductTypeID = 3, PricePerAnnum = 100m, Quantity = 1, TaxCodeID = 10,
                ContractStartDate = new DateTime(2025, 1, 1), ContractEndDate = new DateTime(2025, 12, 31) });

            // Calculate fills the prices, discounts, taxes, totals and payment schedule asserted
            // below. CheckSanity must not throw on the result for the test to go on.
            await contract.Calculate();
            contract.CheckSanity();

            // 240.00 × 181 / 365 = 119.0137, rounded to 119.01, while the full-year item keeps its
            // 100.00. The 10.00 discount then splits as 10.00 × 119.01 / 219.01 = 5.434, rounded
            // to 5.43, leaving 4.57 for the second item.
            Assert.Equal(new[] { 119.01m, 100m }, contract.Items.Select(i => i.PriceBeforeDiscount));
            // The revision's 10.00 is spread by price and the remainder goes to the last item.
            Assert.Equal(new[] { 5.43m, 4.57m }, contract.Items.Select(i => i.ProratedDiscount));
            // After discount the items stand at 119.01 − 5.43 = 113.58 and 100.00 − 4.57 = 95.43,
            // together 209.01. GST applies to both: 209.01 × 0.05 = 10.45. QST applies only to the
            // second: 95.43 × 0.09975 = 9.519, rounded to 9.52.
            Assert.Equal(new[] { (1, 209.01m, 10.45m), (2, 95.43m, 9.52m) }, contract.Taxes.OrderBy(t => t.TaxID).Select(t => (t.TaxID, t.TaxableAmount, t.TaxAmount)));
            // TotalBeforeTax is the discounted sum, Taxes is 10.45 + 9.52 = 19.97, and Total adds
            // them.
            Assert.Equal((209.01m, 19.97m, 228.98m), (revision.TotalBeforeTax, revision.Taxes, revision.Total));
            // Quarterly billing over 2025 yields four payments, on the first day of each quarter,
            // starting at the revision start date.
            Assert.Equal(new[] { new DateTime(2025, 1, 1), new DateTime(2025, 4, 1), new DateTime(2025, 7, 1), new DateTime(2025, 10, 1) },
                contract.ScheduledPayments.Select(p => p.ScheduledDate.Value));
            // 228.98 / 4 = 57.245, and each of the four payments is asserted as 57.25.
            Assert.All(contract.ScheduledPayments, p => Assert.Equal(57.25m, p.Amount));

            // Saving and then loading into a fresh Contract checks that the revision total, both
            // items and all four payments reached the server.
            await contract.Save();
            var loaded = new Contract(access);
            await loaded.Load(contract.ContractId);
            Assert.Equal(228.98m, loaded.Revisions.Single().Total);
            Assert.Equal(2, loaded.Items.Count);
            Assert.Equal(4, loaded.ScheduledPayments.Count);
        }

        [Fact]
        public async Task AStoresActiveContractIsFoundAndItsUnpaidWholeDollarsMakeItOverdue()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eStore { StoreID = 300, StoreName = "Mall kiosk", Country = "Canada", Province = "ON" });
            // Only these rows tie contract 70 to store 300, so the store queries below must find
            // it from them.
            await access.Insert(new eContract { ContractID = 70, StoreID = 300, Status = ContractStatus.Active.ToString() });
            await access.Insert(new eContractRevision { ContractID = 70, RevisionNumber = 0, Total = 200m });
            await access.Insert(new eContractItem { ContractID = 70, RevisionNumber = 0, ContractItemID = 700, ContractStartDate = new DateTime(2025, 1, 1), ContractEndDate = new DateTime(2025, 12, 31) });
            await access.Insert(new eContractScheduledPayment { ContractID = 70, RevisionNumber = 0, ScheduledPaymentNumber = 1, Amount = 100m, DueTime = new DateTime(2025, 1, 1), DueTimeLocal = new DateTime(2025, 1, 1) });
            await access.Insert(new eContractPayment { ContractID = 70, PaymentNumber = 1, Amount = 40m });
            // 3 March 2025 falls inside the item's 2025 term and after the 1 January due date.
            var day = new DateTime(2025, 3, 3, 10, 0, 0);

            // The store-scoped queries return the contract and its revision, joined with the
            // store's name.
            var contract = (await ContractTools.GetRelevantContractsForStore(access, 300, day)).Single();
            Assert.Equal((70, "Mall kiosk"), (contract.ContractID, contract.StoreName));
            var revision = (await ContractTools.GetRelevantContractRevisionsForStore(access, 300, day)).Single();
            Assert.Equal((70, 200m, "Mall kiosk"), (revision.ContractID, revision.Total, revision.StoreName));
            // Across all stores, contract 70 is the only one with an overdue payment on this day.
            Assert.Equal(70, (await ContractTools.GetAllContractsWithOverduePayments(access, day)).Single().ContractID);
            // 60.00 of the 100.00 due on 1 January is unpaid.
            Assert.Equal(ContractScopeApplicability.PaymentOverdue, await ContractTools.GetContractScopeApplicability(access, 700, day));
        }

        /// <summary>
        /// A whole year gives 1.0, even for 2024, which has 366 days, and for a span that crosses a
        /// year end. A 31-day March gives 31/365. Results are compared to 6 decimal places.
        /// </summary>
        [Theory]
        [InlineData("2025-01-01", "2025-12-31", 1.0)]
        [InlineData("2024-01-01", "2024-12-31", 1.0)]
        [InlineData("2025-07-01", "2026-06-30", 1.0)]
        [InlineData("2025-03-01", "2025-03-31", 31 / 365.0)]
        public void YearProportionCountsDaysOver365(string start, string end, double expected)
        {
            Assert.Equal((decimal)expected, ContractTools.GetYearProportion(DateTime.Parse(start), DateTime.Parse(end)), 6);
        }

        [Fact]
        public void DistributeSpreadsToTheCentAndGivesTheRestToTheLast()
        {
            var weights = new[] { 1m, 1m, 1m };
            var shares = new decimal[3];
            // Distribute takes the indices, a weight per index and a callback that receives each
            // index's share. 10.00 / 3 = 3.333 gives the first two 3.33 each, and the last takes
            // 10.00 − 6.66 = 3.34.
            CurrencyTools.Distribute(10m, Enumerable.Range(0, 3), i => weights[i], (i, amount) => shares[i] = amount);
            Assert.Equal(new[] { 3.33m, 3.33m, 3.34m }, shares);
        }
    }
}
