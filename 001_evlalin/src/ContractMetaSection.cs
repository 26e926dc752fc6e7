using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using static System.EnumerableExtensions;

namespace evlalin
{
	/// <summary>
	/// One meta-section of a contract revision. It is a view over the revision's meta-section
	/// record and the contract's meta-items that share its revision and number.
	/// </summary>
	public class ContractMetaSection : IContractSectionOrMetaSection
	{
		/// <summary>
		/// The contract revision this meta-section belongs to.
		/// </summary>
		public ContractRevision ContractRevision { get; }
		/// <summary>
		/// The base database record for this meta-section.
		/// </summary>
		public eContractMetaSection MetaSection { get; }
		/// <summary>
		/// The meta-section number for this meta-section.
		/// </summary>
		public int MetaSectionNumber { get; }
		/// <summary>
		/// A list of all the meta-items associated with this meta-section and revision.
		/// </summary>
		public SubList<eContractMetaItem> MetaItems { get; }

		/// <summary>
		/// For internal use only.
		/// </summary>
		public ContractMetaSection(ContractRevision revision, int metaSectionNumber)
		{
			if (revision == null)
				throw new ArgumentNullException(nameof(revision));

			ContractRevision = revision;
			MetaSectionNumber = metaSectionNumber;
			// This throws if the revision has no meta-section record with this number.
			MetaSection  = revision.MetaSectionEntities.FirstOrFail(metaSection => metaSection.MetaSectionNumber == metaSectionNumber);
			MetaItems    = revision.Contract.MetaItems.SubList(metaItem => metaItem.RevisionNumber == revision.RevisionNumber && metaItem.MetaSectionNumber == metaSectionNumber);
		}

		public int OrderPriority
		{
			get => MetaSection.OrderPriority;
			set => MetaSection.OrderPriority = value;
		}
		public string Name => MetaSection.MetaSectionName;

		/// <summary>
		/// Returns an enumerable of just meta-items, but sorted by product type code
		/// and then part number code.
		/// </summary>
		public async Task<IEnumerable<eContractMetaItem>> GetMetaItemsInDisplayOrderAsync()
		{
			// There's a performance issue with SubList in that it keeps iterating over
			// the whole set of items to find "sublist" items that match the given Where
			// predicate. Instead we'll pull the meta-items out to an in memory list,
			// sort the list there, then return IEnumerable of what's in the list.

			var productTypeCache = new AsyncCache<int, eProductType>(
				supplier: async (id) => (await ContractRevision.Contract.Access.Read<eProductType>("*", "[ProductTypeID] = {0}", "", id)).FirstOrDefault()
			);
			// The caches mean each product type or item is read once per call, however many
			// meta-items refer to it.
			var itemCache = new AsyncCache<int, eItem>(
				supplier: async (id) => (await ContractRevision.Contract.Access.Read<eItem>("*", "[ItemID] = {0}", "", id)).FirstOrDefault()
			);

			var metaItemTuples = new List<(eContractMetaItem MetaItem, eProductType ProductType, eItem Item)>();

			foreach (var metaItem in MetaItems)
				metaItemTuples.Add((metaItem, await productTypeCache.GetAsync(metaItem.ProductTypeID), await itemCache.GetAsync(metaItem.ItemID)));

			// Sorting is case-insensitive, by product type code and then part number. A null code
			// or part number sorts before any string. List.Sort is not stable, so meta-items that
			// tie on both may come out in any order.
			metaItemTuples.Sort((a, b) =>
			{
				int compare;
				if ((compare = string.Compare(a.ProductType?.Code, b.ProductType?.Code, StringComparison.OrdinalIgnoreCase)) != 0)
					return compare;
				if ((compare = string.Compare(a.Item?.PartNumber, b.Item?.PartNumber, StringComparison.OrdinalIgnoreCase)) != 0)
					return compare;
				return 0;
			});

			return metaItemTuples.Select(tuple => tuple.MetaItem);
		}

