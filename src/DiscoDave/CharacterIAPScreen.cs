/*
 * Shows every game character in a snapping scroll and drives one action button from the focused
 * character's unlock details. The Hacker entry stays hidden until the player profile has
 * FoundHack. AddedToStack builds the items, fetches their unlock details from CharacterUnlocker,
 * fills the collection count and hands the wrapper objects to SnappingScroll, which reports focus
 * changes back through OnItemFocus. The button plays, buys through Shop, or opens a
 * cross-promotion store page and unlocks the character. A completed purchase arrives through the
 * Shop event, refreshes every item and rechecks achievements. The scroll's items are destroyed on
 * hide and rebuilt on each push.
 */
using System.Collections.Generic;
using System.Linq;
using Atlas;
using FENBENOR;
using FENBENOR.IAP;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class CharacterIAPScreen : MonoBehaviour, IScreen {
    /// <summary>
    /// Compared against each CharacterDef Id in BuildScrollItems; the match is left out of the
    /// gallery while the profile's FoundHack is false.
    /// </summary>
    private const string HACKER_ID = "Hacker";

    [SerializeField]
    private GameObject _snappingScrollPanel;
    [SerializeField]
    private SnappingScroll _snappingScroll;
    [SerializeField]
    private UICharacterWrapper _characterItemComponentPrefab;
    [SerializeField]
    private Text _characterNameText;
    [SerializeField]
    private Button _button;
    [SerializeField]
    private Text _buttonText;
    [SerializeField]
    private GameObject _lockedText;
    [SerializeField]
    private Text _collectionInfoText;
    [SerializeField]
    private Text _characterDescriptionText;

    [SerializeField]
    private GameObject _canvas3DCamera;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private Shop _shop;
    [Dependency]
    private CharacterUnlocker _characterUnlocker;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private ILocalizer _localizer;
    [Dependency]
    private IAchievements _achievements;

    /// <summary>
    /// Rebuilt on each AddedToStack in GameCharacters.All order, minus any skipped Hacker entry, so
    /// its indices follow scroll positions rather than GameCharacters.All positions.
    /// </summary>
    private ScrollItem[] _scrollItems;
    private ScrollFocusEvent _onItemFocus;
    /// <summary>
    /// Created once in Init, so the same delegate instance is added to Shop.OnProductPurchased on
    /// every push.
    /// </summary>
    private System.Action<string> _shopPurchaseHandler;

    public void Init() {
      IOC.InjectDependeciesInto(this);

      _shopPurchaseHandler = OnCharacterPurchased;

      _onItemFocus = new ScrollFocusEvent();
      _onItemFocus.AddListener(OnItemFocus);
    }

    /// <summary>
    /// Creates two instances: the character model loaded from its Resources path, and a
    /// UICharacterWrapper that receives the model in Init. The returned item has no UnlockStats
    /// until UpdateDataForScrollItem runs.
    /// </summary>
    private ScrollItem BuildScrollItem(CharacterDef characterData) {
      GameObject prefab = Resources.Load(characterData.PrefabPath) as GameObject;
      GameObject characterGo = Instantiate(prefab);

      GameObject wrapper = Instantiate(_characterItemComponentPrefab.gameObject);
      UICharacterWrapper uiWrapper = wrapper.GetComponent<UICharacterWrapper>();
      uiWrapper.Init(characterGo);

      return new ScrollItem() {
        CharacterData = characterData,
        UICharacter = uiWrapper
      };
    }

    private void UpdateDataForScrollItem(ScrollItem item) {
      item.UnlockStats = _characterUnlocker.GetCharacterUnlockDetails(item.CharacterData.Id);
    }

    private void UpdateUIForScrollItem(ScrollItem item) {
      bool unlocked = item.UnlockStats.Unlocked;
      item.UICharacter.SetAvailable(unlocked);
    }

    private ScrollItem[] BuildScrollItems() {
      List<ScrollItem> list = new List<ScrollItem>();
      for (int i = 0; i < GameCharacters.All.Length; ++i) {
        if (!_playerProfile.FoundHack && GameCharacters.All[i].Id.Equals(HACKER_ID)) {
          // Don't display the Hacker character until it's hacked
          continue;
        }
        list.Add(BuildScrollItem(GameCharacters.All[i]));
      }
      return list.ToArray();
    }

    /// <summary>
    /// Counts the items whose cached UnlockStats say unlocked, so it must run after UpdateItems.
    /// With 3 of 12 unlocked it returns 3.
    /// </summary>
    private int GetUnlockedCharactersCount(ScrollItem[] characters) {
      int unlocked = 0;
      for (int i = 0; i < characters.Length; ++i) {
        unlocked += characters[i].UnlockStats.Unlocked ? 1 : 0;
      }
      return unlocked;
    }

    /// <summary>
    /// Order matters. The screen and scroll panel are activated first. Items are then built and
    /// their unlock details fetched before the count text and the scroll are set up, and the
    /// purchase handler is subscribed last.
    /// </summary>
    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();
      _scrollItems = BuildScrollItems();
      UpdateItems();

      int unlocked = GetUnlockedCharactersCount(_scrollItems);
      // UNLOCK_STATS is filled with the unlocked count and then the item total, for example 3 and
      // 12.
      _collectionInfoText.text = _localizer.Get("UNLOCK_STATS", new string[] {
        unlocked.ToString(),
        _scrollItems.Length.ToString(),
      });

      var items = _scrollItems.Select(x => x.UICharacter.gameObject);
      var layout = new ScrollLayoutParams();
      // Sizes scale with screen height using integer arithmetic. At 480 pixels, spacing is 100,
      // normal scale 60 and snapped scale 120. At 1080 pixels they are 225, 135 and 270 after
      // truncation.
      layout.ItemSpacing = Screen.height * 100 / 480;
      layout.ItemNormalScale = Screen.height * 100 / 800;
      layout.ItemSnappedScale = Screen.height * 200 / 800;
      _snappingScroll.Init(items, layout);
      _snappingScroll.OnItemFocus = _onItemFocus;

      _shop.OnProductPurchased += _shopPurchaseHandler;
    }

    public void RemovedFromStack() {
      BecameHidden();

      // A fresh delegate for the same method on this instance compares equal to
      // _shopPurchaseHandler, so this removes the handler that AddedToStack added.
      _shop.OnProductPurchased -= OnCharacterPurchased;
    }

    private void ShowSnappingScroll() {
      _snappingScrollPanel.SetActive(true);
    }

    private void HideSnappingScroll() {
      _snappingScrollPanel.SetActive(false);
    }

    private bool CanPlayWith(CharacterUnlockStats unlockStats) {
      return unlockStats.Unlocked;
    }

    private bool CanBuy(CharacterUnlockStats unlockStats) {
      // An IAP unlock needs both the flag and a product that the store currently reports as
      // purchasable.
      return unlockStats.UnlockableByIAP && unlockStats.IAPProduct.AvailableToPurchase;
    }

    private bool InternetAvailable() {
      return Application.internetReachability != NetworkReachability.NotReachable;
    }

    private bool IsCrossPromoted(CharacterUnlockStats unlockStats) {
      return unlockStats.UnlockableByCrossPromotion;
    }

    /// <summary>
    /// Uses the same precedence as ConfigureButton and ButtonHandler: play, then price, then
    /// unlock, then locked. Unlike ConfigureButton, it does not check network reachability.
    /// </summary>
    private string GetButtonText(ScrollItem item) {
      CharacterUnlockStats unlockStats = item.UnlockStats;
      if (CanPlayWith(unlockStats)) {
        return _localizer.Get("PLAY");
      } else if (CanBuy(unlockStats)) {
        return unlockStats.IAPProduct.CurrencyPrice;
      } else if (IsCrossPromoted(unlockStats)) {
        return _localizer.Get("UNLOCK");
      } else {
        return _localizer.Get("LOCKED");
      }
    }

    /// <summary>
    /// SnappingScroll calls this with a scroll position, which indexes _scrollItems directly. The
    /// final button text is GetButtonText's result, because it is written after ConfigureButton.
    /// </summary>
    private void OnItemFocus(int itemIndex) {
      ScrollItem focusedItem = _scrollItems[itemIndex];

      _characterNameText.text = focusedItem.CharacterData.Name;
      _characterDescriptionText.text = focusedItem.CharacterData.Description;
      ConfigureButton(focusedItem.UnlockStats);
      _buttonText.text = GetButtonText(focusedItem);
    }

    /// <summary>
    /// Chooses between showing the action button and showing the locked label. A cross-promoted
    /// character counts as unlockable only while the device reports some network reachability.
    /// </summary>
    private void ConfigureButton(CharacterUnlockStats stats) {
      if (CanPlayWith(stats)) {
        _buttonText.text = _localizer.Get("PLAY");
        _button.gameObject.SetActive(true);
        _lockedText.SetActive(false);
      } else if (CanBuy(stats)) {
        _buttonText.text = stats.IAPProduct.CurrencyPrice;
        _button.gameObject.SetActive(true);
        _lockedText.SetActive(false);
      } else if (IsCrossPromoted(stats) && InternetAvailable()) {
        _buttonText.text = _localizer.Get("UNLOCK");
        _button.gameObject.SetActive(true);
        _lockedText.SetActive(false);
      } else {
        _buttonText.text = string.Empty;
        _button.gameObject.SetActive(false);
        _lockedText.SetActive(true);
      }
    }

    public void ButtonHandler() {
      ScrollState scrollState = _snappingScroll.GetState();
      // Returns without acting only when the scroll is not snapped and its snapped index is not 0;
      // in every other case that index picks the item.
      if (!scrollState.Snapped && scrollState.SnappedItemIndex != 0) {
        return;
      }
      ScrollItem focusedItem = _scrollItems[scrollState.SnappedItemIndex];

      CharacterUnlockStats stats = focusedItem.UnlockStats;
      if (CanPlayWith(stats)) {
        StartGame(focusedItem.CharacterData.Id);
      } else if (CanBuy(stats)) {
        _shop.Purchase(focusedItem.UnlockStats.IAPProduct.Id);
      } else if (IsCrossPromoted(stats)) {
        HandleCrossPromotion(focusedItem);
      }
    }

    /// <summary>
    /// Opens the cross-promotion store page through RateUs, then unlocks the character in the
    /// profile. It re-reads the unlock details so the item's availability and button text reflect
    /// the unlock before achievements are checked.
    /// </summary>
    private void HandleCrossPromotion(ScrollItem item) {
      CharacterUnlockStats stats = item.UnlockStats;
      var rateUs = new RateUs(stats.CrossPromotion.StoreURL);
      rateUs.Redirect();

      _playerProfile.UnlockCharacter(stats.Character.Id);

      UpdateDataForScrollItem(item);
      UpdateUIForScrollItem(item);

      _buttonText.text = GetButtonText(item);

      CheckUnlockAchievements();
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }

    /// <summary>
    /// Stores the choice in the profile, pops back to the Scene screen and pushes Gameplay on top
    /// of it.
    /// </summary>
    private void StartGame(string characterId) {
      _playerProfile.SelectedCharacterId = characterId;
      _screenStack.PopUntil(Screens.Scene);
      _screenStack.Push(Screens.Gameplay, default(ScreenParams));
    }

    /// <summary>
    /// Passes the product id to CharacterUnlocker and refreshes every item. It then replays focus
    /// for the snapped item so the name, description and button match the new state.
    /// </summary>
    private void OnCharacterPurchased(string productId) {
      _characterUnlocker.IAPUnlock(productId);
      UpdateItems();
      UpdateTextOnButton();

      CheckUnlockAchievements();
    }

    private void CheckUnlockAchievements() {
      AchievementCheckers.Unlocked1Character.Check(_characterUnlocker);
      AchievementCheckers.Unlocked3Characters.Check(_characterUnlocker);
      AchievementCheckers.Unlocked10Characters.Check(_characterUnlocker);
    }

    private void UpdateTextOnButton() {
      ScrollState scrollState = _snappingScroll.GetState();
      OnItemFocus(scrollState.SnappedItemIndex);
    }

    private void UpdateItems() {
      foreach (var item in _scrollItems) {
        UpdateDataForScrollItem(item);
        UpdateUIForScrollItem(item);
      }
    }

    /// <summary>
    /// Destroying the scroll's children here is why AddedToStack must rebuild the items on the next
    /// push.
    /// </summary>
    public void BecameHidden() {
      _canvas3DCamera.SetActive(false);

      EmptyList(); // scroll destroyes itself so we have to recreate it
      HideSnappingScroll();

      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      _canvas3DCamera.SetActive(true);

      ShowSnappingScroll();

      gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroys every child of the scroll's first child. Destroy takes effect at the end of the
    /// frame, so the count read before the loop stays valid while it runs.
    /// </summary>
    private void EmptyList() {
      Transform t = _snappingScroll.transform.GetChild(0);
      int childCount = t.childCount;
      for (int i = childCount - 1; i >= 0; --i) {
        Destroy(t.GetChild(i).gameObject);
      }
    }
  }
}
