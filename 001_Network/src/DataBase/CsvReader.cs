using System.Collections.Generic;
using System.Text;

namespace DataBase
{
	/// <summary>
	/// Splits CSV text into a table of cells. Cells are separated by commas and lines by "\n" or
	/// "\r\n". A cell that starts with a double quote runs to the closing quote and may hold
	/// commas, line breaks and doubled quotes ("" for one "); the quotes themselves are not kept.
	/// Cells are not trimmed.
	/// </summary>
	public static class CsvReader
	{
		/// <summary>
		/// A line whose text starts with one of these tokens is left out of the table. Empty means
		/// no line is left out this way.
		/// </summary>
		public static string[] mCommentTokens = new string[0];

		/// <summary>
		/// Returns [line, column]. Empty lines and comment lines are left out; the table is as wide
		/// as its widest line, and the cells a shorter line lacks are "".
		/// </summary>
		public static string[,] Analyze(string text)
		{
			List<List<string>> lines = new List<List<string>>();
			List<string> line = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			bool lineStart = true;
			bool skipLine = false;
			int i = 0;
			int length = (text == null) ? 0 : text.Length;

			while (i < length)
			{
				char c = text[i];

				if (lineStart)
				{
					lineStart = false;
					skipLine = IsCommentLine(text, i);
				}

				if (quoted)
				{
					if (c == '"')
					{
						if (i + 1 < length && text[i + 1] == '"')
						{
							cell.Append('"');
							i += 2;
							continue;
						}
						quoted = false;
					}
					else
					{
						cell.Append(c);
					}
					++i;
					continue;
				}

				if (c == '"' && cell.Length == 0)
				{
					quoted = true;
				}
				else if (c == ',')
				{
					line.Add(cell.ToString());
					cell.Length = 0;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < length && text[i + 1] == '\n')
					{
						++i;
					}
					EndLine(lines, line, cell, skipLine);
					line = new List<string>();
					lineStart = true;
				}
				else
				{
					cell.Append(c);
				}
				++i;
			}
			if (!lineStart)
			{
				EndLine(lines, line, cell, skipLine);
			}

			int width = 0;
			foreach (List<string> l in lines)
			{
				if (width < l.Count)
				{
					width = l.Count;
				}
			}

			string[,] table = new string[lines.Count, width];
			for (int y = 0; y < lines.Count; ++y)
			{
				for (int x = 0; x < width; ++x)
				{
					table[y, x] = (x < lines[y].Count) ? lines[y][x] : string.Empty;
				}
			}
			return table;
		}

		/// <summary>
		/// Closes the current line: adds it unless it is a comment line or a line with no text.
		/// </summary>
		private static void EndLine(List<List<string>> lines, List<string> line, StringBuilder cell, bool skipLine)
		{
			line.Add(cell.ToString());
			cell.Length = 0;
			if (skipLine || (line.Count == 1 && line[0].Length == 0))
			{
				return;
			}
			lines.Add(line);
		}

		private static bool IsCommentLine(string text, int index)
		{
			if (mCommentTokens == null)
			{
				return false;
			}
			foreach (string token in mCommentTokens)
			{
				if (!string.IsNullOrEmpty(token) && string.CompareOrdinal(text, index, token, 0, token.Length) == 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
