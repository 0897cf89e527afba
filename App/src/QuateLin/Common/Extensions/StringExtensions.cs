namespace QuateLin.Common.Extensions
{
    using System;

    internal static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string text, string value)
        {
            return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
