/*
 * Runs TaxImporter over a one-row DataTable shaped like a tax sheet and checks what it writes: zip
 * rows, a city tax code with province and city, the matching store's link to that code, the tax
 * rate, and the tax's links to the main codes. A second import of the same name must update the
 * same tax and replace the zip rows. CreateAllTaxcodes is then checked on a new name.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class TaxImporterTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public TaxImporterTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Cities come as City_Zip pairs separated by commas. The Parts, Labor, Shipping and
        /// Taxable flags decide which main codes the tax is linked to, and they are written in
        /// mixed case.
        /// </summary>
        static DataTable Sheet(string rate, string cities, string name = "TX_AUSTIN")
        {
            var table = new DataTable();
            foreach (var column in new[] { "Internal ID", "Inactive", "Name", "Rate", "City", "Default Code", "Country", "Parts", "Labor", "Shipping", "Taxable" })
                table.Columns.Add(column);
            table.Rows.Add("11", "No", name, rate, cities, "", "United States", "Y", "n", "", "y");
            return table;
        }

        [Fact]
        public async Task ImportGivesUsStoresTheirCityCodeAndLinksItToTheMainCodes()
        {
            var access = await m_Server.LoginAsync();
            foreach (var (id, name) in new[] { (20, "Parts"), (21, "Labor"), (22, "Expense (Shipping)"), (23, "Taxable Item") })
                await access.Insert(new eTaxCode { TaxCodeID = id, TaxCodeName = name });
            // The city is lower-case and the postal code has a trailing space, yet the store is
            // still expected to receive the new code.
            await access.Insert(new eStore { StoreID = 900, StoreName = "Austin store", Country = "United States", City = "austin", Postal = "78701 " });

            await new TaxImporter(access).Process(Sheet("0.0825", "Austin_78701,Austin_78702"));

            Assert.Equal(new[] { "78701", "78702" }, (await access.ReadAll<eNetsuiteTax>()).Select(t => t.Zipcode).OrderBy(z => z));
            var code = (await access.ReadWhere<eTaxCode>("TaxCodeName = {0}", "TX_AUSTIN")).Single();
            // The sheet name TX_AUSTIN with Austin cities is expected to give province Texas and
            // city Austin.
            Assert.Equal(("Texas", "Austin"), (code.Province, code.City));
            Assert.Equal(code.TaxCodeID, (await access.ReadWhere<eStore>("StoreID = 900")).Single().TaxCodeID);
            var tax = (await access.ReadWhere<eTax>("TaxName = {0}", "TX_AUSTIN")).Single();
            Assert.Equal(0.0825, tax.TaxRate);
            // The tax links to its own city code plus Parts (20) and Taxable Item (23), the two
            // columns set to Y or y; Labor's n and Shipping's empty value link nothing.
            Assert.Equal(new[] { code.TaxCodeID, 20, 23 }.OrderBy(c => c), (await access.ReadWhere<eTaxCodeDetail>("TaxID = {0}", tax.TaxID)).Select(d => d.TaxCodeID).OrderBy(c => c));

            // Re-importing with 0.085 and only 78701 must update the tax under the same TaxID and
            // leave a single zip row.
            await new TaxImporter(access).Process(Sheet("0.085", "Austin_78701"));
            Assert.Equal(0.085, (await access.ReadWhere<eTax>("TaxID = {0}", tax.TaxID)).Single().TaxRate);
            Assert.Equal("78701", (await access.ReadAll<eNetsuiteTax>()).Single().Zipcode);

            // CreateAllTaxcodes makes a code for a new name and takes Country from the sheet.
            await new TaxImporter(access).CreateAllTaxcodes(Sheet("0.0825", "Dallas_75201", "TX_DALLAS"));
            var dallas = (await access.ReadWhere<eTaxCode>("TaxCodeName = {0}", "TX_DALLAS")).Single();
            Assert.Equal("United States", dallas.Country);
        }
    }
}
