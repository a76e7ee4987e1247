using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.IO;

namespace Zallezo.csv
{
	/// <summary>
	/// Reads one master table from CSV text: the first row names the columns after the public
	/// fields of the row class, each later row gives one row object. Columns that name no field
	/// are skipped, missing or empty cells leave the field at its default. Cells are split as
	/// TextUtil.SplitForCSV does: a cell in double quotes may hold commas and doubled quotes ("").
	/// </summary>
	public static class CsvTable
	{
		public static List<T> Parse<T>(string text) where T : new()
		{
			List<T> list = new List<T>();
			List<string[]> rows = SplitRows(text);
			if (rows.Count == 0) {
				return list;
			}

			string[] header = rows[0];
			FieldInfo[] fields = new FieldInfo[header.Length];
			for (int i = 0; i < header.Length; i++) {
				fields[i] = typeof(T).GetField(header[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
			}

			for (int r = 1; r < rows.Count; r++) {
				string[] cells = rows[r];
				// A blank line gives one empty cell and no row.
				if (cells.Length == 1 && cells[0].Trim().Length == 0) {
					continue;
				}
				T row = new T();
				for (int i = 0; i < fields.Length && i < cells.Length; i++) {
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
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits the text into rows of cells, one row a line (\n or \r\n); a leading byte order mark
		/// is dropped.
		/// </summary>
		private static List<string[]> SplitRows(string text)
		{
			List<string[]> rows = new List<string[]>();
			if (string.IsNullOrEmpty(text)) {
				return rows;
			}
			StringReader reader = new StringReader(text.TrimStart('\uFEFF'));
			string line;
			while ((line = reader.ReadLine()) != null) {
				rows.Add(TextUtil.SplitForCSV(line));
			}
			return rows;
		}
	}
}
