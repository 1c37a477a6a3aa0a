/*
 * Title menu: plays the menu music, shows the logo, the coins and the best score, and banners for
 * the studio's other games. Its buttons start a round or open the characters, the lottery (shown
 * only when the coins pay for a draw), the shop, the free gift, the rewarded video (shown when one is
 * ready), the languages and the leaderboard. Tapping the logo five times opens the hack screen.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class MainMenuScreen : MonoBehaviour, IScreen {
    private const int HACK_TAPS = 5;

    [SerializeField]
    private Text _coinsText;
    [SerializeField]
    private Text _highscoreText;
    [SerializeField]
    private Text _giftText;
    [SerializeField]
    private GameObject _lotteryButton;
    [SerializeField]
    private GameObject _videoButton;
    [SerializeField]
    private LogoAnimation _logoAnimation;
    [SerializeField]
    private StackableBanner[] _moreGamesBanners;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private CharacterUnlocker _characterUnlocker;
    [Dependency]
    private FreeGifter _freeGifter;
    [Dependency]
    private RewardedVideos _rewardedVideos;
    [Dependency]
    private DiscoAudio _audio;
    [Dependency]
    private MoreGames _moreGames;
    [Dependency]
    private ILocalizer _localizer;
    [Dependency]
    private ILeaderboards _leaderboards;

    private int _logoTaps;

    public void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void AddedToStack(ScreenParams paramz) {
      _logoTaps = 0;
      _audio.PlayMenuMusic();
      BecameVisible();
    }

    public void RemovedFromStack() {
      BecameHidden();
    }

    public void BecameHidden() {
      _logoAnimation.HideLogo();
      _logoAnimation.HideBall();
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
      _logoAnimation.ShowLogo();
      _logoAnimation.ShowBall();

      _coinsText.text = _playerProfile.Coins.ToString();
      _highscoreText.text = _localizer.Get("BEST", _playerProfile.GetHighscore().ToString());
      _lotteryButton.SetActive(_characterUnlocker.GetLotteryUnlockStats().EnoughCoinsForUnlock);
      _videoButton.SetActive(_rewardedVideos.Stats().VideoAvailable);

      FreeGiftStatus gift = _freeGifter.GetGiftStatus();
      _giftText.text = gift.Available ? _localizer.Get("GIFT_READY") : gift.UntilAvailable.ToString(@"hh\:mm\:ss");

      // Filled on each show, so the captions follow the language.
      for (int i = 0; i < _moreGamesBanners.Length && i < _moreGames.Games.Length; i++) {
        MoreGame game = _moreGames.Games[i];
        _moreGamesBanners[i].SetParams(game.Name, null, _localizer.Get("PLAY"), banner => Application.OpenURL(game.StoreURL));
      }
    }

    public void PlayButtonHandler() {
      _screenStack.Pop();
      _screenStack.Push(Screens.Gameplay);
    }

    public void CharactersButtonHandler() {
      _screenStack.Push(Screens.CharacterIAP);
    }

    public void LotteryButtonHandler() {
      _screenStack.Push(Screens.CharacterUnlock);
    }

    public void ShopButtonHandler() {
      _screenStack.Push(Screens.Shop);
    }

    public void GiftButtonHandler() {
      _screenStack.Push(Screens.Gift);
    }

    public void VideoButtonHandler() {
      _screenStack.Push(Screens.RewardedVideo);
    }

    public void LanguageButtonHandler() {
      _screenStack.Push(Screens.Localization);
    }

    public void LeaderboardButtonHandler() {
      _leaderboards.ShowLeaderboard();
    }

    public void LogoButtonHandler() {
      if (++_logoTaps == HACK_TAPS) {
        _screenStack.Push(Screens.Hack);
      }
    }
  }
}
