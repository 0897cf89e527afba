namespace QuateLin.Common.Linq
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// The largest value, or the type's default (0 for numbers) when there is none.
        /// </summary>
        public static T MaxOrDefault<T>(this IEnumerable<T> source)
        {
            return source.DefaultIfEmpty().Max();
        }
    }
}
