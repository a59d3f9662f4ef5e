using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits CSV text into a grid indexed [column, row]. Row 0 is the header. The grid has one empty
/// row after the last record, so parsers read rows 1 to GetUpperBound(1) - 1.
/// Quoted fields may hold commas, line breaks and doubled quotes; lines end in LF or CRLF; blank
/// lines are skipped.
/// </summary>
public static class CSVReader
{
	public static string[,] SplitCsvGrid(string csvText)
	{
		List<List<string>> records = new List<List<string>>();
		List<string> record = new List<string>();
		StringBuilder field = new StringBuilder();
		bool inQuotes = false;
		bool fieldStarted = false;

		for (int i = 0; i < csvText.Length; i++)
		{
			char c = csvText[i];
			if (inQuotes)
			{
				if (c == '"')
				{
					if (i + 1 < csvText.Length && csvText[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				inQuotes = true;
				fieldStarted = true;
			}
			else if (c == ',')
			{
				record.Add(field.ToString());
				field.Length = 0;
				fieldStarted = true;
			}
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < csvText.Length && csvText[i + 1] == '\n')
				{
					i++;
				}
				EndRecord(records, ref record, field, ref fieldStarted);
			}
			else
			{
				field.Append(c);
				fieldStarted = true;
			}
		}
		EndRecord(records, ref record, field, ref fieldStarted);

		int width = 0;
		foreach (List<string> r in records)
		{
			if (r.Count > width)
			{
				width = r.Count;
			}
		}

		string[,] grid = new string[width, records.Count + 1];
		for (int y = 0; y < records.Count; y++)
		{
			for (int x = 0; x < records[y].Count; x++)
			{
				grid[x, y] = records[y][x];
			}
		}
		return grid;
	}

	static void EndRecord(List<List<string>> records, ref List<string> record, StringBuilder field, ref bool fieldStarted)
	{
		// A line with nothing on it is not a record.
		if (fieldStarted || field.Length > 0 || record.Count > 0)
		{
			record.Add(field.ToString());
			records.Add(record);
		}
		record = new List<string>();
		field.Length = 0;
		fieldStarted = false;
	}
}
