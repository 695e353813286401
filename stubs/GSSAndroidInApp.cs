// Stand-in for the GSS in-app billing SDK: the store answers unpaid. It logs each request and never
// calls PurchaseSuccessful, unless a test's own call has set paysInTest.
using UnityEngine;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string Id);
    }

    public static class AndroidInAppPurchases
    {
        internal static bool paysInTest;

        public static void PurchaseItem(string id, IinAppPurchaseEvents listener)
        {
            Debug.Log("Store: purchase " + id + (paysInTest ? " paid" : " unpaid"));
            if (paysInTest) listener.PurchaseSuccessful(id);
        }
    }
}
