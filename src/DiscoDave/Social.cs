/*
 * Google Play sign-in, leaderboard and achievements over Unity's Social API. SocialLogin remembers
 * in PlayerPrefs whether the player was signed in, and only signs in again at start if so.
 * AchievementChecker reports an achievement once: PlayerProfile keeps it complete afterwards.
 */
using System;
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public class SocialLogin : ISocialLogin
	{
		private const string SIGNED_IN = "SocialSignedIn";

		public bool IsSignedIn()
		{
			return Social.localUser.authenticated;
		}

		public void TryAuthenticate()
		{
			// The default of 1 makes a launch with no saved key try to sign in. A failed sign-in
			// stores 0, so later calls skip it until CheckSignedIn finds the user authenticated
			// and writes 1 again.
			if (PlayerPrefs.GetInt(SIGNED_IN, 1) == 1)
			{
				Social.localUser.Authenticate(success => PlayerPrefs.SetInt(SIGNED_IN, success ? 1 : 0));
			}
		}

		public void CheckSignedIn()
		{
			PlayerPrefs.SetInt(SIGNED_IN, IsSignedIn() ? 1 : 0);
		}
	}

	public class AndroidLeaderboards : ILeaderboards
	{
		private ISocialLogin _socialLogin;
		private string _leaderboardId;
		private FENBENOR.ILogger _logger;

		public AndroidLeaderboards(ISocialLogin socialLogin, string leaderboardId, FENBENOR.ILogger logger)
		{
			_socialLogin = socialLogin;
			_leaderboardId = leaderboardId;
			_logger = logger;
		}

		public void SubmitScore(long score)
		{
			if (_socialLogin.IsSignedIn())
			{
				// While signed out the score is dropped, not kept for later.
				Social.ReportScore(score, _leaderboardId, ok => _logger.Log("leaderboard: score " + score + (ok ? " sent" : " not sent")));
			}
		}

		public void ShowLeaderboard()
		{
			// The second check sees whatever authenticated state exists once TryAuthenticate
			// returns, which may still be false; the leaderboard opens only if it is true.
			if (!_socialLogin.IsSignedIn())
			{
				_socialLogin.TryAuthenticate();
			}
			if (_socialLogin.IsSignedIn())
			{
				Social.ShowLeaderboardUI();
			}
		}
	}

	public class AndroidAchievements : IAchievements
	{
		private ISocialLogin _socialLogin;

		public AndroidAchievements(ISocialLogin socialLogin)
		{
			_socialLogin = socialLogin;
		}

		public void Unlock(AchievementId id)
		{
			if (_socialLogin.IsSignedIn())
			{
				// 100.0 reports the achievement as complete; the result of the report is ignored.
				Social.ReportProgress(id.AndroidId, 100.0, ok => { });
			}
		}
	}

	public class AchievementChecker<T>
	{
		private IAchievements _achievements;
		private AchievementId _id;
		private Func<T, bool> _reached;
		private PlayerProfile _playerProfile;

		public AchievementChecker(IAchievements achievements, AchievementId id, Func<T, bool> reached, PlayerProfile playerProfile)
		{
			_achievements = achievements;
			_id = id;
			_reached = reached;
			_playerProfile = playerProfile;
		}

		/// <summary>
		/// The profile is checked before the predicate and marked complete before reporting. So a
		/// reached achievement counts once per profile, even when Unlock reports nothing because
		/// the player is signed out.
		/// </summary>
		public void Check(T value)
		{
			if (!_playerProfile.IsAchievementComplete(_id) && _reached(value))
			{
				_playerProfile.CompleteAchievement(_id);
				_achievements.Unlock(_id);
			}
		}
	}

	public static class AchievementCheckers
	{
		/// <summary>
		/// These start null; calling Check on one that has not been assigned throws.
		/// </summary>
		public static AchievementChecker<GameStatus> Score100, Score500, Score1000;
		public static AchievementChecker<GameStatus> ComboX5, ComboX10, ComboX50;
		public static AchievementChecker<CharacterUnlocker> Unlocked1Character, Unlocked3Characters, Unlocked10Characters;
	}
}
