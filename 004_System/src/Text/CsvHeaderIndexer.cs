/*
 * Maps the names in a CSV header row to column indexes so that cells can be read by name. When
 * CaseInsensitive is set, names are folded with ToUpperInvariant, both when the map is built and
 * on every lookup.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace System.Text {
	public class CsvHeaderIndexer {
		private List<string> _HeaderRow;
		private Dictionary<string, int> Map;

		public List<string> HeaderRow { get {
			return _HeaderRow.ToList();
		}}

		public bool CaseInsensitive { private set; get; }

		public CsvHeaderIndexer(List<string> headerRow, bool caseInsensitive = true) {
			_HeaderRow = headerRow;
			CaseInsensitive = caseInsensitive;
			Map = CreateMap(headerRow);
		}

		/// <summary>
		/// Duplicates are detected after folding, so with case-insensitivity a row holding both
		/// "Id" and "ID" throws.
		/// </summary>
		private Dictionary<string, int> CreateMap(List<string> headerRow) {
			Dictionary<string, int> map = new Dictionary<string, int>();
			string current;
			for (int i = 0; i < headerRow.Count; i++) {
				current = CaseConverter(headerRow[i]);
				if (map.ContainsKey(current)) {
					throw new ArgumentException(string.Format("header row contains multiple occurances of `{0}'", current));
				} else {
					map[current] = i;
				}
			}
			return map;
		}

		private string CaseConverter(string str) {
			return CaseInsensitive ? str.ToUpperInvariant() : str;
		}

		public string[] AllHeaders {
			get {
				return Map.Keys.ToArray();
			}
		}

		/// <summary>
		/// Returns -1 for a name that is not in the header.
		/// </summary>
		public int Index(string headerName) {
			if (!Map.TryGetValue(CaseConverter(headerName), out int index)) {
				index = -1;
			}
			return index;
		}

		/// <summary>
		/// Returns defaultValue for a null row or name, an unknown header, or a row too short for
		/// the index. For example, index 3 in a three-cell row returns the default.
		/// </summary>
		public string Get(List<string> row, string headerName, string defaultValue = null) {
			if (row == null || headerName == null) {
				return defaultValue;
			}
			int index = Index(headerName);
			if (index == -1 || index >= row.Count) {
				return defaultValue;
			}
			return row[index];
		}
	}
}
