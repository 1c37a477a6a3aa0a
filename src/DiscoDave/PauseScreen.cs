/*
 * Pause panel. While it is on the stack time stands still and the music is paused. Resuming counts
 * down three real-time seconds on the panel before it pops; the countdown can be cancelled. Menu
 * leaves the round for the main menu.
 */
using System.Collections;
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class PauseScreen : MonoBehaviour, IScreen {
    private const int RESUME_SECONDS = 3;

    [SerializeField]
    private Text _countdownText;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private DiscoAudio _audio;

    private Coroutine _resuming;

    public void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();
      Time.timeScale = 0;
      _audio.PauseMusic(true);
      _countdownText.gameObject.SetActive(false);
    }

    public void RemovedFromStack() {
      CancelResuming();
      BecameHidden();
      Time.timeScale = 1;
      _audio.PauseMusic(false);
    }

    public void BecameHidden() {
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
    }

    public bool Resuming() {
      return _resuming != null;
    }

    public void StartResuming() {
      if (_resuming == null) {
        _resuming = StartCoroutine(CountDown());
      }
    }

    public void CancelResuming() {
      if (_resuming != null) {
        StopCoroutine(_resuming);
        _resuming = null;
      }
      _countdownText.gameObject.SetActive(false);
    }

    public void ResumeButtonHandler() {
      StartResuming();
    }

    public void MenuButtonHandler() {
      _screenStack.PopUntil(Screens.Scene);
      _screenStack.Push(Screens.MainMenu);
    }

    private IEnumerator CountDown() {
      _countdownText.gameObject.SetActive(true);
      for (var second = RESUME_SECONDS; second > 0; second--) {
        _countdownText.text = second.ToString();
        // Real time, since the game's time stands still while paused.
        yield return new WaitForSecondsRealtime(1);
      }
      _resuming = null;
      _screenStack.Pop();
    }
  }
}
