// Stand-in for DryIoc.ImTools.ArrayTools: copy-on-change array Append and Remove.
using System;

namespace DryIoc.ImTools
{
    public static class ArrayTools
    {
        /// <summary>
        /// A new array: the source items followed by the added ones.
        /// </summary>
        public static T[] Append<T>(this T[] source, params T[] added)
        {
            source ??= new T[0];
            added ??= new T[0];
            var result = new T[source.Length + added.Length];
            Array.Copy(source, result, source.Length);
            Array.Copy(added, 0, result, source.Length, added.Length);
            return result;
        }

        /// <summary>
        /// A new array without the first item equal to the value; the source itself when none is.
        /// </summary>
        public static T[] Remove<T>(this T[] source, T value)
        {
            var index = source == null ? -1 : Array.IndexOf(source, value);
            if (index < 0)
            {
                return source;
            }
            var result = new T[source.Length - 1];
            Array.Copy(source, result, index);
            Array.Copy(source, index + 1, result, index, source.Length - index - 1);
            return result;
        }
    }
}
