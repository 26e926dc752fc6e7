/*
 * Tests dispatch notes in three ways. First, which active notes a store receives for a given
 * visibility. Second, how condition rows map to and from a predicate of clauses and terms. Third,
 * how a change to a term notifies its predicate. The Note helper builds a note through
 * DispatchNote, turns its grouped terms into condition rows and saves it, so the store queries
 * read everything back from the server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class DispatchNoteTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public DispatchNoteTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Terms that share a Clause number form one clause. Property and Comparison are enum names
        /// parsed here, so a misspelt name throws before anything is saved.
        /// </summary>
        static async Task Note(Access access, string description, double priority, string visibility, DispatchNoteStatus status,
            params (int Clause, string Property, string Comparison, object Value)[] terms)
        {
            var note = new DispatchNote(access);
            note.Create();
            (note.Header.Description, note.Header.OrderPriority, note.Header.Visibility, note.Status) = (description, priority, visibility, status);
            var predicate = new DispatchNoteConditionPredicate();
            foreach (var clause in terms.GroupBy(t => t.Clause))
            {
                predicate.Clauses.Add(new DispatchNoteConditionClause());
                foreach (var term in clause)
                    predicate.Clauses.Last().Terms.Add(new DispatchNoteConditionTerm { Property = Enum.Parse<DispatchNoteProperty>(term.Property),
                        Comparison = Enum.Parse<DispatchNoteComparison>(term.Comparison), Value = term.Value });
            }
            // GetConditionEntities needs the note's id, so the note is created before its
            // conditions become rows.
            foreach (var row in predicate.GetConditionEntities(note.DispatchNoteId))
                note.Conditions.Add(row);
            await note.Save();
        }

        [Fact]
        public async Task StoreGetsTheActiveNotesWhoseConditionsItMeets()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eCustomer { CustomerID = 30, BizName = "Acme", MajorAccountID = 9 });
            await access.Insert(new eStore { StoreID = 30, CustomerID = 30, City = "Ottawa", Province = "ON" });
            await access.Insert(new eStoreSoftware { StoreID = 30, SoftwareID = 4 });
            await access.Insert(new eCustomer { CustomerID = 32, BizName = "Beta" });
            await access.Insert(new eStore { StoreID = 32, CustomerID = 32, City = "Montreal", Province = "QC" });
            // Store 30 is in Ottawa, so the first clause matches even though the second fails on
            // software 4. A note applies when any clause holds, and a clause holds only when all
            // its terms do.
            await Note(access, "Ottawa or Ontario without POS", 1, "All", DispatchNoteStatus.Active,
                (1, "City", "Equal", "Ottawa"), (2, "Province", "Equal", "ON"), (2, "Software", "NotEqual", 4));
            // A note with no conditions applies to every store.
            await Note(access, "Everyone", 2, "All", DispatchNoteStatus.Active);
            await Note(access, "Major account", 3, "All", DispatchNoteStatus.Active, (1, "MajorAccount", "Equal", 9));
            // This note is inactive, so no store gets it. The ThirdParty note below is left out of
            // first-party queries.
            await Note(access, "Retired", 0, "All", DispatchNoteStatus.Inactive);
            await Note(access, "Partners only", 4, "ThirdParty", DispatchNoteStatus.Active);

            // Results come in OrderPriority order: 1, 2, 3.
            var notes = await DispatchNoteTools.GetDispatchNotesForStore(access, 30, DispatchNoteVisibility.FirstParty);
            Assert.Equal(new[] { "Ottawa or Ontario without POS", "Everyone", "Major account" }, notes.Select(n => n.Description));
            // Store 32 meets none of the conditions. With All visibility the ThirdParty note is
            // included, after Everyone, because of its priority 4.
            notes = await DispatchNoteTools.GetDispatchNotesForStore(access, 32, DispatchNoteVisibility.All);
            Assert.Equal(new[] { "Everyone", "Partners only" }, notes.Select(n => n.Description));
        }

        [Fact]
        public async Task ConditionRowsBecomeClausesAndAreWrittenBackRenumbered()
        {
            var predicate = new DispatchNoteConditionPredicate();
            // The rows arrive out of clause order and with gaps in their numbers.
            predicate.SetFromConditionEntities(new[]
            {
                new eDispatchNoteCondition { ClauseNumber = 5, TermNumber = 1, Property = "Country", Comparison = "Equal", StringValue = "Canada" },
                new eDispatchNoteCondition { ClauseNumber = 2, TermNumber = 1, Property = "City", Comparison = "Equal", StringValue = "Ottawa" },
                new eDispatchNoteCondition { ClauseNumber = 2, TermNumber = 4, Property = "Store", Comparison = "NotEqual", IntegerValue = 9 },
            });

            // Clause 2 comes first, and its second term holds the Store value 9, read as an int.
            Assert.Equal(2, predicate.Clauses.Count);
            Assert.Equal(9, predicate.Clauses[0].Terms[1].GetValue<int>());
            var rows = predicate.GetConditionEntities(44).ToList();
            // Written back, clauses and terms are renumbered from 1 in order, and every row gets
            // note id 44. An integer value stays out of StringValue.
            Assert.Equal(new[] { (1, 1, "City"), (1, 2, "Store"), (2, 1, "Country") }, rows.Select(r => (r.ClauseNumber, r.TermNumber, r.Property)));
            Assert.All(rows, r => Assert.Equal(44, r.DispatchNoteID));
            Assert.Equal((9, (string)null), (rows[1].IntegerValue, rows[1].StringValue));

            predicate.Clauses.RemoveAt(0);
            // With only the Country clause left, the description is the property, "is" and the
            // quoted value.
            Assert.Equal("Country is \"Canada\"", await predicate.ToStringAsync(new HttpCsvAccess("http://localhost")));
        }

        [Fact]
        public void ChangesToATermReachThePredicate()
        {
            var predicate = new DispatchNoteConditionPredicate();
            var clause = new DispatchNoteConditionClause();
            var term = new DispatchNoteConditionTerm();
            clause.Terms.Add(term);
            predicate.Clauses.Add(clause);
            var changes = 0;
            predicate.AnythingChanged += (s, e) => changes++;

            // A change to a term two levels down raises AnythingChanged on the predicate exactly
            // once.
            term.Comparison = DispatchNoteComparison.NotEqual;
            Assert.Equal(1, changes);
            // Clearing the clause collection is refused with an InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => predicate.Clauses.Clear());
        }
    }
}
