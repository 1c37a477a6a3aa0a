/*
 * The contracts the library's parts meet: ad mediation and its providers, pickers, analytics,
 * logging, device info, localization, persistence, screens, and the social services
 * (sign-in, leaderboards, achievements).
 */
using System;

namespace FENBENOR
{
	public interface IAds
	{
		bool HasInterstitial();
		void ShowInterstitial();
		bool HasRewardedVideo();
		/// <summary>
		/// The callers shown treat a progress of 1 or more as a fully watched video and anything
		/// less as unfinished: no reward, or Game Over on the Revive screen.
		/// </summary>
		void ShowRewardedVideo(Action<float> onWatched);
	}

	public interface IInterstitialAdProvider
	{
		bool HasAd();
		void ShowAd();
	}

	public interface IVideoAdProvider
	{
		bool HasAd();
		void ShowAd(Action<float> onComplete);
	}

	public interface IPicker<T>
	{
		T Pick();
	}

	public interface IAnalytics
	{
		void Log(AnalyticsEvent analyticsEvent);
	}

	public interface ILogger
	{
		void Log(string message);
	}

	public interface IDeviceInfo
	{
		string DeviceId();
	}

	public interface ILocalizer
	{
		string Get(string id);
		/// <summary>
		/// MainMenuScreen uses this to pass the best score, as text, into the "BEST" entry.
		/// </summary>
		string Get(string id, params string[] formatParams);
		/// <summary>
		/// LocalizationScreen relocalizes and pops only inside done, so the locale may finish
		/// loading after this call returns.
		/// </summary>
		void SetLocale(string locale, Action<string> done);
		string GetLocale();
	}

	public interface IPersistence
	{
		T Get<T>(string key);
		void Store<T>(string key, T data);
		bool Contains(string key);
	}

	/// <summary>
	/// Exists tells a missing entry apart from a found entry whose Data is the default value.
	/// </summary>
	public struct Lookup<T>
	{
		public bool Exists;
		public T Data;
	}

	/// <summary>
	/// The screens shown inject their dependencies in Init. AddedToStack and RemovedFromStack act
	/// as their setup and teardown, and those call BecameVisible and BecameHidden.
	/// </summary>
	public interface IScreen
	{
		void Init();
		void AddedToStack(ScreenParams paramz);
		void RemovedFromStack();
		void BecameHidden();
		void BecameVisible();
	}

	public class AchievementId
	{
		public string AndroidId;
		public string IOSId;
		public string Id;
	}

	public interface IAchievements
	{
		void Unlock(AchievementId id);
	}

	public interface ILeaderboards
	{
		void SubmitScore(long score);
		void ShowLeaderboard();
	}

	public interface ISocialLogin
	{
		bool IsSignedIn();
		void TryAuthenticate();
		void CheckSignedIn();
	}
}
