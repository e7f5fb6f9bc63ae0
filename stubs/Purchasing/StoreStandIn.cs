// Test controls of the Unity IAP stand-in: approve the next purchase, set a product's price, make
// the store unavailable, and read what the game asked of the store. Only a test calls the public
// members; the game reaches the store through UnityEngine.Purchasing.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;

namespace UnityStandIn
{
    public static class StoreStandIn
    {
        public sealed class Purchase
        {
            public string ProductId;
            /// <summary>"declined", "approved", "unavailable" (unknown product) or "pending" (another under way).</summary>
            public string Outcome;
            /// <summary>What the game's ProcessPurchase answered, for an approved purchase.</summary>
            public PurchaseProcessingResult? Processed;
        }

        sealed class Price
        {
            public decimal Amount;
            public string Currency;
        }

        static bool approveNext;
        static bool unavailable;
        static int transactions;
        static int restores;
        static string publicKey;
        static readonly List<string> configured = new List<string>();
        static readonly Dictionary<string, Price> prices = new Dictionary<string, Price>();
        static readonly List<Purchase> purchases = new List<Purchase>();
        static readonly List<string> refusals = new List<string>();

        /// <summary>The game's next purchase is paid: it gets a receipt and goes to ProcessPurchase.</summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        /// <summary>The store answers the next initialisation with PurchasingUnavailable.</summary>
        public static void MakeUnavailable(bool isUnavailable = true)
        {
            unavailable = isUnavailable;
        }

        /// <summary>The store's price for a product (0.99 USD unless set).</summary>
        public static void SetPrice(string productId, decimal amount, string currencyCode)
        {
            prices[productId] = new Price { Amount = amount, Currency = currencyCode };
        }

        /// <summary>The product ids the game configured at its last initialisation.</summary>
        public static IList<string> ConfiguredProducts
        {
            get { return configured.AsReadOnly(); }
        }

        /// <summary>The Google Play key the game configured, or null.</summary>
        public static string ConfiguredPublicKey
        {
            get { return publicKey; }
        }

        public static IList<Purchase> Purchases
        {
            get { return purchases.AsReadOnly(); }
        }

        public static int RestoreRequests
        {
            get { return restores; }
        }

        /// <summary>Why the receipt validator refused, once for each receipt it was given.</summary>
        public static IList<string> RefusedReceipts
        {
            get { return refusals.AsReadOnly(); }
        }

        // ---- for the stand-in store ----

        internal static bool Unavailable
        {
            get { return unavailable; }
        }

        internal static void NoteInitialize(List<ProductDefinition> definitions, string key)
        {
            configured.Clear();
            foreach (ProductDefinition d in definitions)
            {
                configured.Add(d.id);
            }
            publicKey = key;
        }

        internal static ProductMetadata MetadataFor(string productId)
        {
            Price price;
            if (!prices.TryGetValue(productId, out price))
            {
                price = new Price { Amount = 0.99m, Currency = "USD" };
            }
            string text = (price.Currency == "USD" ? "$" : price.Currency + " ") + price.Amount.ToString("0.00", CultureInfo.InvariantCulture);
            return new ProductMetadata(text, productId, string.Empty, price.Currency, price.Amount);
        }

        internal static bool TakeApproval()
        {
            bool approved = approveNext;
            approveNext = false;
            return approved;
        }

        internal static void NotePurchase(string productId, string outcome)
        {
            purchases.Add(new Purchase { ProductId = productId, Outcome = outcome });
        }

        internal static void NoteProcessed(string productId, PurchaseProcessingResult result)
        {
            for (int i = purchases.Count - 1; i >= 0; i--)
            {
                if (purchases[i].ProductId == productId && purchases[i].Outcome == "approved" && purchases[i].Processed == null)
                {
                    purchases[i].Processed = result;
                    return;
                }
            }
        }

        internal static void NoteRestore()
        {
            restores++;
        }

        internal static void NoteRefused(string reason)
        {
            refusals.Add(reason);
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
