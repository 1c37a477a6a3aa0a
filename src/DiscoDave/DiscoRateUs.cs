/*
 * Decides when the rating prompt may appear and records that the player accepted it. It is allowed
 * until RatedUs is set, once the highscore reaches the threshold, and when the last submitted
 * score matches or beats the highscore.
 */
using FENBENOR;
using UnityEngine;

namespace DiscoDave
{
	//can be in different flavors: show ONLY when we've done a new record!
	public class DiscoRateUs
	{
		private RateUs _rate;
		private PlayerProfile _playerProfile;
		private int _minimumHighscoreForShow;

		public DiscoRateUs (RateUs rate, PlayerProfile playerProfile, int minimumHighscoreForShow)
		{
			_rate = rate;
			_playerProfile = playerProfile;
			_minimumHighscoreForShow = minimumHighscoreForShow;
		}

		public bool CanRateUs(){
			var neverShown = !_playerProfile.RatedUs;
			var aboveMinimumScore = _playerProfile.GetHighscore() >= _minimumHighscoreForShow;
			// SubmitScore raises the highscore to a new record score, so the two are equal right
			// after a record.
			var playerIsClimbingNewRecords = _playerProfile.GetScore() >= _playerProfile.GetHighscore();
			return neverShown && aboveMinimumScore && playerIsClimbingNewRecords;
		}

		public void HandleWantToRatedUs()
		{
			_playerProfile.RatedUs = true;
			_rate.Redirect();
		}
	}
}
