// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no payment service behind it. It holds the
// products the builder adds and answers every purchase unpaid; only a test's own call sets answersPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T> ();
	}

	public interface IAppleExtensions {
		void RestoreTransactions (Action<bool> callback);
	}

	public static class AppleAppStore {
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay {
		public const string Name = "GooglePlay";
	}

	// store-specific id, store name
	public class IDs : Dictionary<string, string> {
	}

	public class ProductDefinition {
		public string id, storeSpecificId;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection {
		internal List<Product> all = new List<Product> ();

		public Product WithID (string id) {
			return all.Find (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance () {
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder {
		internal ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) {
			return new ConfigurationBuilder ();
		}

		// this store is neither Apple's nor Google's: a product goes by its general id
		public void AddProduct (string id, ProductType type, IDs storeIDs = null) {
			// The type and storeIDs are ignored here, and the store-specific id is the general id.
			// Unity IAP keeps the type and takes the id given for the running store.
			products.all.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
		}
	}

	public static class UnityPurchasing {
		internal static bool answersPaid;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			var store = new Store { listener = listener, products = builder.products };
			// OnInitialized runs at once, inside Initialize; Unity IAP calls it later, once the
			// store answers.
			listener.OnInitialized (store, store);
		}

		class Store : IStoreController, IExtensionProvider {
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product) {
				if (answersPaid) {
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				} else {
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			// no store extension, Apple's or other, is here
			public T GetExtension<T> () {
				return default (T);
			}
		}
	}
}
