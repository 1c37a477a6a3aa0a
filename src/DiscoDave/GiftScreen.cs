/*
 * Free gift panel. When the timed gift is ready it shows the coins and a claim button, which adds
 * the coins and starts the wait for the next one; otherwise it shows the time left.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class GiftScreen : EmptyScreen {
    [SerializeField]
    private Text _giftText;
    [SerializeField]
    private GameObject _claimButton;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private FreeGifter _freeGifter;
    [Dependency]
    private PlayerProfile _playerProfile;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public override void AddedToStack(ScreenParams paramz) {
      base.AddedToStack(paramz);

      FreeGiftStatus gift = _freeGifter.GetGiftStatus();
      _claimButton.SetActive(gift.Available);
      _giftText.text = gift.Available ? gift.Coins.ToString() : gift.UntilAvailable.ToString(@"hh\:mm\:ss");
    }

    public void ClaimButtonHandler() {
      FreeGiftStatus gift = _freeGifter.ConsumeFreeGift();
      _playerProfile.AddCoins(gift.Coins);
      _screenStack.Pop();
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }
  }
}
