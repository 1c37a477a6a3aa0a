/*
 * Language picker. Choosing a language loads it, relocalizes every tagged text in the scene and
 * closes the panel.
 */
using Atlas;
using FENBENOR;
using UnityEngine;

namespace DiscoDave {
  public class LocalizationScreen : MonoBehaviour, IScreen {
    [Dependency]
    private ScreenStack _screenStack;
    [Dependency]
    private ILocalizer _localizer;
    [Dependency]
    private TextLocalizer _textLocalizer;

    public void Init() {
      IOC.InjectDependeciesInto(this);
    }

    public void AddedToStack(ScreenParams paramz) {
      BecameVisible();
    }

    public void RemovedFromStack() {
      BecameHidden();
    }

    public void BecameHidden() {
      gameObject.SetActive(false);
    }

    public void BecameVisible() {
      gameObject.SetActive(true);
    }

    public void SelectLanguage(string languageCode) {
      _localizer.SetLocale(languageCode, locale => {
        _textLocalizer.Localize(_localizer);
        _screenStack.Pop();
      });
    }

    public void BackButtonHandler() {
      _screenStack.Pop();
    }
  }
}
