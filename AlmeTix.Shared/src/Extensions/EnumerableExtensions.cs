/*
 * LINQ-style helpers for read-only lists and sequences. They cover index lookup, ordering elements
 * by a list of keys, dropping nulls, and joining strings with commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlmeTix.Shared.Extensions;

public static class EnumerableExtensions
{
    public static int FindLastIndex<T>(this IReadOnlyList<T> collection, Predicate<T> predicate)
    {
        // A List<T> is searched in place. Any other list is first copied to a new List<T>.
        if (collection is List<T> list)
        {
            return list.FindLastIndex(predicate);
        }

        return collection.ToList().FindLastIndex(predicate);
    }

    public static int IndexOf<T>(this IReadOnlyList<T> collection, T item)
    {
        // Lists that do not implement IList<T> always give -1, even when the item is present.
        return collection is IList<T> list
            ? list.IndexOf(item)
            : -1;
    }

    public static int IndexOf<T>(this IReadOnlyList<T> collection, Func<T, bool> predicate)
    {
        var item = collection.FirstOrDefault(predicate);
        // The index comes from an equality lookup of the first match. A default match, such as
        // null, gives -1.
        return item is null
            ? -1
            : IndexOf(collection, item);
    }

    /// <summary>
    /// Elements whose key matches a sortList entry come out in sortList order, and the unmatched
    /// ones follow in their original order. The body is deferred and copies the source on first
    /// enumeration.
    /// </summary>
    public static IEnumerable<TElement> OrderByList<TElement, TKey>(
        this IEnumerable<TElement> collection, IList<TKey> sortList, Func<TElement, TKey> selector)
    {
        var remaining = collection.ToList();

        foreach (var key in sortList)
        {
            // The scan runs backwards, so RemoveAt does not shift unvisited indexes. Equal keys
            // therefore come out last-first: [a1, b, a2] sorted by [a] gives a2, a1, b.
            for (var i = remaining.Count - 1; i >= 0; i--)
            {
                if (selector(remaining[i]).Equals(key))
                {
                    yield return remaining[i];
                    remaining.RemoveAt(i);
                }
            }
        }

        foreach (var e in remaining)
        {
            yield return e;
        }
    }

    public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> collection)
        where T : class
    {
        return collection.Where(x => x is not null)!;
    }

    public static string ToCommaSeparatedValueString<T>(this IEnumerable<T> collection)
    {
        // Only sequences of strings produce output. Any other element type returns an empty
        // string.
        if (collection is IEnumerable<string> stringCollection &&
            stringCollection is not null &&
            stringCollection.Any())
        {
            StringBuilder stringBuilder = new();
            foreach (var item in stringCollection)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Commas inside items are removed, and null or empty items are skipped. For
                    // example, ["a,b", "", "c"] becomes "ab,c" once the trailing comma is trimmed.
                    stringBuilder.Append(item.Replace(",", string.Empty)).Append(',');
                }
            }

            return stringBuilder.ToString().TrimEnd(',');
        }

        return string.Empty;
    }
}
