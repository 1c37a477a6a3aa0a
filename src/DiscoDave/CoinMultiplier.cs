/*
 * Scales coin rewards by a fixed factor. X3IfBought gives a factor of 3 when the multiplier
 * product is recorded in the profile or reported owned by the shop, and otherwise a factor of 1,
 * which leaves coins unchanged.
 */
using FENBENOR.IAP;
using UnityEngine;

namespace DiscoDave
{
	public class CoinMultiplier
	{
		private const int MULTIPLIER = 3;

		private int _factor;

		public CoinMultiplier (int factor)
		{
			_factor = factor;
		}

		public int MultiplyCoins(int coins)
		{
			return coins * _factor;
		}

		public static CoinMultiplier X3IfBought(PlayerProfile playerProfile, Shop shop)
		{
			var productDef = IAPs.CoinMultiplier;
			var product = shop.GetProduct(productDef.Id);

			bool purchased = playerProfile.HasBoughtProduct(productDef.Id) || product.Owned;
			return purchased ? new CoinMultiplier(MULTIPLIER) : new CoinMultiplier(1);
		}
	}
}
