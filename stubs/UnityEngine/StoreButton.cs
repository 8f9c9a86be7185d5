// A stand-in of an app store's purchase button. It answers unpaid: nothing is bought. Only a test's
// own call may mark a product paid; then a purchase completes and the store hands the product to
// onPurchaseComplete, as a real store's purchase event would.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class StoreButton : MonoBehaviour {
        private static HashSet<string> paid = new HashSet<string>();

        public string productId;
        public Action<string> onPurchaseComplete;

        /// <summary>For tests alone: no start, setting or command of the player calls it.</summary>
        public static void MarkPaid(string productId) {
            paid.Add(productId);
        }

        public void Purchase() {
            if (!paid.Contains(productId)) {
                Debug.Log("store: " + productId + " was not paid");
                return;
            }
            onPurchaseComplete?.Invoke(productId);
        }
    }
}
