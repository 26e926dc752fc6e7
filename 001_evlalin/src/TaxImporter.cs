/*
 * Loads a tax sheet, given as a DataTable whose rows carry a tax name, a rate, comma-separated
 * city_zip pairs and Parts/Labor/Shipping/Taxable flags, into eNetsuiteTax, eTaxCode, eTax and
 * eTaxCodeDetail records through m_access. Process runs three steps in order. First it syncs the
 * per-city-and-zip eNetsuiteTax table. Then it points matching United States stores to tax codes
 * named after their eNetsuiteTax record, creating codes and taxes or correcting rates on the way.
 * Last, it links each named code's tax to the shared Parts, Labor, Expense (Shipping) and Taxable
 * Item codes according to the flags. Bulk changes gather in DbList change tracking and are flushed
 * by WriteChunksWithRetry, while single new records are inserted at once and then marked
 * Unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Security.Cryptography;

using Newtonsoft.Json;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace evlalin
{
    /// <summary>
    /// Keeps no state between calls other than m_access and the StatusChanged subscribers; every
    /// method reads the records it needs afresh.
    /// </summary>
    public class TaxImporter
    {
        /// <summary>
        /// Data access used for every read, write, insert and ID allocation; set once by the
        /// constructor.
        /// </summary>
        Access m_access;

        /// <summary>
        /// Receives a human-readable progress or retry message.
        /// </summary>
        public delegate void StatusEventHandler(string status);
        /// <summary>
        /// Raised from inside the import loops, often once per record, so a handler runs as many
        /// times as there are records.
        /// </summary>
        public event StatusEventHandler StatusChanged;


        public TaxImporter(Access access)
        {
            m_access = access;
        }


        /// <summary>
        /// The order matters: the store step reads eNetsuiteTax rows written by ImportTaxCodes, and
        /// ApplyTaxesTo4MainTaxcodes reads tax codes and details the store step may have just
        /// created. Each step awaits its writes before the next begins.
        /// </summary>
        public async Task Process(DataTable table)
        {
            await this.ImportTaxCodes(table);
            await this.UpdateExistingTaxcodesWithNetsuiteTax();
            await this.ApplyTaxesTo4MainTaxcodes(table);
        }

        /// <summary>
        /// For each distinct combination of name and four flags in the sheet, finds the tax code
        /// with exactly that name and adds or removes links between its tax and the four shared
        /// codes so that the links match the flags.
        /// </summary>
        private async Task ApplyTaxesTo4MainTaxcodes(DataTable table)
        {
            var taxRows = this.createTaxRowList(table);
            // Only the name and the four flags matter for linking; city, zip and rate are dropped
            // here.
            var lines = from m in taxRows
                        select new {
                            Name = m.Name,
                            // Lower-cased as in processTaxRows, so a "Y" in the sheet reads as yes.
                            Parts = m.Parts?.ToLower(),
                            Labor = m.Labor?.ToLower(),
                            Shipping = m.Shipping?.ToLower(),
                            Taxable = m.Taxable?.ToLower()
                        };

            // Grouping on all five fields collapses repeated rows. For example, 40 rows for one
            // name with identical flags become one group, while the same name with two flag sets
            // gives two groups applied in turn, so the later group decides the links.
            var grouped = from m in lines
                          group m by new {
                              m.Name,
                              m.Parts,
                              m.Labor,
                              m.Shipping,
                              m.Taxable,
                          } into grp
                          select new {
                              Name = grp.Key.Name,
                              Parts = grp.Key.Parts,
                              Labor = grp.Key.Labor,
                              Shipping = grp.Key.Shipping,
                              Taxable = grp.Key.Taxable
                          };


            // Tax codes are read after the store step, so codes it created are found by name
            // below.
            var k = await this.m_access.ReadAll<eTaxCode>();

            // IDs of the four shared codes are found by case-insensitive name; if a name is
            // missing, the fixed IDs 20 to 23 are used.
            var partsTcID = k.Where(m =>
                            m.TaxCodeName.Equals("Parts", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 20;

            var laborTcID = k.Where(m =>
                m.TaxCodeName.Equals("Labor", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 21;

            var shippingTcID = k.Where(m =>
                m.TaxCodeName.Equals("Expense (Shipping)", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 22;

            var taxableTcID = k.Where(m =>
                m.TaxCodeName.Equals("Taxable Item", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 23;

            var taxes = await this.m_access.ReadAll<eTax>();
            // All details are held in one tracked list; the adds and removals below only change
            // this list, and the single write at the end sends them.
            var taxCodeDetails = await this.m_access.ReadAll<eTaxCodeDetail>();

            foreach (var g in grouped)
            {
                // The name match is exact and case-sensitive; a group whose name has no tax code
                // is skipped.
                var exist = k.Where(m => m.TaxCodeName == g.Name).FirstOrDefault();
                
                if(exist != null)
                {
                    // The first detail of the matched code supplies the TaxID that gets linked to
                    // the shared codes, so the matched code must have at least one detail, as its
                    // TaxID is read directly.
                    var tcdetails = taxCodeDetails.Where(m => m.TaxCodeID == exist.TaxCodeID).FirstOrDefault();

                    // A candidate link from the Parts code to that tax; it is added only if no
                    // detail with the same pair exists, so running the import again adds no
                    // duplicate links.
                    eTaxCodeDetail partsDetail = new eTaxCodeDetail()
                    {
                        TaxCodeID = partsTcID,
                        TaxID = tcdetails.TaxID
                    };

                    // Any value other than y, including an empty cell, which stays null after
                    // ?.ToLower, removes the link.
                    if (g.Parts == "y")
                    {
                        if (taxCodeDetails.Where(m => 
                                m.TaxCodeID == partsDetail.TaxCodeID && 
                                m.TaxID == partsDetail.TaxID).FirstOrDefault() == null)
                        {
                            taxCodeDetails.Add(partsDetail);
                        }
                    }
                    else
                    {
                        // Removal looks up the tracked instance by pair, since the candidate
                        // object itself was never in the list.
                        var partsDetailtoRemove = taxCodeDetails.Where(m =>
                                m.TaxCodeID == partsDetail.TaxCodeID &&
                                m.TaxID == partsDetail.TaxID).FirstOrDefault();
                        if(partsDetailtoRemove != null)
                        {
                            taxCodeDetails.Remove(partsDetailtoRemove);
                        }
                    }

                    // Labor, Shipping and Taxable follow the same add-or-remove rule as Parts,
                    // each against its own shared code ID.
                    eTaxCodeDetail laborDetail = new eTaxCodeDetail()
                    {
                        TaxCodeID = laborTcID,
                        TaxID = tcdetails.TaxID
                    };

                    if (g.Labor == "y")
                    {
                        if (taxCodeDetails.Where(m =>
                                m.TaxCodeID == laborDetail.TaxCodeID &&
                                m.TaxID == laborDetail.TaxID).FirstOrDefault() == null)
                        {
                            taxCodeDetails.Add(laborDetail);
                        }
                    }
                    else
                    {
                        var laborDetailtoRemove = taxCodeDetails.Where(m =>
                                m.TaxCodeID == laborDetail.TaxCodeID &&
                                m.TaxID == laborDetail.TaxID).FirstOrDefault();
                        if (laborDetailtoRemove != null)
                        {
                            taxCodeDetails.Remove(laborDetailtoRemove);
                        }
                    }

                    eTaxCodeDetail shippingDetail = new eTaxCodeDetail()
                    {
                        TaxCodeID = shippingTcID,
                        TaxID = tcdetails.TaxID
                    };

                    
                    if (g.Shipping == "y")
                    {
                        if (taxCodeDetails.Where(m =>
                                m.TaxCodeID == shippingDetail.TaxCodeID &&
                                m.TaxID == shippingDetail.TaxID).FirstOrDefault() == null)
                        {
                            taxCodeDetails.Add(shippingDetail);
                        }
                    }
                    else
                    {
                        var shippingDetailtoRemove = taxCodeDetails.Where(m =>
                                m.TaxCodeID == shippingDetail.TaxCodeID &&
                                m.TaxID == shippingDetail.TaxID).FirstOrDefault();
                        if (shippingDetailtoRemove != null)
                        {
                            taxCodeDetails.Remove(shippingDetailtoRemove);
                        }
                    }

                    eTaxCodeDetail taxableDetail = new eTaxCodeDetail()
                    {
                        TaxCodeID = taxableTcID,
                        TaxID = tcdetails.TaxID
                    };

                    
                    if (g.Taxable == "y")
                    {
                        if (taxCodeDetails.Where(m =>
                                m.TaxCodeID == taxableDetail.TaxCodeID &&
                                m.TaxID == taxableDetail.TaxID).FirstOrDefault() == null)
                        {
                            taxCodeDetails.Add(taxableDetail);
                        }
                    }
                    else
                    {
                        var taxableDetailtoRemove = taxCodeDetails.Where(m =>
                                m.TaxCodeID == taxableDetail.TaxCodeID &&
                                m.TaxID == taxableDetail.TaxID).FirstOrDefault();
                        if (taxableDetailtoRemove != null)
                        {
                            taxCodeDetails.Remove(taxableDetailtoRemove);
                        }
                    }

                }
            }


            // Sends the entries whose tracked state is not Unchanged, which includes the additions
            // and removals made above.
            await this.WriteChunksWithRetry(taxCodeDetails);
        }

        /// <summary>
        /// read from Netsuite CSV and load into eNetsuiteTax table
        /// </summary>
        public async Task ImportTaxCodes(DataTable table)
        {
            // Uses the same table parsing as the other entry points; the sync itself happens in
            // processTaxRows.
            var taxRows = createTaxRowList(table);
            await processTaxRows(taxRows);
        }

        /// <summary>
        /// Syncs eNetsuiteTax with the sheet, one record per city_zip pair, matched to stored
        /// records by getKey. Existing records are updated field by field, unmatched new ones are
        /// inserted with fresh IDs, and stored ones absent from the sheet are removed.
        /// </summary>
        private async Task processTaxRows(List<TaxRow> taxRows)
        {
            var tempNs = new List<eNetsuiteTax>();
            foreach (var row in taxRows)
            {
                // The City cell holds comma-separated city_zip pairs. For example,
                // 'Austin_78701,Round Rock_78664' gives two records sharing the row's name, rate
                // and flags. Pieces are not trimmed, so a space after a comma stays part of the
                // city.
                foreach (var cityZipStr in row.City.Split(new char[] { ',' }))
                {
                    var cz = cityZipStr.Split(new char[] { '_' });

                    // A piece with no underscore, or with more than one, is skipped without
                    // notice.
                    if (cz.Length == 2)
                    {
                        var ztax = new eNetsuiteTax();
                        ztax.City = cz[0];
                        ztax.Zipcode = cz[1];
                        ztax.Rate = row.Rate;
                        ztax.TaxName = row.Name;
                        ztax.InternalID = row.InternalID;
                        ztax.Country = row.Country;
                        // Flags are stored lower-cased so that later comparisons against y match.
                        ztax.Parts = row.Parts?.ToLower();
                        ztax.Labor = row.Labor?.ToLower();
                        ztax.Shipping = row.Shipping?.ToLower();
                        ztax.Taxable = row.Taxable?.ToLower();
                        tempNs.Add(ztax);
                    }
                }
            }

            // Distinct relies on eNetsuiteTax equality; the key map built later needs each getKey
            // value to occur once, because Dictionary.Add throws on a repeated key.
            tempNs = tempNs.Distinct().ToList();


            StatusChanged?.Invoke("Loading Existing US Taxcode ...");

            // Reads the whole table in key-ordered pages; the result is tracked, so the field
            // changes below show up as modified entries.
            var existList = await this.readAllInBatch<eNetsuiteTax>("NetsuiteTaxID");

            StatusChanged?.Invoke("Creating Taxcode Map...");

            var existDic = new Dictionary<string, eNetsuiteTax>();
            foreach (var o in existList)
            {
                // Stored records must also have unique keys here, for the same Dictionary.Add
                // reason.
                existDic.Add(getKey(o), o);
            }

            // New records go into a separate tracked list so they can receive IDs before being
            // written.
            var toAddList = new DbList<eNetsuiteTax>();

            int count = 0;
            foreach (var o in tempNs)
            {
                count++;
                StatusChanged?.Invoke($"Updating US Taxcode {count}/{tempNs.Count}");

                var key = getKey(o);
                // A key match updates in place; AssignIfDifferent is given each column by name
                // along with the sheet's value.
                if (existDic.ContainsKey(key))
                {
                    var exist = existDic[key];


                    LANSARAUtil.AssignIfDifferent(exist, "Rate", o.Rate);
                    LANSARAUtil.AssignIfDifferent(exist, "InternalID", o.InternalID);
                    LANSARAUtil.AssignIfDifferent(exist, "Country", o.Country);
                    LANSARAUtil.AssignIfDifferent(exist, "InternalID", o.InternalID);
                    LANSARAUtil.AssignIfDifferent(exist, "TaxName", o.TaxName);
                    LANSARAUtil.AssignIfDifferent(exist, "Taxable", o.Taxable);
                    LANSARAUtil.AssignIfDifferent(exist, "Parts", o.Parts);
                    LANSARAUtil.AssignIfDifferent(exist, "Shipping", o.Shipping);
                    LANSARAUtil.AssignIfDifferent(exist, "Labor", o.Labor);
                }
                else
                {
                    toAddList.Add(o);
                }
            }

            // This second map, from the sheet side, answers whether a stored key still appears in
            // the sheet.
            var tempNsDic = new Dictionary<string, eNetsuiteTax>();
            foreach (var o in tempNs)
            {
                tempNsDic.Add(getKey(o), o);
            }

            foreach (var key in existDic.Keys)
            {
                if (tempNsDic.ContainsKey(key) == false)
                {
                    // Removing from the tracked list, rather than deleting directly, leaves the
                    // removal to WriteChunksWithRetry, which carries entries no longer in the list
                    // over by their tracked state.
                    existList.Remove(existDic[key]);
                }
            }

            // ID is not auto increment, so here will auto create ID
            var newTaxID = await m_access.CreateID("NetsuiteTaxID", int.MaxValue, toAddList.Count);
            // The value from CreateID is taken as the first of toAddList.Count consecutive IDs; a
            // start of 500 with three new records gives 500, 501 and 502.
            foreach (var o in toAddList)
            {
                o.NetsuiteTaxID = newTaxID;
                newTaxID++;
            }

            // Existing records, with their updates and removals, are written first, then the new
            // ones.
            await this.WriteChunksWithRetry(existList);
            await this.WriteChunksWithRetry(toAddList);
        }

        /// <summary>
        /// Reads every row of T in pages of batchSize, ordered by the key column, each time asking
        /// for keys greater than the last one seen. The key must be an int property of T with the
        /// same name as the column, and rows with a key of 0 or less are never read.
        /// </summary>
        private async Task<DbList<T>> readAllInBatch<T>(string orderByPrimaryKey, int batchSize = 50000) where T : class, new()
        {
            int MAX_RESULT = batchSize;
            var list = new DbList<T>();
            var lastID = 0;
            DbList<T> bufferList;

            // Stops after a short page or on an empty one. With the default size, 120000 rows give
            // pages of 50000, 50000 and 20000, while exactly 100000 rows need a third, empty read.
            do
            {
                bufferList = await m_access.Read<T>($"TOP {MAX_RESULT} *", $"{orderByPrimaryKey}>{lastID}", $"{orderByPrimaryKey}");

                var last = bufferList.LastOrDefault();
                if (last == null)
                {
                    break;
                }
                else
                {
                    // Reflection reads the key of the last row, the largest in the page because of
                    // the ordering, as the next lower bound.
                    lastID = (int)typeof(T).GetProperty(orderByPrimaryKey).GetValue(last);

                    foreach (var o in bufferList)
                    {
                        list.Add(o);
                    }
                }

            } while (bufferList.Count() >= MAX_RESULT);

            // Accepting changes after the load means that only later edits count as changes for
            // WriteChunksWithRetry.
            list.AcceptChanges();

            return list;
        }

        /// <summary>
        /// City and zip are upper-cased but the tax name is not: city Austin, zip 78701 and name X
        /// give AUSTIN_78701_X, and a name differing only in case makes a different key.
        /// </summary>
        private string getKey(eNetsuiteTax o)
        {
            return o.City.ToUpper() + "_" + o.Zipcode.ToUpper() + "_" + o.TaxName;
        }

        /// <summary>
        /// Builds tax codes straight from the sheet. For each distinct name and rate, it corrects
        /// the rate of an existing code with that name or creates a code, tax and link for a new
        /// one. It uses the raw flag values and does not touch eNetsuiteTax.
        /// </summary>
        public async Task CreateAllTaxcodes(DataTable table)
        {
            var taxRows = createTaxRowList(table);
            var nsTaxes = getTempNetsuiteTax(taxRows);

            var existTaxcodes = await m_access.ReadAll<eTaxCode>();
            var existTaxcodeDic = new Dictionary<string, eTaxCode>();
            // When the database holds duplicate names, only the first code read is kept.
            foreach (var m in existTaxcodes)
            {
                if (existTaxcodeDic.ContainsKey(m.TaxCodeName) == false)
                {
                    existTaxcodeDic.Add(m.TaxCodeName, m);
                }
            }

            var taxes = await m_access.ReadAll<eTax>();
            var taxCodeDetails = await m_access.ReadAll<eTaxCodeDetail>();

            var netsuiteTaxes = new List<eNetsuiteTax>();
            // Deduplicates by name and rate with a linear search per entry. The same name with two
            // rates stays twice, and for an existing code both rates are applied in turn, so the
            // last one stays.
            foreach (var ns in nsTaxes)
            {
                var exist = netsuiteTaxes.Where(m => 
                    m.TaxName == ns.TaxName 
                    && m.Rate == ns.Rate).FirstOrDefault();
                if (exist == null)
                {
                    netsuiteTaxes.Add(ns);
                }
            }

            // handle netsuite taxcode
            var tooAddDic = new Dictionary<string, eNetsuiteTax>();
            int count = 0;
            foreach (var netsuiteTax in netsuiteTaxes)
            {                
                var exist = existTaxcodeDic.ContainsKey(netsuiteTax.TaxName) ? existTaxcodeDic[netsuiteTax.TaxName] : null;

                if (exist != null)
                {
                    // Existing codes are corrected at once, through direct database writes inside
                    // updateTaxRate.
                    await this.updateTaxRate(netsuiteTax, exist, taxCodeDetails, taxes);
                }
                else
                {
                    // New names are queued once; when one new name has two rates, the first one
                    // seen is kept.
                    if(tooAddDic.ContainsKey(this.getTaxCodeName(netsuiteTax)) == false)
                    {
                        tooAddDic.Add(this.getTaxCodeName(netsuiteTax), netsuiteTax);
                    }                    
                }

                count++;
                this.StatusChanged?.Invoke($"Preparing taxcodes... {count}/{netsuiteTaxes.Count}");
            }

            await this.createBulkTaxCodes(tooAddDic.Values.ToList());
        }

        /// <summary>
        /// Creates new codes in bulk: one eTaxCode, one eTax of the same name and rate, and one
        /// detail linking them per entry, with IDs taken from two reserved blocks.
        /// </summary>
        private async Task createBulkTaxCodes(List<eNetsuiteTax> tooAdd)
        {
            if (tooAdd == null || tooAdd.Count == 0) return;

            var newTaxCodes = new DbList<eTaxCode>();
            var newTaxCodeDetails = new DbList<eTaxCodeDetail>();
            var newTaxes = new DbList<eTax>();

            foreach (var entity in tooAdd)
            {
                var tc = new eTaxCode();
                tc.TaxCodeName = this.getTaxCodeName(entity);
                // Province comes from the part of the tax name before the first underscore.
                tc.Province = this.getStateProvince(entity);
                tc.City = entity.City;
                tc.Country = entity.Country;

                newTaxCodes.Add(tc);
            }

            // Both blocks hold one ID per new code, since each code gets exactly one tax. With
            // starts of 900 and 4000 and two codes, the code IDs are 900 and 901 and the tax IDs
            // are 4000 and 4001.
            var tcID = await m_access.CreateID("TaxCodeID", int.MaxValue, newTaxCodes.Count);
            var taxID = await m_access.CreateID("TaxID", int.MaxValue, newTaxCodes.Count);

            foreach (var tc in newTaxCodes)
            {
                tc.TaxCodeID = tcID++;

                // The rate comes from the queued entry whose TaxName equals the code name, which
                // holds because the code name is that TaxName.
                var ntax = tooAdd.Where(m => 
                    m.TaxName == tc.TaxCodeName).FirstOrDefault();

                var tax = new eTax();
                tax.TaxID = taxID++;
                tax.TaxName = tc.TaxCodeName;
                tax.TaxRate = ntax.Rate;
                newTaxes.Add(tax);

                var detail = new eTaxCodeDetail();
                detail.TaxCodeID = tc.TaxCodeID;
                detail.TaxID = tax.TaxID;
                newTaxCodeDetails.Add(detail);
            }

            // Codes and taxes are written before the details that refer to them.
            await this.WriteChunksWithRetry(newTaxCodes);
            await this.WriteChunksWithRetry(newTaxes);
            await this.WriteChunksWithRetry(newTaxCodeDetails);
        }

        public async Task UpdateExistingTaxcodesWithNetsuiteTax()
        {                                                                         
            // handle USA store with netsuite tax
            await this.updateUnitedStatesStoreTaxCodes();
        }

        /// <summary>
        /// For each United States store whose city and postal code match an eNetsuiteTax record,
        /// makes the store use a tax code named after that record's TaxName with the record's rate.
        /// Codes, taxes and links are created or corrected on the way, and the changed stores are
        /// written at the end.
        /// </summary>
        private async Task updateUnitedStatesStoreTaxCodes()
        {
            var usStores = await m_access.Read<eStore>("*", "Country='United States'");
            // Narrows the eNetsuiteTax read to the cities that US stores use.
            var cityFilter = LANSARAUtil.FormatInFilter("City", usStores.Select(m => m.City).ToList());

            var netSuiteTaxes = await m_access.Read<eNetsuiteTax>("*", cityFilter);
            var taxcodes = await m_access.ReadAll<eTaxCode>();
            var taxcodeDetails = await m_access.ReadAll<eTaxCodeDetail>();
            var taxes = await m_access.ReadAll<eTax>();

            int count = 0;
            foreach (var store in usStores)
            {
                count++;
                StatusChanged?.Invoke($"Updating Taxcode of US Stores {count}/{usStores.Count}");

                // City is matched case-insensitively and zip against the trimmed postal code. A
                // store with no match keeps its tax code untouched, and if several records share
                // city and zip, the first one is used.
                var existNetsuiteTax = netSuiteTaxes.Where(m =>
                                m.City.Equals(store.City, StringComparison.InvariantCultureIgnoreCase) &&
                                m.Zipcode.Equals(store?.Postal?.Trim(), StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                if (existNetsuiteTax != null)
                {
                    // The store's current code decides the path: missing, exempt, already right,
                    // or to be replaced.
                    var existStoreTc = taxcodes.Where(m => m.TaxCodeID == store.TaxCodeID).FirstOrDefault();
                    if (existStoreTc != null)
                    {
                        // if it's not default tax code created systematically
                        if(existStoreTc.TaxCodeName.IndexOf("TAX EXEMPT", StringComparison.InvariantCultureIgnoreCase) < 0 &&
                            existStoreTc.TaxCodeName.IndexOf("NO TAX", StringComparison.InvariantCultureIgnoreCase) < 0)
                        { 
                            // When the code already has the right name, only the rate is checked:
                            // the sum of all its taxes is compared exactly with the sheet rate.
                            if(existStoreTc.TaxCodeName == this.getTaxCodeName(existNetsuiteTax))
                            {
                                if (getTaxRate(existStoreTc, taxcodeDetails, taxes) != existNetsuiteTax.Rate)
                                {
                                    await updateTaxRate(existNetsuiteTax, existStoreTc, taxcodeDetails, taxes);
                                }
                            }
                            else
                            {
                                // Another code may already carry the name, such as one created for
                                // an earlier store in this loop, since createTaxCode adds to
                                // taxcodes.
                                var exist = taxcodes.Where(m => 
                                    m.TaxCodeName == this.getTaxCodeName(existNetsuiteTax)).FirstOrDefault();
                                if (exist == null)
                                {   // create new taxcode
                                    var tc = await this.createTaxCode(existNetsuiteTax, taxcodes, taxcodeDetails, taxes);
                                    // Only the store's TaxCodeID changes here; the new code, tax
                                    // and detail are already in the database.
                                    store.TaxCodeID = tc.TaxCodeID;
                                }
                                else
                                {
                                    await updateTaxRate(existNetsuiteTax, exist, taxcodeDetails, taxes);
                                    store.TaxCodeID = exist.TaxCodeID;
                                }
                            }
                        }                        
                    }
                    else
                    {
                        // A store whose TaxCodeID matches no code is handled like one that needs a
                        // code by name.
                        var exist = taxcodes.Where(m =>
                                    m.TaxCodeName == this.getTaxCodeName(existNetsuiteTax)).FirstOrDefault();
                        if (exist == null)
                        {   // create new taxcode
                            var tc = await this.createTaxCode(existNetsuiteTax, taxcodes, taxcodeDetails, taxes);
                            store.TaxCodeID = tc.TaxCodeID;
                        }
                        else
                        {
                            await updateTaxRate(existNetsuiteTax, exist, taxcodeDetails, taxes);
                            store.TaxCodeID = exist.TaxCodeID;
                        }
                    }
                }
            }

            // Stores whose TaxCodeID was changed above are the ones carrying a tracked change to
            // write.
            await this.WriteChunksWithRetry(usStores);
        }

        /// <summary>
        /// Brings a tax code's taxes in line with the source. A linked tax with the source's name
        /// gets its rate set; a linked tax that is missing or named differently is replaced by a
        /// new tax; a code with no links gets a new tax and link. Each change is written at once
        /// and then marked Unchanged, so the lists mirror the database and a later chunked write
        /// does not repeat it.
        /// </summary>
        private async Task updateTaxRate(eNetsuiteTax source, eTaxCode tc, DbList<eTaxCodeDetail> taxCodeDetails, DbList<eTax> taxes)
        {
            var tcdetails = taxCodeDetails.Where(m => m.TaxCodeID == tc.TaxCodeID);
            // ToList takes a snapshot of the links before the loop edits their TaxID.
            foreach (var detail in tcdetails.ToList())
            {
                var tax = taxes.Where(m => m.TaxID == detail.TaxID).FirstOrDefault();
                if (tax == null)
                {
                    // not sure how this can happenm
                    // create new tax
                    var newTax = await createTax(source, taxes);
                    detail.TaxID = newTax.TaxID;
                    await m_access.Update(detail);
                    taxCodeDetails.ItemsStates[detail].State = ItemState.Unchanged;
                }
                else
                {
                    // The differently named tax itself is left as it is; only this link is moved
                    // to a new tax.
                    if (tax.TaxName == this.getTaxCodeName(source))
                    {
                        if (tax.TaxRate != source.Rate)
                        {
                            tax.TaxRate = source.Rate;
                            await m_access.Update(tax);
                            taxes.ItemsStates[tax].State = ItemState.Unchanged;
                        }
                    }
                    else
                    {   // create new 
                        var newTax = await createTax(source, taxes);
                        detail.TaxID = newTax.TaxID;
                        await m_access.Update(detail);
                        taxCodeDetails.ItemsStates[detail].State = ItemState.Unchanged;
                    }
                }
            }

            // tcdetails is a deferred query, so Count re-runs it here; the loop edits links but
            // adds none, so it sees the same set.
            if (tcdetails.Count() == 0)
            {
                var newTax = await createTax(source, taxes);
                var detail = new eTaxCodeDetail();
                detail.TaxCodeID = tc.TaxCodeID;
                detail.TaxID = newTax.TaxID;

                await m_access.Insert(detail);
                taxCodeDetails.Add(detail);
                taxCodeDetails.ItemsStates[detail].State = ItemState.Unchanged;
            }
        }

        /// <summary>
        /// Creates a code, a tax of the same name and rate, and the detail linking them, inserting
        /// each at once in that order so that the detail can refer to both IDs.
        /// </summary>
        private async Task<eTaxCode> createTaxCode(eNetsuiteTax source, DbList<eTaxCode> taxCodes, DbList<eTaxCodeDetail> taxCodeDetails, DbList<eTax> taxes)
        {
            // create tax code
            var tc = await this.createTc(source, taxCodes);

            // create one tax
            var tax = await this.createTax(source, taxes);

            // and tax code detail
            var detail = new eTaxCodeDetail();
            detail.TaxCodeID = tc.TaxCodeID;
            detail.TaxID = tax.TaxID;

            await m_access.Insert(detail);
            taxCodeDetails.Add(detail);
            taxCodeDetails.ItemsStates[detail].State = ItemState.Unchanged;

            return tc;
        }

        private async Task<eTaxCode> createTc(eNetsuiteTax source, DbList<eTaxCode> taxCodes)
        {
            var tc = new eTaxCode();
            tc.TaxCodeID = await this.m_access.CreateID("TaxCodeID", int.MaxValue);
            tc.City = source.City;
            tc.TaxCodeName = this.getTaxCodeName(source);
            tc.Province = this.getStateProvince(source);
            tc.Country = source.Country;

            await m_access.Insert(tc);
            taxCodes.Add(tc);
            // Marked Unchanged after the insert so that a later chunked write of this list does
            // not write the entry again.
            taxCodes.ItemsStates[tc].State = ItemState.Unchanged;

            return tc;
        }

        private async Task<eTax> createTax(eNetsuiteTax source, DbList<eTax> taxes)
        {
            var tax = new eTax();
            tax.TaxID = await this.m_access.CreateID("TaxID", int.MaxValue);
            tax.TaxName = this.getTaxCodeName(source);
            tax.TaxRate = source.Rate;

            await m_access.Insert(tax);
            taxes.Add(tax);
            taxes.ItemsStates[tax].State = ItemState.Unchanged;

            return tax;
        }

        /// <summary>
        /// Sums the rates of every tax linked to the code, counting a missing tax as 0; links to
        /// taxes of 6.25 and 2 give 8.25.
        /// </summary>
        private double getTaxRate(eTaxCode tc, DbList<eTaxCodeDetail> taxCodeDetails, DbList<eTax> taxes)
        {
            double taxRate = 0.0;
            var tcdetails = taxCodeDetails.Where(m => m.TaxCodeID == tc.TaxCodeID);
            foreach (var detail in tcdetails)
            {
                var tax = taxes.Where(m => m.TaxID == detail.TaxID).FirstOrDefault();
                taxRate += tax?.TaxRate ?? 0.0;
            }

            return taxRate;
        }

        private string getStateProvince(eNetsuiteTax o)
        {
            return getStateProvince(o.TaxName);
        }

        /// <summary>
        /// Takes the text before the first underscore as a state abbreviation and passes it to the
        /// PlaceNames lookup; 'TX_AUSTIN' passes TX. Split always yields at least one piece, so a
        /// name without underscores passes whole, and any exception from the lookup gives an empty
        /// string.
        /// </summary>
        private string getStateProvince(string taxName)
        {
            var taxNameSplit = taxName.Split(new char[] { '_' });

            if (taxNameSplit.Length > 0)
            {
                string stateAbbr = taxNameSplit[0];
                string stateFull = string.Empty;

                try
                {
                    stateFull = PlaceNames.StatesAndTerritoriesOfTheUnitedStatesAbbreviationToName(stateAbbr);
                }
                catch (Exception)
                {
                }

                return stateFull;
            }

            return string.Empty;
        }

        /// <summary>
        /// Code and tax names are the TaxName unchanged; most name comparisons in this class go
        /// through here.
        /// </summary>
        private string getTaxCodeName(eNetsuiteTax o)
        {
            return o.TaxName;
        }

        /// <summary>
        /// Copies each DataTable row into a TaxRow by column header, so the sheet's headers must
        /// match these names exactly.
        /// </summary>
        private List<TaxRow> createTaxRowList(DataTable table)
        {
            var rows = new List<TaxRow>();
            foreach (DataRow row in table.Rows)
            {
                var taxRow = new TaxRow();
                taxRow.InternalID = row.Value<string>("Internal ID");
                taxRow.Inactive = row.Value<string>("Inactive");
                taxRow.Name = row.Value<string>("Name");
                taxRow.RateStr = row.Value<string>("Rate");
                taxRow.City = row.Value<string>("City");
                taxRow.DefaultCode = row.Value<string>("Default Code");
                taxRow.Country = row.Value<string>("Country");
                taxRow.Parts = row.Value<string>("Parts");
                taxRow.Labor = row.Value<string>("Labor");
                taxRow.Shipping = row.Value<string>("Shipping");
                taxRow.Taxable = row.Value<string>("Taxable");

                rows.Add(taxRow);
            }

            return rows;
        }

        /// <summary>
        /// Uses the same city_zip expansion as processTaxRows but keeps the flags as given, not
        /// lower-cased, and returns the list without Distinct or saving.
        /// </summary>
        private List<eNetsuiteTax> getTempNetsuiteTax(List<TaxRow> taxRows)
        {

            // create temp netsuite taxcode for avoiding duplicate
            var tempNsTax = new List<eNetsuiteTax>();
            foreach (var row in taxRows)
            {
                foreach (var cityZipStr in row.City.Split(new char[] { ',' }))
                {
                    var cz = cityZipStr.Split(new char[] { '_' });

                    if (cz.Length == 2)
                    {
                        var ntax = new eNetsuiteTax();
                        ntax.City = cz[0];
                        ntax.Zipcode = cz[1];
                        ntax.Rate = row.Rate;
                        ntax.TaxName = row.Name;
                        ntax.InternalID = row.InternalID;
                        ntax.Country = row.Country;
                        ntax.Parts = row.Parts;
                        ntax.Labor = row.Labor;
                        ntax.Shipping = row.Shipping;
                        ntax.Taxable = row.Taxable;

                        tempNsTax.Add(ntax);
                    }
                }
            }

            return tempNsTax;
        }


        class CityZip
        {
            public string City { get; set; }

            public string Zip { get; set; }

            public double Rate { get; set; }
        }

        /// <summary>
        /// One sheet row as text; only Rate is converted.
        /// </summary>
        private class TaxRow
        {
            public string InternalID { get; set; }

            public string Inactive { get; set; }

            public string Name { get; set; }

            public string RateStr { get; set; }

            /// <summary>
            /// Parsed on each read with double.TryParse, so empty, null or unparsable text gives
            /// 0.0 rather than an error.
            /// </summary>
            public double Rate
            {
                get
                {
                    double rate = 0.0;
                    double.TryParse(this.RateStr, out rate);

                    return rate;
                }
            }

            public string City { get; set; }

            public string DefaultCode { get; set; }

            public string Country { get; set; }

            public string Parts { get; set; }

            public string Labor { get; set; }

            public string Shipping { get; set; }

            public string Taxable { get; set; }
        }


        /// <summary>
        /// Reads rows matching an optional filter in pages of 50000 ordered by keyColumn, starting
        /// above -1 so that a key of 0 is included, and repeats while a page is full. The filter is
        /// wrapped in parentheses before AND so that its own OR terms stay apart from the key
        /// condition.
        /// </summary>
        private async Task<DbList<T>> ReadLargeData<T>(string keyColumn, string columns, string filter, params object[] parameters) where T : class, new()
        {
            int TOP = 50000;
            int currentID = -1;
            var bigList = new DbList<T>();

            DbList<T> smallList = null;
            string customFilter = string.IsNullOrWhiteSpace(filter) ? "" : ("(" + filter + ") AND ");
            while (smallList == null || smallList.Count == TOP)
            {


                smallList = await this.m_access.Read<T>($"TOP {TOP} {columns}", $"{customFilter} {keyColumn}>{currentID}", $"{keyColumn} ASC", parameters);
                int i = 0;
                foreach (var row in smallList)
                {
                    i++;
                    bigList.Add(row);

                    // The last row of each page gives the next lower bound; an empty page leaves
                    // currentID as it is and ends the loop, since its count is below TOP.
                    if (i == smallList.Count)
                    {
                        currentID = (int)typeof(T).GetProperty(keyColumn).GetValue(row);

                    }
                }
            }

            bigList.AcceptChanges();

            return bigList;
        }


        /// <summary>
        /// Flushes a list's tracked changes in chunks of 100. Each entry whose state is not
        /// Unchanged is copied into a fresh chunk with its original values and state, and each full
        /// chunk, plus the final partial one, is written; 250 changed entries go out as 100, 100
        /// and 50.
        /// </summary>
        private async Task WriteChunksWithRetry<T>(DbList<T> list) where T : class, new()
        {
            int MAX_SIZE = 100;

            var chunk = new DbList<T>();

            int count = 0;
            // This is a deferred query, so each Count() below enumerates all item states again.
            var notUnchangedItemStates = list.ItemsStates
                .Where(m => m.Value.State != ItemState.Unchanged);

            foreach (var item in notUnchangedItemStates)
            {
                count++;

                // Entries still in the list are added to the chunk with their state copied;
                // entries no longer in it, such as removed ones, are carried over as a cloned
                // state so the chunk still holds the removal.
                if (list.Contains(item.Key))
                {
                    chunk.Add(item.Key);
                    var newItemState = chunk.GetItemState(item.Key);
                    newItemState.Original = item.Value.Original;
                    newItemState.State = item.Value.State;
                }
                else
                {
                    var oItem = Copy.Clone<DbItem<T>>(item.Value);
                    chunk.ItemsStates.Add(item.Key, oItem);
                }


                // The second test flushes the last partial chunk.
                if (count % MAX_SIZE == 0 || count == notUnchangedItemStates.Count())
                {

                    int MAX_RETRY = 5;
                    int retryCount = 0;

                    try
                    {
                        // A chunk without changes skips the write but still reports progress.
                        if (chunk.HasChanges())
                        {
                            await m_access.Write(chunk);
                        }

                        var message = $"{count}/{notUnchangedItemStates.Count()} written";

                        this.StatusChanged?.Invoke(message);
                    }
                    catch (Exception ex)
                    {
                        ex.Log();

                        // Up to five retries follow, each after a 30-second wait, and the first
                        // success stops them. If all five fail, the chunk is dropped and the loop
                        // goes on, with the errors only logged.
                        while (retryCount < MAX_RETRY)
                        {
                            try
                            {
                                retryCount++;
                                var message = $"{count}/{notUnchangedItemStates.Count()} RETRY {retryCount}/{MAX_RETRY}";

                                StatusChanged?.Invoke(message);

                                await Task.Delay(TimeSpan.FromSeconds(30));

                                await m_access.Write(chunk);
                                break;
                            }
                            catch (Exception ex2)
                            {
                                ex2.Log();
                            }
                        }
                    }

                    // A new chunk starts after each flush, whether or not the write succeeded.
                    chunk = new DbList<T>();
                }
            }
        }

        /// <summary>
        /// Creates a code, tax and link for one eNetsuiteTax, then links that tax to the four
        /// shared codes according to its flags; null input returns null. The three empty lists only
        /// collect the inserted records, which are written directly.
        /// </summary>
        public async Task<eTaxCode> CreateTaxCodeFromNetsuiteTax(eNetsuiteTax ntax)
        {
            if(ntax == null) { return null; }

            var taxcodes = new DbList<eTaxCode>();
            var taxcodeDetails = new DbList<eTaxCodeDetail>();
            var taxes = new DbList<eTax>();

            var tc = await this.createTaxCode(ntax, taxcodes, taxcodeDetails, taxes);

            // The flags are compared with lower-case y, as processTaxRows stores them, so an
            // upper-case Y counts as no.
            await this.assignNetsuiteTaxTo4TaxCodes(ntax, tc);

            return tc;
        }

        /// <summary>
        /// Applies the same add-or-remove rule as ApplyTaxesTo4MainTaxcodes to one record, reading
        /// only the four shared codes and the details of those codes and the given one.
        /// </summary>
        private async Task assignNetsuiteTaxTo4TaxCodes(eNetsuiteTax ntax, eTaxCode tc)
        {
            string[] taxcodeNames = new string[] {
                "Parts",
                "Labor",
                "Expense (Shipping)",
                "Taxable Item"
            };

            var filter = LANSARAUtil.FormatInFilter("TaxCodeName", taxcodeNames.ToList());

            DbList<eTaxCode> k = await m_access.Read<eTaxCode>("*", filter);

            // The fixed IDs 20 to 23 are used when a shared code name is not found.
            var partsTcID = k.Where(m =>
                            m.TaxCodeName.Equals("Parts", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 20;

            var laborTcID = k.Where(m =>
                m.TaxCodeName.Equals("Labor", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 21;

            var shippingTcID = k.Where(m =>
                m.TaxCodeName.Equals("Expense (Shipping)", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 22;

            var taxableTcID = k.Where(m =>
                m.TaxCodeName.Equals("Taxable Item", StringComparison.InvariantCultureIgnoreCase))?.FirstOrDefault()?.TaxCodeID ?? 23;



            // The read covers the five codes whose links are examined, so the adds and removals
            // below are checked against current rows.
            var idsFilter = new List<int>();
            idsFilter.Add(partsTcID);
            idsFilter.Add(laborTcID);
            idsFilter.Add(shippingTcID);
            idsFilter.Add(taxableTcID);
            idsFilter.Add(tc.TaxCodeID);

            var filter2 = LANSARAUtil.FormatIDFilter("TaxCodeID", idsFilter, false);

            DbList<eTaxCodeDetail> taxCodeDetails = await m_access.Read<eTaxCodeDetail>("*", filter2);

            // The given code's detail, just inserted by createTaxCode, provides the TaxID to link.
            var tcdetails = taxCodeDetails.Where(m => m.TaxCodeID == tc.TaxCodeID).FirstOrDefault();

            eTaxCodeDetail partsDetail = new eTaxCodeDetail()
            {
                TaxCodeID = partsTcID,
                TaxID = tcdetails.TaxID
            };

            // Each flag adds the link when it is y and no such pair exists, and otherwise removes
            // an existing pair.
            if (ntax.Parts == "y")
            {
                if (taxCodeDetails.Where(m =>
                        m.TaxCodeID == partsDetail.TaxCodeID &&
                        m.TaxID == partsDetail.TaxID).FirstOrDefault() == null)
                {
                    taxCodeDetails.Add(partsDetail);
                }
            }
            else
            {
                var partsDetailtoRemove = taxCodeDetails.Where(m =>
                        m.TaxCodeID == partsDetail.TaxCodeID &&
                        m.TaxID == partsDetail.TaxID).FirstOrDefault();
                if (partsDetailtoRemove != null)
                {
                    taxCodeDetails.Remove(partsDetailtoRemove);
                }
            }

            eTaxCodeDetail laborDetail = new eTaxCodeDetail()
            {
                TaxCodeID = laborTcID,
                TaxID = tcdetails.TaxID
            };

            if (ntax.Labor == "y")
            {
                if (taxCodeDetails.Where(m =>
                        m.TaxCodeID == laborDetail.TaxCodeID &&
                        m.TaxID == laborDetail.TaxID).FirstOrDefault() == null)
                {
                    taxCodeDetails.Add(laborDetail);
                }
            }
            else
            {
                var laborDetailtoRemove = taxCodeDetails.Where(m =>
                        m.TaxCodeID == laborDetail.TaxCodeID &&
                        m.TaxID == laborDetail.TaxID).FirstOrDefault();
                if (laborDetailtoRemove != null)
                {
                    taxCodeDetails.Remove(laborDetailtoRemove);
                }
            }

            eTaxCodeDetail shippingDetail = new eTaxCodeDetail()
            {
                TaxCodeID = shippingTcID,
                TaxID = tcdetails.TaxID
            };


            if (ntax.Shipping == "y")
            {
                if (taxCodeDetails.Where(m =>
                        m.TaxCodeID == shippingDetail.TaxCodeID &&
                        m.TaxID == shippingDetail.TaxID).FirstOrDefault() == null)
                {
                    taxCodeDetails.Add(shippingDetail);
                }
            }
            else
            {
                var shippingDetailtoRemove = taxCodeDetails.Where(m =>
                        m.TaxCodeID == shippingDetail.TaxCodeID &&
                        m.TaxID == shippingDetail.TaxID).FirstOrDefault();
                if (shippingDetailtoRemove != null)
                {
                    taxCodeDetails.Remove(shippingDetailtoRemove);
                }
            }

            eTaxCodeDetail taxableDetail = new eTaxCodeDetail()
            {
                TaxCodeID = taxableTcID,
                TaxID = tcdetails.TaxID
            };


            if (ntax.Taxable == "y")
            {
                if (taxCodeDetails.Where(m =>
                        m.TaxCodeID == taxableDetail.TaxCodeID &&
                        m.TaxID == taxableDetail.TaxID).FirstOrDefault() == null)
                {
                    taxCodeDetails.Add(taxableDetail);
                }
            }
            else
            {
                var taxableDetailtoRemove = taxCodeDetails.Where(m =>
                        m.TaxCodeID == taxableDetail.TaxCodeID &&
                        m.TaxID == taxableDetail.TaxID).FirstOrDefault();
                if (taxableDetailtoRemove != null)
                {
                    taxCodeDetails.Remove(taxableDetailtoRemove);
                }
            }

            // Sends only the links added or removed above.
            await this.WriteChunksWithRetry(taxCodeDetails);
        }
    }
}
