// Test control of the Unity IAP stand-in: approve the next purchase. Only a test calls the public
// member; the game reaches the store through UnityEngine.Purchasing.
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;

namespace UnityStandIn
{
    public static class StoreStandIn
    {
        static bool approveNext;
        static int transactions;

        /// <summary>The game's next purchase is paid: it gets a receipt and goes to ProcessPurchase.</summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        // ---- for the stand-in store ----

        internal static bool TakeApproval()
        {
            bool approved = approveNext;
            approveNext = false;
            return approved;
        }

        internal static string NextTransactionId()
        {
            transactions++;
            return "GPA.0000-0000-0000-" + transactions.ToString("D5", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A Unity IAP receipt of the Google Play shape: Store, TransactionID and a Payload holding
        /// the purchase JSON and its signature (empty: no key signed it).
        /// </summary>
        internal static string Receipt(Product product, string transaction)
        {
            JObject purchase = new JObject
            {
                ["orderId"] = transaction,
                ["packageName"] = UnityEngine.Application.identifier,
                ["productId"] = product.definition.id,
                ["purchaseTime"] = 1500000000000L + transactions,
                ["purchaseState"] = 0,
                ["purchaseToken"] = "standin-token-" + transaction,
                ["autoRenewing"] = product.definition.type == ProductType.Subscription
            };
            JObject payload = new JObject
            {
                ["json"] = purchase.ToString(Newtonsoft.Json.Formatting.None),
                ["signature"] = string.Empty
            };
            JObject receipt = new JObject
            {
                ["Store"] = "GooglePlay",
                ["TransactionID"] = transaction,
                ["Payload"] = payload.ToString(Newtonsoft.Json.Formatting.None)
            };
            return receipt.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
