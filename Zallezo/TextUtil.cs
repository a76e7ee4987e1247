using System.Collections.Generic;
using System.Text;

namespace Zallezo
{
	public static class TextUtil
	{
		/// <summary>
		/// Splits one CSV line at its commas. A cell in double quotes may hold commas, and a doubled
		/// quote ("") inside it stands for one quote.
		/// </summary>
		public static string[] SplitForCSV(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c != '"')
					{
						cell.Append(c);
					}
					else if (i + 1 < line.Length && line[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
				{
					cell.Append(c);
				}
			}
			cells.Add(cell.ToString());
			return cells.ToArray();
		}
	}
}
