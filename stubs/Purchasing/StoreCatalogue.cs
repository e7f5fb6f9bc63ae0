// The store stand-in's own product catalogue (what the store's console holds for this app): each
// product id with its price in US dollars. The store answers a product's price from here; a product
// the catalogue does not list is not for sale and has no price.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    static class StoreCatalogue
    {
        static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>
        {
            { "com.example.wordgame.coin1", 0.99m },
            { "com.example.wordgame.coin3", 2.99m },
            { "com.example.wordgame.coin5", 4.99m },
            { "com.example.wordgame.removeads1", 0.99m },
            { "com.example.wordgame.removeads3", 2.99m },
            { "com.example.wordgame.removeads5", 4.99m },
            { "com.example.wordgame.promo.coins", 1.99m },
            { "com.example.wordgame.promo.noads", 1.99m },
            { "com.example.wordgame.promo.halfhint", 0.99m },
            { "com.example.wordgame.promo.freehint", 1.99m },
            { "com.example.wordgame.sub.week", 4.99m },
            { "com.example.wordgame.limited.coins", 2.99m },
            { "com.example.wordgame.limited.big", 4.99m },
            { "com.example.wordgame.piggybank", 2.99m }
        };

        /// <summary>The product's price, or null when the store does not sell it.</summary>
        internal static decimal? Price(string productId)
        {
            decimal price;
            return prices.TryGetValue(productId, out price) ? price : (decimal?)null;
        }
    }
}
