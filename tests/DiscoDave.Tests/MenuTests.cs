/*
 * The menus around the round: the title menu, the character gallery, the coin lottery, the store,
 * the free gift, the rewarded video, languages, the hidden hack, the cheats of testing builds and
 * quitting.
 */
using System.Linq;
using Atlas;
using DiscoDave;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace DiscoDave.Tests
{
	/// <summary>
	/// Each test boots the game with Start, drives it with text commands passed to Run ("tap" a
	/// path, "frames" n, "drag" x1 y1 x2 y2, "key" name) and checks the outcome through Text, Shown
	/// and Profile.
	/// </summary>
	public class MenuTests : HostTest
	{
		[Fact]
		public void TheTitleMenuShowsCoinsBestScoreAndTheOtherGames()
		{
			Start();
			// A fresh profile holds 100 coins, the base that the gift and video tests add their
			// payouts to.
			Assert.Equal("100", Text("Canvas/MainMenu/Coins"));
			Assert.Equal("BEST 0", Text("Canvas/MainMenu/Best"));
			Assert.Equal("FREE GIFT!", Text("Canvas/MainMenu/GiftTime"));
			Assert.Equal("ASGARD RUN", Text("Canvas/MainMenu/Banner1/Title"));
			// With only 100 coins the lottery stays hidden; the lottery test raises the balance to
			// 300 before it appears.
			Assert.False(Shown("Canvas/MainMenu/Lottery"));
			Assert.True(Shown("Canvas/MainMenu/Video"));
		}

		[Fact]
		public void TheCharacterListPlaysWithAnUnlockedCharacter()
		{
			Start();
			Run("tap Canvas/MainMenu/Characters");
			Run("frames 30");
			// The collection count starts at 3, matching the three unlocked characters counted in
			// the gallery test.
			Assert.StartsWith("3/", Text("Canvas/Characters/Collection"));
			Assert.Equal(GameCharacters.DiscoDave.Name, Text("Canvas/Characters/Name"));
			Assert.Equal("PLAY", Text("Canvas/Characters/Button/Label"));

			Run("tap Canvas/Characters/Button");
			Run("frames 1");
			Assert.True(Shown("Canvas/Gameplay"));
			Assert.NotNull(Object.FindObjectOfType<Character>());
		}

		[Fact]
		public void TheGalleryBuysTheCharacterItSnapsTo()
		{
			Start();
			Run("tap Canvas/MainMenu/Characters");
			// Dragging from x 600 to x 100 flings the gallery, so the name read next belongs to a
			// character it is still gliding past.
			Run("drag 600 400 100 400");
			var glidingTo = Text("Canvas/Characters/Name");
			// Paid decides whether a purchase goes through; the store test shows that without it a
			// tap leaves the product unbought.
			UnityPurchasing.Paid = true;
			Run("tap Canvas/Characters/Button");
			// A tap while the gallery still glides buys nothing even with Paid set, so the count
			// stays at the starting three.
			Assert.Equal(3, AtlasExtensions.Resolve<CharacterUnlocker>().UnlockedCharacterCount());

			// After 90 frames the gallery has settled on a different, locked character whose
			// button shows a dollar price.
			Run("frames 90");
			var character = GameCharacters.All.Single(c => c.Name == Text("Canvas/Characters/Name"));
			Assert.NotEqual(glidingTo, character.Name);
			Assert.StartsWith("$", Text("Canvas/Characters/Button/Label"));
			UnityPurchasing.Paid = false;
			Run("tap Canvas/Characters/Button");
			Assert.False(Profile.HasUnlockedCharacter(character.Id));

			UnityPurchasing.Paid = true;
			Run("tap Canvas/Characters/Button");
			Assert.True(Profile.HasUnlockedCharacter(character.Id));
			Assert.Equal("PLAY", Text("Canvas/Characters/Button/Label"));
		}

		[Fact]
		public void TheLotteryUnlocksACharacterForCoins()
		{
			// Coins must be in PlayerPrefs before Start so the profile loads them.
			PlayerPrefs.SetInt("Coins", 300);
			Start();
			Run("tap Canvas/MainMenu/Lottery");
			Run("frames 70");
			// The draw costs 250: 300 - 250 leaves the 50 shown, and the fourth character unlocks.
			Assert.Equal("50", Text("Canvas/Lottery/CoinView/Coins"));
			Assert.Equal("NEW!", Text("Canvas/Lottery/New"));
			Assert.Equal(4, Atlas.AtlasExtensions.Resolve<CharacterUnlocker>().UnlockedCharacterCount());
			Assert.False(Shown("Canvas/Lottery/Unlock"));
		}

		[Fact]
		public void TheStoreSellsAdRemovalOnlyWhenPaid()
		{
			Start();
			Run("tap Canvas/MainMenu/Shop");
			Run("tap Canvas/Shop/AdRemoval");
			Assert.False(Profile.HasBoughtProduct(IAPs.AdRemoval.Id));
			Assert.NotEqual("ALREADY OWNED", Text("Canvas/Shop/AdRemoval/Price"));

			UnityPurchasing.Paid = true;
			Run("tap Canvas/Shop/AdRemoval");
			Assert.True(Profile.HasBoughtProduct(IAPs.AdRemoval.Id));
			Assert.Equal("ALREADY OWNED", Text("Canvas/Shop/AdRemoval/Price"));
		}

		[Fact]
		public void TheFreeGiftPaysOnceUntilItsTimerRunsOut()
		{
			Start();
			Run("tap Canvas/MainMenu/Gift");
			int gift = int.Parse(Text("Canvas/Gift/Gift"));
			Run("tap Canvas/Gift/Claim");
			// The claimed gift lands on the starting 100 coins and must be one of the release
			// build's gift values.
			Assert.Equal(100 + gift, Profile.Coins);
			Assert.Contains(gift, BuildConfigChooser.Config(BuildConfigType.Release).FreeGiftValues);

			Run("tap Canvas/MainMenu/Gift");
			Assert.False(Shown("Canvas/Gift/Claim"));
			// Once claimed, the Claim button hides and the label becomes a countdown starting at
			// 05:59.
			Assert.StartsWith("05:59", Text("Canvas/Gift/Gift"));
		}

		[Fact]
		public void AWatchedVideoPaysCoins()
		{
			Start();
			Run("tap Canvas/MainMenu/Video");
			Assert.Equal("+25", Text("Canvas/Video/Coins"));
			Run("tap Canvas/Video/Watch");
			Run("frames 1");
			// The video pays 25, so 100 + 25 = 125; the frame above lets the coin label catch up.
			Assert.Equal(125, Profile.Coins);
			Assert.Equal("125", Text("Canvas/MainMenu/Coins"));
		}

		[Fact]
		public void ChoosingALanguageRelocalizesTheTexts()
		{
			Start();
			Run("tap Canvas/MainMenu/Language");
			Run("tap Canvas/Language/Spanish");
			Run("frames 1");
			Assert.Equal("RÉCORD 0", Text("Canvas/MainMenu/Best"));
			Assert.Equal("JUGAR", Text("Canvas/MainMenu/Banner1/IconText"));
			Run("tap Canvas/MainMenu/Play");
			// Escape during play opens the pause screen, whose title must also follow the chosen
			// language.
			Run("key Escape");
			Assert.Equal("PAUSA", Text("Canvas/Pause/Title"));
		}

		[Fact]
		public void TappingTheLogoFiveTimesUnlocksTheSecretCharacter()
		{
			Start();
			// Exactly five logo taps reveal the hack and unlock the hidden character.
			for (var tap = 0; tap < 5; tap++)
			{
				Run("tap Canvas/MainMenu/Logo");
			}
			Assert.True(Shown("Canvas/Hack"));
			Assert.Equal("NEW!", Text("Canvas/Hack/Message"));
			Assert.True(Profile.HasUnlockedCharacter(GameCharacters.Hacker.Id));
			Assert.True(Profile.FoundHack);
		}

		[Fact]
		public void EscapeOnTheMenuQuitsAndTheNextStartKeepsTheProgress()
		{
			Start();
			Run("tap Canvas/MainMenu/Video");
			Run("tap Canvas/Video/Watch");
			Run("frames 1");
			Run("key Escape");
			// Escape on the title menu asks to quit rather than opening a screen.
			Assert.True(Application.QuitRequested);

			// Reset and a second Start act as a relaunch; the 125 coins from the video must
			// survive it.
			Engine.Reset();
			Start();
			Assert.Equal("125", Text("Canvas/MainMenu/Coins"));
		}

		[Fact]
		public void TestingBuildsOfferCheatsThatAddCoinsUnlockCharactersCountFramesAndResetTheProfile()
		{
			// The build type has to be chosen before Start for the cheats button to appear on game
			// over.
			GameScene.Config = BuildConfigType.Testing;
			Start();
			Run("tap Canvas/MainMenu/Play");
			LoseTurn();
			int coins = Profile.Coins;
			Run("tap Canvas/GameOver/Cheats");
			Run("tap Canvas/Cheats/AddCoins");
			Assert.Equal(coins + 100, Profile.Coins);
			Run("tap Canvas/Cheats/UnlockCharacters");
			Assert.Equal(GameCharacters.All.Length, AtlasExtensions.Resolve<CharacterUnlocker>().UnlockedCharacterCount());
			Run("tap Canvas/Cheats/FPS");
			// Twenty frames give the FPS counter time to show a reading.
			Run("frames 20");
			Assert.Equal("30 FPS", Text("Canvas/FPS/Text"));

			Run("tap Canvas/Cheats/ResetData");
			// Two frames let the reset reload the menu with the default 100 coins and no best
			// score.
			Run("frames 2");
			Assert.Equal("100", Text("Canvas/MainMenu/Coins"));
			Assert.Equal("BEST 0", Text("Canvas/MainMenu/Best"));
		}
	}
}
