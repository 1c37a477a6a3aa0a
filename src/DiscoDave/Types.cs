/*
 * Small value types and helpers shared by the game and its screens: themes, swipes, character
 * events, game status, unlock stats, scroll state and layout, build configuration, and the
 * studio's other games.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENBENOR;
using FENBENOR.IAP;
using UnityEngine;
using UnityEngine.Events;

namespace DiscoDave
{
	public enum GameTheme { None, Crime, Xmas, Spooky }

	public enum CharacterEvent { DaveHitGround, DaveAtMaxHeight, DaveMoved }

	/// <summary>
	/// In a default Swipe, HasValue is false and Direction is zero, so HasValue tells whether the
	/// other fields hold a real swipe.
	/// </summary>
	public struct Swipe
	{
		public bool HasValue;
		public Vector3 Direction;
		public int Id;
	}

	public struct BoardSwipe
	{
		public bool HasValue;
		public Vector3 Direction;
	}

	public class GameStatus
	{
		public long Score { get; set; }
		public int Combo { get; set; }
	}

	public interface ITutorial
	{
		void Consume(TutorialEvent evnt);
	}

	public interface ISpectrumVisual
	{
		void UpdateVisuals(float[] spectrum);
	}

	public interface IColorableVisual
	{
		void SetColor(Color color);
		void Highlight();
	}

	public struct CharacterUnlockStats
	{
		public CharacterDef Character;
		public bool Unlocked;
		public bool UnlockableByIAP;
		public bool UnlockableByCrossPromotion;
		public ShopProduct IAPProduct;
		public CrossPromotion CrossPromotion;
	}

	public struct LoterryUnlockStats
	{
		public bool EnoughCoinsForUnlock;
		public int UnlockCoins;
		public int RequiredCoinsForNextUnlock;
	}

	/// <summary>
	/// Unity serializes only a concrete, non-generic UnityEvent subclass marked Serializable, so
	/// this wrapper lets an int event be set in the inspector.
	/// </summary>
	[Serializable]
	public class ScrollFocusEvent : UnityEvent<int> { }

	public struct ScrollLayoutParams
	{
		public float ItemSpacing;
		public float ItemNormalScale;
		public float ItemSnappedScale;
	}

	public struct ScrollState
	{
		public bool Snapped;
		public int SnappedItemIndex;
	}

	public class GroupsActivator
	{
		private Dictionary<string, GameObject[]> _groups = new Dictionary<string, GameObject[]>();

		/// <summary>
		/// Adding an existing name replaces its group. The array is kept by reference, so later
		/// changes to it show up in SetActive.
		/// </summary>
		public void AddGroup(string name, GameObject[] objects)
		{
			_groups[name] = objects;
		}

		/// <summary>
		/// An unknown name throws KeyNotFoundException from the dictionary lookup.
		/// </summary>
		public void SetActive(string name, bool active)
		{
			foreach (var go in _groups[name])
			{
				go.SetActive(active);
			}
		}
	}

	public static class ButtonHacks
	{
		/// <summary>
		/// The action runs when WaitForEndOfFrame resumes, after the current frame is rendered, not
		/// inside the calling code.
		/// </summary>
		public static void ExecAtEndOfFrame(Coroutines coroutines, Action action)
		{
			coroutines.StartCoroutine(AtEndOfFrame(action));
		}

		private static IEnumerator AtEndOfFrame(Action action)
		{
			yield return new WaitForEndOfFrame();
			action();
		}
	}

	/// <summary>
	/// Wraps a plain scene object so that it can sit on the screen stack. PauseScreen pops down to
	/// it with PopUntil(Screens.Scene). Pushing shows the object and popping hides it; Init has
	/// nothing to inject.
	/// </summary>
	public class SceneScreen : IScreen
	{
		private GameObject _scene;

		public SceneScreen(GameObject scene)
		{
			_scene = scene;
		}

		public void Init() { }
		public void AddedToStack(ScreenParams paramz) { BecameVisible(); }
		public void RemovedFromStack() { BecameHidden(); }
		public void BecameHidden() { _scene.SetActive(false); }
		public void BecameVisible() { _scene.SetActive(true); }
	}

	public struct MoreGame
	{
		public string Name;
		public string StoreURL;
	}

	public class MoreGames
	{
		public MoreGames(params MoreGame[] games)
		{
			Games = games;
		}

		/// <summary>
		/// The array is stored as given. MainMenuScreen fills banners by index and stops at the
		/// shorter of the two arrays.
		/// </summary>
		public MoreGame[] Games { get; private set; }

		public static MoreGames BySeldeTra()
		{
			return new MoreGames(
				new MoreGame { Name = "ASGARD RUN", StoreURL = "market://details?id=com.example.runnergame" },
				new MoreGame { Name = "SUPER PET HERO", StoreURL = "market://details?id=com.example.petgame" });
		}
	}

	public enum BuildConfigType { Release, Testing }

	public class BuildConfig
	{
		public bool EnableCheats;
		public bool EnableAnalytics;
		public bool EnableAds;
		public bool ClearPlayerProfileOnStart;
		public int InitialCoins;
		public int RewardedVideoCoins;
		public int InterstitialSkips;
		public int RateUsMinScore;
		public int CharacterUnlockCoins;
		public TimeSpan FreeGiftUnlockTime;
		public int[] FreeGiftValues;
	}

	public static class BuildConfigChooser
	{
		public static BuildConfig Config(BuildConfigType type)
		{
			// Only cheats, analytics and ads depend on the type. Testing gives cheats on and
			// analytics and ads off, Release the reverse. Every other value is the same for both
			// types.
			var testing = type == BuildConfigType.Testing;
			return new BuildConfig {
				EnableCheats = testing,
				EnableAnalytics = !testing,
				EnableAds = !testing,
				ClearPlayerProfileOnStart = false,
				InitialCoins = 100,
				RewardedVideoCoins = 25,
				InterstitialSkips = 3,
				RateUsMinScore = 50,
				CharacterUnlockCoins = 250,
				FreeGiftUnlockTime = TimeSpan.FromHours(6),
				FreeGiftValues = new[] { 20, 30, 50 }
			};
		}
	}
}
