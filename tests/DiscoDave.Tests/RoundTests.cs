/*
 * A round as the player meets it: bouncing on the board, scoring and combos, the revive offer, the
 * game-over payout and the coin multiplier, the rate-us offer, pausing, suspending, the tutorial,
 * the character's theme and the DJ desk's highlight flashes.
 */
using Console = System.Console;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Atlas;
using FENBENOR.IAP;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace DiscoDave.Tests
{
	/// <summary>
	/// Round tests drive play through Jump, whose argument decides a landing on or off target, and
	/// through PlayUntil and LoseTurn.
	/// </summary>
	public class RoundTests : HostTest
	{
		[Fact]
		public void LandingsOnTargetScoreTheComboAndAWrongColourEndsTheRoundWithCoins()
		{
			Start();
			Run("tap Canvas/MainMenu/Play");
			Assert.True(Shown("Canvas/Gameplay"));

			// A landing that moves the player grows the combo, any other resets it to 1, and each
			// landing adds the new combo to the score, so combos 1, 2, 3 add 1 + 2 + 3 = 6.
			for (var jump = 0; jump < 4; jump++)
			{
				long score = Game.Status.Score;
				int combo = Game.Status.Combo;
				var moved = Jump(true);
				Assert.Equal(moved ? combo + 1 : 1, Game.Status.Combo);
				Assert.Equal(score + Game.Status.Combo, Game.Status.Score);
			}
			Assert.Equal(Game.Status.Score.ToString(), Text("Canvas/Gameplay/Score"));

			long final = Game.Status.Score;
			// The count of scores already reported lets the check below pick out only this round's
			// report.
			int reported = Social.Scores.Count;
			Jump(false);
			Assert.Equal(final, Game.Status.Score);
			Assert.True(Shown("Canvas/Revive"));

			Run("tap Canvas/Revive/Cancel");
			Assert.True(Shown("Canvas/GameOver"));
			Assert.Equal(final.ToString(), Text("Canvas/GameOver/Score"));
			Assert.Equal("BEST " + final, Text("Canvas/GameOver/Best"));
			// Game over pays one coin per point on top of the starting 100.
			Assert.Equal(100 + final, Profile.Coins);
			Assert.Equal(final, Social.Scores.Skip(reported).Single().Value);
			Assert.False(Shown("Canvas/GameOver/Cheats"));
			// Four landings score at most 1 + 2 + 3 + 4 = 10, below the fifty that brings up the
			// rate-us offer.
			Assert.False(Shown("Canvas/GameOver/RateUs"));

			Run("tap Canvas/GameOver/Menu");
			Assert.True(Shown("Canvas/MainMenu"));
			// Going back to the menu removes the character from the scene.
			Assert.Null(Object.FindObjectOfType<Character>());
		}

		[Fact]
		public void ABoughtMultiplierTriplesTheGameOverCoins()
		{
			Start();
			UnityPurchasing.Paid = true;
			Run("tap Canvas/MainMenu/Shop");
			Run("tap Canvas/Shop/CoinMultiplier");
			Run("tap Canvas/Shop/Back");
			Run("tap Canvas/MainMenu/Play");
			PlayUntil(() => Game.Status.Score > 0);
			// With the multiplier bought, a score of 4 pays +12 and leaves 112 coins.
			Assert.Equal("+" + 3 * Game.Status.Score, Text("Canvas/GameOver/Coins"));
			Assert.Equal(100 + 3 * Game.Status.Score, Profile.Coins);
		}

		[Fact]
		public void ANewRecordOfFiftyOffersToRateTheGameUntilRated()
		{
			Start();
			Run("tap Canvas/MainMenu/Play");
			PlayUntil(() => Game.Status.Score >= 50);
			Assert.True(Shown("Canvas/GameOver/RateUs"));

			Run("tap Canvas/GameOver/RateUs");
			Assert.True(Profile.RatedUs);
			Assert.False(Shown("Canvas/GameOver/RateUs"));
		}

		[Fact]
		public void AWatchedVideoRevivesOncePerTurn()
		{
			Start();
			Run("tap Canvas/MainMenu/Play");
			Jump(true);
			long score = Game.Status.Score;
			Jump(false);

			// Watching the video closes the offer and the round carries on with its score.
			Run("tap Canvas/Revive/Watch");
			Assert.False(Shown("Canvas/Revive"));
			Jump(true);
			Assert.True(Game.Status.Score > score);

			// The second miss in the same turn skips the offer and goes straight to game over.
			Jump(false);
			Assert.False(Shown("Canvas/Revive"));
			Assert.True(Shown("Canvas/GameOver"));

			Run("tap Canvas/GameOver/Replay");
			Assert.Equal(0, Game.Status.Score);
			// Replay starts a new turn with score 0, so a miss brings the revive offer back.
			Jump(false);
			Assert.True(Shown("Canvas/Revive"));
		}

		[Fact]
		public void EveryThirdGameOverShowsAnInterstitialUntilAdsAreRemoved()
		{
			// Console output is captured so interstitials can be counted from their log lines, and
			// restored in finally for later tests.
			var log = new StringWriter();
			var stdout = Console.Out;
			Console.SetOut(log);
			try
			{
				Start();
				Run("tap Canvas/MainMenu/Play");
				// Counts lines logged by any of the ad networks when an interstitial is shown.
				int Interstitials() => Regex.Matches(log.ToString(), @"ADMOB_INTERSTITIAL_UNIT_ID|chartboost\] interstitial shown|applovin\] interstitial shown").Count;
				for (var round = 1; round <= 3; round++)
				{
					LoseRound();
					// Only the third game over shows an interstitial.
					Assert.Equal(round == 3 ? 1 : 0, Interstitials());
				}

				UnityPurchasing.Paid = true;
				// Buys ad removal directly through the Shop service instead of the store screen.
				AtlasExtensions.Resolve<Shop>().Purchase(IAPs.AdRemoval.Id);
				for (var round = 1; round <= 3; round++)
				{
					LoseRound();
				}
				// Three more game overs, the sixth among them, add no interstitial once ads are
				// removed.
				Assert.Equal(1, Interstitials());
			}
			finally
			{
				Console.SetOut(stdout);
			}
		}

		/// <summary>
		/// Ends the turn, taps Replay and waits one frame so the new round is under way before the
		/// next jump.
		/// </summary>
		private static void LoseRound()
		{
			LoseTurn();
			Run("tap Canvas/GameOver/Replay");
			Run("frames 1");
		}

		[Fact]
		public void PauseStopsTimeAndResumesAfterACountdown()
		{
			Start();
			Run("tap Canvas/MainMenu/Play");
			Run("key Escape");
			Assert.True(Shown("Canvas/Pause"));
			// Pausing stops time and the camera's music.
			Assert.Equal(0, Time.timeScale);
			Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);

			// A second Escape starts the resume countdown from 3, and a third hides it again.
			Run("key Escape");
			Assert.Equal("3", Text("Canvas/Pause/Countdown"));
			Run("key Escape");
			Assert.False(Shown("Canvas/Pause/Countdown"));

			Run("tap Canvas/Pause/Resume");
			// Ninety-five frames let the countdown run out, after which time and music resume.
			Run("frames 95");
			Assert.False(Shown("Canvas/Pause"));
			Assert.Equal(1, Time.timeScale);
			Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		}

		[Fact]
		public void SuspendingPausesTheRoundLogsTheSessionAndSavesTheProgress()
		{
			Start();
			Run("tap Canvas/MainMenu/Video");
			Run("tap Canvas/Video/Watch");
			Run("frames 1");
			Run("tap Canvas/MainMenu/Play");
			var recorded = UnityEngine.Analytics.Analytics.Recorded;
			// Only analytics lines recorded after this count are searched.
			int before = recorded.Count;
			Run("suspend");
			Assert.True(Shown("Canvas/Pause"));
			// Suspending logs navigation stats that count one visit to the gameplay screen.
			Assert.Contains(recorded.Skip(before), line => line.StartsWith("ScreenNavigationStats") && line.Contains("Gameplay=1"));

			Run("tap Canvas/Pause/Menu");
			Assert.True(Shown("Canvas/MainMenu"));
			// Leaving from the pause screen must restore normal time on the menu.
			Assert.Equal(1, Time.timeScale);

			Engine.Reset();
			Start();
			Assert.Equal("125", Text("Canvas/MainMenu/Coins"));
		}

		[Fact]
		public void TheFirstRoundRunsTheTutorial()
		{
			// Starting with the tutorial unplayed makes the first round run it.
			Start(playedTutorial: false);
			Run("tap Canvas/MainMenu/Play");
			Run("frames 1");
			Assert.True(Shown("Canvas/Tutorial0"));
			// The pause button stays hidden until the tutorial is finished.
			Assert.False(Shown("Canvas/Gameplay/Pause"));

			Jump(true);
			Assert.False(Shown("Canvas/Tutorial0"));
			Assert.True(Shown("Canvas/Tutorial1"));

			Assert.True(Jump(true));
			Assert.True(Shown("Canvas/Tutorial2"));
			Assert.True(Shown("Canvas/Gameplay/ComboHint"));

			Assert.True(Jump(true));
			Assert.False(Shown("Canvas/Tutorial2"));
			Assert.False(Shown("Canvas/Gameplay/ComboHint"));

			Run("frames 20");
			// After the third landing, a drag across the screen completes the tutorial and brings
			// back the pause button.
			Run("drag 500 500 800 500");
			Assert.True(Profile.PlayedTutorial);
			Assert.True(Shown("Canvas/Gameplay/Pause"));
		}

		[Fact]
		public void ALostTutorialRoundTypesTheWholeTipOnReplay()
		{
			Start(playedTutorial: false);
			Run("tap Canvas/MainMenu/Play");
			Run("frames 1");
			Jump(true);
			// Right after the first landing the tip is still being typed out.
			Assert.NotEqual("LAND ON THE COLOUR OF THE LIGHTS", Text("Canvas/Tutorial1/Text"));
			LoseRound();

			Jump(true);
			// On replay, 300 frames are enough for the whole tip to be typed.
			Run("frames 300");
			Assert.Equal("LAND ON THE COLOUR OF THE LIGHTS", Text("Canvas/Tutorial1/Text"));
		}

		[Fact]
		public void OverlappingHighlightsEndOnTheSetColour()
		{
			var material = new Material("Desk");
			var desk = new GameObject("Desk", typeof(DjDeskVisuals)).GetComponent<DjDeskVisuals>();
			// Set fills the desk's private material and burst curve by field name, using a
			// straight 0 to 1 curve.
			GameScene.Set(desk, "_deskLightMaterial", material, "_burstCurve", AnimationCurve.Linear(0, 0, 1, 1));
			desk.SetColor(Color.red);
			desk.Highlight();
			Run("frames 3");
			// The second highlight starts three frames into the first, so the two flashes overlap.
			desk.Highlight();
			Run("frames 20");
			// After both end, the emission must be back at red rather than a colour left over from
			// a flash.
			Assert.Equal(Color.red, material.GetColor("_Emission"));
		}

		[Fact]
		public void TheSelectedCharacterSetsTheEnvironmentTheme()
		{
			PlayerPrefs.SetInt("ChristmasFlag", 1);
			// The Christmas flag and Santa as the selected character are stored before Start so
			// the round loads with them.
			PlayerPrefs.SetString("SelectedCharacter", GameCharacters.Santa.Id);
			Start();
			Run("tap Canvas/MainMenu/Play");

			Assert.Equal(GameTheme.Xmas, Object.FindObjectOfType<DiscoEnvironment>().GameTheme);
			Assert.True(Shown("Scene/Environment/XmasSpectrum"));
			Assert.False(Shown("Scene/Environment/CrimeSpectrum"));
			// The theme also switches the music to the clip named Xmas and puts Santa's model
			// under the character.
			Assert.Equal("Xmas", Camera.main.GetComponent<AudioSource>().clip.name);
			Assert.NotNull(Object.FindObjectOfType<Character>().transform.Find(GameCharacters.Santa.Id));
		}
	}
}
