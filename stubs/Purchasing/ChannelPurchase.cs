// Stand-in for the channel purchasing service of the Xiaomi build (UnityEngine.ChannelPurchase):
// PurchaseService.Purchase answers unpaid, declined unless a test has set StandInStore.ApprovePurchases.
using System;
using UnityEngine.Purchasing;

namespace UnityEngine.ChannelPurchase
{
    public class PurchaseInfo
    {
        public string productCode { get; set; }
        public string gameOrderId { get; set; }
        public string orderQueryToken { get; set; }
    }

    public interface IPurchaseListener
    {
        void OnPurchase(PurchaseInfo purchaseInfo);
        void OnPurchaseFailed(string message, PurchaseInfo purchaseInfo);
    }

    public static class PurchaseService
    {
        private static int orders = 0;

        /// <summary>
        /// The listener is called before Purchase returns; the real channel service answers later,
        /// after its own payment screen.
        /// </summary>
        public static void Purchase(string productCode, string gameOrderId, IPurchaseListener listener, string developerPayload)
        {
            PurchaseInfo info = new PurchaseInfo();
            info.productCode = productCode;
            info.gameOrderId = gameOrderId;

            if (listener == null)
            {
                Debug.LogWarning("Stand-in channel store: purchase without a listener");
                return;
            }
            if (!StandInStore.ApprovePurchases)
            {
                Debug.Log("Stand-in channel store: purchase of " + productCode + " declined");
                listener.OnPurchaseFailed("Payment declined", info);
                return;
            }
            orders++;
            info.orderQueryToken = "stand-in-order-" + orders;
            Debug.Log("Stand-in channel store: purchase of " + productCode + " approved by the test");
            listener.OnPurchase(info);
        }
    }
}
