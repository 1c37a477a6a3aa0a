/*
 * Secret screen reached by tapping the menu logo. Opening it unlocks the secret character and marks
 * the hack as found; it says whether this is the first find.
 */
using Atlas;
using FENBENOR;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave {
  public class HackScreen : EmptyScreen {
    [SerializeField]
    private Text _messageText;

    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private PlayerProfile _playerProfile;
    [Dependency]
    private ILocalizer _localizer;

    public override void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public override void AddedToStack(ScreenParams paramz) {
      base.AddedToStack(paramz);
      _messageText.text = _localizer.Get(_playerProfile.FoundHack ? "ALREADY_OWNED" : "NEW");
      _playerProfile.UnlockSecretCharacter();
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }
  }
}
