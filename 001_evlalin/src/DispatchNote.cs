/*
 * Holds one dispatch note as a header record plus its list of condition rows, both loaded from a
 * single query keyed on the note's id and saved back through a shared list group. Loading copies
 * the fetched header into Header and replaces Conditions with the fetched list. Saving first
 * recomputes the header's associated account number from the equality conditions, then stamps
 * every condition with the note's id before adding the list. GetConditionPredicate regroups the
 * flat rows into clauses of typed terms. DispatchNoteId is -1 after construction and after
 * unloading.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public class DispatchNote : AccessObject<eDispatchNote>
	{
		public const string DispatchNoteDescriptorPrefix = "DISPATCH-NOTE";

		public int DispatchNoteId { get; private set; }
		public DbList<eDispatchNoteCondition> Conditions { get; private set; }

		/// <summary>
		/// Maps the base class's generic Id onto DispatchNoteId, so reading or setting either one
		/// changes the same value.
		/// </summary>
		public override int Id
		{
			get => DispatchNoteId;
			protected set => DispatchNoteId = value;
		}
		public override string IdName => "DispatchNoteID";
		public override string ResourceDescriptorPrefix => DispatchNoteDescriptorPrefix;
		protected override string ObjectName => "Dispatch Note";

		public DispatchNote(Access access)
			:base(access)
		{
			DispatchNoteId = -1;
		}

		public DispatchNoteStatus Status
		{
			// Any stored text that does not parse as a DispatchNoteStatus, including null, reads
			// as Inactive; setting always stores the enum name.
			get => Enum.TryParse<DispatchNoteStatus>(Header.Status, out DispatchNoteStatus result) ? result : DispatchNoteStatus.Inactive;
			set => Header.Status = value.ToString();
		}

		protected override void BindToChangeGroupImpl ()
		{
			AttachToChangeGroup(Conditions);
		}

		protected override void CreateImpl()
		{
			Header.DispatchNoteID = DispatchNoteId;
			Header.Description = "";
			Header.Status = DispatchNoteStatus.Active.ToString();
			Header.OrderPriority = 10;
			Header.UserID = Access.UserId;
			// The literal exceeds int.MaxValue, so unchecked is needed for the cast; it keeps the
			// same 32 bits and yields a negative int.
			Header.DisplayColor = unchecked((int)0xFF3399AA); // A,R,G,B => 0xFF 3399AA

			// New notes start with an empty list rather than null, so saving and
			// GetConditionPredicate work without a prior load.
			Conditions = new DbList<eDispatchNoteCondition>();
		}

		protected override void UnloadImpl()
		{
			DispatchNoteId = -1;
			Conditions = null;
		}

		/// <summary>
		/// The single query names both the header and condition entity types under the same
		/// DispatchNoteID filter; LoadImpl then pulls each type out of the list group.
		/// </summary>
		protected override Query[][] GetLoadQueries(int id)
		{
			return new Query[][]
			{
				Query.NewMulti<eDispatchNote, eDispatchNoteCondition>("WHERE [DispatchNoteID] = {0}", id)
			};
		}

		protected override Task LoadImpl(int id, DbListGroup listGroup)
		{
			DispatchNoteId = id;

			LoadHeaderImpl(listGroup);
			LoadConditionsImpl(listGroup);

			return Task.CompletedTask;
		}

		protected override async Task SaveImpl(DbListGroup listGroup)
		{
			await UpdateAssociatedAccountNumberHeaderField();
			SaveConditionsImpl(listGroup);
		}

		private void LoadHeaderImpl(DbListGroup listGroup)
		{
			ReleaseFromChangeGroup(Header);

			// FirstOrFail throws the supplied ArgumentException when no header row came back, for
			// example for an unknown id.
			eDispatchNote dbHeader = listGroup.Get<eDispatchNote>().FirstOrFail(new ArgumentException($"No such dispatch note `{DispatchNoteId}'."));

			InstantiateHeaderObjectIfNull();

			// The fetched row's members are copied into Header instead of assigning the row, so
			// the same Header instance stays in place.
			Copy.CopyMembers(dbHeader, Header);
		}

		private void LoadConditionsImpl(DbListGroup listGroup)
		{
			// The old list is released from the change group before the fetched list replaces it.
			ReleaseFromChangeGroup(Conditions);

			Conditions = listGroup.Get<eDispatchNoteCondition>();
		}

		protected override void SaveHeader(DbListGroup listGroup)
		{
			if (Header == null)
				return;

			if (Header.DispatchNoteID != DispatchNoteId)
				Header.DispatchNoteID = DispatchNoteId;

			base.SaveHeader(listGroup);
		}

		private async Task UpdateAssociatedAccountNumberHeaderField()
		{
			// With no conditions loaded, AssociatedAccountNumber is left unchanged.
			if (Conditions == null)
				return;

			HashSet<string> accountNumbers = new HashSet<string>();

			// Only conditions whose comparison parses as Equal and whose property parses
			// contribute. Store and Customer conditions look up the account number by id, and the
			// set collapses duplicates.
			foreach (eDispatchNoteCondition cond in Conditions)
			{
				if (!Enum.TryParse<DispatchNoteComparison>(cond.Comparison, out DispatchNoteComparison comp))
					continue;
				if (comp != DispatchNoteComparison.Equal)
					continue;
				if (!Enum.TryParse<DispatchNoteProperty>(cond.Property, out DispatchNoteProperty prop))
					continue;

				switch (prop)
				{
					case DispatchNoteProperty.AccountNumber:
					case DispatchNoteProperty.ChargeAccountNumber:
						accountNumbers.Add(cond.StringValue);
						break;

					case DispatchNoteProperty.Store:
						// A missing row yields null, which is added here and then dropped by the
						// filter below.
						accountNumbers.Add((await Access.Read<vCustomerStore>("[AccountNumber]", "[StoreID] = {0}", "", cond.IntegerValue)).FirstOrDefault()?.AccountNumber);
						break;

					case DispatchNoteProperty.Customer:
						accountNumbers.Add((await Access.Read<eCustomer>("[AccountNumber]", "[CustomerID] = {0}", "", cond.IntegerValue)).FirstOrDefault()?.AccountNumber);
						break;
				}
			}

			var nonNullAccountNumbers = accountNumbers.Where(number => !string.IsNullOrEmpty(number));

			// Example: AccountNumber "A1" plus a Customer whose account is "A1" gives the set
			// {"A1"}, so the header becomes "A1". Adding AccountNumber "B2" gives two numbers, so
			// the header is cleared to empty, as it is when there are none.
			if (nonNullAccountNumbers.Count() == 1)
			{
				if (Header.AssociatedAccountNumber != nonNullAccountNumbers.FirstOrFail())
					Header.AssociatedAccountNumber = nonNullAccountNumbers.FirstOrFail();
			}
			else
			{
				if (Header.AssociatedAccountNumber != string.Empty)
					Header.AssociatedAccountNumber = string.Empty;
			}
		}

		private void SaveConditionsImpl(DbListGroup listGroup)
		{
			if (Conditions == null)
				return;

			foreach (eDispatchNoteCondition cond in Conditions)
			{
				// Every condition takes the note's current id, including conditions added before
				// the note had one.
				if (cond.DispatchNoteID != DispatchNoteId)
					cond.DispatchNoteID = DispatchNoteId;
			}

			listGroup.Add(Conditions);
		}

		public DispatchNoteConditionPredicate GetConditionPredicate()
		{
			if (Conditions == null)
				throw new InvalidOperationException("Conditions must be loaded.");

			DispatchNoteConditionPredicate predicate = new DispatchNoteConditionPredicate();

			// GroupBy yields clauses in order of each ClauseNumber's first appearance, and terms
			// keep list order; TermNumber is not consulted.
			foreach (IGrouping<int, eDispatchNoteCondition> clauseGroup in Conditions.GroupBy(condition => condition.ClauseNumber))
			{
				DispatchNoteConditionClause clause = new DispatchNoteConditionClause();

				foreach (eDispatchNoteCondition condition in clauseGroup)
				{
					DispatchNoteConditionTerm term = new DispatchNoteConditionTerm();

					// Enum.Parse throws on unrecognised property or comparison text, whereas the
					// account-number pass on save skips such rows.
					term.Property = (DispatchNoteProperty)Enum.Parse(typeof(DispatchNoteProperty), condition.Property);
					term.Comparison = (DispatchNoteComparison)Enum.Parse(typeof(DispatchNoteComparison), condition.Comparison);

					switch (term.Property)
					{
						case DispatchNoteProperty.Store:
						case DispatchNoteProperty.Customer:
						case DispatchNoteProperty.Software:
						case DispatchNoteProperty.SoftwareGroup:
						case DispatchNoteProperty.Territory:
						case DispatchNoteProperty.TerritoryGroup:
						case DispatchNoteProperty.MajorAccount:
							term.Value = condition.IntegerValue;
							break;

						case DispatchNoteProperty.AccountNumber:
						case DispatchNoteProperty.ChargeAccountNumber:
						case DispatchNoteProperty.City:
						case DispatchNoteProperty.Province:
						case DispatchNoteProperty.Country:
							term.Value = condition.StringValue;
							break;

						default:
							throw new InvalidOperationException($"Unprogrammed property: {term.Property}.");
					}

					clause.Terms.Add(term);
				}

				predicate.Clauses.Add(clause);
			}

			return predicate;
		}
	}
}
