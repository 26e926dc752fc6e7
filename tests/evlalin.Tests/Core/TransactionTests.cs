/*
 * Checks Transaction pricing and its server-side operations. SetUpAsync seeds the fee ratios, GST
 * at 5% and PST at 7%, tax code 10 carrying both and code 11 carrying GST only, and an Ontario eco
 * fee of 1.50. Tests call Create, add a section before items, set currency and tax code, then run
 * CalculateTotal (after CalculateSaas when SaaS is priced) before reading totals. Others Save
 * first and then call server operations that return the changed transaction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class TransactionTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public TransactionTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Any eTax row means the seed is already present, since all tests of the class share one
        /// server.
        /// </summary>
        async Task<Access> SetUpAsync()
        {
            var access = await m_Server.LoginAsync();
            if ((await access.ReadAll<eTax>()).Count > 0)
                return access;
            // The admin fee ratio applies to cost: 0.02 × 140.00 gives the 2.80 asserted below.
            // The SaaS cost ratio surfaces as CostRatio 0.3.
            await access.Insert(new eSetting { SettingName = "tx.adminFeeRatio", SettingValue = "0.02" });
            await access.Insert(new eSetting { SettingName = "tx.saasCostRatio", SettingValue = "0.3" });
            await access.Insert(new eTax { TaxID = 1, TaxName = "GST", TaxRate = 0.05 });
            await access.Insert(new eTax { TaxID = 2, TaxName = "PST", TaxRate = 0.07 });
            foreach (var (code, tax) in new[] { (10, 1), (10, 2), (11, 1) })
                await access.Insert(new eTaxCodeDetail { TaxCodeID = code, TaxID = tax });
            await access.Insert(new eEcoFee { EcoFeeID = 1, EcoFeeName = "Electronics" });
            await access.Insert(new eEcoFeeDetail { EcoFeeID = 1, LineNumber = 1, Province = "ON", Fee = 1.5m });
            return access;
        }

        [Fact]
        public async Task CalculateTotalSpreadsTheRevisionDiscountAndTaxesLinesAndEcoFees()
        {
            var access = await SetUpAsync();
            var tx = new Transaction(access);
            await tx.Create();
            tx.TxSaas = new eTxSaas();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.TaxCodeID = 10;
            tx.Tx.ShipProvince = "ON";
            tx.Revisions.Add(new eTxRevision { TxID = tx.Tx.TxID, Revision = 0, RevisionDiscount = 10m });
            var section = tx.AddSection();
            await tx.AddItem(new eItem { ItemID = 1, ItemName = "Terminal", UnitPrice = 100m, UnitCostCAD = 60m, TaxCodeID = 10, EcoFeeID = 1 }, 2, section.TxSectionID, 0, 0);
            await tx.AddItem(new eItem { ItemID = 2, ItemName = "Stand", UnitPrice = 50m, UnitCostCAD = 20m, UnitCostUSD = 15m, TaxCodeID = 11 }, 1, section.TxSectionID, 0, 0);

            await tx.CalculateTotal();
            tx.CheckSanity();

            // The 10.00 revision discount is spread by line value: 200.00 and 50.00 of 250.00 take
            // 8.00 and 2.00.
            Assert.Equal(new[] { 8m, 2m }, tx.Details.Select(d => d.RevisionDiscountPortion));
            // Line 1 pays GST and PST on 192.00, line 2 (its code has GST only) GST on 48.00; the eco fee of 2 × 1.50 is taxed like line 1.
            Assert.Equal(new[] { (1, 12.15m), (2, 13.65m) }, tx.TxTaxes.OrderBy(t => t.TaxID).Select(t => (t.TaxID, t.Amount)));
            // The subtotal is 250.00 less 10.00; the total adds 25.80 of taxes and 3.00 of eco
            // fee.
            Assert.Equal((240m, 25.80m, 3m, 268.80m), (tx.Tx.Subtotal, tx.Tx.Taxes, tx.Tx.EcoFee, tx.Tx.Total));
            // Profit is 240.00 less the cost of 2 × 60.00 + 20.00, and margin is 100 / 240 rounded
            // to four places.
            Assert.Equal((100m, 0.4167, 2.80m), (tx.Tx.Profit, tx.Tx.Margin, tx.Tx.AdminFee));
            Assert.Equal(new[] { 0.4, 0.6 }, tx.Details.Select(d => d.Margin));
            // The section total is the subtotal plus taxes, without the eco fee.
            Assert.Equal((240m, 265.80m), (section.SubTotal, section.Total));

            var clone = tx.Clone();
            clone.Details[0].Qty = 5;
            // The clone's details are separate objects, so its quantity change leaves the original
            // at 2, while the clone keeps the same TxID.
            Assert.Equal((2, tx.Tx.TxID), (tx.Details[0].Qty, clone.Tx.TxID));

            await access.Insert(new eCustomer { CustomerID = 8, BizName = "Yankee", TaxCodeID = 11, Contact = "Joe", Email = "joe@example.com" });
            await tx.ChangeCustomerCurrency(8, "USD");
            // Switching customer brings customer 8's tax code and contact along with the new
            // currency.
            Assert.Equal((11, "Joe", "USD"), (tx.Tx.TaxCodeID, tx.Tx.Contact, tx.Tx.CurrencyCode));
        }

        [Fact]
        public async Task ASavedTransactionReopensWithItsRevisionsResolvedAndDuplicatesUnderANewId()
        {
            var access = await SetUpAsync();
            var tx = new Transaction(access);
            await tx.Create();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.TaxCodeID = 11;
            var section = tx.AddSection();
            await tx.AddItem(new eItem { ItemID = 2, ItemName = "Stand", UnitPrice = 50m, TaxCodeID = 11 }, 2, section.TxSectionID, 0, 0);
            // The stand and cable differ in the last argument, 0 and 1, and the reopened
            // transaction shows revisions 0 and 1.
            await tx.AddItem(new eItem { ItemID = 3, ItemName = "Cable", UnitPrice = 10m, TaxCodeID = 11 }, 3, section.TxSectionID, 0, 1);
            tx.TxSaas = new eTxSaas { TxID = tx.Tx.TxID, Lanes = 2 };
            await tx.CalculateTotal();
            await tx.Save();

            var reopened = new Transaction(access);
            await reopened.Open(tx.Tx.TxID);
            // The server made both revisions: 100.00 + 5% GST, then 30.00 more + 5%.
            Assert.Equal(new[] { (0, 105m, 105m), (1, 136.50m, 31.50m) }, reopened.Revisions.OrderBy(r => r.Revision).Select(r => (r.Revision, r.Total, r.Difference)));
            // 130.00 of items plus 5% GST.
            Assert.Equal((136.50m, 2), (reopened.Tx.Total, reopened.Details.Count));

            var copyId = await access.DuplicateTransaction(tx.Tx.TxID);
            var copy = new Transaction(access);
            await copy.Open(copyId);
            Assert.NotEqual(tx.Tx.TxID, copyId);
            Assert.Equal(reopened.Details.Select(d => (d.ItemID, d.Qty, d.Revision)), copy.Details.Select(d => (d.ItemID, d.Qty, d.Revision)));
            // The copy keeps both revisions and its single section.
            Assert.Equal((136.50m, 2, 1), (copy.Tx.Total, copy.Revisions.Count, copy.Sections.Count));
            Assert.Equal(2, copy.TxSaas.Lanes);
            // The SaaS row is copied with the same lanes but gets its own id.
            Assert.NotEqual(reopened.TxSaas.TxSaasID, copy.TxSaas.TxSaasID);

            // The server takes the cable off the copy and saves it with its totals and revisions anew.
            var shorter = await access.TransactionDeleteItem(copyId, copy.Details.Single(d => d.ItemID == 3).LineNumber);
            Assert.Equal((105m, 1), (shorter.Tx.Total, shorter.Details.Count));
            // Removing the cable leaves revision 1 in place with nothing added: 105.00, then 0.
            Assert.Equal(new[] { 105m, 0m }, shorter.Revisions.OrderBy(r => r.Revision).Select(r => r.Difference));
        }

        [Fact]
        public async Task FavouritesAreAddedWithTheirOwnNameAndPriceInTheTransactionsCurrency()
        {
            var access = await SetUpAsync();
            await access.Insert(new eItem { ItemID = 40, ItemName = "Receipt printer", ItemShortName = "Printer", UnitPrice = 300m, TaxCodeID = 11 });
            await access.Insert(new eFavoriteItemCategory { FavoriteItemCategoryID = 4, CategoryName = "Front desk", UserID = 1 });
            await access.Insert(new eFavoriteItem { FavoriteItemCategoryID = 4, LineNumber = 1, ItemID = 40, CustomItemShortName = "Desk printer", CustomItemUnitPriceCAD = 280m });
            var tx = new Transaction(access);
            await tx.Create();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.TaxCodeID = 11;
            var section = tx.AddSection();
            await tx.Save();

            var added = await access.TransactionAddFavItem(tx.Tx.TxID, section.TxSectionID, new[] { new FavoriteItem { FavoriteCategoryID = 4, LineNumber = 1 }, new FavoriteItem { FavoriteCategoryID = 4, LineNumber = 9 } }.ToList());
            var line = Assert.Single(added.Details);
            // The favourite's custom name and CAD price replace the item's Printer and 300.00;
            // 280.00 plus 5% GST is 294.00.
            Assert.Equal(("Desk printer", 280m, 294m), (line.ItemShortName, line.UnitPrice, added.Tx.Total));

            // This changes only the in-memory transaction, which then takes the bundle's USD
            // price.
            tx.Tx.CurrencyCode = "USD";
            var kit = await tx.AddBundleDetailItem(new vBundleDetailItem { ItemID = 40, ItemShortName = "Printer", CustomItemUnitPriceCAD = 280m, CustomItemUnitPriceUSD = 210m, TaxCodeID = 11 }, 1, section.TxSectionID, 1, 0);
            Assert.Equal(210m, kit.UnitPrice);
        }

        [Fact]
        public async Task ALineWhosePromotionEndedTakesTheItemsCostAndTheSalesPersonIsAlerted()
        {
            var access = await SetUpAsync();
            var scanner = new eItem { ItemID = 41, ItemShortName = "Scanner", PartNumber = "SC-1", UnitPrice = 120m, UnitCostCAD = 80m, TaxCodeID = 11 };
            await access.Insert(scanner);
            var tx = new Transaction(access);
            await tx.Create();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.SalesPersonID = 7;
            await tx.AddItem(scanner, 1, tx.AddSection().TxSectionID, 0, 0);
            // The line is put on a promotion cost below the item's 80.00 before saving, so
            // refreshing from the item has something to change.
            tx.Details[0].CostMode = CostMode.Promotion.ToString();
            tx.Details[0].UnitCost = 60m;
            await tx.Save();

            await tx.UpdateCostInTxDetailFromItem(1);
            // The refresh returns the line to Normal cost at the item's 80.00.
            Assert.Equal(("Normal", 80m), (tx.Details[0].CostMode, tx.Details[0].UnitCost));
            // Sales person 7 gets one notification, created by user 1 and pointing at the
            // quotation page, whose content starts with an HTML row naming the item and its part
            // number.
            var alert = Assert.Single(await access.ReadWhere<eWebPageNotification>("UserID = {0}", 7));
            Assert.Equal(("/EditQuotation/" + tx.Tx.TxID, 1), (alert.Page, alert.CreatingUserID));
            Assert.StartsWith("<tr><td>Scanner</td><td> SC-1 </td>", alert.Content);
        }

        [Fact]
        public async Task AddItemAddsTheListedItemsWithTheirLinkedItemsUnderTheUsersNameAndPrice()
        {
            var access = await SetUpAsync();
            await access.Insert(new eItem { ItemID = 50, ItemShortName = "Drawer", UnitPrice = 120m, TaxCodeID = 11 });
            await access.Insert(new eItem { ItemID = 51, ItemShortName = "Drawer cable", UnitPrice = 10m, TaxCodeID = 11 });
            await access.Insert(new eItem { ItemID = 52, ItemShortName = "Scanner", UnitPrice = 200m, TaxCodeID = 11 });
            await access.Insert(new eLinkItem { LinkItemID = 50, LineNumber = 1, ItemID = 51 });
            await access.Insert(new eItemMemory { ItemMemoryID = 90, UserID = 1, ItemID = 50, PersonalItemName = "Till drawer", PersonalUnitPriceCAD = 100m });
            var tx = new Transaction(access);
            await tx.Create();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.TaxCodeID = 11;
            var section = tx.AddSection();
            await tx.Save();

            // User 1 adds items 50 and 52, given as a comma-separated list.
            var added = await access.TransactionAddItem(tx.Tx.TxID, 1, section.TxSectionID, "50,52");
            // Item 50 comes in under the user's remembered name and price, followed by its linked
            // item 51 at list price, then item 52.
            Assert.Equal(new[] { ("Till drawer", 100m), ("Drawer cable", 10m), ("Scanner", 200m) }, added.Details.OrderBy(d => d.LineNumber).Select(d => (d.ItemShortName, d.UnitPrice)));
            // 310.00 plus 5% GST.
            Assert.Equal(325.50m, added.Tx.Total);
            // The scanner had no memory of the user's; now it has one.
            Assert.Single(await access.ReadWhere<eItemMemory>("[UserID] = 1 AND [ItemID] = 52"));
        }

        [Fact]
        public async Task CheckSanityLeavesTheSaasOutOfTheTotalAndCatchesATotalThatKeepsTheTransactionDiscount()
        {
            var access = await SetUpAsync();
            await access.Insert(new eSaasPlan { SaasPlanID = 3, SaasPlanName = "Kiosk", SaasPlanPrice = 70m });
            var tx = new Transaction(access);
            await tx.Create();
            tx.Tx.CurrencyCode = "CAD";
            tx.Tx.TaxCodeID = 11;
            tx.TxSaas = new eTxSaas { SaasPlanID = 3, MonthsOfTerm = 12, Lanes = 1, PricePerLane = 60m, QtyOfMonthFree = 1, TaxCodeID = 11 };
            var section = tx.AddSection();
            await tx.AddItem(new eItem { ItemID = 2, ItemName = "Stand", UnitPrice = 50m, TaxCodeID = 11 }, 1, section.TxSectionID, 0, 0);
            await tx.CalculateSaas();
            await tx.CalculateTotal();

            // Twelve months of the 70.00 plan is 840.00; one month free and 11 at 60.00 is 660.00,
            // a discount of 180.00. The total is only the 50.00 stand plus 5%, leaving SaaS out.
            Assert.Equal((180m, 52.50m), (tx.TxSaas.Discount, tx.Tx.Total));
            tx.CheckSanity();
            // Setting a transaction discount without recalculating leaves Total as it was, which
            // CheckSanity rejects.
            tx.Tx.TransactionDiscount = 5m;
            Assert.Throws<InvalidOperationException>(() => tx.CheckSanity());
        }

        [Fact]
        public async Task SaasIsPricedByLanesTermAndFreeMonths()
        {
            var access = await SetUpAsync();
            await access.Insert(new eSaasPlan { SaasPlanID = 1, SaasPlanName = "POS", SaasPlanPrice = 80m });
            var tx = new Transaction(access);
            await tx.Create();
            tx.TxSaas = new eTxSaas { SaasPlanID = 1, MonthsOfTerm = 12, Lanes = 3, PricePerLane = 60m, QtyOfMonthFree = 1, TaxCodeID = 10 };
            await tx.CalculateSaas();
            // 12 months of 3 × 80.00; one month free, and the other 11 at 2 × 60.00 + 50.00 a month.
            var saas = tx.TxSaas;
            // The discount is 2880.00 − 1870.00, taxes are 12% of 1870.00 under code 10 with GST
            // and PST, and CostRatio is the 0.3 setting.
            Assert.Equal((2880m, 1010m, 1870m, 224.40m, 2094.40m, 0.3), (saas.SubTotalBeforeDiscount, saas.Discount, saas.SubTotal, saas.Taxes, saas.Total, saas.CostRatio));

            // A standalone eSaas is computed from its own before-discount subtotal and discount:
            // 90.00, 5% GST under code 11, 94.50.
            var older = new eSaas { SubTotalBeforeDiscount = 100m, Discount = 10m, TaxCodeID = 11 };
            await new SaasScheme().Compute(access, older);
            Assert.Equal((90m, 4.5m, 94.5m), (older.SubTotal, older.Taxes, older.Total));
        }
    }
}
