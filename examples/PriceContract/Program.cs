/*
 * Runs the whole contract workflow through one HttpCsvAccess session. It logs in first, then
 * stores the tax and scheme rows that the revision and items refer to by their fresh ids. Next it
 * fills a one-year revision with two items, and only then calculates, checks and saves. Last it
 * prints what those steps left on the items, the revision and the scheduled payments.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using evlalin;

namespace PriceContract
{
    /// <summary>
    /// Logs in to an EvlalinServer, writes a tax code and a pricing scheme, then creates a contract,
    /// prices its revision (Contract.Calculate), checks it and saves it.
    /// Arguments: server URL, e-mail, password.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // A wrong argument count ends with exit code 2, apart from 0 on success; exceptions
            // from the awaited server calls are not caught here and end the program.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: PriceContract SERVER-URL EMAIL PASSWORD");
                return 2;
            }
            var access = new HttpCsvAccess(args[0]);
            await access.Login(args[1], args[2]);
            await Tz.InitializeAsync(access);

            // A tax code with GST 5% and a pricing scheme, under fresh ids.
            var taxId = await access.CreateID("TaxID");
            var taxCodeId = await access.CreateID("TaxCodeID");
            await access.Insert(new eTax { TaxID = taxId, TaxName = "GST", TaxRate = 0.05 });
            await access.Insert(new eTaxCode { TaxCodeID = taxCodeId, TaxCodeName = "GST only", Country = "Canada" });
            // The detail row links the GST tax to the tax code, both by the ids created just
            // above.
            await access.Insert(new eTaxCodeDetail { TaxCodeID = taxCodeId, TaxID = taxId });
            var schemeId = await access.CreateID("ContractPricingSchemeID");
            await access.Insert(new eContractPricingScheme { ContractPricingSchemeID = schemeId, Name = "Example scheme" });

            var contract = new Contract(access);
            contract.Create();
            // Single throws unless Create left exactly one revision, so the settings below go to
            // that one.
            var revision = contract.Revisions.Single();
            revision.ContractPricingSchemeID = schemeId;
            revision.TaxCodeID = taxCodeId;
            revision.Discount = 25m;
            revision.BillingSchedule = ContractBillingSchedule.Quarterly.ToString();
            // The term runs from January 1 of the current year to December 31 of it, because
            // AddYears(1) reaches the next January 1 and AddDays(-1) steps back one day.
            var start = new DateTime(DateTime.Today.Year, 1, 1);
            revision.HWContractStartDate = revision.SWContractStartDate = start;
            revision.HWContractEndDate = revision.SWContractEndDate = start.AddYears(1).AddDays(-1);
            contract.Sections.Add(new eContractSection { SectionNumber = 1, SectionName = "Point of sale", PricingType = ContractSectionPricingType.PerItem.ToString() });
            contract.Items.Add(new eContractItem { ContractItemID = -1, SectionNumber = 1, ProductTypeID = 1, Description = "Terminal support", PricePerAnnum = 480m, Quantity = 3, TaxCodeID = taxCodeId,
                ContractStartDate = start, ContractEndDate = start.AddYears(1).AddDays(-1) });
            // This item starts at start.AddMonths(6), which is July 1, and ends with the other
            // item, so it covers only the second half of the term.
            contract.Items.Add(new eContractItem { ContractItemID = -2, SectionNumber = 1, ProductTypeID = 1, Description = "Back office (from July)", PricePerAnnum = 300m, Quantity = 1, TaxCodeID = taxCodeId,
                ContractStartDate = start.AddMonths(6), ContractEndDate = start.AddYears(1).AddDays(-1) });

            // The output below is read only after Calculate, CheckSanity and Save have each
            // finished, in that order.
            await contract.Calculate();
            contract.CheckSanity();
            await contract.Save();

            Console.WriteLine($"Contract {contract.ContractId}, revision {revision.RevisionNumber}");
            foreach (var item in contract.Items)
                Console.WriteLine($"  {item.Description,-26} {item.PriceBeforeDiscount,10:F2} - {item.ProratedDiscount,6:F2} = {item.Price,10:F2}");
            Console.WriteLine($"  Before tax {revision.TotalBeforeTax:F2}, taxes {revision.Taxes:F2}, total {revision.Total:F2}");
            foreach (var payment in contract.ScheduledPayments)
                Console.WriteLine($"  Payment {payment.ScheduledPaymentNumber} on {payment.ScheduledDate:yyyy-MM-dd}: {payment.Amount:F2}");
            return 0;
        }
    }
}
