// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service (plain, not rebuilt): the store answers unpaid, every purchase is declined unless a test approved the next one.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
		ProductUnavailable,
		UserCancelled,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product p);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		internal ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public ProductMetadata metadata { get; private set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }

		internal Product(string id, ProductType type, bool available)
		{
			this.definition = new ProductDefinition(id, type);
			this.availableToPurchase = available;
			// The stand-in store knows no prices.
			this.metadata = new ProductMetadata { localizedPriceString = "" };
		}
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal void Add(Product product)
		{
			this.all.Add(product);
		}

		public Product WithID(string id)
		{
			return this.all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		static bool approveNext;
		static int approvedCount;

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}

		// Tests only: the next purchase (one) is paid; the store declines again after it.
		public static void ApproveNextPurchaseForTest()
		{
			approveNext = true;
		}

		internal static bool TakeApproval(out int number)
		{
			number = 0;
			if (!approveNext)
			{
				return false;
			}
			approveNext = false;
			number = ++approvedCount;
			return true;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			// The module argument is ignored here. Unity uses it to choose and configure the
			// store.
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			this.products.RemoveAll(p => p.definition.id == id);
			this.products.Add(new Product(id, type, true));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		class Extensions : IExtensionProvider
		{
		}

		class Controller : IStoreController
		{
			readonly IStoreListener listener;
			readonly ProductCollection collection = new ProductCollection();

			public Controller(IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				foreach (Product product in products)
				{
					this.collection.Add(product);
				}
			}

			public ProductCollection products
			{
				get { return this.collection; }
			}

			public void InitiatePurchase(string productId)
			{
				Product product = this.collection.WithID(productId);
				if (product == null)
				{
					Debug.Log("Store: purchase of unknown product " + productId + " failed: ProductUnavailable");
					this.listener.OnPurchaseFailed(new Product(productId, ProductType.Consumable, false), PurchaseFailureReason.ProductUnavailable);
					return;
				}
				int number;
				if (!StandardPurchasingModule.TakeApproval(out number))
				{
					Debug.Log("Store: purchase of " + productId + " failed: PaymentDeclined (the stand-in store takes no payment)");
					this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.transactionID = "TEST-" + number;
				product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
				Debug.Log("Store: purchase of " + productId + " approved for a test (" + product.transactionID + ")");
				PurchaseProcessingResult result = this.listener.ProcessPurchase(new PurchaseEventArgs(product));
				// The result is only logged. A Pending result is never delivered again here,
				// whereas Unity IAP calls ProcessPurchase again on a later initialization until
				// the purchase is confirmed.
				Debug.Log("Store: " + productId + " processed: " + result);
			}

			public void ConfirmPendingPurchase(Product p)
			{
				Debug.Log("Store: pending purchase of " + (p == null ? "(null)" : p.definition.id) + " confirmed");
			}
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("Store: initialised with " + builder.products.Count + " products");
			// OnInitialized is called before Initialize returns. In Unity IAP, initialization
			// completes asynchronously and this callback comes later.
			listener.OnInitialized(new Controller(listener, builder.products), new Extensions());
		}
	}
}
