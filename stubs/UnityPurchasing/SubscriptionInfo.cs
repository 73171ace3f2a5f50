// Stand-in for Unity IAP's SubscriptionInfo (UnityEngine.Purchasing): a subscription that was
// never bought.
using System;

namespace UnityEngine.Purchasing
{
    public class SubscriptionInfo
    {
        readonly string productId;

        /// <summary>
        /// Only the product id is kept. Unity's SubscriptionInfo reads its dates and flags from a
        /// store receipt.
        /// </summary>
        internal SubscriptionInfo(string productId)
        {
            this.productId = productId;
        }

        public string getProductId() { return productId; }
        public DateTime getPurchaseDate() { return DateTime.MinValue; }
        public DateTime getExpireDate() { return DateTime.MinValue; }
        public Result isSubscribed() { return Result.False; }
        public Result isExpired() { return Result.False; }
        public Result isCancelled() { return Result.False; }
        public Result isFreeTrial() { return Result.False; }
        public Result isAutoRenewing() { return Result.False; }
        public TimeSpan getRemainingTime() { return TimeSpan.Zero; }
        public Result isIntroductoryPricePeriod() { return Result.False; }
        public string getIntroductoryPrice() { return string.Empty; }
        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }
        public long getIntroductoryPricePeriodCycles() { return 0; }
    }
}
