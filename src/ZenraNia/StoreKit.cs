using System;
using UnityEngine.Purchasing;

namespace ZenraNia
{
	/// <summary>
	/// Buys the app's products from the platform store. Only a purchase the store answers as paid unlocks
	/// the full version and raises onStorePurchaseSuccess; a declined one changes nothing.
	/// </summary>
	public class StoreKit : IStoreListener
	{
		public event Action onStorePurchaseSuccess;

		private readonly AppDefinition appDefinition;

		public StoreKit(AppDefinition appDefinition)
		{
			this.appDefinition = appDefinition;
		}

		public void AskToBuy()
		{
			BuyProductID(appDefinition.inAppId);
		}

		public void BuyProductID(string productId)
		{
			Store.InitiatePurchase(productId, this);
		}

		public string GetProductPrice(string productId)
		{
			return Store.WithID(productId).localizedPriceString;
		}

		void IStoreListener.OnPurchasePaid(Product product)
		{
			if (product.id == appDefinition.inAppId)
			{
				appDefinition.isFullVersion = true;
			}
			if (onStorePurchaseSuccess != null)
			{
				onStorePurchaseSuccess();
			}
		}

		void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
		}
	}
}
