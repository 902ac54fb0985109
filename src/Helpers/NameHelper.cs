/*
 * Checks and sanitizes names against a fixed set of ten characters, the same set that
 * NumberHelper.IsNameValid rejects; null or empty names are returned unchanged or reported as
 * containing none.
 */
using System;
using System.Linq;

namespace TorroTia.Helpers
{
	public class NameHelper
	{
		private static char[] notAllowedChars = new char[] {'<', '>', '|', '/', '\\', '"', ':', '@', '*', '?'};

		public static string RemoveNotAllowedChars(string name)
		{
			if (string.IsNullOrEmpty(name)) return name;

			System.Text.StringBuilder temp = new System.Text.StringBuilder(name);
			foreach (char c in notAllowedChars)
			{
				// Each forbidden character becomes an underscore, so "a/b:c" yields "a_b_c".
				temp.Replace(c, '_');
			}
			return temp.ToString();
		}

		public static bool ContainsNotAllowedChars(string name)
		{
            if (string.IsNullOrEmpty(name)) return false;

            foreach (char c in notAllowedChars) {
                if (name.Contains(c)) return true;
            }
            return false;
		}
	}

	
}
