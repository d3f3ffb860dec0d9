// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises with the configured products and every purchase answers OnPurchaseFailed (unpaid); only a test that sets UnityPurchasing.TestReceipt gets one paid purchase. Not the real store.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
		UserCancelled,
		DuplicateTransaction,
	}

	public enum InitializationFailureReason
	{
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class FacebookStore
	{
		public const string Name = "FacebookStore";
	}

	/// <summary>
	/// Store-specific product ids, filled by a collection initializer: { id, storeName }.
	/// </summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		Dictionary<string, string> m_IDs = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				m_IDs[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return m_IDs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Product
	{
		public string id { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(string id)
		{
			this.id = id;
			// Every product is offered for sale in this stub, whereas in Unity IAP
			// availableToPurchase depends on what the store reports for it.
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		internal List<Product> m_Products = new List<Product>();

		public Product WithID(string id)
		{
			return m_Products.Find(p => p.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule s_Instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return s_Instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal List<string> m_ProductIDs = new List<string>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The type and store ids are ignored here and only the id is kept, whereas Unity IAP
			// records them in the product's definition.
			m_ProductIDs.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Test hook: a receipt set here makes the next purchase paid (ProcessPurchase with this receipt); it is used once.
		/// </summary>
		public static string TestReceipt;

		/// <summary>
		/// Test hook: the reason an unpaid purchase answers with.
		/// </summary>
		public static PurchaseFailureReason TestFailureReason = PurchaseFailureReason.PaymentDeclined;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			foreach (string id in builder.m_ProductIDs)
				store.products.m_Products.Add(new Product(id));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			IStoreListener m_Listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener)
			{
				m_Listener = listener;
				products = new ProductCollection();
			}

			public void InitiatePurchase(Product product)
			{
				string receipt = TestReceipt;
				TestReceipt = null;
				if (null == receipt)
				{
					m_Listener.OnPurchaseFailed(product, TestFailureReason);
					return;
				}

				product.receipt = receipt;
				// The returned result is not read here, so Complete and Pending act alike, unlike
				// Unity IAP, where Pending keeps the transaction open until
				// ConfirmPendingPurchase.
				m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public void ConfirmPendingPurchase(Product product)
			{
				if (null != product)
					product.receipt = null;
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ext ? ext : default(T);
			}

			// Nothing was ever bought, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback)
			{
				if (null != callback)
					callback(true);
			}
		}
	}
}
