/*
 * Runs a coin-paid lottery draw that reveals a character inside a music box animation. Init sorts
 * the UI objects into named GroupsActivator groups, which BecameVisible, BecameHidden and the
 * animation steps switch on or off together. Each push shows the screen, refreshes the price and
 * coin texts, rewinds the animation and immediately performs a draw. A draw unlocks its result at
 * once, spawns the character model, plays the clip, and starts three coroutines. Each coroutine
 * waits the clip's length before showing the name, restoring the UI or checking achievements.
 */
using System.Collections;
using System.Collections.Generic;
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DiscoDave {
  public class CharacterUnlockScreen : MonoBehaviour, IScreen {
    /// <summary>
    /// Looked up on _musicBoxAnimation both to play the clip and to read its length, which sets
    /// every post-draw delay.
    /// </summary>
    private const string ANIMATION_NAME = "Take 001";

    /// <summary>
    /// Group keys for _uiActivator. An object may sit in several groups, so the latest SetActive
    /// call on any of its groups decides its state.
    /// </summary>
    private const string SHOW_WHEN_BECAME_VISIBLE = "show-when-visible";
    private const string HIDE_WHEN_BECAME_VISIBLE = "hide-when-visible";
    private const string HIDE_WHEN_BECAME_HIDDEN = "hide-when-hidden";
    private const string HIDE_DURING_ANIMATION = "hide-during-animation";
    private const string SHOW_AFTER_ANIMATION = "show-after-animation";

    [SerializeField]
    private GameObject _playButton;
    [SerializeField]
    private GameObject _unlockButton;
    [SerializeField]
    private GameObject _backButton;
    [SerializeField]
    private GameObject _coinView;
    [SerializeField]
    private Text _coinsText;
    [SerializeField]
    private Text _buttonCoinsText;
    [SerializeField]
    private Transform _loterryContent;
    [SerializeField]
    private Text _newMessageText;
    [SerializeField]
    private Text _characterNameText;

    [SerializeField]
    private Animation _musicBoxAnimation;
    [SerializeField]
    private Transform _musicBoxCharacterParent;

    [SerializeField]
    private GameObject _canvas3DCamera;

    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private GameData _gameData;
    [Dependency]
    private CharacterUnlocker _characterUnlocker;
    [Dependency]
    private DiscoAudio _audio;
    [Dependency]
    private Coroutines _coroutines;
    [Dependency]
    private ILocalizer _localizer;
    [Dependency]
    private IAchievements _achievements;

    /// <summary>
    /// The last spawned model, destroyed when the screen leaves the stack. StartUnlockAnimation
    /// also clears the music box parent before spawning a new one.
    /// </summary>
    private GameObject _unlockedCharacterGo;
    private string _unlockedCharacterId;

    private GroupsActivator _uiActivator = new GroupsActivator();

    public void Init() {
      IOC.InjectDependeciesInto(this);

      _uiActivator.AddGroup(SHOW_WHEN_BECAME_VISIBLE, new GameObject[] {
        this.gameObject,
        _backButton,
        _coinView,
        _loterryContent.gameObject,
        _unlockButton,
        _canvas3DCamera,
      });

      _uiActivator.AddGroup(HIDE_WHEN_BECAME_VISIBLE, new GameObject[] {
        _newMessageText.gameObject,
        _characterNameText.gameObject,
        _playButton,
      });

      _uiActivator.AddGroup(HIDE_WHEN_BECAME_HIDDEN, new GameObject[] {
        this.gameObject,
        _loterryContent.gameObject,
        _newMessageText.gameObject,
        _characterNameText.gameObject,
        _canvas3DCamera,
      });

      _uiActivator.AddGroup(HIDE_DURING_ANIMATION, new GameObject[] {
        _backButton,
        _coinView,
        _unlockButton,
        _playButton,
        _newMessageText.gameObject,
        _characterNameText.gameObject,
      });

      // _unlockButton is left out here because EnableUIAfterAnimation shows it only when the
      // player can afford another draw.
      _uiActivator.AddGroup(SHOW_AFTER_ANIMATION, new GameObject[]
      {
        _coinView,
        _playButton,
        _backButton,
        _newMessageText.gameObject,
      });
    }

    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();

      UpdatePriceOnButton();
      UpdateCoinsUI();

      ResetAnimation();

      // Kick off the unlock animation straight after showing
      // so we don't see the doomed default unlocked character
      PickButtonHandler();
    }

    /// <summary>
    /// Rewinds the clip to time zero and samples that pose, then plays and stops it, so the music
    /// box rests at its starting pose before the draw.
    /// </summary>
    private void ResetAnimation() {
      _musicBoxAnimation[ANIMATION_NAME].time = 0f;
      _musicBoxAnimation.Sample();
      _musicBoxAnimation.Play();
      _musicBoxAnimation.Stop();
    }

    private void UpdatePriceOnButton() {
      LoterryUnlockStats stats = _characterUnlocker.GetLotteryUnlockStats();
      _buttonCoinsText.text = stats.UnlockCoins.ToString();
    }

    public void RemovedFromStack() {
      BecameHidden();
      RemoveUnlockedCharacter();
    }

    private void RemoveUnlockedCharacter() {
      if (_unlockedCharacterGo != null) {
        Object.Destroy(_unlockedCharacterGo);
        _unlockedCharacterGo = null;
      }
    }

    /// <summary>
    /// Runs on every push and as a public handler. Hiding the UI is scheduled through
    /// ButtonHacks.ExecAtEndOfFrame rather than done immediately. The draw is unlocked before any
    /// animation. All three coroutines wait the same clip length, so the name, the restored buttons
    /// and the achievement check land together when the clip ends.
    /// </summary>
    public void PickButtonHandler() {
      ButtonHacks.ExecAtEndOfFrame(_coroutines, DisableUIDuringAnimation);

      LotteryExtraction result = _characterUnlocker.DoLotteryExtraction();
      CharacterDef character = result.Character;

      _unlockedCharacterId = character.Id;

      _characterUnlocker.LotteryUnlock(result);
      float animLength = StartUnlockAnimation(character, result.IsNew);
      StartCoroutine(ShowCharacterInfo(character, animLength, result.IsNew));
      StartCoroutine(EnableUIAfterAnimation(animLength));
      StartCoroutine(CheckUnlockAchievements(animLength));
      // Refreshes the coin text right after LotteryUnlock, without waiting for the animation.
      UpdateCoinsUI();
    }

    private IEnumerator CheckUnlockAchievements(float wait) {
      yield return new WaitForSeconds(wait);

      // called here to be after unlocking has completed
      AchievementCheckers.Unlocked1Character.Check(_characterUnlocker);
      AchievementCheckers.Unlocked3Characters.Check(_characterUnlocker);
      AchievementCheckers.Unlocked10Characters.Check(_characterUnlocker);
    }

    private void DisableUIDuringAnimation() {
      _uiActivator.SetActive(HIDE_DURING_ANIMATION, false);
    }

    private IEnumerator EnableUIAfterAnimation(float wait) {
      yield return new WaitForSeconds(wait);
      // Resumes the music that StartUnlockAnimation paused.
      _audio.PauseMusic(false);

      _uiActivator.SetActive(SHOW_AFTER_ANIMATION, true);

      LoterryUnlockStats unlockStatus = _characterUnlocker.GetLotteryUnlockStats();
      // Re-reads the lottery stats after the draw, so the unlock button appears only if the
      // remaining coins cover another draw.
      _unlockButton.SetActive(unlockStatus.EnoughCoinsForUnlock);
    }

    private void UpdateCoinsUI() {
      _coinsText.text = _playerProfile.Coins.ToString();
    }

    /// <summary>
    /// Clears any previous models under the music box parent and instantiates the drawn character's
    /// prefab in the default color. It parents the model, keeping local values, and sets scale 0.23
    /// and a -90 degree turn about Y before playing the clip. The returned length in seconds
    /// becomes the delay for the follow-up coroutines.
    /// </summary>
    private float StartUnlockAnimation(CharacterDef character, bool isNew) {
      _audio.PauseMusic(true);
      _audio.PlayWinPrize();

      foreach (Transform child in _musicBoxCharacterParent) {
        Object.Destroy(child.gameObject);
      }

      GameObject newCharacterPrefab = _gameData.PrefabForCharacter(character);
      _unlockedCharacterGo = Object.Instantiate(newCharacterPrefab);
      Character.ChangeColor(_unlockedCharacterGo, Character.CharacterColor.Default);

      Transform charTransform = _unlockedCharacterGo.transform;
      charTransform.SetParent(_musicBoxCharacterParent, false);
      charTransform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
      charTransform.localRotation = Quaternion.Euler(0f, -90f, 0f);

      _musicBoxAnimation.Play(ANIMATION_NAME);
      return _musicBoxAnimation[ANIMATION_NAME].length;
    }

    private IEnumerator ShowCharacterInfo(CharacterDef character, float animLength, bool isNew) {
      yield return new WaitForSeconds(animLength);

      // isNew picks between the NEW and ALREADY_OWNED texts. The text object itself is switched on
      // by the SHOW_AFTER_ANIMATION group after the same wait.
      _newMessageText.text = isNew ? _localizer.Get("NEW") : _localizer.Get("ALREADY_OWNED");

      _characterNameText.text = character.Name;
      _characterNameText.gameObject.SetActive(true);
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }

    /// <summary>
    /// Plays with the most recently drawn character, popping back to the Scene screen before
    /// pushing Gameplay.
    /// </summary>
    public void PlayButtonHandler() {
      _playerProfile.SelectedCharacterId = _unlockedCharacterId;
      _screenStack.PopUntil(Screens.Scene);
      _screenStack.Push(Screens.Gameplay, default(ScreenParams));
    }

    public void BecameHidden() {
      _uiActivator.SetActive(HIDE_WHEN_BECAME_HIDDEN, false);
    }

    /// <summary>
    /// Shows the base UI, then hides the result texts and play button, which come back only after a
    /// draw's animation ends.
    /// </summary>
    public void BecameVisible() {
      _uiActivator.SetActive(SHOW_WHEN_BECAME_VISIBLE, true);
      _uiActivator.SetActive(HIDE_WHEN_BECAME_VISIBLE, false);
    }
  }
}
