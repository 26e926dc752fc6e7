/*
 * Exercises the change tracking of DbList<eTestRow>. Rows loaded with FromEnumerable start
 * unchanged, and later edits, removals and additions are recorded per row as Added, Modified or
 * Deleted states. The first test sends such a change set through ChangesToCsv and FromCsv on a
 * MemoryStream and expects it back intact. The second checks that re-adding or clearing rows drops
 * their tracked state.
 */
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    public class DbListTests
    {
        [Fact]
        public void ChangeSetRoundTripKeepsStatesValuesAndOriginalKeys()
        {
            // Three rows, so that one is kept, one modified and one deleted. The kept row carries
            // no state, which is why only three states (modified, deleted, added) come back below.
            var list = DbList<eTestRow>.FromEnumerable(new[]
            {
                new eTestRow { Id = 1, Name = "kept" },
                new eTestRow { Id = 2, Name = "to change" },
                new eTestRow { Id = 3, Name = "to delete" },
            });
            Assert.False(list.HasChanges());

            list[1].Name = "changed";
            // Changing the key as well shows that Original keeps the pre-edit Id 2 while the row
            // itself reads 20.
            list[1].Id = 20;
            list.Remove(list[2]);
            list.Add(new eTestRow { Id = 4, Name = "added", Amount = 9.99m });

            var stream = new MemoryStream();
            list.ChangesToCsv(stream);
            // Rewind before reading, or FromCsv would start at the end of the written data.
            stream.Position = 0;
            var back = DbList<eTestRow>.FromCsv(stream);

            Assert.True(back.HasChanges());
            Assert.Equal(3, back.ItemsStates.Count);
            var modified = back.ItemsStates.Single(s => s.Value.State == ItemState.Modified);
            Assert.Equal("changed", modified.Key.Name);
            Assert.Equal(20, modified.Key.Id);
            Assert.Equal(2, modified.Value.Original.Id);
            var added = back.Single(r => back.GetItemState(r).State == ItemState.Added);
            Assert.Equal(4, added.Id);
            Assert.Equal(9.99m, added.Amount);
            var deleted = back.ItemsStates.Single(s => s.Value.State == ItemState.Deleted);
            Assert.Equal(3, deleted.Key.Id);
            // A deleted row stays in ItemsStates but is not among the list's items.
            Assert.DoesNotContain(deleted.Key, back);
        }

        [Fact]
        public void ItemsAddedBackOrClearedLeaveNoStaleState()
        {
            var list = DbList<eTestRow>.FromEnumerable(new[] { new eTestRow { Id = 1, Name = "a" } });
            var row = list[0];
            list.Remove(row);
            list.Add(row);
            // Removing and then adding the same row must cancel the deletion rather than leave a
            // Deleted state.
            Assert.NotEqual(ItemState.Deleted, list.GetItemState(row).State);

            var added = new eTestRow { Id = 2, Name = "b" };
            list.Add(added);
            list.Clear();
            // Editing after Clear shows that a cleared row is no longer tracked, because its state
            // stays null.
            added.Name = "c";
            Assert.Null(list.GetItemState(added));
        }
    }
}
