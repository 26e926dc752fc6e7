/*
 * Presents one revision of a contract as a view over the contract's shared entity collections,
 * each narrowed with SubList to the rows whose RevisionNumber matches. Wrapper objects for
 * sections and meta-sections are built from the filtered entity lists at construction and rebuilt
 * whenever those lists raise CollectionChanged, so removing an entity also updates the wrappers.
 * Ordering treats sections and meta-sections as one sequence sorted by OrderPriority; the reorder
 * methods swap neighbours and renumber the whole sequence. Price updates read the revision's
 * pricing scheme, and overdue amounts compare this revision's scheduled payments with all of the
 * contract's payments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using evlalin;

namespace evlalin
{
	public class ContractRevision
	{
		/// <summary>
		/// Holds at most one wrapper per distinct section number; LoadSectionsList is the only code
		/// here that adds or removes entries.
		/// </summary>
		private readonly ObservableCollection<ContractSection> _Sections = new ObservableCollection<ContractSection>();
		private readonly ObservableCollection<ContractMetaSection> _MetaSections = new ObservableCollection<ContractMetaSection>();

		public ReadOnlyObservableCollection<ContractSection> Sections
		{
			// Each read returns a new read-only wrapper over the same backing collection, so
			// callers see later changes, but two reads are different objects.
			get { return new ReadOnlyObservableCollection<ContractSection>(_Sections); }
		}

		public ReadOnlyObservableCollection<ContractMetaSection> MetaSections
		{
			get { return new ReadOnlyObservableCollection<ContractMetaSection>(_MetaSections); }
		}

		#region Constructors

		public ContractRevision(Contract contract, int revisionNumber)
		{
			if (contract == null)
				throw new ArgumentNullException(nameof(contract));
			Contract = contract;

			RevisionNumber = revisionNumber;
			// Looks up the revision record whose number matches, using FirstOrFail.
			Revision = contract.Revisions
				.FirstOrFail(revision => revision.RevisionNumber == revisionNumber);

			// Get sections.
			SectionEntities = contract.Sections.SubList(section => section.RevisionNumber == revisionNumber);
			// The handler rebuilds the wrapper list, so any change to this sublist keeps Sections
			// in step with the entities.
			SectionEntities.CollectionChanged += SectionEntities_CollectionChanged;

			// Get items.
			ItemEntities = contract.Items.SubList(item => item.RevisionNumber == revisionNumber);

			// Get taxes.
			Taxes = contract.Taxes.SubList(tax => tax.RevisionNumber == revisionNumber);

			// Get periods.
			Periods = contract.Periods.SubList(period => period.RevisionNumber == revisionNumber);

			// Get meta-sections.
			MetaSectionEntities = contract.MetaSections.SubList(metaSection => metaSection.RevisionNumber == revisionNumber);
			MetaSectionEntities.CollectionChanged += MetaSectionEntities_CollectionChanged;

			// Get meta-items.
			MetaItemEntities = contract.MetaItems.SubList(metaItem => metaItem.RevisionNumber == revisionNumber);

			// Get scheduled payments.
			ScheduledPayments = contract.ScheduledPayments.SubList(scheduledPayment => scheduledPayment.RevisionNumber == revisionNumber);

			// Must run after the sublists are assigned, because both loaders read SectionEntities
			// and MetaSectionEntities.
			LoadSectionsList();
			LoadMetaSectionsList();
		}

		#endregion

		#region Entity proxies

		public Contract Contract { get; }

		public eContractRevision Revision { get; }

		public ContractPaymentMethod PaymentMethod
		{
			// The revision entity keeps this value in its own form; EnumPropertyHelper converts it
			// to the enum when read and back when written, and the other two enum properties work
			// the same way.
			get { return EnumPropertyHelper.ParseOrThrow<ContractPaymentMethod>(Revision?.PaymentMethod, "PaymentMethod"); }
			set { Revision.PaymentMethod = EnumPropertyHelper.TrySet<ContractPaymentMethod>(value, "PaymentMethod"); }
		}

		public ContractBillingSchedule BillingSchedule
		{
			get { return EnumPropertyHelper.ParseOrThrow<ContractBillingSchedule>(Revision.BillingSchedule, "BillingSchedule"); }
			set { Revision.BillingSchedule = EnumPropertyHelper.TrySet<ContractBillingSchedule>(value, "BillingSchedule"); }
		}

		public ContractType ContractType
		{
			get { return EnumPropertyHelper.ParseOrThrow<ContractType>(Revision.ContractType, "ContractType"); }
			set { Revision.ContractType = EnumPropertyHelper.TrySet<ContractType>(value, "ContractType"); }
		}

		public SubList<eContractSection> SectionEntities { get; }

		public SubList<eContractItem> ItemEntities { get; }

		public SubList<eContractTax> Taxes { get; }

		public SubList<eContractPeriod> Periods { get; }

		public SubList<eContractMetaSection> MetaSectionEntities { get; }

		public SubList<eContractMetaItem> MetaItemEntities { get; }

		public SubList<eContractScheduledPayment> ScheduledPayments { get; }

		#endregion

		public int RevisionNumber { get; }

		/// <summary>
		/// Reconciles wrappers with entities instead of recreating them, so existing wrapper
		/// objects survive a rebuild. Example: wrappers for sections 1, 2 and 3 and entities
		/// numbered 1, 3 and 4 give a new wrapper for 4 and remove the one for 2. Several entities
		/// with the same number share one wrapper.
		/// </summary>
		private void LoadSectionsList()
		{
			var sectionNumbers = new HashSet<int>();
			foreach (eContractSection sectionEntity in SectionEntities)
			{
				ContractSection section = _Sections.FirstOrDefault(s => s.SectionNumber == sectionEntity.SectionNumber);
				if (section == null)
					_Sections.Add(section = new ContractSection(this, sectionEntity.SectionNumber));
				sectionNumbers.Add(section.SectionNumber);
			}

			// Remove sections that are no longer used.
			_Sections.RemoveIf(section => !sectionNumbers.Contains(section.SectionNumber));
		}

		void SectionEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			LoadSectionsList();
		}

		/// <summary>
		/// Same reconciliation as LoadSectionsList, keyed by MetaSectionNumber.
		/// </summary>
		private void LoadMetaSectionsList()
		{
			var metaSectionNumbers = new HashSet<int>();
			foreach (eContractMetaSection metaSectionEntity in MetaSectionEntities)
			{
				ContractMetaSection metaSection = _MetaSections.FirstOrDefault(ms => ms.MetaSectionNumber == metaSectionEntity.MetaSectionNumber);
				if (metaSection == null)
					_MetaSections.Add(metaSection = new ContractMetaSection(this, metaSectionEntity.MetaSectionNumber));
				metaSectionNumbers.Add(metaSection.MetaSectionNumber);
			}

			// Remove meta-sections that are no longer used.
			_MetaSections.RemoveIf(metaSection => !metaSectionNumbers.Contains(metaSection.MetaSectionNumber));
		}

		void MetaSectionEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			LoadMetaSectionsList();
		}

		/// <summary>
		/// Goes through the contract's cache, keyed by the revision's ContractPricingSchemeID.
		/// </summary>
		public async Task<ContractPricingScheme> GetContractPricingSchemeAsync()
		{
			return await Contract.ContractPricingSchemeCache.GetAsync(Revision.ContractPricingSchemeID);
		}

		/// <summary>
		/// Returns the first match in Sections order. Because string.Equals treats two nulls as
		/// equal, a null tagValue matches a section whose MetaTag is null.
		/// </summary>
		public ContractSection GetSectionByMetaTag(string tagValue, bool caseSensitive = true)
		{
			return Sections.FirstOrDefault(section =>
				string.Equals(section.Section.MetaTag, tagValue, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
		}

		public ContractMetaSection GetMetaSectionByMetaTag(string tagValue, bool caseSensitive = true)
		{
			return MetaSections.FirstOrDefault(metaSection =>
				string.Equals(metaSection.MetaSection.MetaTag, tagValue, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Union drops duplicates and yields sections before meta-sections. OrderBy is stable, so
		/// on equal OrderPriority, sections keep their place ahead of meta-sections.
		/// </summary>
		public IEnumerable<IContractSectionOrMetaSection> GetSectionsAndMetaSectionsInOrder()
		{
			return Sections
				.Cast<IContractSectionOrMetaSection>()
				.Union(MetaSections.Cast<IContractSectionOrMetaSection>())
				.OrderBy(sectionOrMetaSection => sectionOrMetaSection.OrderPriority);
		}

		/// <summary>
		/// Fetches the scheme once before the loop. If there is no scheme, every item of this
		/// revision is reset to tax code 0 and price 0.
		/// </summary>
		public async Task UpdatePricesAsync()
		{
			ContractPricingScheme pricingScheme = await GetContractPricingSchemeAsync();
			foreach (eContractItem item in ItemEntities)
			{
				if (pricingScheme != null)
				{
					item.TaxCodeID = pricingScheme.GetTaxCodeForProductType(item.ProductTypeID);
					item.PricePerAnnum = pricingScheme.GetPriceForProductType(item.ProductTypeID);
				}
				else
				{
					item.TaxCodeID = 0;
					item.PricePerAnnum = 0;
				}
			}
		}

		/// <summary>
		/// Sums scheduled payments due strictly before the given time (UTC now by default) and
		/// subtracts every payment on the contract, not only those tied to this revision. The
		/// result is never negative: 300 due and 120 paid gives 180, and 300 due and 400 paid gives
		/// 0.
		/// </summary>
		public decimal OverdueAmount(DateTime? dateTime = null)
		{
			DateTime now = dateTime ?? DateTime.UtcNow;

			decimal scheduledPaymentAmount = ScheduledPayments.Where(sp => sp.DueTime < now).Sum(sp => sp.Amount);
			decimal transactionsAmount = Contract.Payments.Sum(p => p.Amount);

			return scheduledPaymentAmount > transactionsAmount ? scheduledPaymentAmount - transactionsAmount : 0;
		}

		/// <summary>
		/// Like OverdueAmount, but compares ScheduledDate with a date, local today by default, and
		/// includes payments scheduled on that day itself.
		/// </summary>
		public decimal OverdueAmountByDate(DateTime? dateTime = null)
		{
			DateTime today = dateTime ?? DateTime.Today;

			decimal scheduledPaymentAmount = ScheduledPayments.Where(sp => sp.ScheduledDate <= today).Sum(sp => sp.Amount);
			decimal transactionsAmount = Contract.Payments.Sum(p => p.Amount);

			return scheduledPaymentAmount > transactionsAmount ? scheduledPaymentAmount - transactionsAmount : 0;
		}

		/// <summary>
		/// Swaps the item with its predecessor in the combined order, then renumbers every entry
		/// from 1, which also removes gaps and ties. Example: priorities A=1, B=5, C=5 in the order
		/// A, B, C; moving C up gives A=1, C=2, B=3. Returns false and changes nothing when the
		/// item is already first.
		/// </summary>
		public bool ReorderUpward(IContractSectionOrMetaSection sectionOrMetaSection)
		{
			if (sectionOrMetaSection == null)
				throw new ArgumentNullException(nameof(sectionOrMetaSection));

			List<IContractSectionOrMetaSection> listOrder = GetSectionsAndMetaSectionsInOrder().ToList();

			int index = listOrder.IndexOf(sectionOrMetaSection);
			if (index < 0)
				throw new InvalidOperationException("Given section or meta-section is not a part of this revision.");

			if (index == 0)
				return false;

			// Swap.
			IContractSectionOrMetaSection temp = listOrder[index];
			listOrder[index] = listOrder[index - 1];
			listOrder[index - 1] = temp;

			// Reassigned order priorities.
			int i = 1;
			foreach (IContractSectionOrMetaSection sectionOrMetaSectionTemp in listOrder)
			{
				sectionOrMetaSectionTemp.OrderPriority = i++;
			}

			return true;
		}

		public bool ReorderDownward(IContractSectionOrMetaSection sectionOrMetaSection)
		{
			if (sectionOrMetaSection == null)
				throw new ArgumentNullException(nameof(sectionOrMetaSection));

			List<IContractSectionOrMetaSection> listOrder = GetSectionsAndMetaSectionsInOrder().ToList();

			int index = listOrder.IndexOf(sectionOrMetaSection);
			if (index < 0)
				throw new InvalidOperationException("Given section or meta-section is not a part of this revision.");

			// The last entry cannot move down, so no priorities are touched.
			if (index == listOrder.Count - 1)
				return false;

			// Swap.
			IContractSectionOrMetaSection temp = listOrder[index];
			listOrder[index] = listOrder[index + 1];
			listOrder[index + 1] = temp;

			// Reassigned order priorities.
			int i = 1;
			foreach (IContractSectionOrMetaSection sectionOrMetaSectionTemp in listOrder)
			{
				sectionOrMetaSectionTemp.OrderPriority = i++;
			}

			return true;
		}

		/// <summary>
		/// Removing the entity from SectionEntities raises CollectionChanged, and the handler then
		/// drops the wrapper from Sections. After that, the wrapper's Items list is cleared.
		/// </summary>
		public void DeleteSection(ContractSection contractSection)
		{
			if (contractSection == null)
				throw new ArgumentNullException(nameof(contractSection));

			if (!Sections.Contains(contractSection))
				throw new InvalidOperationException("Given section is not a part of this revision.");

			// This will propagate to the UI list through event handlers.
			SectionEntities.Remove(contractSection.Section);

			// Clear head to tail links.
			contractSection.Items.Clear();
		}

		/// <summary>
		/// Works like DeleteSection, but on MetaSectionEntities and the wrapper's MetaItems.
		/// </summary>
		public void DeleteMetaSection(ContractMetaSection contractMetaSection)
		{
			if (contractMetaSection == null)
				throw new ArgumentNullException(nameof(contractMetaSection));

			if (!MetaSections.Contains(contractMetaSection))
				throw new InvalidOperationException("Given meta-section is not a part of this revision.");

			// This will propagate to the UI list through event handlers.
			MetaSectionEntities.Remove(contractMetaSection.MetaSection);

			// Clear head to tail links.
			contractMetaSection.MetaItems.Clear();
		}
	}
}
