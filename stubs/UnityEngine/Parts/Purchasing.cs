// Stand-in for the engine's store billing (UnityEngine.Purchasing; there is no store): products come from the builder, purchases answer unpaid unless a test approves them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	// No store answers here, so the title is the product id and there is no price.
	public class ProductMetadata
	{
		public ProductMetadata(string title) { localizedTitle = title; localizedPriceString = ""; }
		public string localizedTitle { get; private set; }
		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(definition.id); }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// The product is always reported as available here, whereas Unity IAP reports false for a
		/// product the store did not return.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		List<Product> list;
		public ProductCollection(List<Product> products) { list = products; }
		public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		// Whether the store takes payment: false (every purchase answers unpaid) unless a test's own call sets it.
		public static bool ApprovePurchases;
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();
		/// <summary>
		/// The purchasing module argument is ignored in this stub; Unity builds the configuration
		/// for that module's store.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products.ConvertAll(d => new Product(d)));
			// OnInitialized is called at once, before Initialize returns; Unity IAP calls the
			// listener later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			IStoreListener listener;
			public Store(IStoreListener listener, List<Product> products) { this.listener = listener; this.products = new ProductCollection(products); }
			public ProductCollection products { get; private set; }
			public void InitiatePurchase(Product product)
			{
				if (StandardPurchasingModule.ApprovePurchases) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
			}
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			// Nothing was bought from a store here, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
