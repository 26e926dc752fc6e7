/*
 * Builds and queries a suffix index over items. AddItemSearchRecords takes every suffix of an
 * item's name, short name, part number and manufacturer, with accented characters folded to ASCII.
 * It reads which of those texts already exist in zItemSearchRecord and whether this item is linked
 * to them in zItemSearchSubRecord, then writes only the missing texts and links. Search and
 * SearchWithSupplierPriority match stored texts between a lower and an upper bound derived from
 * the typed text, so a prefix of any stored suffix, which is any substring of a field, finds the
 * item. All instance calls go through the Access passed to the constructor, which Dispose
 * releases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using evlalin;

namespace evlalin {
	/// <summary>
	/// Owns the Access it is given: Dispose disposes it, so callers must not keep using that Access
	/// afterwards.
	/// </summary>
	public class Searcher : IDisposable {
		/// <summary>
		/// The CTE keeps only rows that no other row of the same part number outranks by
		/// ItemPriority, so the text filter then runs over each part's top-priority rows alone. The
		/// key matches anywhere in the four columns and is passed as a parameter.
		/// </summary>
		public static async Task<DbList<vSupplierItem>> SearchSupplierItems(Access access, string searchKey) {
			// {0} and {1} are placeholders filled with the following arguments. A null or empty
			// searchKey becomes "%%", which matches every non-null value. A row with a NULL
			// ItemPriority is never outranked, because the comparison with NULL is not true, and
			// it never outranks another row either.
			return await access.ReadBase<vSupplierItem>("WITH [PrioritizedItems] AS ("+
            "                    SELECT [A].*"+
            "                    FROM [vSupplierItem] [A]"+
            "                    LEFT JOIN [vSupplierItem] [B]"+
            "                           ON [B].[PartNumber] = [A].[PartNumber] AND [B].[ItemPriority] > [A].[ItemPriority]"+
            "                    WHERE [B].[ItemID] IS NULL"+
            "                  )"+
            "                  SELECT * FROM [PrioritizedItems]"+
            "                  WHERE ("+
            "                           [ItemShortName] LIKE {0} OR "+
            "                           [PartNumber] LIKE {0} OR "+
            "                           [ItemName] LIKE {0} OR"+
            "                           [Manufacturer] LIKE {0}"+
            "                        )"+
            "                    AND [Status] = {1}", "%" + searchKey + "%", ItemStatus.Active);
		}
		
		/// <summary>
		/// One row of the lookup join built by GetQueryString. ItemID holds this item's link to the
		/// text, or 0 when the item is not yet linked to it.
		/// </summary>
		private class zItemSearchRecordWithSubRecord : INotifyPropertyChanged {
			private string _SearchText;
			private int _ItemSearchRecordID;
			private int _ItemID;
			
			public event PropertyChangedEventHandler PropertyChanged;
			
			public string SearchText {
				get { return _SearchText; }
				set {
					_SearchText = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SearchText"));
				}
			}
			[PrimaryKey]
			public int ItemSearchRecordID {
				get { return _ItemSearchRecordID; }
				set {
					_ItemSearchRecordID = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemSearchRecordID"));
				}
			}
			public int ItemID {
				get { return _ItemID; }
				set {
					_ItemID = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemID"));
				}
			}
		}
		/// <summary>
		/// One row per distinct search text. Its ID comes from Access.CreateID in
		/// AddItemSearchRecords.
		/// </summary>
		private class zItemSearchRecord : INotifyPropertyChanged {
			private string _SearchText;
			private int _ItemSearchRecordID;
			
			public event PropertyChangedEventHandler PropertyChanged;
			
			public string SearchText {
				get { return _SearchText; }
				set {
					_SearchText = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SearchText"));
				}
			}
			[PrimaryKey]
			public int ItemSearchRecordID {
				get { return _ItemSearchRecordID; }
				set {
					_ItemSearchRecordID = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemSearchRecordID"));
				}
			}
		}
		/// <summary>
		/// A link row between a search text and an item. Its two PrimaryKey properties together
		/// form its key.
		/// </summary>
		private class zItemSearchSubRecord : INotifyPropertyChanged {
			private int _ItemSearchRecordID;
			private int _ItemID;
			
			public event PropertyChangedEventHandler PropertyChanged;
			
			[PrimaryKey]
			public int ItemSearchRecordID {
				get { return _ItemSearchRecordID; }
				set {
					_ItemSearchRecordID = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemSearchRecordID"));
				}
			}
			[PrimaryKey]
			public int ItemID {
				get { return _ItemID; }
				set {
					_ItemID = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemID"));
				}
			}
		}
		
		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' SQL literal.
		/// </summary>
		private static string EscapedString(string str) {
			return str.Replace("\'", "\'\'");
		}
		private static string LowerBoundString(string str) {
			return ToKey(ToAscii(str));
		}
		/// <summary>
		/// Stored texts that start with the key and continue with letters sorting no higher than
		/// 'z' fall inside the range that starts at LowerBoundString. For example, "Bolt" gives
		/// "bolt" as the lower bound and "bolt" followed by the run of z's as the upper bound.
		/// </summary>
		private static string UpperBoundString(string str) {
			return ToKey(ToAscii(str)) + "zzzzzzzzzzzzzzzzzzz";
		}
		private static string LowerBoundStringEscaped(string str) {
			return EscapedString(LowerBoundString(str));
		}
		private static string UpperBoundStringEscaped(string str) {
			return EscapedString(UpperBoundString(str));
		}
		/// <summary>
		/// Lowercases the text and trims only trailing whitespace; leading spaces are kept. For
		/// example, "Bolt M8  " becomes "bolt m8". It serves as the lookup key so that case and
		/// trailing blanks do not create separate entries.
		/// </summary>
		private static string ToKey(string searchText) {
			return searchText.ToLowerInvariant().TrimEnd(' ', '\t', '\n', '\r', '\v');
		}
		/// <summary>
		/// If two rows give the same key, for instance texts that differ only in case, the later
		/// row replaces the earlier one. A NULL ItemID from the left join is stored as 0, meaning
		/// "not linked to this item".
		/// </summary>
		private static Dictionary<string, zItemSearchRecordWithSubRecord> MakeDictionary(DataTable joinTable) {
			Dictionary<string, zItemSearchRecordWithSubRecord> dictionary = new Dictionary<string, zItemSearchRecordWithSubRecord>();
			foreach (DataRow row in joinTable.Rows)
				dictionary[ToKey((string)row["SearchText"])] = new zItemSearchRecordWithSubRecord() {
					SearchText = (string)row["SearchText"],
					ItemSearchRecordID = (int)row["ItemSearchRecordID"],
					ItemID = row.IsNull("ItemID") ? 0 : (int)row["ItemID"],
				};
			return dictionary;
		}
		
		/// <summary>
		/// Yields only suffixes, longest first: "Bolt" gives "Bolt", "olt", "lt", "t". A null or
		/// empty string yields nothing. The prefix range used by Search turns these suffixes into
		/// substring matching.
		/// </summary>
		private class SubstringSet : IEnumerable<string> {
			private string String;
			
			public SubstringSet(string str) {
				this.String = ToAscii(str ?? "");
			}
			
			public IEnumerator<string> GetEnumerator() {
				for (string substring = this.String; substring.Length > 0; substring = substring.Substring(1))
					yield return substring;
			}
			IEnumerator IEnumerable.GetEnumerator() {
				return this.GetEnumerator();
			}
		}
		/// <summary>
		/// Yields the suffixes of the four fields one after another, so the same text can appear
		/// more than once, for example "t" from two fields.
		/// </summary>
		private class ItemSubstringSet : IEnumerable<string> {
			private eItem Item;
			
			public ItemSubstringSet(eItem item) {
				this.Item = item;
			}
			
			public IEnumerator<string> GetEnumerator() {
				foreach (string str in new SubstringSet(this.Item.ItemName))
					yield return str;
				foreach (string str in new SubstringSet(this.Item.ItemShortName))
					yield return str;
				foreach (string str in new SubstringSet(this.Item.PartNumber))
					yield return str;
				foreach (string str in new SubstringSet(this.Item.Manufacturer))
					yield return str;
			}
			IEnumerator IEnumerable.GetEnumerator() {
				return this.GetEnumerator();
			}
		}
		
		/// <summary>
		/// Maps one character to one character, so the result keeps the input length. A null string
		/// throws when Length is read.
		/// </summary>
		private static string ToAscii(string str) {
			char[] chars = new char[str.Length];
			int index = 0;
			foreach (char character in str)
				chars[index++] = ToAscii(character);
			return new string(chars);
		}
		/// <summary>
		/// Folds accented Latin letters to a base letter of the same case, for example "Café"
		/// becomes "Cafe". Characters up to 127 pass through unchanged, and any other character
		/// becomes '?', so "€5" becomes "?5".
		/// </summary>
		private static char ToAscii(char character) {
			switch (character) {
				case 'À':
				case 'Á':
				case 'Â':
				case 'Ã':
				case 'Ä':
				case 'Å':
				case 'Æ':
					return 'A';
				
				case 'Ç':
					return 'C';
				
				case 'È':
				case 'É':
				case 'Ê':
				case 'Ë':
					return 'E';
				
				case 'Ì':
				case 'Í':
				case 'Î':
				case 'Ï':
					return 'I';
				
				case 'Ð':
					return 'D';
				
				case 'Ñ':
					return 'N';
				
				case 'Ò':
				case 'Ó':
				case 'Ô':
				case 'Õ':
				case 'Ö':
				case 'Ø':
					return 'O';
				
				case 'Ù':
				case 'Ú':
				case 'Û':
				case 'Ü':
					return 'U';
				
				case 'Ý':
					return 'Y';
				
				case 'Þ':
					return 'T';
				
				case 'ß':
					return 'B';
				
				case 'à':
				case 'á':
				case 'â':
				case 'ã':
				case 'ä':
				case 'å':
				case 'æ':
					return 'a';
				
				case 'ç':
					return 'c';
				
				case 'è':
				case 'é':
				case 'ê':
				case 'ë':
					return 'e';
				
				case 'ì':
				case 'í':
				case 'î':
				case 'ï':
					return 'i';
				
				case 'ð':
					return 'd';
				
				case 'ñ':
					return 'n';
				
				case 'ò':
				case 'ó':
				case 'ô':
				case 'õ':
				case 'ö':
				case 'ø':
					return 'o';
				
				case 'ù':
				case 'ú':
				case 'û':
				case 'ü':
					return 'u';
				
				case 'ý':
				case 'ÿ':
					return 'y';
				
				case 'þ':
					return 't';
				
				default:
					if (character <= 127)
						return character;
					else
						return '?';
			}
		}
		
		public Access Access { get; private set; }
		
		public Searcher(Access access) {
			this.Access = access ?? throw new ArgumentNullException("access");
		}
		
		/// <summary>
		/// The finally block clears Access even if Access.Dispose throws. A second call finds null
		/// and does nothing. Any later search or write dereferences the null Access.
		/// </summary>
		public void Dispose() {
			bool dispose = this.Access != null;
			try {
				if (dispose)
					this.Access.Dispose();
			} finally {
				this.Access = null;
			}
		}
		
		/// <summary>
		/// The name of T is used as the table or view name, which must have an ItemID column.
		/// DISTINCT collapses items that match through several suffixes. A null searchText throws
		/// inside ToAscii.
		/// </summary>
		public async Task<DbList<T>> Search<T>(string searchText, string auxillaryPredicate = null) {
			string query = "SELECT DISTINCT [A].*"+
                  "                  FROM [zItemSearchRecord] [P]"+
                  "                  JOIN [zItemSearchSubRecord] [S]"+
                  "                    ON [P].[ItemSearchRecordID] = [S].[ItemSearchRecordID]"+
                  "                  JOIN [" + typeof(T).Name + "] [A]"+
                  "                    ON [S].[ItemID] = [A].[ItemID]"+
                  "                  WHERE [P].[SearchText] >= '" + LowerBoundStringEscaped(searchText) + "' AND"+
                  "                        [P].[SearchText] <= '" + UpperBoundStringEscaped(searchText) + "'";
			// auxillaryPredicate is appended as raw SQL text joined with AND; a null or blank
			// value adds nothing.
			if (!string.IsNullOrWhiteSpace(auxillaryPredicate))
				query += " AND " + auxillaryPredicate;
			return await this.Access.ReadBase<T>(query);
		}
		/// <summary>
		/// The CTE keeps item IDs whose priority, with NULL counted as 0, no other row of the same
		/// part number exceeds, so tied rows all survive. The result is then limited to those items
		/// and to rows whose Status is 'Active'.
		/// </summary>
		public async Task<DbList<T>> SearchWithSupplierPriority<T>(string searchText) {
			return await this.Access.ReadBase<T>("WITH [PrioritizedItems] AS ("+
            "                    SELECT DISTINCT [A].[ItemID]"+
            "                    FROM [vSupplierItem] [A]"+
            "                    LEFT OUTER JOIN [vSupplierItem] [B]"+
            "                                 ON [A].[PartNumber] = [B].[PartNumber] AND"+
            "                                    ISNULL([A].[ItemPriority], 0) < ISNULL([B].[ItemPriority], 0)"+
            "                     WHERE [B].[ItemID] IS NULL"+
            "                  )"+
            "                  SELECT DISTINCT [A].*"+
            "                  FROM [zItemSearchRecord] [P]"+
            "                  JOIN [zItemSearchSubRecord] [S]"+
            "                    ON [P].[ItemSearchRecordID] = [S].[ItemSearchRecordID]"+
            "                  JOIN [" + typeof(T).Name + "] [A]"+
            "                    ON [S].[ItemID] = [A].[ItemID]"+
            "                  JOIN [PrioritizedItems]"+
            "                    ON [A].[ItemID] = [PrioritizedItems].[ItemID]"+
            "                  WHERE [P].[SearchText] >= '" + LowerBoundStringEscaped(searchText) + "' AND"+
            "                        [P].[SearchText] <= '" + UpperBoundStringEscaped(searchText) + "' AND"+
            "                        [A].[Status] = 'Active'");
		}
		
		public async Task RemoveItemSearchRecords(eItem item) {
			await RemoveItemSearchRecords(item.ItemID);
		}
		/// <summary>
		/// Reads every link row for the item, empties the list and passes it to Write. The
		/// zItemSearchRecord texts themselves are not touched, since other items may share them.
		/// </summary>
		public async Task RemoveItemSearchRecords(int itemId) {
			DbList<zItemSearchSubRecord> subrecords = await this.Access.Read<zItemSearchSubRecord>("*", "[ItemID] = {0}", "", itemId);
			subrecords.Clear();
			await this.Access.Write(subrecords);
		}
		
		/// <summary>
		/// Produces one equality term per substring, with quotes doubled, joined by OR. {0} is left
		/// for the item ID supplied by the caller's Query call. The LEFT JOIN still returns texts
		/// that exist but have no link to this item, with a NULL ItemID.
		/// </summary>
		private string GetQueryString(IEnumerable<string> substrings) {
			return "SELECT [P].[SearchText], [P].[ItemSearchRecordID], [S].[ItemID]"+
            "                     FROM [zItemSearchRecord] [P]"+
            "                     LEFT OUTER JOIN [zItemSearchSubRecord] [S]"+
            "                                  ON [P].[ItemSearchRecordID] = [S].[ItemSearchRecordID]"+
            "                                 AND [S].[ItemID] = {0}"+
            "                     WHERE " + string.Join(" OR ", substrings.AsQueryable().Select(str => string.Format("[SearchText] = '{0}'", str.Replace("'", "''"))));
		}
		
		public async Task AddItemSearchRecords(eItem item) {
			ItemSubstringSet substringSet = new ItemSubstringSet(item);
			// Fetches, in a single query, all existing texts among the item's suffixes together
			// with this item's link to each.
			Dictionary<string, zItemSearchRecordWithSubRecord> lookup = MakeDictionary((await this.Access.QuerySet().Query(this.GetQueryString(substringSet), item.ItemID).Named("join").Fetch()).Tables["join"]);
			
			DbList<zItemSearchRecord> primaryRecords = new DbList<zItemSearchRecord>();
			DbList<zItemSearchSubRecord> subRecords = new DbList<zItemSearchSubRecord>();
			
			// Maps each negative placeholder ID to its real ID once CreateID has reserved the IDs.
			Dictionary<int, int> TemporaryIds = new Dictionary<int, int>();
			
			zItemSearchRecordWithSubRecord search;
			// nextId counts down from -1, so each new text gets a distinct placeholder: -1, -2,
			// -3, and so on.
			int actualId, firstId, nextId = -1;
			
			foreach (string substring in substringSet)
				if (lookup.TryGetValue(ToKey(substring), out search)) {
					// The text exists but is not linked to this item. Setting ItemID afterwards
					// stops a repeated suffix from adding the same link again.
					if (search.ItemID == 0) {
						subRecords.Add(new zItemSearchSubRecord() {
							ItemSearchRecordID = search.ItemSearchRecordID,
							ItemID = item.ItemID,
						});
						search.ItemID = item.ItemID;
					}
				} else {
					actualId = nextId--;
					TemporaryIds[actualId] = -1;
					primaryRecords.Add(new zItemSearchRecord() {
						SearchText = substring,
						ItemSearchRecordID = actualId,
					});
					subRecords.Add(new zItemSearchSubRecord() {
						ItemSearchRecordID = actualId,
						ItemID = item.ItemID,
					});
					// Registers the new text so that a later identical suffix reuses it instead of
					// creating a second row.
					lookup[ToKey(substring)] = new zItemSearchRecordWithSubRecord() {
						SearchText = substring,
						ItemSearchRecordID = actualId,
						ItemID = item.ItemID,
					};
				}
			
			if (TemporaryIds.Keys.Count > 0) {
				// The code treats the returned value as the first of Count consecutive IDs. For
				// example, with placeholders -1, -2 and -3 and a return of 500, the placeholders
				// become 500, 501 and 502 in key order.
				firstId = await this.Access.CreateID("ItemSearchRecordID", int.MaxValue, TemporaryIds.Keys.Count);
				// Snapshots the keys so that the loop does not enumerate the dictionary while
				// assigning values to it.
				foreach (int key in TemporaryIds.Keys.ToArray())
					TemporaryIds[key] = firstId++;
				foreach (zItemSearchRecord record in primaryRecords)
					if (TemporaryIds.TryGetValue(record.ItemSearchRecordID, out actualId))
						record.ItemSearchRecordID = actualId;
				// Existing record IDs are not in TemporaryIds, so links to texts that already
				// existed keep their real IDs.
				foreach (zItemSearchSubRecord record in subRecords)
					if (TemporaryIds.TryGetValue(record.ItemSearchRecordID, out actualId))
						record.ItemSearchRecordID = actualId;
			}
			
			// The text rows are written before the link rows, so every link written refers to a
			// text row that has already been stored.
			await this.Access.Write(primaryRecords);
			await this.Access.Write(subRecords);
		}
	}
}
