/*
 * A clause holds terms joined by AND. It raises AnythingChanged when its term collection changes
 * and when any held term raises PropertyChanged, subscribing to each added term and unsubscribing
 * from each removed one. ToStringAsync awaits each term's text in turn and joins the results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public class DispatchNoteConditionClause
	{
		public event EventHandler AnythingChanged;

		public ObservableCollection<DispatchNoteConditionTerm> Terms { get; }

		public DispatchNoteConditionClause()
		{
			Terms = new ObservableCollection<DispatchNoteConditionTerm>();
			Terms.CollectionChanged += Terms_CollectionChanged;
		}

		private void Terms_CollectionChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
					foreach (object o in e.NewItems)
						((DispatchNoteConditionTerm)o).PropertyChanged += Term_PropertyChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
					foreach (object o in e.OldItems)
						((DispatchNoteConditionTerm)o).PropertyChanged -= Term_PropertyChanged;
					break;

				// A replaced slot subscribes the new term and unsubscribes the old one, so each
				// term held has exactly one handler.
				case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
					foreach (object o in e.NewItems)
						((DispatchNoteConditionTerm)o).PropertyChanged += Term_PropertyChanged;
					foreach (object o in e.OldItems)
						((DispatchNoteConditionTerm)o).PropertyChanged -= Term_PropertyChanged;
					break;

				case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
					if (e.OldItems != null)
						foreach (object o in e.OldItems)
							((DispatchNoteConditionTerm)o).PropertyChanged -= Term_PropertyChanged;
					break;
			}

			// Raised after every collection action, including Move, which needs no subscription
			// change.
			AnythingChanged?.Invoke(this, new EventArgs());
		}

		private void Term_PropertyChanged (object sender, PropertyChangedEventArgs e)
			=> AnythingChanged?.Invoke(this, new EventArgs());

		public async Task<string> ToStringAsync (Access access)
		{
			if (access == null)
				throw new ArgumentNullException(nameof(access));

			List<string> termStrings = new List<string>();

			foreach (DispatchNoteConditionTerm term in Terms)
				termStrings.Add(await term.ToStringAsync(access));

			// Example: two terms give "City is "X"\nAND Country is "Y""; a clause with no terms
			// gives an empty string.
			return string.Join("\nAND ", termStrings);
		}
	}
}
