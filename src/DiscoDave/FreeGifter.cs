/*
 * Manages a timed free coin gift. The amount is drawn at random from the configured values and
 * held until the gift is consumed. Consuming stores the next availability time in the profile as
 * DateTime ticks, `interval` from now, and draws a new amount.
 */
using System;
using UnityEngine;

namespace DiscoDave
{
	public struct FreeGiftStatus
	{
		public bool Available { get; set; }

		public TimeSpan UntilAvailable { get; set; }

		public int Coins { get; set; }
	}

	public class FreeGifter
	{
		private int[] _possibleValues;
		private int _minCoins;
		private int _maxCoins;

		private int _giftCoins;
		private TimeSpan _interval;

		private PlayerProfile _playerProfile;

		public FreeGifter (PlayerProfile playerProfile, TimeSpan interval, params int[] possibleValues)
		{
			_possibleValues = possibleValues;
			_interval = interval;
			_playerProfile = playerProfile;

			_giftCoins = RandomCoins();
		}

		private int RandomCoins()
		{
			// At least one possible value is required, and Unity's integer Random.Range can pick
			// any index.
			return _possibleValues[UnityEngine.Random.Range(0, _possibleValues.Length)];
		}

		public FreeGiftStatus GetGiftStatus()
		{
			// This holds the stored next-gift time. When none is stored, the profile returns the
			// current ticks, so the first gift is available at once.
			var nextGift = new DateTime(_playerProfile.NextFreeGift());

			var now = DateTime.Now;
			
			return new FreeGiftStatus{
				Available = now >= nextGift,
				UntilAvailable = nextGift - now,
				Coins = _giftCoins
			};
		}

		public FreeGiftStatus ConsumeFreeGift()
		{
			// The status is read before rescheduling, so the returned Coins is the amount just
			// handed out. Availability is not checked, and no coins are added here.
			var result = GetGiftStatus();
			ScheduleNextGift();
			return result;
		}

		private void ScheduleNextGift()
		{
			var now = DateTime.Now;
			var result = now + _interval;
			_playerProfile.SetNextFreeGift(result.Ticks);
			_giftCoins = RandomCoins();
		}
	}
}
