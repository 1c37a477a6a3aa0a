/*
 * Stand-ins for Unity's platform services: UnityEngine.Analytics (records the events it gets and
 * logs them), UnityEngine.Purchasing (a billing service that answers unpaid: nothing is owned and
 * every purchase fails, unless a test switches it to paid), and UnityEngine.Social with
 * UnityEngine.SocialPlatforms (a sign-in service that signs in, keeps submitted scores and
 * unlocked achievement ids, and logs them).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static readonly List<string> Recorded = new List<string>();

		/// <summary>
		/// Every call is recorded and returns Ok; Unity's Analytics sends events to its service and
		/// can also answer with results such as NotInitialized or TooManyRequests.
		/// </summary>
		static AnalyticsResult Record(string line) { Recorded.Add(line); Debug.Log("[analytics] " + line); return AnalyticsResult.Ok; }
		public static AnalyticsResult SetUserId(string userId) { return Record("user " + userId); }
		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data)
		{
			return Record(name + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
		}
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency) { return Record("transaction " + productId + " " + amount + " " + currency); }
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public decimal localizedPrice { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
	}

	public class Product
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance() { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product { id = id, type = type });
			return this;
		}
	}

	/// <summary>
	/// The billing service. It answers unpaid: no product is owned and a purchase fails with
	/// PaymentDeclined. Paid switches it to a store that completes purchases; only tests set it.
	/// </summary>
	public static class UnityPurchasing
	{
		public static bool Paid { get; set; }

		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener Listener;
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(string productId)
			{
				var product = products.WithID(productId);
				Debug.Log("[billing] purchase " + productId + (Paid ? " paid" : " declined"));
				if (product == null || !Paid) { Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
				product.receipt = "receipt:" + productId;
				// The result of ProcessPurchase is ignored, so a Pending answer leaves nothing
				// waiting to be confirmed, unlike Unity IAP.
				Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { Listener = listener };
			foreach (var p in builder.products)
			{
				p.availableToPurchase = true;
				// Every product gets the same price, 0.99 USD, where Unity IAP reads each
				// product's localized price from the store.
				p.metadata = new ProductMetadata { localizedPrice = 0.99m, localizedPriceString = "$0.99", isoCurrencyCode = "USD" };
				store.products.all.Add(p);
			}
			// The listener hears OnInitialized at once, inside Initialize, while Unity IAP calls
			// it later, after the store answers.
			listener.OnInitialized(store, store);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	/// <summary>The sign-in service: signs in at once, keeps scores and achievement ids, logs them.</summary>
	public static class Social
	{
		class User : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log("[social] signed in"); callback(true); }
		}

		public static readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();
		public static readonly List<string> Achievements = new List<string>();
		public static ILocalUser localUser { get; private set; } = new User();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores.Add(new KeyValuePair<string, long>(board, score));
			Debug.Log("[social] score " + score + " on " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			Achievements.Add(achievementId);
			Debug.Log("[social] achievement " + achievementId + " " + progress);
			callback(true);
		}

		public static void ShowLeaderboardUI() { Debug.Log("[social] leaderboard: " + string.Join(", ", Scores.Select(s => s.Value))); }
	}
}
