// Stand-in for the platform store behind Unity's in-app purchasing (namespace UnityEngine.Purchasing):
// the store the game's StoreKit talks to. No store can be reached here, so every purchase is answered as
// not paid, nothing is owned and no price is known. Only a test's own call to AnswerForTests makes it pay.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public class Product
	{
		public readonly string id;
		public string localizedPriceString { get; internal set; }
		public bool hasReceipt { get; internal set; }

		internal Product(string id)
		{
			this.id = id;
		}
	}

	/// <summary>
	/// Told how a purchase ended.
	/// </summary>
	public interface IStoreListener
	{
		void OnPurchasePaid(Product product);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class Store
	{
		static bool paysForTests;
		static string priceForTests;

		public static Product WithID(string productId)
		{
			Product product = new Product(productId);
			product.localizedPriceString = priceForTests;
			return product;
		}

		/// <summary>
		/// The purchase is answered at once: declined, unless a test made the store pay.
		/// </summary>
		public static void InitiatePurchase(string productId, IStoreListener listener)
		{
			Product product = WithID(productId);
			if (paysForTests)
			{
				product.hasReceipt = true;
				listener.OnPurchasePaid(product);
			}
			else
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		/// <summary>
		/// For tests only: whether purchases are paid, and the price the store tells.
		/// </summary>
		public static void AnswerForTests(bool pays, string price)
		{
			paysForTests = pays;
			priceForTests = price;
		}
	}
}
