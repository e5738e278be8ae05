/*
 * Converts the ASCII digits 0 to 9 in text into Arabic-Indic digits. The number and date overloads
 * first format the value, using the invariant culture when no provider is given, and then pass the
 * resulting string through the string overload.
 */
using System.Globalization;

namespace EldeRex.Infrastructure.Extension
{
    public static class ArabicDigitExtensions
    {
        /// <summary>
        /// These are the Arabic-Indic digits zero to nine in order, so indexing with a digit's
        /// numeric value gives its replacement.
        /// </summary>
        private static readonly char[] Indic = { '٠', '١', '٢', '٣', '٤', '٥', '٦', '٧', '٨', '٩' };

        public static string ToIndic(this string s)
        {
            // A null input comes back as an empty string, and an empty input is returned
            // unchanged.
            if (string.IsNullOrEmpty(s)) return s ?? string.Empty;
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                var ch = chars[i];
                // Only '0' to '9' are replaced, by their offset from '0'. Signs, separators and
                // letters stay as they are, so "-12.5" becomes "-١٢.٥".
                if (ch >= '0' && ch <= '9') chars[i] = Indic[ch - '0'];
            }
            return new string(chars);
        }

        public static string ToIndic(this int value)
            => value.ToString(CultureInfo.InvariantCulture).ToIndic();

        public static string ToIndic(this long value)
            => value.ToString(CultureInfo.InvariantCulture).ToIndic();

        public static string ToIndic(this decimal value, string? format = null, IFormatProvider? provider = null)
        {
            // With no format, the provider alone shapes the text. A null provider falls back to
            // the invariant culture.
            var s = string.IsNullOrEmpty(format)
                ? value.ToString(provider ?? CultureInfo.InvariantCulture)
                : value.ToString(format, provider ?? CultureInfo.InvariantCulture);
            return s.ToIndic();
        }

        public static string ToIndic(this double value, string? format = null, IFormatProvider? provider = null)
        {
            var s = string.IsNullOrEmpty(format)
                ? value.ToString(provider ?? CultureInfo.InvariantCulture)
                : value.ToString(format, provider ?? CultureInfo.InvariantCulture);
            return s.ToIndic();
        }

        public static string ToIndic(this DateTime dt, string format, IFormatProvider? provider = null)
            => dt.ToString(format, provider ?? CultureInfo.InvariantCulture).ToIndic();
    }
}
