using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class DispatchNoteTests
    {
        [Fact]
        public async Task ConditionRowsBecomeClausesAndAreWrittenBackRenumbered()
        {
            var predicate = new DispatchNoteConditionPredicate();
            predicate.SetFromConditionEntities(new[]
            {
                new eDispatchNoteCondition { ClauseNumber = 5, TermNumber = 1, Property = "Country", Comparison = "Equal", StringValue = "Canada" },
                new eDispatchNoteCondition { ClauseNumber = 2, TermNumber = 1, Property = "City", Comparison = "Equal", StringValue = "Ottawa" },
                new eDispatchNoteCondition { ClauseNumber = 2, TermNumber = 4, Property = "Store", Comparison = "NotEqual", IntegerValue = 9 },
            });

            Assert.Equal(2, predicate.Clauses.Count);
            Assert.Equal(9, predicate.Clauses[0].Terms[1].GetValue<int>());
            var rows = predicate.GetConditionEntities(44).ToList();
            Assert.Equal(new[] { (1, 1, "City"), (1, 2, "Store"), (2, 1, "Country") }, rows.Select(r => (r.ClauseNumber, r.TermNumber, r.Property)));
            Assert.All(rows, r => Assert.Equal(44, r.DispatchNoteID));
            Assert.Equal((9, (string)null), (rows[1].IntegerValue, rows[1].StringValue));

            predicate.Clauses.RemoveAt(0);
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

            term.Comparison = DispatchNoteComparison.NotEqual;
            Assert.Equal(1, changes);
            Assert.Throws<InvalidOperationException>(() => predicate.Clauses.Clear());
        }
    }
}
