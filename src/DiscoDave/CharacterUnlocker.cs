/*
 * Unlocks characters and reports their unlock state by combining the player profile, the shop and
 * a table of offers keyed by character id. A purchase is mapped back to its character through the
 * offer whose IAP id matches the product. A lottery draw is a two-step call: DoLotteryExtraction
 * picks a character without changing anything, and LotteryUnlock then records it and charges the
 * fixed coin price. Coin sufficiency is reported separately by GetLotteryUnlockStats.
 */
using System.Collections.Generic;
using System.Linq;
using FENBENOR.IAP;
using UnityEngine;

namespace DiscoDave
{
	public struct LotteryExtraction
	{
		public CharacterDef Character { get; set; }
		public bool IsNew { get; set; }
	}

	public class CharacterUnlocker
	{
		private int _unlockCoins;

		private Shop _shop;
		private PlayerProfile _playerProfile;

		private List<CharacterDef> _allCharacters;
		private List<CharacterDef> _lotteryCharacters;
		private Dictionary<string, CharacterOffer> _characterOffers;

		public CharacterUnlocker(
			Shop shop,
			PlayerProfile playerProfile,
			IEnumerable<CharacterOffer> characterOffers,
			IEnumerable<CharacterDef> allCharacters,
			IEnumerable<CharacterDef> lotteryCharacters,
			int unlockCoins)
		{
			_shop = shop;
			_playerProfile = playerProfile;
			_unlockCoins = unlockCoins;

			_allCharacters = allCharacters.ToList<CharacterDef>();
			_lotteryCharacters = lotteryCharacters.ToList<CharacterDef>();

			// ToDictionary throws ArgumentException if two offers share a character id.
			_characterOffers = characterOffers.ToDictionary(x => x.CharacterDef.Id, x => x);
		}

		#region UNLOCKING

		public void IAPUnlock(string productId)
		{
			var offer = GetOfferForProduct(productId);
			UnlockCharacter(offer.CharacterDef.Id);
		}

		/// <summary>
		/// Only ids found in the full character list are written to the profile, and the return
		/// value tells LotteryUnlock whether to charge coins.
		/// </summary>
		private bool UnlockCharacter(string characterId)
		{
			if (IsValidCharacter(characterId)) {
				_playerProfile.UnlockCharacter(characterId);
				return true;
			} 
			return false;
		}

		public void UnlockAllCharacters()
		{
			for (int i = 0; i < _allCharacters.Count; i++) {
				UnlockCharacter(_allCharacters[i].Id);
			}
		}

		private bool IsValidCharacter(string characterId)
		{
			return _allCharacters.Exists (x => x.Id == characterId);
		}

		#endregion
		
		/// <summary>
		/// A character counts as unlocked if the profile has its key or, for IAP offers, the shop
		/// reports the product owned, so an owned purchase shows as unlocked even without a profile
		/// entry.
		/// </summary>
		public CharacterUnlockStats GetCharacterUnlockDetails(string characterId)
		{
			var offerForCharacter = GetOfferForCharacter(characterId);
			var unlockDetails = new CharacterUnlockStats();
			unlockDetails.Character = offerForCharacter.CharacterDef;
			
			unlockDetails.Unlocked = _playerProfile.HasUnlockedCharacter(characterId);

			var unlockInfo = offerForCharacter.UnlockInfo;

			unlockDetails.UnlockableByIAP = unlockInfo.HasIAP;
			unlockDetails.UnlockableByCrossPromotion = unlockInfo.HasCrossPromotion;

			if (unlockDetails.UnlockableByIAP) {
				var product = _shop.GetProduct(unlockInfo.IAP.Id);
				unlockDetails.IAPProduct = product;
				unlockDetails.Unlocked = unlockDetails.Unlocked || product.Owned;
			}

			if (unlockDetails.UnlockableByCrossPromotion) {
				unlockDetails.CrossPromotion = unlockInfo.CrossPromotion;
			}
			return unlockDetails;
		}

		private CharacterOffer GetOfferForCharacter(string characterId)
		{
			// TryGetValue sets the out variable to its default on a miss, so Empty has to be
			// assigned again afterwards.
			var offer = CharacterOffers.Empty;
			if (!_characterOffers.TryGetValue(characterId, out offer)) {
				offer = CharacterOffers.Empty;
			}
			return offer;
		}

		#region Lottery

		public LotteryExtraction DoLotteryExtraction()
		{
			// Unity's integer Random.Range excludes the maximum, so every index in the list is
			// possible; the lottery list must not be empty.
			var index = Random.Range(0, _lotteryCharacters.Count);
			var extractedCharacter = _lotteryCharacters[index];
			// IsNew is read before any unlock, so it shows whether this draw is a duplicate.
			return new LotteryExtraction{ Character = extractedCharacter, IsNew = !_playerProfile.HasUnlockedCharacter(extractedCharacter.Id) };
		}

		public void LotteryUnlock(LotteryExtraction extraction)
		{
			// Coins are deducted whenever the id is valid, including a character that was already
			// owned. This method does not check the balance.
			if(UnlockCharacter(extraction.Character.Id)){
				_playerProfile.Coins -= _unlockCoins;
			}
		}

		#endregion

		private CharacterOffer GetOfferForProduct(string productId) {
			foreach (var offer in _characterOffers.Values) {
				if (offer.UnlockInfo.HasIAP) {
					var iap = offer.UnlockInfo.IAP;
					if (iap.Id.Equals(productId)) {
						return offer;
					}
				} 
			
			}
			return CharacterOffers.Empty;
		}

		public LoterryUnlockStats GetLotteryUnlockStats()
		{
			var coins = _playerProfile.Coins;
			// RequiredCoinsForNextUnlock goes negative when the balance exceeds the price, for
			// example 500 − 650 = −150.
			return new LoterryUnlockStats{
                EnoughCoinsForUnlock = coins >= _unlockCoins,
				UnlockCoins = _unlockCoins,
				RequiredCoinsForNextUnlock = _unlockCoins - coins
			};
		}

		public int UnlockedCharacterCount()
		{
			int count = 0;
			foreach (var character in _allCharacters) {
				// Each character goes through GetCharacterUnlockDetails, so owned IAP products add
				// to the count.
				count = GetCharacterUnlockDetails(character.Id).Unlocked ? count + 1 : count;
			}
			return count;
		}
	}
}
