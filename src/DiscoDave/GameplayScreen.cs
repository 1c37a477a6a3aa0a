/*
 * In-game HUD. Being pushed starts a round of Game, and being removed stops it; each round may
 * offer one rewarded-video revive. The score, the combo and the tutorial's combo hint follow the
 * game each frame. When the turn ends the Revive screen comes up if a video can be watched, and
 * Game Over otherwise.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class GameplayScreen : MonoBehaviour, IScreen {
    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private Text _comboText;
    [SerializeField]
    private GameObject _comboHint;
    [SerializeField]
    private GameObject _pauseButton;

    [Dependency]
    private Game _game;
    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private RewardedVideos _rewardedVideos;

    public void Init() {
      IOC.InjectDependeciesInto(this);
      _game.OnTurnEnded += TurnEnded;
    }

    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();
      _rewardedVideos.AvailableThisTurn = true;
      _game.Start();
    }

    public void RemovedFromStack() {
      BecameHidden();
      _game.Stop();
    }

    public void BecameHidden() {
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
    }

    public void SetPauseVisibility(bool visible) {
      _pauseButton.SetActive(visible);
    }

    public void PauseButtonHandler() {
      _screenStack.Push(Screens.Pause);
    }

    private void Update() {
      _scoreText.text = _game.Status.Score.ToString();
      _comboText.text = "x" + _game.Status.Combo;
      _comboHint.SetActive(_game.ShowingComboHint);
    }

    private void TurnEnded() {
      _screenStack.Push(_rewardedVideos.Stats().VideoAvailable ? Screens.Revive : Screens.GameOver);
    }
  }
}
