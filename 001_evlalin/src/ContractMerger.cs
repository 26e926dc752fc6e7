/*
 * Builds one new contract that combines several existing contracts. The constructor takes a
 * snapshot of the sources and rejects null entries. The caller then sets the header and revision
 * properties, and MergeAsync creates the contract from the first source's Access and copies those
 * settings in. It then creates sections and meta-sections, keyed by name plus meta tag, and copies
 * every item and meta-item into the matching one. Sections must exist before items are copied
 * because the item lookups fail when no section matches. The work runs synchronously and comes
 * back as an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static System.EnumerableExtensions;

namespace evlalin
{
	public class ContractMerger
	{
		/// <summary>
		/// ToArray copies the sequence once, so later changes to the caller's enumerable don't
		/// alter the merge.
		/// </summary>
		private Contract[] _SourceContracts;

		public IEnumerable<Contract> SourceContracts => _SourceContracts;

		/// <summary>
		/// These settings are copied onto the merged contract by MergeAsync, so set them before
		/// calling it; unset ones keep their default values.
		/// </summary>
		public int StoreID { get; set; }
		public int TaxCodeID { get; set; }
		public ContractBillingSchedule BillingSchedule { get; set; }
		public ContractType ContractType { get; set; }
		public int ContractPricingSchemeID { get; set; }
		public int HardwareCoverageID { get; set; }
		public int SoftwareCoverageID { get; set; }
		public int ServiceTypeID { get; set; }

		public DateTime? SWWarrantyStartDate { get; set; }
		public DateTime? SWWarrantyEndDate { get; set; }
		public DateTime? SWContractStartDate { get; set; }
		public DateTime? SWContractEndDate { get; set; }
		public DateTime? HWWarrantyStartDate { get; set; }
		public DateTime? HWWarrantyEndDate { get; set; }
		public DateTime? HWContractStartDate { get; set; }
		public DateTime? HWContractEndDate { get; set; }

		public ContractMerger(IEnumerable<Contract> sourceContracts)
		{
			if (sourceContracts == null)
				throw new ArgumentNullException(nameof(sourceContracts));
			if (sourceContracts.Any(sc => sc == null))
				throw new ArgumentException("Provided enumerable of source contracts cannot contain nulls.", nameof(sourceContracts));
			_SourceContracts = sourceContracts.ToArray();
		}

		public Task<Contract> MergeAsync()
		{
			// The new contract reuses the first source's Access, so the source list must not be
			// empty.
			var c = new Contract(SourceContracts.FirstOrDefault().Access);
			c.Create();

			c.Header.StoreID = StoreID;

			// Settings go to Revisions[0], while the sections and items below are added through
			// GetCurrentRevision().
			c.Revisions[0].TaxCodeID = TaxCodeID;
			// Enum settings are stored as their names through ToString.
			c.Revisions[0].BillingSchedule = BillingSchedule.ToString();
			c.Revisions[0].ContractPricingSchemeID = ContractPricingSchemeID;
			c.Revisions[0].ContractType = ContractType.ToString();
			c.Revisions[0].HardwareCoverageID = HardwareCoverageID;
			c.Revisions[0].SoftwareCoverageID = SoftwareCoverageID;
			c.Revisions[0].ServiceTypeID = ServiceTypeID;

			c.Revisions[0].SWWarrantyStartDate = SWWarrantyStartDate;
			c.Revisions[0].SWWarrantyEndDate = SWWarrantyEndDate;
			c.Revisions[0].SWContractStartDate = SWContractStartDate;
			c.Revisions[0].SWContractEndDate = SWContractEndDate;
			c.Revisions[0].HWWarrantyStartDate = HWWarrantyStartDate;
			c.Revisions[0].HWWarrantyEndDate = HWWarrantyEndDate;
			c.Revisions[0].HWContractStartDate = HWContractStartDate;
			c.Revisions[0].HWContractEndDate = HWContractEndDate;

			// These two calls must run before the copy loops, because AddItem and AddMetaItem find
			// their target with FirstOrFail and throw if it is missing.
			CreateNecessarySections(c.GetCurrentRevision());
			CreateNecessaryMetaSections(c.GetCurrentRevision());

			// Items are copied from every source in source order, so same-keyed sections from
			// different contracts collect all their items into one merged section.
			foreach (var originalSection in SourceContracts.SelectMany(sourceContract => sourceContract.GetCurrentRevision().Sections))
				foreach (var originalItem in originalSection.Items)
					AddItem(c.GetCurrentRevision(), originalSection, originalItem);

			foreach (var originalMetaSection in SourceContracts.SelectMany(sourceContract => sourceContract.GetCurrentRevision().MetaSections))
				foreach (var originalMetaItem in originalMetaSection.MetaItems)
					AddMetaItem(c.GetCurrentRevision(), originalMetaSection, originalMetaItem);
			
			return Task.FromResult(c);
		}

		private void CreateNecessarySections(ContractRevision newRevision)
		{
			// Numbers start at 1 and grow only when a section is added. For example, source A with
			// "Printers" and "PCs" and source B with "Printers" under the same meta tag give 1 and
			// 2, and B's copy is skipped. Header values such as discounts and totals come from the
			// first source holding that key.
			var nextSectionNumber = 1;

			foreach (var sourceSection in SourceContracts.SelectMany(sourceContract => sourceContract.GetCurrentRevision().Sections))
				if (!newRevision.Sections.Any(s => s.Name == sourceSection.Name && s.Section.MetaTag == sourceSection.Section.MetaTag))
					newRevision.SectionEntities.Add(new eContractSection
					{
						ContractID        = newRevision.Contract.ContractId,
						RevisionNumber    = newRevision.RevisionNumber,
						SectionNumber     = nextSectionNumber++,
						MetaTag           = sourceSection.Section.MetaTag,
						OrderPriority     = sourceSection.Section.OrderPriority,
						PricingType       = sourceSection.Section.PricingType,
						Discount          = sourceSection.Section.Discount,
						ProratedDiscount  = sourceSection.Section.ProratedDiscount,
						SectionName       = sourceSection.Section.SectionName,
						TaxCodeID         = sourceSection.Section.TaxCodeID,
						Total             = sourceSection.Section.Total,
						TotalBeforeDiscount = sourceSection.Section.TotalBeforeDiscount,
						TotalDiscount     = sourceSection.Section.TotalDiscount
					});
		}

		private void CreateNecessaryMetaSections(ContractRevision newRevision)
		{
			// Meta-sections are numbered and deduplicated the same way, by name plus meta tag.
			var nextMetaSectionNumber = 1;

			foreach (var sourceMetaSection in SourceContracts.SelectMany(sourceContract => sourceContract.GetCurrentRevision().MetaSections))
				if (!newRevision.MetaSections.Any(s => s.Name == sourceMetaSection.Name && s.MetaSection.MetaTag == sourceMetaSection.MetaSection.MetaTag))
					newRevision.MetaSectionEntities.Add(new eContractMetaSection
					{
						ContractID       = newRevision.Contract.ContractId,
						RevisionNumber   = newRevision.RevisionNumber,
						MetaSectionNumber = nextMetaSectionNumber++,
						MetaTag          = sourceMetaSection.MetaSection.MetaTag,
						OrderPriority    = sourceMetaSection.MetaSection.OrderPriority,
						MetaSectionName  = sourceMetaSection.MetaSection.MetaSectionName
					});
		}

		private void AddItem(ContractRevision newRevision, ContractSection originalSection, eContractItem originalItem)
		{
			// The target is the merged section with the same name and meta tag as the item's
			// source section.
			var newSection = newRevision.Sections.FirstOrFail(s => s.Name == originalSection.Name && s.Section.MetaTag == originalSection.Section.MetaTag);

			// A HardwareOrSoftware value that doesn't parse falls back to Hardware, so such items
			// get the hardware dates.
			if (!Enum.TryParse<HardwareOrSoftware>(originalItem.HardwareOrSoftware, out var hardwareOrSoftware))
				hardwareOrSoftware = HardwareOrSoftware.Hardware;

			DateTime?
				contractStartDate,
				contractEndDate,
				warrantyStartDate,
				warrantyEndDate;

			// Item dates come from the merged revision's HW or SW settings, never from the source
			// item. Any other parsed enum value reaches the default case and throws.
			switch (hardwareOrSoftware)
			{
				case HardwareOrSoftware.Hardware:
					contractStartDate = newRevision.Revision.HWContractStartDate;
					contractEndDate   = newRevision.Revision.HWContractEndDate;
					warrantyStartDate = newRevision.Revision.HWWarrantyStartDate;
					warrantyEndDate   = newRevision.Revision.HWWarrantyEndDate;
					break;
				case HardwareOrSoftware.Software:
					contractStartDate = newRevision.Revision.SWContractStartDate;
					contractEndDate   = newRevision.Revision.SWContractEndDate;
					warrantyStartDate = newRevision.Revision.SWWarrantyStartDate;
					warrantyEndDate   = newRevision.Revision.SWWarrantyEndDate;
					break;
				default: throw new Exception(string.Format("Unprogrammed value of {0}: {1}.", nameof(HardwareOrSoftware), hardwareOrSoftware));
			}

			// The new item keeps the source's HardwareOrSoftware text, even when the fallback to
			// Hardware was used above.
			newSection.Items.Add(new eContractItem
			{
				ContractID                 = newRevision.Contract.ContractId,
				RevisionNumber             = newRevision.RevisionNumber,
				SectionNumber              = newSection.SectionNumber,
				ContractItemID             = Unique.Negative(newRevision.ItemEntities.Select(item => item.ContractItemID)),
				Description                = originalItem.Description,
				Discount                   = originalItem.Discount,
				HardwareOrSoftware         = originalItem.HardwareOrSoftware,
				ItemID                     = originalItem.ItemID,
				Price                      = originalItem.Price,
				PriceBeforeDiscount        = originalItem.PriceBeforeDiscount,
				PricePerAnnum              = originalItem.PricePerAnnum,
				ProductTypeID              = originalItem.ProductTypeID,
				ProductTypeRetrievalTime   = originalItem.ProductTypeRetrievalTime,
				ProratedDiscount           = originalItem.ProratedDiscount,
				Quantity                   = originalItem.Quantity,
				TaxCodeID                  = originalItem.TaxCodeID,
				ContractStartDate          = contractStartDate,
				ContractEndDate            = contractEndDate,
				WarrantyStartDate          = warrantyStartDate,
				WarrantyEndDate            = warrantyEndDate
			});
		}

		private void AddMetaItem(ContractRevision newRevision, ContractMetaSection originalMetaSection, eContractMetaItem originalMetaItem)
		{
			// This looks up the meta-section made by CreateNecessaryMetaSections whose name and
			// meta tag match the original's.
			var newMetaSection = newRevision.MetaSections.FirstOrFail(mS => mS.Name == originalMetaSection.Name && mS.MetaSection.MetaTag == originalMetaSection.MetaSection.MetaTag);

			// Only identity and product fields are copied; meta-items carry no dates, prices or
			// discounts.
			newMetaSection.MetaItems.Add(new eContractMetaItem
			{
				ContractID               = newRevision.Contract.ContractId,
				RevisionNumber           = newRevision.RevisionNumber,
				MetaSectionNumber        = newMetaSection.MetaSectionNumber,
				ContractItemID           = Unique.Negative(newRevision.MetaItemEntities.Select(metaItem => metaItem.ContractItemID)),
				Description              = originalMetaItem.Description,
				HardwareOrSoftware       = originalMetaItem.HardwareOrSoftware,
				ItemID                   = originalMetaItem.ItemID,
				ProductTypeID            = originalMetaItem.ProductTypeID,
				ProductTypeRetrievalTime = originalMetaItem.ProductTypeRetrievalTime,
				Quantity                 = originalMetaItem.Quantity
			});
		}
	}
}
