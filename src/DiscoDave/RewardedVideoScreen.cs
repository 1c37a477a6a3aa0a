/*
 * Offers coins for watching a rewarded video. Only a fully watched video pays; either way the panel
 * closes afterwards.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class RewardedVideoScreen : EmptyScreen {
    [SerializeField]
    private Text _coinsText;
    [SerializeField]
    private GameObject _watchButton;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private IAds _ads;
    [Dependency]
    private RewardedVideos _rewardedVideos;
    [Dependency]
    private PlayerProfile _playerProfile;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    /// <summary>
    /// The base call runs first, then Stats() is read once per push, so the reward text and the
    /// watch button show availability as it was when the panel opened; a reward of 25 shows "+25".
    /// </summary>
    public override void AddedToStack(ScreenParams paramz) {
      base.AddedToStack(paramz);

      RewardedVideosStats stats = _rewardedVideos.Stats();
      _coinsText.text = "+" + stats.RewardedCoins;
      _watchButton.SetActive(stats.VideoAvailable);
    }

    /// <summary>
    /// If no video is loaded at the moment of the tap, nothing happens and the panel stays open.
    /// </summary>
    public void WatchButtonHandler() {
      if (_ads.HasRewardedVideo()) {
        _ads.ShowRewardedVideo(VideoWatched);
      }
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }

    /// <summary>
    /// Coins come from Consume(), not from the Stats() read on open, and Consume() runs only for a
    /// full watch; the panel pops in both cases.
    /// </summary>
    private void VideoWatched(float progress) {
      if (progress >= 1) {
        _playerProfile.AddCoins(_rewardedVideos.Consume().RewardedCoins);
      }
      _screenStack.Pop();
    }
  }
}
