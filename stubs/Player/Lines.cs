// Stands in for the Unity player: splitting the Player's lines into words (comments, "quoted text", (..) and [..] kept whole).
using System.Collections.Generic;
using System.Text;

namespace Player
{
	internal static class Lines
	{
		// The line without its comment: `#` outside quotes starts one.
		internal static string StripComment(string line)
		{
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted && c == '\\') i++;
				else if (c == '"') quoted = !quoted;
				else if (c == '#' && !quoted) return line.Substring(0, i);
			}
			return line;
		}

		// Words split by blanks outside quotes, parentheses and brackets.
		internal static List<string> Words(string line)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			bool quoted = false;
			int depth = 0;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					word.Append(c);
					if (c == '\\' && i + 1 < line.Length) word.Append(line[++i]);
					else if (c == '"') quoted = false;
					continue;
				}
				if (char.IsWhiteSpace(c) && depth == 0)
				{
					if (word.Length > 0) words.Add(word.ToString());
					word.Clear();
					continue;
				}
				if (c == '"') quoted = true;
				else if (c == '(' || c == '[') depth++;
				else if ((c == ')' || c == ']') && depth > 0) depth--;
				word.Append(c);
			}
			if (word.Length > 0) words.Add(word.ToString());
			return words;
		}

		// Parts of a text split at `separator` outside quotes, parentheses and brackets.
		internal static List<string> Split(string text, char separator)
		{
			var parts = new List<string>();
			var part = new StringBuilder();
			bool quoted = false;
			int depth = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					part.Append(c);
					if (c == '\\' && i + 1 < text.Length) part.Append(text[++i]);
					else if (c == '"') quoted = false;
					continue;
				}
				if (c == separator && depth == 0)
				{
					parts.Add(part.ToString());
					part.Clear();
					continue;
				}
				if (c == '"') quoted = true;
				else if (c == '(' || c == '[') depth++;
				else if ((c == ')' || c == ']') && depth > 0) depth--;
				part.Append(c);
			}
			parts.Add(part.ToString());
			return parts;
		}

		internal static bool IsQuoted(string text)
		{
			return text.Length >= 2 && text[0] == '"' && QuoteEnd(text, 0) == text.Length - 1;
		}

		// Index of the quote that closes the one at `start`, or -1.
		internal static int QuoteEnd(string text, int start)
		{
			for (int i = start + 1; i < text.Length; i++)
			{
				if (text[i] == '\\') i++;
				else if (text[i] == '"') return i;
			}
			return -1;
		}

		// The text inside quotes, with \" and \\ turned back into " and \.
		internal static string Unquote(string text)
		{
			var s = new StringBuilder();
			for (int i = 1; i < text.Length - 1; i++)
			{
				char c = text[i];
				if (c == '\\' && i + 1 < text.Length - 1 && (text[i + 1] == '"' || text[i + 1] == '\\')) c = text[++i];
				s.Append(c);
			}
			return s.ToString();
		}
	}
}
