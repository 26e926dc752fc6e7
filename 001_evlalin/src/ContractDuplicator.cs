/*
 * Builds a new contract for a chosen store from an existing contract's current revision, copying
 * revision settings, sections, meta sections and their items, and remarks. DuplicateAsync drives
 * the work and calls the private copy helpers in a fixed order: sections, meta sections, remarks,
 * then the EOL pass. When MoveEOLItems is on, the section and meta section copies keep only items
 * whose Status parses to Active, and LoadEOLMetaSection puts the others into a meta section tagged
 * EOL. The get* helpers read item, mapping and product type rows for the original contract's item
 * IDs. The date properties are applied last and replace the copied revision dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>Create a new contract based on an old one.</summary>
	public class ContractDuplicator
	{
		#region Public properties

		public Contract OriginalContract { get; }
		
		/// <summary>
		/// Cache for OriginalRevision, filled on first read so every later use sees the same
		/// revision object.
		/// </summary>
		ContractRevision _OriginalRevision;
		/// <summary>
		/// Read lazily: GetCurrentRevision runs once, on the first access.
		/// </summary>
		public ContractRevision OriginalRevision
		{
			get { return _OriginalRevision ?? (_OriginalRevision = OriginalContract.GetCurrentRevision()); }
		}

		/// <summary>Mandatory</summary>
		public int StoreID { get; set; }
		/// <summary>Optional. If not set, the store's TaxCodeID is used.</summary>
		public int TaxCodeID { get; set; }
		/// <summary>
		/// Move EOL items to the EOL meta section, for discontinued product types.
		/// Default is true.
		/// </summary>
		public bool MoveEOLItems { get; set; }= true;

		/// <summary>
		/// These eight dates are written onto the new revision at the end of DuplicateAsync, so a
		/// date left null here ends up null there even if the original had one.
		/// </summary>
		public DateTime? SWWarrantyStartDate { get; set; }
		public DateTime? SWWarrantyEndDate { get; set; }
		public DateTime? SWContractStartDate { get; set; }
		public DateTime? SWContractEndDate { get; set; }
		public DateTime? HWWarrantyStartDate { get; set; }
		public DateTime? HWWarrantyEndDate { get; set; }
		public DateTime? HWContractStartDate { get; set; }
		public DateTime? HWContractEndDate { get; set; }

		#endregion Public properties

		#region Constructors

		/// <summary>
		/// Throws ArgumentNullException at construction, so the rest of the class can use
		/// OriginalContract without null checks.
		/// </summary>
		public ContractDuplicator(Contract originalContract)
		{
			OriginalContract = originalContract ?? throw new ArgumentNullException(nameof(originalContract));
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Store lookup happens first, so a bad StoreID fails with InvalidOperationException before
		/// anything is created. The new revision's copied fields, in particular
		/// ContractPricingSchemeID, must be set before the sections are duplicated, because
		/// DuplicateSectionAsync reads the pricing scheme from the new contract's current revision.
		/// </summary>
		public async Task<Contract> DuplicateAsync()
		{
			var targetStore = await OriginalContract.Access.Query<eStore>().Where(s => s.StoreID == StoreID).FetchOne<eStore>();
			if (targetStore == null)
				throw new InvalidOperationException($"No such store with StoreID of {StoreID}.");

			var newContract = new Contract(OriginalContract.Access);
			newContract.Create();
			newContract.Header.StoreID = StoreID;
			newContract.Header.DuplicatedFromContractID = OriginalContract.ContractId;
			// Any TaxCodeID of zero or less falls back to the store's; e.g. TaxCodeID 0 with a
			// store TaxCodeID of 7 gives 7.
			newContract.Revisions[0].TaxCodeID = TaxCodeID > 0 ? TaxCodeID : targetStore.TaxCodeID;
			newContract.Revisions[0].BillingSchedule = OriginalRevision.Revision.BillingSchedule;
			newContract.Revisions[0].ContractPricingSchemeID = OriginalRevision.Revision.ContractPricingSchemeID;
			newContract.Revisions[0].ContractType = OriginalRevision.Revision.ContractType;
			newContract.Revisions[0].HardwareCoverageID = OriginalRevision.Revision.HardwareCoverageID;
			newContract.Revisions[0].SoftwareCoverageID = OriginalRevision.Revision.SoftwareCoverageID;
			// These eight dates are overwritten further down by this object's date properties.
			newContract.Revisions[0].SWWarrantyStartDate = OriginalRevision.Revision.SWWarrantyStartDate;
			newContract.Revisions[0].SWWarrantyEndDate = OriginalRevision.Revision.SWWarrantyEndDate;
			newContract.Revisions[0].SWContractStartDate = OriginalRevision.Revision.SWContractStartDate;
			newContract.Revisions[0].SWContractEndDate = OriginalRevision.Revision.SWContractEndDate;
			newContract.Revisions[0].HWWarrantyStartDate = OriginalRevision.Revision.HWWarrantyStartDate;
			newContract.Revisions[0].HWWarrantyEndDate = OriginalRevision.Revision.HWWarrantyEndDate;
			newContract.Revisions[0].HWContractStartDate = OriginalRevision.Revision.HWContractStartDate;
			newContract.Revisions[0].HWContractEndDate = OriginalRevision.Revision.HWContractEndDate;
			newContract.Revisions[0].ServiceTypeID = OriginalRevision.Revision.ServiceTypeID;


			// Sections and meta sections are awaited one at a time, in source order, so item IDs
			// drawn by Unique.Negative see every item already added.
			foreach (var originalSection in OriginalRevision.Sections)
				await DuplicateSectionAsync(newContract, originalSection);

			foreach (var originalMetaSection in OriginalRevision.MetaSections)
				await DuplicateMetaSectionAsync(newContract, originalMetaSection);

			DuplicateRemark(newContract, OriginalContract.Remarks);

			// Runs after the meta sections are copied, so the EOL items go into the new contract's
			// meta section list after the copied ones.
			if (MoveEOLItems)
				await LoadEOLMetaSection(newContract);

			// The manager is created before the date properties are assigned and PropagateChanges
			// is called after, so keep the assignments between these two steps.
			ContractDateRangeManager contractDateRangeManager = new ContractDateRangeManager(newContract.GetCurrentRevision());

			newContract.Revisions[0].SWWarrantyStartDate = SWWarrantyStartDate;
			newContract.Revisions[0].SWWarrantyEndDate = SWWarrantyEndDate;
			newContract.Revisions[0].SWContractStartDate = SWContractStartDate;
			newContract.Revisions[0].SWContractEndDate = SWContractEndDate;
			newContract.Revisions[0].HWWarrantyStartDate = HWWarrantyStartDate;
			newContract.Revisions[0].HWWarrantyEndDate = HWWarrantyEndDate;
			newContract.Revisions[0].HWContractStartDate = HWContractStartDate;
			newContract.Revisions[0].HWContractEndDate = HWContractEndDate;

			contractDateRangeManager.PropagateChanges();
			return newContract;
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Copies one section's header, then one new item for each kept original item. Item,
		/// mapping and product type rows are read from the database again on every call, for all
		/// items of the original contract and not just this section.
		/// </summary>
		private async Task DuplicateSectionAsync(Contract contract, ContractSection originalSection)
		{
			var pricingScheme = await contract.GetCurrentRevision().GetContractPricingSchemeAsync();
			var sectionEntity = new eContractSection
			{
				ContractID = contract.ContractId,
				RevisionNumber = originalSection.Section.RevisionNumber,
				SectionNumber = originalSection.SectionNumber,
				SectionName = originalSection.Section.SectionName,
				OrderPriority = originalSection.Section.OrderPriority,
				PricingType = originalSection.Section.PricingType,
				Discount = originalSection.Section.Discount,
				MetaTag = originalSection.Section.MetaTag
			};
			// TotalBeforeDiscount is carried over only when the PricingType string equals the
			// PerSection enum name; otherwise it keeps the entity's default.
			if (sectionEntity.PricingType == ContractSectionPricingType.PerSection.ToString())
				sectionEntity.TotalBeforeDiscount = originalSection.Section.TotalBeforeDiscount;

			contract.Sections.Add(sectionEntity);

			// These reads cover all of the original contract's items, so lookups by ItemID below
			// find rows for any section.
			var items = await getContractItemItems(OriginalContract);
			var itemProductTypeMappings = await getContractItemToProductTypeMappings(OriginalContract);
			var productTypes = await getProductTypes(OriginalContract.Access, itemProductTypeMappings);
			foreach (var originalItem in originalSection.Items)
			{
				var item = items.Where(m => m.ItemID == originalItem.ItemID).FirstOrDefault();

				// With MoveEOLItems off every item is copied; with it on only items whose Status
				// parses to Active stay here, and LoadEOLMetaSection adds the rest to the EOL meta
				// section instead. An item with no row counts as not active, as in LoadEOLMetaSection.
				if (!MoveEOLItems ||
					(Enum.TryParse(item?.Status, out ItemStatus itemStatus) && itemStatus == ItemStatus.Active))
				{
					// Map data
					var mapping = itemProductTypeMappings.Where(m => m.ItemID == originalItem.ItemID).FirstOrDefault();
					// Stays null when there is no mapping or the mapped product type row was not
					// returned; HardwareOrSoftware then comes from the original item.
					var mappedProductType = mapping == null ? null : productTypes.Where(m => m.ProductTypeID == mapping.ProductTypeID).FirstOrDefault();

					// apply item from original session
						contract.Items.Add(new eContractItem
						{
							ContractID = contract.ContractId,
							RevisionNumber = sectionEntity.RevisionNumber,
							ContractItemID = Unique.Negative(contract.Items.Select(u => u.ContractItemID)),
							SectionNumber = sectionEntity.SectionNumber,
							Description = originalItem.Description,
							ItemID = originalItem.ItemID,
							ProductTypeID = mapping?.ProductTypeID ?? originalItem.ProductTypeID,
							Quantity = originalItem.Quantity,
							WarrantyStartDate = originalItem.WarrantyStartDate,
							WarrantyEndDate = originalItem.WarrantyEndDate,
							ContractStartDate = originalItem.ContractStartDate,
							ContractEndDate = originalItem.ContractEndDate,
							TaxCodeID = (mapping == null || pricingScheme == null) ? 0 : pricingScheme.GetTaxCodeForProductType(mapping.ProductTypeID),
							PricePerAnnum = (mapping == null || pricingScheme == null) ? 0 : pricingScheme.GetPriceForProductType(mapping.ProductTypeID),
							HardwareOrSoftware = mappedProductType?.HardwareOrSoftware ?? originalItem.HardwareOrSoftware,
							ProratedDiscount = originalItem.ProratedDiscount,
							Discount = originalItem.Discount,
							Price = originalItem.Price,
							PriceBeforeDiscount = originalItem.PriceBeforeDiscount,
							ManualPrice = originalItem.ManualPrice,
							ProductTypeRetrievalTime = DateTime.UtcNow
						});


				}
			}
		}

		/// <summary>
		/// Copies one meta section header and its items. A meta section tagged EOL keeps all its
		/// items whatever their status; in other meta sections an item that is not Active is left
		/// out when MoveEOLItems is on.
		/// </summary>
		private async Task DuplicateMetaSectionAsync(Contract contract, ContractMetaSection originalMetaSection)
		{
			var metaSectionEntity = new eContractMetaSection
			{
				ContractID = contract.ContractId,
				RevisionNumber = originalMetaSection.MetaSection.RevisionNumber,
				MetaSectionNumber = originalMetaSection.MetaSectionNumber,
				MetaSectionName = originalMetaSection.MetaSection.MetaSectionName,
				OrderPriority = originalMetaSection.MetaSection.OrderPriority,
				MetaTag = originalMetaSection.MetaSection.MetaTag
			};

			contract.MetaSections.Add(metaSectionEntity);

			var items = await getContractMetaItemItems(OriginalContract);
			var itemProductTypeMappings = await getContractMetaItemToProductTypeMappings(OriginalContract);
			var productTypes = await getProductTypes(OriginalContract.Access, itemProductTypeMappings);
			foreach (var originalMetaItem in originalMetaSection.MetaItems)
			{
				var item = items.Where(m => m.ItemID == originalMetaItem.ItemID).FirstOrDefault();
				// Keeping everything in an EOL-tagged meta section matches LoadEOLMetaSection,
				// which skips that meta section, so its items are copied once and not twice.
				if (!MoveEOLItems || metaSectionEntity.MetaTag == "EOL" ||
					(Enum.TryParse(item?.Status, out ItemStatus itemStatus) && itemStatus == ItemStatus.Active))
				{
					// Map data
					var mapping = itemProductTypeMappings.Where(m => m.ItemID == originalMetaItem.ItemID).FirstOrDefault();
					var mappedProductType = mapping == null ? null : productTypes.Where(m => m.ProductTypeID == mapping.ProductTypeID).FirstOrDefault();

					contract.MetaItems.Add(new eContractMetaItem
					{
						ContractID = contract.ContractId,
						RevisionNumber = metaSectionEntity.RevisionNumber,
						ContractItemID = Unique.Negative(contract.MetaItems.Select(u => u.ContractItemID)),
						MetaSectionNumber = metaSectionEntity.MetaSectionNumber,
						Description = originalMetaItem.Description,
						ItemID = originalMetaItem.ItemID,
						ProductTypeID = mapping?.ProductTypeID ?? originalMetaItem.ProductTypeID,
						Quantity = originalMetaItem.Quantity,
						HardwareOrSoftware = mappedProductType?.HardwareOrSoftware ?? originalMetaItem.HardwareOrSoftware,
						ProductTypeRetrievalTime = DateTime.UtcNow
					});
				}
			}
		}


		/// <summary>
		/// A null or empty remark list adds nothing.
		/// </summary>
		private void DuplicateRemark(Contract contract, DbList<eContractRemark> originalRemarks)
		{
			if (originalRemarks == null || originalRemarks.Count() == 0)
				return;

			foreach (var originalRemark in originalRemarks)
			{
				var newRemark = new eContractRemark();
				// Every member except ContractID is copied, and ContractID is then pointed at the
				// new contract, so copied remarks never keep the original contract's ID.
				Copy.CopyMembers(originalRemark, newRemark, "ContractID");
				newRemark.ContractID = contract.ContractId;
				contract.Remarks.Add(newRemark);
			}
		}

		/// <summary>
		/// Puts every original item that is not Active into one meta section tagged EOL. It scans
		/// the original revision, not the new contract, so it relies on the copy passes having left
		/// those items out.
		/// </summary>
		private async Task LoadEOLMetaSection(Contract contract)
		{
			ContractRevision revision = contract.GetCurrentRevision();

			// When no meta section is found by the EOL tag, one named "End of Life" is created
			// with a new section number and an order priority from Unique.MostPositive over the
			// revision's existing priorities.
			ContractMetaSection metaSection = revision.GetMetaSectionByMetaTag("EOL", true);
			// EOL Meta Section does not exist? Create it
			if (metaSection == null)
			{
				// The section number comes from Unique.Positive over the numbers already used by
				// meta sections of this revision, so it does not clash with copied meta sections.
				int metaSectionNumber = Unique.Positive(contract.MetaSections.Where(s => s.RevisionNumber == revision.RevisionNumber).Select(s => s.MetaSectionNumber));
				revision.MetaSectionEntities.Add(new eContractMetaSection
				{
					OrderPriority = Unique.MostPositive(revision.MetaSectionEntities.Select(mse => mse.OrderPriority)),
					RevisionNumber = revision.RevisionNumber,
					MetaSectionName = "End of Life",
					MetaSectionNumber = metaSectionNumber,
					MetaTag = "EOL"
				});
				// Wraps the new entity so metaSection.MetaSectionNumber can be used uniformly
				// below, whether the section was found or created.
				metaSection = new ContractMetaSection(revision, metaSectionNumber);
			}

			// retrieve items once, so we don't needlessly continue reading on the database
			var items = await getItemsWithProductType(OriginalContract);

			// Move EOL items from the sections to the EOL meta section
			foreach (ContractSection section in OriginalRevision.Sections)
			{
				// The test is the negation of the one in DuplicateSectionAsync: an item with no
				// view row, a null Status, or any Status that does not parse to Active is moved
				// here. For example, Status "Active" stays in its section, while a null Status
				// comes here.
				foreach (var originalItem in section.Items)
				{
					var item = items.Where(m => m.ItemID == originalItem.ItemID).FirstOrDefault();
					// A null item gives a null Status, TryParse returns false, and the item counts
					// as not active.
					if (!Enum.TryParse(item?.Status, out ItemStatus itemStatus) || itemStatus != ItemStatus.Active)
					{
						contract.MetaItems.Add(new eContractMetaItem
						{ 
							ContractID = contract.ContractId,
							RevisionNumber = revision.RevisionNumber,
							ContractItemID = Unique.Negative(contract.MetaItems.Select(u => u.ContractItemID)),
							MetaSectionNumber = metaSection.MetaSectionNumber,
							Description = originalItem.Description,
							ItemID = originalItem.ItemID,
							ProductTypeID = item?.ProductTypeID > 0 ? item.ProductTypeID : originalItem.ProductTypeID,
							Quantity = originalItem.Quantity,
							HardwareOrSoftware = !string.IsNullOrEmpty(item?.ProductTypeHardwareOrSoftware) ? item.ProductTypeHardwareOrSoftware : originalItem.HardwareOrSoftware,
							ProductTypeRetrievalTime = !string.IsNullOrEmpty(item?.ProductTypeHardwareOrSoftware) ? (DateTime?)DateTime.UtcNow : originalItem.ProductTypeRetrievalTime
						});
					}
				}
			}

			// Move EOL items already in other meta sections to the EOL meta section
			foreach (ContractMetaSection originalMetaSection in OriginalRevision.MetaSections)
			{
				// Items of an EOL meta section were already copied whole by
				// DuplicateMetaSectionAsync; adding them here would duplicate them.
				if (originalMetaSection.MetaSection.MetaTag == "EOL")
					continue;

				foreach (var originalMetaItem in originalMetaSection.MetaItems)
				{
					var item = items.Where(m => m.ItemID == originalMetaItem.ItemID).FirstOrDefault();
					if (!Enum.TryParse(item?.Status, out ItemStatus itemStatus) || itemStatus != ItemStatus.Active)
					{
						contract.MetaItems.Add(new eContractMetaItem
						{
							ContractID = contract.ContractId,
							RevisionNumber = revision.RevisionNumber,
							ContractItemID = Unique.Negative(contract.MetaItems.Select(u => u.ContractItemID)),
							MetaSectionNumber = metaSection.MetaSectionNumber,
							Description = originalMetaItem.Description,
							ItemID = originalMetaItem.ItemID,
							ProductTypeID = item?.ProductTypeID > 0 ? item.ProductTypeID : originalMetaItem.ProductTypeID,
							Quantity = originalMetaItem.Quantity,
							HardwareOrSoftware = !string.IsNullOrEmpty(item?.ProductTypeHardwareOrSoftware) ? item.ProductTypeHardwareOrSoftware : originalMetaItem.HardwareOrSoftware,
							ProductTypeRetrievalTime = !string.IsNullOrEmpty(item?.ProductTypeHardwareOrSoftware) ? (DateTime?)DateTime.UtcNow : originalMetaItem.ProductTypeRetrievalTime
						});
					}
				}
			}
		}

		/// <summary>
		/// Reads item rows for the IDs on the original contract's section items.
		/// </summary>
		private async Task<DbList<eItem>> getContractItemItems(Contract contract)
		{
			List<int> itemIds = contract.Items.Select(m => m.ItemID).ToList();
			DbList<eItem> items = await getItems(contract.Access, itemIds);
			return items;
		}

		/// <summary>
		/// Same as getContractItemItems, but for meta items.
		/// </summary>
		private async Task<DbList<eItem>> getContractMetaItemItems(Contract contract)
		{
			List<int> itemIds = contract.MetaItems.Select(m => m.ItemID).ToList();
			DbList<eItem> items = await getItems(contract.Access, itemIds);
			return items;
		}

		/// <summary>
		/// An empty ID list returns an empty DbList without building a filter or reading from the
		/// database.
		/// </summary>
		private async Task<DbList<eItem>> getItems(Access access, List<int> itemIds)
		{
			DbList<eItem> items = new DbList<eItem>();
			if (itemIds.Count == 0)
				return items;

			string filter = CRCUtil.FormatIDFilter("ItemID", itemIds, false);

			items = await access.Read<eItem>("*", filter);
			return items;
		}

		/// <summary>
		/// Mapping rows for section item IDs; an item with no row gets no mapping and falls back to
		/// its own ProductTypeID.
		/// </summary>
		private async Task<DbList<eItemToProductTypeMapping>> getContractItemToProductTypeMappings(Contract contract)
		{
			var itemIds = contract.Items.Select(m => m.ItemID).ToList();
			DbList<eItemToProductTypeMapping> mappings = await getItemToProductTypeMappings(contract.Access, itemIds);
			return mappings;
		}

		private async Task<DbList<eItemToProductTypeMapping>> getContractMetaItemToProductTypeMappings(Contract contract)
		{
			var itemIds = contract.MetaItems.Select(m => m.ItemID).ToList();
			DbList<eItemToProductTypeMapping> mappings = await getItemToProductTypeMappings(contract.Access, itemIds);
			return mappings;
		}

		/// <summary>
		/// Same empty-list shortcut as getItems, so no query runs when there are no IDs.
		/// </summary>
		private async Task<DbList<eItemToProductTypeMapping>> getItemToProductTypeMappings(Access access, List<int> itemIds)
		{
			DbList<eItemToProductTypeMapping> mappings = new DbList<eItemToProductTypeMapping>();
			if (itemIds.Count == 0)
				return mappings;

			string filter = CRCUtil.FormatIDFilter("ItemID", itemIds, false);

			mappings = await access.Read<eItemToProductTypeMapping>("*", filter);
			return mappings;
		}

		/// <summary>
		/// GroupBy on ProductTypeID yields each ID once; e.g. mappings with product types 3, 3 and
		/// 5 give the list 3, 5.
		/// </summary>
		private async Task<DbList<eProductType>> getProductTypes(Access access, DbList<eItemToProductTypeMapping> itemToProductTypeMappings)
		{
			DbList<eProductType> productTypes = new DbList<eProductType>();
			List<int> productTypeIds = itemToProductTypeMappings.GroupBy(m => m.ProductTypeID).Select(m => m.Key).ToList();
			if (productTypeIds.Count == 0)
				return productTypes;

			string filter = CRCUtil.FormatIDFilter("ProductTypeID", productTypeIds, false);

			productTypes = await access.Read<eProductType>("*", filter);
			return productTypes;
		}

		/// <summary>
		/// Section item IDs come first; each meta item ID is added only if not already in the list,
		/// so a single query covers both passes of LoadEOLMetaSection.
		/// </summary>
		private async Task<DbList<vItemWithProductType>> getItemsWithProductType(Contract contract)
		{
			List<int> itemIds = contract.Items.Select(m => m.ItemID).ToList();
			foreach (int itemId in contract.MetaItems.Select(m => m.ItemID).ToList())
			{
				if (!itemIds.Contains(itemId))
					itemIds.Add(itemId);
			}
			DbList<vItemWithProductType> items = await getItemWithProductType(contract.Access, itemIds);
			return items;
		}

		/// <summary>
		/// Reads the item-with-product-type view rows. An empty list returns an empty result
		/// without querying, and every lookup then falls back to the original item's values.
		/// </summary>
		private async Task<DbList<vItemWithProductType>> getItemWithProductType(Access access, List<int> itemIds)
		{
			DbList<vItemWithProductType> items = new DbList<vItemWithProductType>();
			if (itemIds.Count == 0)
				return items;

			string filter = CRCUtil.FormatIDFilter("ItemID", itemIds, false);

			items = await access.Read<vItemWithProductType>("*", filter);
			return items;
		}

		#endregion Private methods
	}
}
