using System;
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns the elements of source with distinct keys, keeping the first element of each key.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var keys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (keys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