		/// <summary>
		/// Adds a new metaitem with the given parameters to this meta-section.
		/// </summary>
		public async Task AddItemAsync(int itemId, string productName, eProductType productType, int qty)
		{
			if (itemId <= 0)
				throw new ArgumentException($"`{nameof(itemId)}' must be positive.", nameof(itemId));
			if (productType == null)
				throw new ArgumentNullException(nameof(productType));

			// To ensure all items are made editable in ContractItemHandler.LoadCostings,
			// the BillingSchedule property must be persisted by the time the item is added.
			await ContractRevision.GetContractPricingSchemeAsync();

			// The ID comes from the database, unlike the negative IDs the merger hands out. A
			// quantity below 1 is raised to 1, so 0 or -3 are stored as 1.
			MetaItems.Add(new eContractMetaItem()
			{
				ContractID        = ContractRevision.Contract.ContractId,
				RevisionNumber    = ContractRevision.RevisionNumber,
				ContractItemID    = await ContractRevision.Contract.Access.CreateID("ContractItemID", int.MaxValue),
				MetaSectionNumber = MetaSectionNumber,
				Description       = productName,
				ItemID            = itemId,
				ProductTypeID     = productType.ProductTypeID,
				Quantity          = System.Math.Max(1, qty),
				HardwareOrSoftware = productType.HardwareOrSoftware.ToString(),
				ProductTypeRetrievalTime = DateTime.UtcNow
			});
		}

		/// <summary>
		/// Adds a given contract item from the contract's item list (not a section's) into this meta-section.
		/// </summary>
		public Task AddItemFromOtherSectionAsync(eContractItem item)
		{
			if (item == null)
				throw new ArgumentNullException(nameof(item));
			if (item.ContractID != ContractRevision.Revision.ContractID)
				throw new ArgumentException("Item's ContractID is not the same as this contract meta-section's ContractID.", nameof(item));
			if (item.RevisionNumber != ContractRevision.Revision.RevisionNumber)
				throw new ArgumentException("Item's RevisionNumber is not the same as this contract meta-section's RevisionNumber.", nameof(item));

			// The item is taken out of the revision's item list before its meta-item copy is
			// added. It keeps its ContractItemID, which moves it rather than duplicating it.
			ContractRevision.ItemEntities.Remove(item);

			MetaItems.Add(new eContractMetaItem
			{
				ContractID        = ContractRevision.Contract.ContractId,
				RevisionNumber    = ContractRevision.RevisionNumber,
				ContractItemID    = item.ContractItemID,
				MetaSectionNumber = MetaSectionNumber,
				Description       = item.Description,
				ItemID            = item.ItemID,
				ProductTypeID     = item.ProductTypeID,
				Quantity          = item.Quantity,
				HardwareOrSoftware         = item.HardwareOrSoftware,
				ProductTypeRetrievalTime = item.ProductTypeRetrievalTime
			});

			return Task.CompletedTask;
		}

		/// <summary>
		/// Adds a given contract meta item from a different meta-section into this meta-section. This is for when you have, for example,
		/// the "Pick from Existing Device List" option selected
		/// </summary>
		public Task AddItemFromOtherMetaSectionAsync(eContractMetaItem metaItem)
		{
			if (metaItem == null)
				throw new ArgumentNullException(nameof(metaItem));
			if (metaItem.ContractID != ContractRevision.Revision.ContractID)
				throw new ArgumentException("Item's ContractID is not the same as this contract meta-section's ContractID.", nameof(metaItem));
			if (metaItem.RevisionNumber != ContractRevision.Revision.RevisionNumber)
				throw new ArgumentException("Item's RevisionNumber is not the same as this contract meta-section's RevisionNumber.", nameof(metaItem));
			// Moving a meta-item into the section it is already in is rejected. The remove-and-add
			// below would otherwise just replace it with a copy.
			if (metaItem.MetaSectionNumber == MetaSectionNumber)
				throw new ArgumentException("Item is already within this contract section.", nameof(metaItem));

			ContractRevision.MetaItemEntities.Remove(metaItem);

			// A clone is added in place of the original, so a caller's reference to metaItem no
			// longer points into the revision's list.
			var copy = Copy.Clone<eContractMetaItem>(metaItem);
			copy.MetaSectionNumber = MetaSectionNumber;
			ContractRevision.MetaItemEntities.Add(copy);

			return Task.CompletedTask;
		}
	}
}
