// Stand-in for Unity IAP's store (UnityEngine.Purchasing): configuration, initialisation and purchases answered on the spot; a purchase is declined unless a test called MarkPaidForTest.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public class IDs
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		readonly AppleConfiguration appleConfiguration = new AppleConfiguration();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public T Configure<T>()
		{
			return (T)(object)appleConfiguration;
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// storeIDs is ignored, so storeSpecificId is always id.
			products.Add(new ProductDefinition(id, id, type));
			return this;
		}

		class AppleConfiguration : IAppleConfiguration
		{
			public string appReceipt { get { return string.Empty; } }
			public bool canMakePayments { get { return true; } }
		}
	}

	public static class UnityPurchasing
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly HashSet<string> issued = new HashSet<string>();

		// Test hook: the only way to make the store answer "paid" for a product (it stays paid for the run).
		public static void MarkPaidForTest(string productId)
		{
			paid.Add(productId);
		}

		// For the eldetec stand-in: was this json + signature issued by a paid purchase of that product?
		internal static bool WasIssued(string json, string signature, string productId)
		{
			return issued.Contains(productId + "\n" + json + "\n" + signature);
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.products)
			{
				ProductMetadata metadata = new ProductMetadata { localizedTitle = definition.id, localizedDescription = string.Empty, localizedPriceString = "$0.99", localizedPrice = 0.99m, isoCurrencyCode = "USD" };
				products.Add(new Product(definition, metadata) { availableToPurchase = true });
			}
			EngineHost.Print("[store] initialised " + products.Count + " products");
			// OnInitialized is called before Initialize returns; in Unity IAP it comes later,
			// asynchronously.
			listener.OnInitialized(new StoreController(listener, new ProductCollection(products.ToArray())), new ExtensionProvider());
		}

		static string Token(int bytes)
		{
			return Convert.ToBase64String(RandomNumberGenerator.GetBytes(bytes));
		}

		static string IssueReceipt(string productId)
		{
			string json = JsonConvert.SerializeObject(new { orderId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20), productId = productId, purchaseToken = Token(24) });
			string signature = Token(48);
			issued.Add(productId + "\n" + json + "\n" + signature);
			string payload = JsonConvert.SerializeObject(new { json = json, signature = signature });
			return JsonConvert.SerializeObject(new { Store = "GooglePlay", TransactionID = Guid.NewGuid().ToString(), Payload = payload });
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; private set; }

			public StoreController(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(Product product)
			{
				string id = product.definition.id;
				EngineHost.Print("[store] purchase " + id);
				if (!paid.Contains(id))
				{
					EngineHost.Print("[store] " + id + " declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.receipt = IssueReceipt(id);
				EngineHost.Print("[store] " + id + " paid");
				// The returned Pending or Complete is ignored here; Unity IAP keeps a Pending
				// purchase until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}

		class ExtensionProvider : IExtensionProvider
		{
			readonly AppleExtensions apple = new AppleExtensions();

			public T GetExtension<T>()
			{
				return apple is T extension ? extension : default(T);
			}
		}

		class AppleExtensions : IAppleExtensions
		{
			public void RestoreTransactions(Action<bool> callback)
			{
				EngineHost.Print("[store] restore");
				callback(false);
			}
		}
	}
}
