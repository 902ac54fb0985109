/*
 * Validates and normalizes phone numbers and SIP user IDs, and turns a dialed digit string into a
 * vanity pattern in SQL LIKE syntax. GetVanitySQLFilter builds that pattern, and IsSqlLikeMatch
 * evaluates such patterns in memory by translating them into a case-insensitive regular
 * expression.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace TorroTia.Helpers
{
	public class NumberHelper
	{
        private static char[] allowedChars
        {
            get
            {
                return new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '+' };
            }
        }

        private static Hashtable vanityNumberRepls = null;
        private static Hashtable VanityNumberRepls
        {
            get
            {
                if (vanityNumberRepls == null)
                {
                    vanityNumberRepls = new Hashtable();
                    vanityNumberRepls.Add('1', "1");
                    vanityNumberRepls.Add('2', "[abcä2]");
                    vanityNumberRepls.Add('3', "[def3]");
                    vanityNumberRepls.Add('4', "[ghi4]");
                    vanityNumberRepls.Add('5', "[jkl5]");
                    vanityNumberRepls.Add('6', "[mnoö6]");
                    vanityNumberRepls.Add('7', "[pqrs7]");
                    vanityNumberRepls.Add('8', "[tuvü8]");
                    vanityNumberRepls.Add('9', "[wxyz9]");
                    vanityNumberRepls.Add('0', "0");
                }
                return vanityNumberRepls;
            }
        }

        /// <summary>
        /// Built once from allowedChars, which holds the ten digits and '+', the only characters
        /// removeNonValidChars keeps.
        /// </summary>
        private static ArrayList allowedCharList = new ArrayList(allowedChars);
        
        public static bool IsDigitsOnly(string str)
        {
            // An empty string passes, since the loop never runs.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        public static bool IsNumberCanonical(string Number)
        {
            if(Number.StartsWith("+") == false)
                return false; 

            // Canonical means a leading '+' and nothing outside digits and '+'. "+49711" passes,
            // but "+49 711" fails because stripping the space changes it.
            return (Number.Equals(removeNonValidChars(Number)));
		}

        public static bool IsNumberSipUri(string number)
        {
            return number.ToLower().StartsWith("sip:");
		}

		public static string removeNonValidChars(string Number)
		{
			StringBuilder temp = new StringBuilder(Number.Length);

			foreach (char c in Number.ToCharArray())
			{
				if (allowedCharList.Contains(c))
					temp.Append(c);
			}
			return temp.ToString(); 
		}

        

        public static bool IsNameValid(string name)
        {
            return name.IndexOfAny(@"\/:*?""<>|@".ToCharArray()) < 0;
        }

		public static bool IsSipUserIdValid(string sipUserId)
		{
			if (sipUserId.IndexOfAny(@" @".ToCharArray()) >= 0)
				return false;
			byte[] bytArray = System.Text.Encoding.UTF8.GetBytes(sipUserId);
			foreach (byte b in bytArray)
			{
				// The UTF-8 bytes must be printable ASCII, so control characters and any non-ASCII
				// character fail, such as "ä", which encodes as two bytes above 127.
				if (b >= 32 && b < 127)
					continue;
				return false;
			}
			return true;
		}
        
        public static string GetVanitySQLFilter(string inFilter)
        {
            StringBuilder outFilter = new StringBuilder(inFilter.Length * 4);
            foreach (char c in inFilter.ToCharArray())
            {
                // Each digit becomes a bracket class holding the digit and its keypad letters,
                // while '1', '0' and other characters pass unchanged, so "23" yields
                // "[abcä2][def3]%".
                if (VanityNumberRepls.ContainsKey(c))
                    outFilter.Append(VanityNumberRepls[c].ToString());
                else
                    outFilter.Append(c);
            }

            // A trailing '%' is added unless one is already there, which makes the pattern a
            // prefix match; an empty filter stays empty.
            if (outFilter.Length > 0)
            {
                if (outFilter[outFilter.Length - 1] != '%')
                    outFilter.Append("%");
            }

            return outFilter.ToString();
        }

        public static bool IsSqlLikeMatch(string input, string pattern)
        {
            pattern = Regex.Escape(pattern);
            // Regex.Escape leaves '%' and '_' untouched, so they map to a lazy run of any
            // characters and to any single character; unescaping '[' and '^' restores character
            // classes like the ones GetVanitySQLFilter emits.
            pattern = pattern.Replace("%", ".*?").Replace("_", ".");
            pattern = pattern.Replace(@"\[", "[").Replace(@"\]", "]").Replace(@"\^", "^");
            // The pattern is not anchored, so it can match anywhere in the input, not only at its
            // start.
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase);
        }
    }
}
