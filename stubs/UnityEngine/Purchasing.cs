// Stand-in for the app store's purchase records (UnityEngine.Purchasing): here nothing is ever owned. Only a test's own
// call can record a product as owned.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        private static readonly HashSet<string> _owned = new HashSet<string>();

        public static bool IsOwned(string productId)
        {
            return _owned.Contains(productId);
        }

        internal static void RecordOwnedForTest(string productId)
        {
            _owned.Add(productId);
        }
    }
}
