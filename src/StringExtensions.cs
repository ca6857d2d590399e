/*
 * String extension helpers: capitalizing the first character, removing dashes and spaces from a
 * NIP value, hashing UTF-8 text to lowercase hex MD5, and truncating text to a maximum length.
 */
using System;
using System.Linq;

namespace ImporterZdjec
{
    public static class StringExtensions
    {
        public static string FirstCharToUpper(this string input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input == "")
                throw new ArgumentException("input cannot be empty", "input");

            // Only the first character is uppercased, so "abc" becomes "Abc".
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        public static string RawNIP(this string NIP)
        {
            // For example, "123-456 78" becomes "12345678".
            return (NIP
                .Replace("-", "")
                .Replace(" ", ""));
        }

        public static string MD5(this string text)
        {
            string hash = string.Empty;
            // Any exception raised while hashing is swallowed, and the method returns the empty
            // string.
            try
            {
                var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                var data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));

                // Each of the 16 hash bytes becomes two hex digits, which gives a 32-character
                // string.
                hash = string.Concat(data.Select(x => x.ToString("x2").ToLower()));
            }
            catch (Exception)
            {
            }

            return hash;
        }

        public static string CutToLength(this string text, int length)
        {
            // Null and empty input both return an empty string, never null.
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            if (text.Length <= length)
                return text;

            return text.Substring(0, length);
        }
    }
}
