/*
 * Shows an interstitial ad on every Nth request, but never after the ad-removal product is
 * recorded in the profile or owned in the shop, and only when the ad service has one ready.
 */
using FENBENOR.IAP;

namespace DiscoDave
{
	public class InterstitialAds
	{
		private FENBENOR.IAds _ads;

		private int _skips;
		private int _show_interstitial_calls;

		private Shop _shop;
		private PlayerProfile _playerProfile;

		public InterstitialAds(FENBENOR.IAds ads, Shop shop, PlayerProfile playerProfile, int skips)
		{
			_ads = ads;
			_skips = skips;

			_shop = shop;
			_playerProfile = playerProfile;

			_show_interstitial_calls = 0;
		}

		public void ShowInterstitial()
		{
			var hasRemoved = HasRemovedAds();
			// The counter advances on every call, even when nothing is shown. With skips 3, calls
			// 3, 6 and 9 qualify. skips must be at least 1, because zero makes the modulo throw.
			var show = ((_show_interstitial_calls += 1) % _skips == 0);
			var hasInterstitial = _ads.HasInterstitial();

			if(!hasRemoved && hasInterstitial && show){
				_ads.ShowInterstitial();
			}
		}

		private bool HasRemovedAds()
		{
			var id = IAPs.AdRemoval.Id;
			return _playerProfile.HasBoughtProduct(id) || _shop.GetProduct(id).Owned;
		}
	}
}
