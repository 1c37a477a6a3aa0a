/*
 * End of a round. On push it records the score in the profile and the leaderboard, pays the score
 * in coins (tripled with the coin multiplier), checks the score and combo achievements, offers the
 * rating prompt after a new record and shows an interstitial every few rounds. From here the player
 * replays, returns to the menu, opens the leaderboard, or, in testing builds, the cheats.
 */
using Atlas;
using FENBENOR;
using FENBENOR.IAP;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class GameOverScreen : EmptyScreen {
    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private Text _highscoreText;
    [SerializeField]
    private Text _coinsText;
    [SerializeField]
    private GameObject _rateUsButton;
    [SerializeField]
    private GameObject _cheatsButton;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private Game _game;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private ILeaderboards _leaderboards;
    [Dependency]
    private Shop _shop;
    [Dependency]
    private InterstitialAds _interstitialAds;
    [Dependency]
    private DiscoRateUs _discoRateUs;
    [Dependency]
    private ILocalizer _localizer;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public override void AddedToStack(ScreenParams paramz) {
      base.AddedToStack(paramz);

      GameStatus status = _game.Status;
      _playerProfile.SubmitScore(status.Score);
      _leaderboards.SubmitScore(status.Score);

      int coins = CoinMultiplier.X3IfBought(_playerProfile, _shop).MultiplyCoins((int)status.Score);
      _playerProfile.AddCoins(coins);

      AchievementCheckers.Score100.Check(status);
      AchievementCheckers.Score500.Check(status);
      AchievementCheckers.Score1000.Check(status);
      AchievementCheckers.ComboX5.Check(status);
      AchievementCheckers.ComboX10.Check(status);
      AchievementCheckers.ComboX50.Check(status);

      _scoreText.text = status.Score.ToString();
      _highscoreText.text = _localizer.Get("BEST", _playerProfile.GetHighscore().ToString());
      _coinsText.text = "+" + coins;
      _rateUsButton.SetActive(_discoRateUs.CanRateUs());

      _interstitialAds.ShowInterstitial();
    }

    public void ChangeCheatsVisibility(bool visible) {
      _cheatsButton.SetActive(visible);
    }

    public void ReplayButtonHandler() {
      _screenStack.PopUntil(Screens.Scene);
      _screenStack.Push(Screens.Gameplay);
    }

    public void MenuButtonHandler() {
      _screenStack.PopUntil(Screens.Scene);
      _screenStack.Push(Screens.MainMenu);
    }

    public void LeaderboardButtonHandler() {
      _leaderboards.ShowLeaderboard();
    }

    public void RateUsButtonHandler() {
      _discoRateUs.HandleWantToRatedUs();
      _rateUsButton.SetActive(false);
    }

    public void CheatsButtonHandler() {
      _screenStack.Push(Screens.Cheats);
    }
  }
}
