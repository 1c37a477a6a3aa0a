/*
 * Keeps the player's progress in Unity PlayerPrefs under fixed string keys: flags, coins, scores,
 * unlocked characters, bought products, achievement progress and the next free-gift time. Only the
 * flag setters call PlayerPrefs.Save straight away. Other writes are written out when Save is
 * called or Unity saves prefs on quit.
 */
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public class PlayerProfile
	{
		//these are sharedPreferences-like values
		const string ADS_REMOVED = "AdsRemoved";
		const string PLAYED_TUTORIAL = "PlayedTutorial";
		const string RATED_US = "RatedUs";
		const string SCORE = "Score";
		const string HIGHSCORE = "Highscore";

		const string SELECTED_CHARACTER = "SelectedCharacter";
		const string CHARACTER_PREFIX = "Character.";

		const string PRODUCT_PREFIX = "Product.";

		const string COINS = "Coins";

		const string FREE_GIFT = "FreeGift";

		const string HACK_FOUND = "HackFound";

		const string HACKER_ID = "Hacker";

		const string SEASON_FLAG = "ChristmasFlag";

		private const int ACHIEVEMENT_PROGRESS_COMPLETE = 100;
		private const int ACHIEVEMENT_PROGRESS_INIT = 0;
		//achievements
		internal int GetAchievementProgress(AchievementId id) {
			// The key is the achievement id itself with no prefix, so achievement ids share the
			// key space with the other keys here.
			return PlayerPrefs.GetInt (id.Id, ACHIEVEMENT_PROGRESS_INIT);
		}

		internal bool IsAchievementComplete(AchievementId id) {
			// An achievement is complete only at exactly 100, so other values count as incomplete.
			return GetAchievementProgress (id) == ACHIEVEMENT_PROGRESS_COMPLETE;
		}

		internal void SetAchievementProgress(AchievementId id, int progress) {
			PlayerPrefs.SetInt (id.Id, progress);
		}

		internal void CompleteAchievement(AchievementId id) {
			SetAchievementProgress (id, ACHIEVEMENT_PROGRESS_COMPLETE);
		}
		private string _defaultCharacterId;
		private int _initialCoins;

		public PlayerProfile (string defaultCharacterId, int initialCoins)
		{
			_defaultCharacterId = defaultCharacterId;
			_initialCoins = initialCoins;
		}
					
		#region Persistent

		public bool PlayedTutorial{
			// A missing key reads as false.
			get{ return PrefsHasSet(PLAYED_TUTORIAL, 1); }
			set{ PrefsSet(PLAYED_TUTORIAL, value ? 1 : 0); }
		}

		public bool RatedUs
		{
			get{ return PrefsHasSet(RATED_US, 1); }
			set{ PrefsSet(RATED_US, value ? 1 : 0);	}
		}

		public bool FoundHack
		{
			get{ return PrefsHasSet(HACK_FOUND, 1); }
			set{ PrefsSet(HACK_FOUND, value ? 1 : 0); }
		}

		public string SelectedCharacterId
		{
			get
			{               
				var season = PlayerPrefs.GetInt(SEASON_FLAG, 0);
                
				// While the season flag is unset, a read resets the selection to the default and
				// sets the flag, so later reads return the stored choice. Clear deletes the flag,
				// which brings this reset back.
				if(season == 0)
				{
					PlayerPrefs.SetInt(SEASON_FLAG, 1);
					PlayerPrefs.SetString(SELECTED_CHARACTER, _defaultCharacterId);
					return _defaultCharacterId;
				}
				return PlayerPrefs.GetString(SELECTED_CHARACTER, _defaultCharacterId);
			}

			set{ PlayerPrefs.SetString(SELECTED_CHARACTER, value); }
		}

		public int Coins
		{
			// Until coins are first written, reads return the initial amount.
			get{ return PlayerPrefs.GetInt(COINS, _initialCoins); }

			set{ PlayerPrefs.SetInt(COINS, value); }
		}

		private bool PrefsHasSet(string key, int value)
		{
			return PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == value;
		}

		private void PrefsSet (string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		#endregion

		#region IN-PLAY

		public long GetScore()
		{
			return PlayerPrefs.GetInt(SCORE, 0);
		}

		public long GetHighscore()
		{
			return PlayerPrefs.GetInt(HIGHSCORE, 0);
		}

		public void SubmitScore(long score)
		{
			// Scores are stored as int, so longs outside int range wrap when cast. The last score
			// is always stored, while the highscore changes only when the new score is strictly
			// higher.
			PlayerPrefs.SetInt(SCORE, (int)score);
			long currentHighscore = GetHighscore();
			if(score > currentHighscore)
			{
				PlayerPrefs.SetInt(HIGHSCORE, (int)score);	
			}
		}
		#endregion

		#region SKIN UNLOCKING

		public void UnlockCharacter(string characterId)
		{
			string key = CHARACTER_PREFIX + characterId;
			PlayerPrefs.SetInt(key, 1);
		}

		public bool HasUnlockedCharacter (string characterId)
		{
			string key = CHARACTER_PREFIX + characterId;
			// Only the key's presence is tested, so any stored value counts as unlocked.
			return PlayerPrefs.HasKey(key);
		}

		public void UnlockSecretCharacter()
		{
			UnlockCharacter(HACKER_ID);
			FoundHack = true;
		}

		#endregion

		public void AddCoins(int value)
		{
			// This is a read-modify-write through Coins, so the first call starts from the initial
			// amount.
			Coins += value;
		}

		public long NextFreeGift()
		{
			var timeStamp = System.DateTime.Now.Ticks.ToString();
			// PlayerPrefs has no long type, so ticks are stored as a string. An unset key defaults
			// to now, and a malformed stored value makes long.Parse throw.
			var time = PlayerPrefs.GetString(FREE_GIFT, timeStamp);
			return long.Parse(time);
		}

		public void SetNextFreeGift (long time)
		{
			var nextGiftTimestamp = time.ToString();
			PlayerPrefs.SetString(FREE_GIFT, nextGiftTimestamp);
		}

		public void BoughtProduct(string productId)
		{
			var key = PRODUCT_PREFIX + productId;
			PlayerPrefs.SetInt(key, 1);
		}

		public bool HasBoughtProduct(string productId)
		{
			var key = PRODUCT_PREFIX + productId;
			return PlayerPrefs.GetInt(key, 0) == 1;
		}

		public void Clear ()
		{
			// DeleteAll removes every PlayerPrefs key of the app, including achievements and the
			// season flag.
			PlayerPrefs.DeleteAll();
		}

		public void Save ()
		{
			PlayerPrefs.Save();
		}
	}
}
