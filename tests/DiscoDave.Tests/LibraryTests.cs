/*
 * The library services the game rests on, as Main joins them: ad mediation, the store, and
 * achievements reported through the sign-in.
 */
using System.Linq;
using Atlas;
using FENBENOR;
using FENBENOR.IAP;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace DiscoDave.Tests
{
	public class LibraryTests : HostTest
	{
		[Fact]
		public void MediationPicksOnlyAReadyNetwork()
		{
			Start();
			var ready = new Ads(new IInterstitialAdProvider[] { new EmptyInterstitialAds(), new AdmobInterstitialAds("unit") }, new IVideoAdProvider[] { new EmptyVideoAds() });
			for (var pick = 0; pick < 20; pick++)
			{
				Assert.True(ready.HasInterstitial());
			}
			Assert.False(ready.HasRewardedVideo());
			Assert.True(AtlasExtensions.Resolve<IAds>().HasRewardedVideo());
		}

		[Fact]
		public void AConfirmedPurchaseUnlocksTheCharacterAndADeclinedOneNothing()
		{
			Start();
			var shop = AtlasExtensions.Resolve<Shop>();
			shop.Purchase(IAPs.AmazonWarrior.Id);
			Assert.False(Profile.HasUnlockedCharacter(GameCharacters.AmazonWarrior.Id));
			Assert.False(shop.GetProduct(IAPs.AmazonWarrior.Id).Owned);

			UnityPurchasing.Paid = true;
			shop.Purchase(IAPs.AmazonWarrior.Id);
			Assert.True(Profile.HasUnlockedCharacter(GameCharacters.AmazonWarrior.Id));
			Assert.True(Profile.HasBoughtProduct(IAPs.AmazonWarrior.Id));
			Assert.True(shop.GetProduct(IAPs.AmazonWarrior.Id).Owned);
		}

		[Fact]
		public void AnAchievementReachedIsReportedOnce()
		{
			Start();
			int Reports() => Social.Achievements.Count(id => id == Achievements.Score100.AndroidId);
			int before = Reports();

			AchievementCheckers.Score100.Check(new GameStatus { Score = 99 });
			Assert.Equal(before, Reports());
			AchievementCheckers.Score100.Check(new GameStatus { Score = 100 });
			AchievementCheckers.Score100.Check(new GameStatus { Score = 500 });
			Assert.Equal(before + 1, Reports());
		}
	}
}
