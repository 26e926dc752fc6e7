/*
 * A predicate holds clauses joined by OR and re-raises any clause's AnythingChanged as its own. It
 * also converts to and from flat eDispatchNoteCondition rows, where ClauseNumber groups rows into
 * clauses and TermNumber orders terms within them. ToStringAsync renders each clause and separates
 * them with an OR line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public class DispatchNoteConditionPredicate
	{
		public event EventHandler AnythingChanged;

		public ObservableCollection<DispatchNoteConditionClause> Clauses { get; }

		public DispatchNoteConditionPredicate()
		{
			Clauses = new ObservableCollection<DispatchNoteConditionClause>();
			Clauses.CollectionChanged += Clauses_CollectionChanged;
		}

		private void Clauses_CollectionChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
					foreach (object c in e.NewItems)
						((DispatchNoteConditionClause)c).AnythingChanged += Clause_AnythingChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
					foreach (object c in e.OldItems)
						((DispatchNoteConditionClause)c).AnythingChanged -= Clause_AnythingChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
					foreach (object c in e.NewItems)
						((DispatchNoteConditionClause)c).AnythingChanged += Clause_AnythingChanged;
					foreach (object c in e.OldItems)
						((DispatchNoteConditionClause)c).AnythingChanged -= Clause_AnythingChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
					// Clearing the collection raises Reset, so a clear lands here and throws after
					// the clauses are already gone; clauses have to be removed one at a time.
					throw new InvalidOperationException($"Resetting event not supported.");
			}

			AnythingChanged?.Invoke(this, new EventArgs());
		}

		private void Clause_AnythingChanged (object sender, EventArgs e)
			=> AnythingChanged?.Invoke(this, new EventArgs());

		public async Task<string> ToStringAsync (Access access)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			// Terms are counted across all clauses, so a predicate whose clauses are all empty
			// still reports no conditions.
			if (!Clauses.SelectMany(clause => clause.Terms).Any())
				return "No Conditions (will apply to all work orders and stores)";

			List<string> termStrings = new List<string>();

			foreach (DispatchNoteConditionClause clause in Clauses)
				termStrings.Add(await clause.ToStringAsync(access));

			return string.Join("\n== OR ==\n", termStrings);
		}

		/// <summary>
		/// Adds to the existing Clauses without clearing them. Groups are taken in ascending
		/// ClauseNumber, and terms keep input order within each group.
		/// </summary>
		public void SetFromConditionEntities (IEnumerable<eDispatchNoteCondition> conditions)
		{
			foreach (IGrouping<int, eDispatchNoteCondition> clauseGroup in
				from c in conditions
				group c by c.ClauseNumber into grp
				orderby grp.Key
				select grp)
			{
				DispatchNoteConditionClause clause = new DispatchNoteConditionClause();

				foreach (eDispatchNoteCondition cond in clauseGroup)
				{
					clause.Terms.Add(new DispatchNoteConditionTerm()
					{
						Comparison = (DispatchNoteComparison)Enum.Parse(typeof(DispatchNoteComparison), cond.Comparison),
						Property = (DispatchNoteProperty)Enum.Parse(typeof(DispatchNoteProperty), cond.Property),
						Value = cond.StringValue.NullIfEmpty() ?? (object)cond.DateTimeValue ?? cond.IntegerValue
					});
				}

				Clauses.Add(clause);
			}
		}

		/// <summary>
		/// Numbers clauses and terms from 1 in collection order. An empty clause still consumes a
		/// number but emits no rows, so clauses A (two terms), empty and B (one term) give (1,1),
		/// (1,2) and (3,1).
		/// </summary>
		public IEnumerable<eDispatchNoteCondition> GetConditionEntities (int dispatchNoteId)
		{
			List<eDispatchNoteCondition> conditions = new List<eDispatchNoteCondition>();

			int clauseNumber = 0;
			foreach (DispatchNoteConditionClause clause in Clauses)
			{
				int termNumber = 0; clauseNumber++;
				foreach (DispatchNoteConditionTerm term in clause.Terms)
				{
					termNumber++;
					// Each row fills only the column matching the value's runtime type: int goes
					// to IntegerValue, DateTime to DateTimeValue and string to StringValue. Any
					// other type leaves 0, null and null.
					conditions.Add(new eDispatchNoteCondition()
					{
						DispatchNoteID = dispatchNoteId,
						ClauseNumber = clauseNumber,
						TermNumber = termNumber,
						Comparison = term.Comparison.ToString(),
						Property = term.Property.ToString(),
						IntegerValue = term.IsValue<int>() ? term.GetValue<int>() : 0,
						DateTimeValue = term.IsValue<DateTime>() ? (DateTime?)term.GetValue<DateTime>() : term.IsValue<DateTime?>() ? term.GetValue<DateTime?>() : null,
						StringValue = term.IsValue<string>() ? term.GetValue<string>() : null
					});
				}
			}

			return conditions;
		}
	}
}
