/*
 * Writes eTestRow objects through CsvSerializer into CsvEmitter on a memory stream. It then reads
 * the same bytes back through CsvParser and CsvDeserializer and compares them field by field,
 * typed header included. A second test checks that blank lines at the end yield no row.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace evlalin.Tests.System
{
    public class CsvTests
    {
        [Fact]
        public void TypedCsvRoundTripGivesBackEqualObjectsWithTypedHeader()
        {
            // The second row puts a comma, quotes and a newline in one field, and holds a null
            // Count, an empty byte array and a default When.
            var rows = new List<eTestRow>
            {
                new eTestRow { Id = 1, Name = "plain", Amount = 12.34m, When = new global::System.DateTime(2026, 3, 4, 5, 6, 7, global::System.DateTimeKind.Utc), Done = true, Count = 3, Data = new byte[] { 0, 1, 255 } },
                new eTestRow { Id = 2, Name = "with, comma \"and\" quote\nline", Amount = -0.5m, Count = null, Data = new byte[0] },
            };
            var stream = new MemoryStream();
            new CsvSerializer<eTestRow>().Bind(new CsvEmitter().Bind(stream)).EmitAll(rows);

            var text = Encoding.UTF8.GetString(stream.ToArray());
            // Header cells may be quoted, so the quotes are removed before splitting on commas.
            var header = text.Substring(0, text.IndexOf('\n')).Trim().Replace("\"", "").Split(',');
            // Each cell starts with one character that the serializer writes in front of the
            // property name.
            Assert.Equal(new[] { "gId", "0Name", "4Amount", "2When", "qDone", "fCount", "xData" }, header);

            var back = new List<eTestRow>();
            // Setting Position on a disposed MemoryStream throws, so the emitter must leave the
            // stream open.
            stream.Position = 0;
            new CsvDeserializer<eTestRow>().Bind(new CsvParser().Bind(stream)).ParseAll(back.Add);

            Assert.Equal(2, back.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                Assert.Equal(rows[i].Id, back[i].Id);
                Assert.Equal(rows[i].Name, back[i].Name);
                Assert.Equal(rows[i].Amount, back[i].Amount);
                Assert.Equal(rows[i].When, back[i].When);
                // Kind is compared on its own because DateTime equality ignores it.
                Assert.Equal(rows[i].When.Kind, back[i].When.Kind);
                Assert.Equal(rows[i].Done, back[i].Done);
                Assert.Equal(rows[i].Count, back[i].Count);
                // An empty byte array may come back as null, which counts as equal here.
                Assert.Equal(rows[i].Data, back[i].Data ?? new byte[0]);
            }
        }

        [Fact]
        public void TrailingBlankLinesGiveNoRow()
        {
            var parser = new CsvParser().Bind(new MemoryStream(Encoding.UTF8.GetBytes("a,b\n\n\n")));
            Assert.True(parser.NextRow(out var row));
            Assert.Equal(new[] { "a", "b" }, row);
            Assert.False(parser.NextRow(out _));
        }
    }
}
