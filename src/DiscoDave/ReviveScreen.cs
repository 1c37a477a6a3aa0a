/*
 * Offered once a turn when the character lands on a wrong colour and a rewarded video is ready.
 * Watching the whole video continues the round; cancelling, or a video that is not finished, leads
 * to Game Over.
 */
using Atlas;
using FENBENOR;

namespace DiscoDave {
  public class ReviveScreen : EmptyScreen {
    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private IAds _ads;
    [Dependency]
    private RewardedVideos _rewardedVideos;
    [Dependency]
    private Game _game;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void WatchVideoButtonHandler() {
      _rewardedVideos.AvailableThisTurn = false;
      if (_ads.HasRewardedVideo()) {
        _ads.ShowRewardedVideo(VideoWatched);
      } else {
        CancelButtonHandler();
      }
    }

    public void CancelButtonHandler() {
      _screenStack.Pop();
      _screenStack.Push(Screens.GameOver);
    }

    private void VideoWatched(float progress) {
      if (progress < 1) {
        CancelButtonHandler();
        return;
      }
      _screenStack.Pop();
      _game.Revive();
    }
  }
}
