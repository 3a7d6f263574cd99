/*
 * A comma-separated table read from text. The first row holds the column names and every later
 * row is a data row. Cells may be quoted: a quoted cell may hold commas and line breaks, and ""
 * inside it stands for one quote. Lines end in LF or CRLF; empty lines are skipped and a row with
 * fewer cells than columns gives "" for the missing ones.
 */
using System.Collections.Generic;
using System.Text;

public class CSV
{
	private string[] columns;
	private List<string[]> rows = new List<string[]>();

	public CSV(string text)
	{
		List<string[]> lines = Parse(text.TrimStart('\uFEFF'));
		columns = lines.Count > 0 ? lines[0] : new string[0];
		for (int i = 1; i < lines.Count; i++)
		{
			rows.Add(lines[i]);
		}
	}

	/// <summary>
	/// Number of data rows, the header row not counted.
	/// </summary>
	public int Count
	{
		get
		{
			return rows.Count;
		}
	}

	public Dictionary<string, string> GetDataByLine(int line)
	{
		string[] cells = rows[line];
		Dictionary<string, string> dic = new Dictionary<string, string>();
		for (int i = 0; i < columns.Length; i++)
		{
			dic[columns[i]] = i < cells.Length ? cells[i] : string.Empty;
		}
		return dic;
	}

	private static List<string[]> Parse(string text)
	{
		List<string[]> lines = new List<string[]>();
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool inQuotes = false;
		bool lineHasData = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (inQuotes)
			{
				if (c != '"')
				{
					cell.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
				{
					inQuotes = false;
				}
				continue;
			}
			switch (c)
			{
				case '"':
					inQuotes = true;
					lineHasData = true;
					break;
				case ',':
					cells.Add(cell.ToString());
					cell.Length = 0;
					lineHasData = true;
					break;
				case '\r':
					break;
				case '\n':
					EndLine(lines, cells, cell, lineHasData);
					lineHasData = false;
					break;
				default:
					cell.Append(c);
					lineHasData = true;
					break;
			}
		}
		EndLine(lines, cells, cell, lineHasData);
		return lines;
	}

	private static void EndLine(List<string[]> lines, List<string> cells, StringBuilder cell, bool lineHasData)
	{
		if (lineHasData)
		{
			cells.Add(cell.ToString());
			lines.Add(cells.ToArray());
		}
		cells.Clear();
		cell.Length = 0;
	}
}
