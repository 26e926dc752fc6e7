/*
 * Checks the string, interpolation, property-list, lexer, collection and exception helpers by
 * asserting the exact output each gives for small inputs. These include the empty, missing and
 * unknown-key cases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J25: string, text and collection helpers, as 001's mail templates, filters and lookups use them.</summary>
    public class TextTests
    {
        [Fact]
        public void StringHelpers()
        {
            // Runs of spaces and the tab collapse to single spaces. The language code decides
            // which small words stay lower case, while the first word is capitalized.
            Assert.Equal("Salt and the Sea", "salt  AND THE\tsea".Titleize("eng"));
            Assert.Equal("Le Chat et la Souris", "le chat et la souris".Titleize("fra"));
            Assert.Equal("Declined By Acquirer", "DeclinedByAcquirer".NormalizeWords());
            // A run of capitals stays one word, and only the last capital before a lower-case
            // letter starts the next word.
            Assert.Equal("HTTP Server", "HTTPServer".NormalizeWords());
            Assert.Equal(ItemState.Modified, "modified".ToEnum<ItemState>());
            Assert.Equal((12, 0), ("12".ToInt(), "x".ToInt()));
            Assert.Equal(new List<int> { 1, 2, 3 }, "1,2,3".Split<int>(","));
            Assert.Equal(new[] { "a", "b" }, ("a" + Environment.NewLine + "b").ToLines());
            // Starting from empty text, the first filter is taken as it is and the next is joined
            // with " and ".
            Assert.Equal("[Done]=1 and [Id]>{0}", "".AddFilter("[Done]=1").AddFilter("[Id]>{0}"));
            Assert.Equal("a,3", "a".AddCsv(3));
            // A Luhn-style mod 10 check digit: for 7992739871 the expected digit is 3.
            Assert.Equal("3", "7992739871".CalcMod10CheckDigit());
            Assert.Equal(("cd", "ab", "ab"), ("abcd".Right(2), "abcd".Left(2), "ab".Right(5)));
            Assert.Equal("a\u001cb", "a[1c]b".DecodeHexToInvisable());
            Assert.Equal("a[1c]b", "a\u001cb".EncodeInvisableToHex());
            // Text that already holds bracketed hex and a stray closing bracket must come back
            // unchanged from encode followed by decode.
            Assert.Equal("Ref [12] a]b", "Ref [12] a]b".EncodeInvisableToHex().DecodeHexToInvisable());
            Assert.Matches("^[0-9A-F]{32}$", Guid.NewGuid().Format());
            Assert.Equal("12345678", Guid.Parse("12345678-aaaa-bbbb-cccc-dddddddddddd").FormatDigit());
        }

        [Fact]
        public void InterpolationFillsVariablesByItsLookupPolicy()
        {
            var values = new Dictionary<string, string> { ["name"] = "Ann", ["wo"] = "WO-7" };
            // Doubled braces are literals, so {{{wo}}} yields a brace, the value and a brace, and
            // the unmatched }} becomes one }.
            Assert.Equal("Hi Ann, {WO-7} is done}", new StringInterpolator(values).Interpolate("Hi {name}, {{{wo}}} is done}}"));
            // When no policy is given, an unknown variable becomes empty text.
            Assert.Equal("x=", new StringInterpolator(values).Interpolate("x={missing}"));
            Assert.Equal("x={missing}", new StringInterpolator(values, StringInterpolator.FailedLookupBehavior.ReturnVariableString).Interpolate("x={missing}"));
            Assert.Equal("x=!!Unknown Variable:{missing}!!", new StringInterpolator(values, StringInterpolator.FailedLookupBehavior.ReturnErrorMessage).Interpolate("x={missing}"));
            Assert.Throws<ArgumentException>(() => new StringInterpolator(values, StringInterpolator.FailedLookupBehavior.ThrowException).Interpolate("{missing}"));
            // A function can stand in for the dictionary: each variable name is passed to it, so
            // here a gives A-.
            Assert.Equal("A-b", new StringInterpolator(n => n.ToUpper() + "-").Interpolate("{a}b"));
        }

        [Fact]
        public void PropertyListsAndLexer()
        {
            // Keys and values are trimmed and matched without regard to case, and a backslash
            // escapes the semicolon in path. Host appears twice, and neither the empty entry nor
            // the entry with no key may break parsing.
            var list = StringPropertyList.Parse("Host = srv ; Port=8080;flag=yes;path=a\\;b;Host=backup;;=x");
            Assert.Equal("srv", list.Get("host"));
            Assert.Equal(new[] { "srv", "backup" }, list.GetMany("HOST"));
            Assert.Equal(8080, list.GetInt("Port"));
            Assert.Equal("a;b", list.Get("path"));
            Assert.Null(list.GetOrNull("none"));
            Assert.Equal("srv", list.GetAny("none", "host"));
            Assert.Throws<ArgumentException>(() => list.Get("none"));
            // Contains then reports no Host, so both Host entries are gone.
            Assert.True(list.Remove("host"));
            Assert.False(list.Contains("Host"));

            var lex = new SimpleLexer("ab12c");
            Assert.True(lex.Accept("ab"));
            // AcceptRange takes the 1 and the predicate takes the 2. The failed AcceptAny below
            // consumes nothing, which leaves c as the current character.
            Assert.True(lex.AcceptRange('0', '9') && lex.Accept(char.IsDigit));
            Assert.False(lex.AcceptAny('x', 'y'));
            Assert.Equal(("ab12", "c", 'c'), (lex.LexedText, lex.UnlexedText, lex.Current));
        }

        class Item
        {
            public int Id { get; set; }
        }

        [Fact]
        public void CollectionHelpers()
        {
            var items = new List<Item> { new Item { Id = 3 }, new Item { Id = 9 }, new Item { Id = 4 } };
            Assert.Equal(3, items.FirstOrFail().Id);
            var failure = Assert.Throws<FirstOrFailException>(() => items.Where(i => i.Id > 10).FirstOrFail());
            // The failure message names the calling test method.
            Assert.Contains(nameof(CollectionHelpers), failure.Message);
            Assert.Equal(4, items.LastOrFail().Id);
            Assert.Equal(9, items.Maximum(i => i.Id));
            Assert.Equal(0, new Item[0].Maximum(i => i.Id));
            Assert.Equal(0m, new Item[0].MaxOrDefault(i => (decimal)i.Id));
            Assert.Equal(3, items.MinOrDefault(i => i.Id));
            Assert.Equal(9, items.Find("Id", 9).Id);
            // On an empty sequence, FirstOne must return a usable Item with Id 0, since the test
            // reads Id from it.
            Assert.Equal(0, new Item[0].FirstOne().Id);
            // RemoveIf returns how many items it removed, and only Id 9 matches.
            Assert.Equal(1, items.RemoveIf(i => i.Id > 5));
            Assert.Equal(new[] { 3, 4 }, items.Select(i => i.Id));

            var totals = new Dictionary<string, decimal>();
            totals.AddTo("a", 1.5m);
            totals.AddTo("a", 2m);
            Assert.Equal(3.5m, totals.GetOrDefault("a"));
            Assert.Equal(0m, totals.GetOrDefault("b"));
            Assert.True(totals.TryGetValue("A", StringComparison.OrdinalIgnoreCase, out var a) && a == 3.5m);

            var map = new Map<string, int>();
            map.Add("one", 1);
            Assert.Equal(("one", 1), (map[1], map["one"]));
            // The map indexes both ways, so a second key for the value 1 is refused.
            Assert.Throws<ArgumentException>(() => map.Add("uno", 1));

            var set = new DecayingSet<int>(TimeSpan.FromMinutes(1)) { 1, 2 };
            Assert.Contains(2, set);
            // With a zero timeout every entry counts as decayed, so the set enumerates as empty.
            set.DecayTimeout = TimeSpan.Zero;
            Assert.Empty(set);
        }

        [Fact]
        public void ExceptionTexts()
        {
            var ex = new InvalidOperationException("outer", new ArgumentException("inner cause"));
            // GetDescription reports the innermost message, while GetFullText keeps the type name
            // and message of both exceptions.
            Assert.Equal("inner cause", ex.GetDescription());
            var text = ex.GetFullText();
            Assert.StartsWith("System.InvalidOperationException: outer", text);
            Assert.Contains("System.ArgumentException: inner cause", text);
        }
    }
}
