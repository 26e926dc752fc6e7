/*
 * Wraps one numbered section of a contract revision. The constructor finds the section's entity
 * and builds a filtered sub-list of the contract's items, and the order, name and pricing-type
 * properties read from or write to that entity. GetItemsInDisplayOrderAsync looks up each item's
 * product type and item record, then sorts by product type code and then by part number. The three
 * add methods put items into this section: from an item id and product type, by re-homing an item
 * from another section, or by converting a meta item. New items take software or hardware dates
 * from the revision based on the product type, and take price and tax code from the revision's
 * pricing scheme.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class ContractSection : IContractSectionOrMetaSection
    {
        public ContractRevision ContractRevision { get; }

        public eContractSection Section { get; }
        public int SectionNumber { get; }

        public SubList<eContractItem> Items { get; }

        public ContractSection(ContractRevision revision, int sectionNumber)
        {
            ContractRevision = revision ?? throw new ArgumentNullException(nameof(revision));

            this.SectionNumber = sectionNumber;

            // Finds the section entity whose number matches. OrderPriority, Name and PricingType
            // all go through this entity.
            this.Section = revision.SectionEntities.FirstOrFail(section => section.SectionNumber == sectionNumber);

            // Keeps only the contract's items that carry both this revision number and this
            // section number. AddItemAsync and AddItemFromOtherMetaSectionAsync add new items
            // through this sub-list.
            this.Items = revision.Contract.Items.SubList(item =>
                item.RevisionNumber == revision.RevisionNumber &&
                item.SectionNumber == sectionNumber);
        }

        public int OrderPriority
        {
            get => Section.OrderPriority;
            // The value is written to the section entity, not stored on this wrapper.
            set => Section.OrderPriority = value;
        }

        public string Name => Section.SectionName;

        public ContractSectionPricingType PricingType
        {
            get
            {
                // A null or unparsable PricingType string falls back to PerItem. Enum.TryParse
                // also accepts numeric strings, so "7" parses even when no member has that value.
                if (!Enum.TryParse(Section.PricingType, out ContractSectionPricingType pricingType))
                    return ContractSectionPricingType.PerItem;
                return pricingType;
            }
        }

        public async Task<IEnumerable<eContractItem>> GetItemsInDisplayOrderAsync()
        {
            // Both caches are created on each call, so nothing stays cached between calls. Each
            // loader returns the first matching row, or null when none is found.
            AsyncCache<int, eProductType> productTypeCache = new AsyncCache<int, eProductType>(
                    async id => (await ContractRevision.Contract.Access.Read<eProductType>("*", "[ProductTypeID] = {0}", "", id)).FirstOrDefault());
            AsyncCache<int, eItem> itemCache = new AsyncCache<int, eItem>(
                    async id => (await ContractRevision.Contract.Access.Read<eItem>("*", "[ItemID] = {0}", "", id)).FirstOrDefault());

            var unsortedItems = new List<(eContractItem ContractItem, eProductType ProductType, eItem Item)>();
            foreach (var item in Items)
            {
                // A missing product type is allowed here, and the sort below copes with a null
                // code. A missing item record throws instead.
                var pType = await productTypeCache.GetAsync(item.ProductTypeID);
                var pItem = await itemCache.GetAsync(item.ItemID);
                if (pItem == null)
                    throw new Exception($@"ItemID: {item.ItemID} of ContractItem: {item.Description} doesn't exist in eItem of ContractID: {item.ContractID}");
                unsortedItems.Add((item, pType, pItem));
            }

            // Compares product type code first, then part number, both ordinal and
            // case-insensitive. A null code sorts before any non-null code. For example, part
            // "A10" sorts before "A9" because '1' is less than '9'. List.Sort is not stable, so
            // ties can come out in any order.
            unsortedItems.Sort((a, b) =>
            {
                int stringComparison;
                if ((stringComparison = string.Compare(a.ProductType?.Code, b.ProductType?.Code, StringComparison.OrdinalIgnoreCase)) != 0)
                    return stringComparison;
                if ((stringComparison = string.Compare(a.Item.PartNumber, b.Item.PartNumber, StringComparison.OrdinalIgnoreCase)) != 0)
                    return stringComparison;
                return 0;
            });

            return unsortedItems.Select(tuple => tuple.ContractItem);
        }

        public async Task AddItemAsync(int itemId, string productName, eProductType productType, int qty)
        {
            // Zero or negative ids are rejected before any database work is done.
            if (itemId <= 0)
            {
                throw new ArgumentException("`itemId' must be positive.", nameof(itemId));
            }
            if (productType == null)
            {
                throw new ArgumentNullException(nameof(productType));
            }

            // The scheme can be null. In that case the item's tax code and price are both set to
            // 0.
            var pricingScheme = await ContractRevision.GetContractPricingSchemeAsync();

            // Quantity is raised to at least 1, so a qty of 0 or -3 is stored as 1. Only a product
            // type whose HardwareOrSoftware equals "Software" gets the SW dates. Every other value
            // gets the HW dates.
            Items.Add(new eContractItem
            {
                ContractID = ContractRevision.Contract.ContractId,
                RevisionNumber = ContractRevision.RevisionNumber,
                ContractItemID = await ContractRevision.Contract.Access.CreateID("ContractItemID"),
                SectionNumber = SectionNumber,
                Description = productName,
                ItemID = itemId,
                ProductTypeID = productType.ProductTypeID,
                Quantity = Math.Max(1, qty),
                WarrantyStartDate = productType.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWWarrantyStartDate : ContractRevision.Revision.HWWarrantyStartDate,
                WarrantyEndDate = productType.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWWarrantyEndDate : ContractRevision.Revision.HWWarrantyEndDate,
                ContractStartDate = productType.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWContractStartDate : ContractRevision.Revision.HWContractStartDate,
                ContractEndDate = productType.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWContractEndDate : ContractRevision.Revision.HWContractEndDate,
                TaxCodeID = productType != null && pricingScheme != null ? pricingScheme.GetTaxCodeForProductType(productType.ProductTypeID) : 0,
                PricePerAnnum = productType != null && pricingScheme != null ? pricingScheme.GetPriceForProductType(productType.ProductTypeID) : 0,
                HardwareOrSoftware = productType.HardwareOrSoftware.ToString(),
                ProductTypeRetrievalTime = DateTime.UtcNow,
                Discount = 0
            });
        }

        /// <summary>
        /// Does no async work and returns a completed task. The item must belong to this revision
        /// and to a different section.
        /// </summary>
        public Task AddItemFromOtherSectionAsync(eContractItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (item.ContractID != ContractRevision.Revision.ContractID)
                throw new ArgumentException("Item's ContractID is not the same as this contract section's ContractID.", nameof(item));
            if (item.RevisionNumber != ContractRevision.Revision.RevisionNumber)
                throw new ArgumentException("Item's RevisionNumber is not the same as this contract section's RevisionNumber.", nameof(item));
            // Rejecting the same section stops an item from being removed and re-added to its own
            // section.
            if (item.SectionNumber == this.SectionNumber)
                throw new ArgumentException("Item is already within this contract section.", nameof(item));

            // The original is removed before its clone is added. This leaves the revision with one
            // entry for the item, now carrying this section number.
            ContractRevision.ItemEntities.Remove(item);

            var copiedItem = item.Clone<eContractItem>();

            copiedItem.SectionNumber = SectionNumber;

            ContractRevision.ItemEntities.Add(copiedItem);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Turns a meta item into a regular item in this section. Unlike AddItemAsync, a missing
        /// product type does not throw. The item then gets HW dates, a "Hardware" label, and tax
        /// code and price of 0. Quantity is copied as-is, with no minimum of 1.
        /// </summary>
        public async Task AddItemFromOtherMetaSectionAsync(eContractMetaItem metaItem)
        {
            if (metaItem == null)
                throw new ArgumentNullException(nameof(metaItem));
            if (metaItem.ContractID != ContractRevision.Revision.ContractID)
                throw new ArgumentException("Item's ContractID is not the same as this contract section's ContractID.", nameof(metaItem));
            if (metaItem.RevisionNumber != ContractRevision.Revision.RevisionNumber)
                throw new ArgumentException("Item's RevisionNumber is not the same as this contract section's RevisionNumber.", nameof(metaItem));

            var pricingScheme = await ContractRevision.GetContractPricingSchemeAsync();
            var t = await ContractRevision.Contract.Access.Read<eProductType>("*", "[ProductTypeID] = {0}", "", metaItem.ProductTypeID);
            var productType = t.FirstOrDefault();

            // The meta item is removed before CreateID is awaited. If creating the ID fails, the
            // meta item is already gone and no replacement item has been added.
            ContractRevision.MetaItemEntities.Remove(metaItem);

            Items.Add(new eContractItem
            {
                ContractID = ContractRevision.Contract.ContractId,
                RevisionNumber = ContractRevision.RevisionNumber,
                ContractItemID = await ContractRevision.Contract.Access.CreateID("ContractItemID"),
                SectionNumber = SectionNumber,
                Description = metaItem.Description,
                ItemID = metaItem.ItemID,
                ProductTypeID = metaItem.ProductTypeID,
                Quantity = metaItem.Quantity,
                WarrantyStartDate = productType?.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWWarrantyStartDate : ContractRevision.Revision.HWWarrantyStartDate,
                WarrantyEndDate = productType?.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWWarrantyEndDate : ContractRevision.Revision.HWWarrantyEndDate,
                ContractStartDate = productType?.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWContractStartDate : ContractRevision.Revision.HWContractStartDate,
                ContractEndDate = productType?.HardwareOrSoftware == HardwareOrSoftware.Software.ToString() ? ContractRevision.Revision.SWContractEndDate : ContractRevision.Revision.HWContractEndDate,
                TaxCodeID = productType != null && pricingScheme != null ? pricingScheme.GetTaxCodeForProductType(productType.ProductTypeID) : 0,
                PricePerAnnum = productType != null && pricingScheme != null ? pricingScheme.GetPriceForProductType(productType.ProductTypeID) : 0,
                HardwareOrSoftware = productType?.HardwareOrSoftware.ToString() ?? HardwareOrSoftware.Hardware.ToString(),
                ProductTypeRetrievalTime = DateTime.UtcNow,
                Discount = 0
            });
        }
    }
}
