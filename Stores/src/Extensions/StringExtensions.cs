using System;
using System.Text;

namespace Stores.Extensions
{
    /// <summary>
    /// The store keeps each entry's JSON as Base64 of its UTF-8 bytes.
    /// </summary>
    public static class StringExtensions
    {
        public static string ToBase64(this string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string FromBase64(this string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
