using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Zallezo.csv
{
	/// <summary>
	/// Reads one master table from CSV text: the first row names the columns after the public
	/// fields of the row class, each later row gives one row object. Columns that name no field
	/// are skipped, missing or empty cells leave the field at its default. A cell in double quotes
	/// may hold commas, line breaks and doubled quotes ("") standing for one quote.
	/// </summary>
	public static class CsvTable
	{
		public static List<T> Parse<T>(string text) where T : new()
		{
			List<T> list = new List<T>();
			List<List<string>> rows = SplitRows(text);
			if (rows.Count == 0) {
				return list;
			}

			List<string> header = rows[0];
			FieldInfo[] fields = new FieldInfo[header.Count];
			for (int i = 0; i < header.Count; i++) {
				fields[i] = typeof(T).GetField(header[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
			}

			for (int r = 1; r < rows.Count; r++) {
				List<string> cells = rows[r];
				// A blank line gives one empty cell and no row.
				if (cells.Count == 1 && cells[0].Trim().Length == 0) {
					continue;
				}
				T row = new T();
				for (int i = 0; i < fields.Length && i < cells.Count; i++) {
					if (fields[i] == null) {
						continue;
					}
					try {
						fields[i].SetValue(row, ToValue(cells[i], fields[i].FieldType));
					}
					catch (Exception e) {
						throw new FormatException(typeof(T).FullName + ": row " + r + ", column " + fields[i].Name + ": \"" + cells[i] + "\": " + e.Message);
					}
				}
				list.Add(row);
			}
			return list;
		}

		private static object ToValue(string cell, Type type)
		{
			if (type == typeof(string)) {
				return cell;
			}
			string s = cell.Trim();
			if (s.Length == 0) {
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type.IsEnum) {
				return Enum.Parse(type, s, true);
			}
			if (type == typeof(bool)) {
				if (s == "1") return true;
				if (s == "0") return false;
				return bool.Parse(s);
			}
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits the text into rows of cells; line ends are \n or \r\n, a leading byte order mark is
		/// dropped.
		/// </summary>
		private static List<List<string>> SplitRows(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			if (string.IsNullOrEmpty(text)) {
				return rows;
			}
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			int i = (text[0] == '\uFEFF') ? 1 : 0;
			for (; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c != '"') {
						cell.Append(c);
					} else if (i + 1 < text.Length && text[i + 1] == '"') {
						cell.Append('"');
						i++;
					} else {
						quoted = false;
					}
				} else if (c == '"') {
					quoted = true;
				} else if (c == ',') {
					row.Add(cell.ToString());
					cell.Length = 0;
				} else if (c == '\r' || c == '\n') {
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
						i++;
					}
					row.Add(cell.ToString());
					cell.Length = 0;
					rows.Add(row);
					row = new List<string>();
				} else {
					cell.Append(c);
				}
			}
			if (cell.Length > 0 || row.Count > 0) {
				row.Add(cell.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
