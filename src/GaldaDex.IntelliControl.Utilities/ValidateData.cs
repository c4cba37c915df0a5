using System.Text.RegularExpressions;

namespace GaldaDex.IntelliControl.Utilities
{
    /// <summary>
    /// Checks on what the user types before it goes into the configuration file.
    /// </summary>
    public class ValidateData
    {
        /// <summary>
        /// False when the text holds a character that the configuration XML can't keep as typed:
        /// &lt; &gt; &amp; ' " or a control character. Null or empty is valid.
        /// </summary>
        public static bool ValidataString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return true;
            foreach (char c in str)
            {
                if ("<>&'\"".IndexOf(c) >= 0 || char.IsControl(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// An optional single leading "+", then digits only, more than one character in all:
        /// "+8613800311500" and "10" pass, "5", "+" and "++86" fail.
        /// </summary>
        public static bool ValidatePhoneNumber(string phoneNumber)
        {
            return phoneNumber != null && phoneNumber.Length > 1 && Regex.IsMatch(phoneNumber, @"^\+?[0-9]+$");
        }

        /// <summary>
        /// A key's or sensor's address: 1 to 8 hexadecimal digits, a uint as Encording.Shift
        /// parses it.
        /// </summary>
        public static bool ValidateAddress(string address)
        {
            return address != null && Regex.IsMatch(address, @"^[0-9A-Fa-f]{1,8}$");
        }
    }
}
