/*
 * Store panel for the two extras: ad removal and the coin multiplier. Each shows its price, or that
 * it is owned, and can be bought while the store offers it and it is not owned yet. A purchase
 * confirmed by the store refreshes the panel.
 */
using Atlas;
using FENBENOR;
using FENBENOR.IAP;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class ShopScreen : MonoBehaviour, IScreen {
    [SerializeField]
    private Text _adRemovalPriceText;
    [SerializeField]
    private Button _adRemovalButton;
    [SerializeField]
    private Text _coinMultiplierPriceText;
    [SerializeField]
    private Button _coinMultiplierButton;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private Shop _shop;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private ILocalizer _localizer;

    public void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void AddedToStack(ScreenParams paramz) {
      _shop.OnProductPurchased += Refresh;
      BecameVisible();
      Refresh(string.Empty);
    }

    public void RemovedFromStack() {
      _shop.OnProductPurchased -= Refresh;
      BecameHidden();
    }

    public void BecameHidden() {
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
    }

    public void AdRemovalButtonHandler() {
      _shop.Purchase(IAPs.AdRemoval.Id);
    }

    public void CoinMultiplierButtonHandler() {
      _shop.Purchase(IAPs.CoinMultiplier.Id);
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }

    private void Refresh(string productId) {
      ShowProduct(IAPs.AdRemoval, _adRemovalPriceText, _adRemovalButton);
      ShowProduct(IAPs.CoinMultiplier, _coinMultiplierPriceText, _coinMultiplierButton);
    }

    private void ShowProduct(ShopProductDef productDef, Text priceText, Button button) {
      ShopProduct product = _shop.GetProduct(productDef.Id);
      bool owned = product.Owned || _playerProfile.HasBoughtProduct(productDef.Id);
      priceText.text = owned ? _localizer.Get("ALREADY_OWNED") : product.CurrencyPrice;
      button.interactable = !owned && product.AvailableToPurchase;
    }
  }
}
