using System;
using System.Collections.Generic;
using NaturalSort.Extension;

namespace BelleRio
{
    /// <summary>
    /// Naturlig sortering av navn: "1x2,5" før "1x10", tallene sammenlignes som tall.
    /// </summary>
    public class AlphanumComparatorFast : IComparer<object>
    {
        private static readonly IComparer<string> Comparer = StringComparison.OrdinalIgnoreCase.WithNaturalSort();

        public int Compare(object x, object y)
        {
            // Values that are not strings, null included, are compared as empty strings, so mixed
            // input never throws.
            return Comparer.Compare(x as string ?? string.Empty, y as string ?? string.Empty);
        }
    }
}
