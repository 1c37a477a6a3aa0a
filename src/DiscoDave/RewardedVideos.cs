/*
 * Reports whether a rewarded video can be offered and how many coins it pays. Availability needs
 * both a ready video from the ad service and AvailableThisTurn, which starts true and is set by
 * callers.
 */
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	public struct RewardedVideosStats{
		public bool VideoAvailable { get; set; }

		public int RewardedCoins { get; set; }
	}
	
	public class RewardedVideos
	{
		private IAds _ads;
		private PlayerProfile _playerProfile;

		private int _rewardedCoins;

		public bool AvailableThisTurn { get; set; }

		public RewardedVideos(IAds ads, PlayerProfile playerProfile, int rewardedCoins)
		{
			_ads = ads;
			_playerProfile = playerProfile;
			_rewardedCoins = rewardedCoins;

			AvailableThisTurn = true;
		}

		public RewardedVideosStats Stats()
		{
			return new RewardedVideosStats{
				VideoAvailable = _ads.HasRewardedVideo() && AvailableThisTurn,
				RewardedCoins = _rewardedCoins
			};
		}

		public RewardedVideosStats Consume()
		{
			// Consume returns the same stats as Stats and changes no state.
			return Stats();
		}
	}
}
