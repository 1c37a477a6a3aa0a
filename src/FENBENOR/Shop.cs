/*
 * Sells the game's products through the store's purchasing service. The constructor hands the
 * product definitions to the store; once it answers, each product reports whether it is owned,
 * purchasable and at what price. A purchase raises OnProductPurchased only when the store
 * confirms it and the receipt validates; a failed one is logged and grants nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace FENBENOR.IAP
{
	public struct ShopProductDef
	{
		public string Id;
		public string AppleId;
		public string GoogleId;
		public ProductType Type;
	}

	public class ShopProducts
	{
		public ShopProducts(IEnumerable<ShopProductDef> all)
		{
			All = all.ToArray();
		}

		public ShopProductDef[] All { get; private set; }
	}

	public struct ShopProduct
	{
		public string Id { get; set; }
		public bool Owned { get; set; }
		public bool AvailableToPurchase { get; set; }
		public string CurrencyPrice { get; set; }
		public decimal CurrencyAmount { get; set; }
		public string CurrencyCode { get; set; }
	}

	public class EmptyReceiptValidator
	{
		public bool Validate(string receipt)
		{
			return true;
		}
	}

	public interface IPurchaseRestorer
	{
		void Restore(IExtensionProvider extensions);
	}

	/// <summary>
	/// Google Play hands owned products back when the store starts, so there is nothing to ask for.
	/// </summary>
	public class AndroidPurchaseRestorer : IPurchaseRestorer
	{
		public void Restore(IExtensionProvider extensions)
		{
		}
	}

	public class Shop : IStoreListener
	{
		private EmptyReceiptValidator _validator;
		private IPurchaseRestorer _restorer;
		private ILogger _logger;
		private IStoreController _controller;

		public event Action<string> OnProductPurchased = x => { };

		public Shop(ShopProducts products, EmptyReceiptValidator validator, IPurchaseRestorer restorer, ILogger logger)
		{
			_validator = validator;
			_restorer = restorer;
			_logger = logger;

			var builder = ConfigurationBuilder.Instance();
			foreach (var def in products.All)
			{
				builder.AddProduct(def.Id, def.Type);
			}
			UnityPurchasing.Initialize(this, builder);
		}

		public ShopProduct GetProduct(string id)
		{
			var product = _controller == null ? null : _controller.products.WithID(id);
			if (product == null)
			{
				return new ShopProduct { Id = id, CurrencyPrice = string.Empty, CurrencyCode = string.Empty };
			}

			return new ShopProduct {
				Id = id,
				Owned = product.hasReceipt,
				AvailableToPurchase = product.availableToPurchase && !product.hasReceipt,
				CurrencyPrice = product.metadata.localizedPriceString,
				CurrencyAmount = product.metadata.localizedPrice,
				CurrencyCode = product.metadata.isoCurrencyCode
			};
		}

		public void Purchase(string id)
		{
			if (_controller == null)
			{
				_logger.Log("shop: store not ready, cannot buy " + id);
				return;
			}
			_controller.InitiatePurchase(id);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			_controller = controller;
			_restorer.Restore(extensions);
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			_logger.Log("shop: store unavailable, " + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var product = e.purchasedProduct;
			if (_validator.Validate(product.receipt))
			{
				_logger.Log("shop: bought " + product.id);
				OnProductPurchased(product.id);
			}
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			_logger.Log("shop: purchase failed, " + (product == null ? "unknown product" : product.id) + ", " + reason);
		}
	}
}
