using System.Collections.Generic;
using System.Security.Cryptography;

namespace FENNEVAN
{
    //
    // Extension method to conveniently pop something off the front of a list
    internal static class ListExtension
    {
        /// <summary>
        /// Throws on an empty list; removing the front shifts every element, so the cost grows with
        /// the list length.
        /// </summary>
        public static T PopFront<T>(this List<T> l)
        {
            T t = l[0];
            l.RemoveAt(0);
            return t;
        }
    }
}
